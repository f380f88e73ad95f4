/*
 * Event data carrying one CombineFilterControl, set in the constructor and exposed read-only
 * through NetxFilterControl; it is null if null was passed.
 */
using System;
using SyvaRex.PopMonger.FilterControl.HelperTypes;

namespace SyvaRex.PopMonger
{
    [Serializable]
    public class NextFilterControlEventArgs : EventArgs
    {
        private CombineFilterControl _control = null;

        public NextFilterControlEventArgs(CombineFilterControl control)
        {
            _control = control;
        }

        public CombineFilterControl NetxFilterControl
        {
            get
            {
                return _control;
            }
        }

    }
    
}
