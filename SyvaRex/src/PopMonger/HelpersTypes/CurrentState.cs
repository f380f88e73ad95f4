using System.Collections.Generic;

namespace SyvaRex.PopMonger.HelpersTypes
{
    public class CurrentState
    {
        public List<string> States {
            get { return _list; } 
        }
        List<string> _list = new List<string>();

    }
}
