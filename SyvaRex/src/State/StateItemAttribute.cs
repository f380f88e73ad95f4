using System;

namespace SyvaRex.State
{
    /// <summary>
    /// Specifies state of the control when state change event 
    /// will be rised from StateItem instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class StateItemAttribute : Attribute
    {
        #region Fields

        private StateItemPlace _place;
        private string _state = "";
        private string _name = "";
        private string _displayName = "";

        #endregion

        #region Constructors

        public StateItemAttribute()
        {
        }

        #endregion

        #region public

        /// <summary>
        /// Gets or sets the name of StateItem.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the display name of StateItem.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// Gets or sets the place in state item placed.
        /// </summary>
        public StateItemPlace Place
        {
            get { return _place; }
            set { _place = value; }
        }

        /// <summary>
        /// Gets or sets the state name associated with the StateItem.
        /// </summary>
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        #endregion
    }
}
