/*
 * Keeps a trail of named entries in a linked list that works as a stack. Next appends an entry,
 * Back drops the last one and GoTo trims back to a named entry; each of these raises PathChanged.
 * A PathItem holds a name, display text, commands, an optional tag, a last flag and whether it is
 * a wizard step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyvaRex.Components;

namespace SyvaRex.PopMongerUI
{
    public sealed class PathItem
    {
        private string _name = "";
        private string _displayName = "";
        private object _tag = null;
        private bool _last;
        // Wizard or NotWizard
        PathItemType _pathType = PathItemType.NotWizard;
        private CommandType _commandType = CommandType.Add;
        private List<CommandWraper> _commands = new List<CommandWraper>();


        public PathItem(string name, string displayName, List<CommandWraper> commands, CommandType commandType)
        {
            _name = name;
            _displayName = displayName;
            // Set through the property, so a null argument leaves Commands null and not the empty
            // list from the initializer.
            Commands = commands;
            _commandType = commandType;
        }

        /// <summary>
        /// Chains to the six-argument constructor, which chains to the four-argument one. The
        /// innermost body runs first, so _pathType is set last; the other constructors leave it
        /// NotWizard.
        /// </summary>
        public PathItem(string name, string displayName, List<CommandWraper> commands, object tag, bool last, PathItemType type, CommandType commandType) :
            this(name, displayName, commands, tag, last, commandType)
        {
            _pathType = type;
        }

        public PathItem(string name, string displayName, List<CommandWraper> commands, object tag, bool last, CommandType commandType) :
            this(name, displayName, commands, commandType)
        {
            _tag = tag;
            _last = last;
        }

        public Object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        public bool IsLast
        {
            get { return _last; }
            set { _last = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public List<CommandWraper> Commands
        {
            get { return _commands; }
            set { _commands = value; }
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

    public sealed class NavigationPath
    {
        public event EventHandler PathChanged;

        private LinkedList<PathItem> _items = new LinkedList<PathItem>();

        public void Next(PathItem item)
        {
            _items.AddLast(item);
            OnPathChanged();
        }

        public void Back()
        {
            // Needs at least one item: RemoveLast on an empty list throws
            // InvalidOperationException, and PathChanged is then not raised.
            _items.RemoveLast();
            OnPathChanged();
        }

        /// <summary>
        /// Removes items from the end until the last item's Name equals name. For example, Home,
        /// Tasks, Task with GoTo("Tasks") leaves Home, Tasks. If no item matches, the list ends
        /// empty. PathChanged fires in every case.
        /// </summary>
        public void GoTo(string name)
        {
            while (_items.Count > 0)
            {
                if (_items.Last.Value.Name == name)
                {
                    break;
                }
                _items.RemoveLast();
            }

            OnPathChanged();
        }

        /// <summary>
        /// Returns the live list, so changes made through it raise no PathChanged.
        /// </summary>
        public LinkedList<PathItem> Items
        {
            get { return _items; }
        }

        private void OnPathChanged()
        {
            if (PathChanged != null)
            {
                PathChanged(this, EventArgs.Empty);
            }
        }
    }
}
