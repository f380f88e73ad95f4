/*
 * A holder that pairs a name with any object, a path item type and a command type; each property
 * reads and writes its field directly.
 */
using System;
using System.Windows.Forms;

namespace SyvaRex.Components
{
    public class PathWraper
    {
        private string _name = "";
        private object _object = null;
        private PathItemType _pathType = PathItemType.NotWizard;
        /// <summary>
        /// This field has no initializer, so it starts as View, the enum's zero value, whereas
        /// PathItem starts with Add.
        /// </summary>
        private CommandType _commandType;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Object Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public PathItemType PathType
        {
            get { return _pathType; }
            set { _pathType = value; }
        }

        public CommandType CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }
    }
}
