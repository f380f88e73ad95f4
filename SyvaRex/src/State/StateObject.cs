/*
 * Composite state that forwards activation, deactivation and change checks to its child items in
 * list order. It also maps object types to editors so DoEdit can open the right editor for an
 * object.
 */
using System;
using System.Collections.Generic;

namespace SyvaRex.State
{
    public class StateObject : IStateObject
    {
        private string _stateName = "";
        private List<IStateObject> _items = new List<IStateObject>();

        private Dictionary<Type, IObjectEditor> _objectEditors = new Dictionary<Type, IObjectEditor>();

        public StateObject(string stateName)
        {
            _stateName = stateName;
        }

        public string StateName
        {
            get
            {
                return _stateName;
            }
            set
            {
                _stateName = value;
            }
        }

        public List<IStateObject> Items
        {
            get
            {
                return _items;
            }
        }

        public void AddEditor(Type type, IObjectEditor editor)
        {
            // Registering a type again replaces its editor.
            _objectEditors[type] = editor;
        }
        
        public void DoEdit(object obj)
        {
            // Lookup uses the exact runtime type, so an editor registered for a base type is not
            // found for a subclass; a null obj throws before the lookup.
            Type type = obj.GetType();
            if (!_objectEditors.ContainsKey(type))
                throw new Exception("There is no editor for such type.");
            _objectEditors[type].Show(obj);
        }

        #region IStateObject Members

        public void Activate(bool restore)
        {
            foreach (IStateObject item in _items)
                item.Activate(restore);
        }

        public void Deactivate()
        {
            foreach (IStateObject item in _items)
                item.Deactivate();
        }

        public bool IsChanged()
        {
            // The non-short-circuit |= calls IsChanged on every item; an empty list yields false.
            bool changed = false;
            foreach (IStateObject item in _items)
                changed |= item.IsChanged();
            return changed;
        }

        #endregion

    }
}
