/*
 * Remembers one state and its ribbon tab while a page of that state calls a page of another state
 * (a wizard call: the task wizard asks the Settings or Outbound section to create a server or a
 * mail). When the state is set again it is restored as it was left instead of being started anew.
 */
using Divelements.SandRibbon;

namespace SyvaRex.State
{
    internal class RestoreObject
    {
        private StateObject _savedState;
        private RibbonTab _selectedTab;
        private bool _isMergeTab;

        /// <summary>
        /// True while the saved ribbon tab is being selected again.
        /// </summary>
        public bool IsMergeTab
        {
            get { return _isMergeTab; }
            set { _isMergeTab = value; }
        }

        /// <summary>
        /// True while a state waits to be restored.
        /// </summary>
        public bool IsRestoreEnable
        {
            get { return _savedState != null; }
        }

        /// <summary>
        /// Gets the ribbon tab that was selected when the state was saved.
        /// </summary>
        public RibbonTab SelectedTab
        {
            get { return _selectedTab; }
        }

        public void SaveState(StateObject state, RibbonTab selectedTab)
        {
            _savedState = state;
            _selectedTab = selectedTab;
        }

        /// <summary>
        /// Tells whether state is the one saved for restoring.
        /// </summary>
        public bool IsRestore(StateObject state)
        {
            return _savedState != null && _savedState == state;
        }

        public void ClearSavedState()
        {
            _savedState = null;
            _selectedTab = null;
        }
    }
}
