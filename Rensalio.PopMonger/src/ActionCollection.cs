/*
 * Keeps actions as a plain ordered list, with no added behavior or checks.
 */
using System.Collections.Generic;

namespace Rensalio.PopMonger
{
    public class ActionCollection : List<IAction> 
    {
        public ActionCollection()
            : base()
        {
        }
    }
}
