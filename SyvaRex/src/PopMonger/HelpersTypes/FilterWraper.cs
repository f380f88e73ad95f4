/*
 * Holds a check-mail task and an IFilter together. Each setter throws ArgumentNullException for
 * null, but both fields start null until set.
 */
using System;
using Rensalio.PopMonger;

namespace SyvaRex.PopMonger.HelpersTypes
{
    public class FilterWraper
    {

        private CheckMailTask _task;

        private IFilter _filter;

        public CheckMailTask Task
        {
            get { return _task; }
            set
            {
                if (value is CheckMailTask == false)
                {
                    throw new ArgumentNullException();
                }
                _task = value;
            }
        }

        public IFilter Filter
        {
            get { return _filter; }
            set
            {
                // Because value is already typed IFilter, only null fails this test, so no filter
                // can be cleared once set.
                if (value is IFilter == false)
                {
                    throw new ArgumentNullException();
                }
                _filter = value;
            }
        }


    }
}
