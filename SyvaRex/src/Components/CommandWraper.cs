using System;

namespace SyvaRex.Components
{
    /// <summary>
    /// Performs command representation when used in combo box
    /// </summary>
    public class CommandWraper
    {
        private string _displayName;
        private string _command;
        private object _tag;
        private CommandType _type;

        public CommandWraper(string displayName, string command, CommandType type, object tag)
        {
            _displayName = displayName;
            _command = command;
            _type = type;
            _tag = tag;
        }

        /// <summary>
        /// Gets or sets custom object which connected with current command.
        /// </summary>
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Gets or sets the type object connected withcurrent command.
        /// </summary>
        public CommandType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Gets or sets the command performed by command wraper.
        /// </summary>
        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// Gets or sets the display name of command wraper.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
    }
}
