/*
 * Pairs a page name with an arbitrary tag object, both settable after construction, so the two can
 * be passed around as one value.
 */
namespace SyvaRex.Components.HelperTypes
{
    public class StackItemWraper
    {
        private string _name;
        private object _tag;

        public StackItemWraper(string name, object tag)
        {
            _name = name;
            _tag = tag;
        }

        public string PageName
        {
            get { return _name; }
            set { _name = value; }
        }

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
    }
}
