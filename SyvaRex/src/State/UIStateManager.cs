/*
 * Keeps named UI states, each holding state objects, and switches the ribbon among them.
 * AddStateObject creates the state if needed and adds the object deactivated. SetState deactivates
 * the current state and activates the requested one. When the RestoreObject reports saved data for
 * that state, the state is activated in restore mode, the saved ribbon tab is reselected and the
 * saved data is cleared, so a saved state is restored only once. Ribbon must be set before
 * SaveState or before a SetState that restores.
 */
using System;
using System.Collections.Generic;
using Divelements.SandRibbon;

namespace SyvaRex.State
{
    class UIStateManager : IUIStateService
  {
    #region Constructors
    public UIStateManager() { }
    #endregion

    #region IUIStateService Members
    public event EventHandler<StateEventArgs> StateChanged;

    public bool IsMergeTab
    {
      get
      {
        return _restoreObject.IsMergeTab;
      }
    }

    public bool IsRestoreEnable
    {
      get
      {
        return _restoreObject.IsRestoreEnable;
      }
    }

    /// <summary>
    /// Saves current UI state and selected tab
    /// </summary>
    public void SaveState()
    {
      _restoreObject.SaveState(_currentState, _ribbon.SelectedTab);
    }

    /// <summary>
    /// Gets or sets ribbon.
    /// </summary>
    public Ribbon Ribbon
    {
      get
      {
        return _ribbon;
      }
      set
      {
        _ribbon = value;
      }
    }

    /// <summary>
    /// Adds new state object to specified state.
    /// State object is in deactivate mode.
    /// </summary>
    /// <param name="name">State name</param>
    /// <param name="obj">State object</param>
    public void AddStateObject(string name, IStateObject obj)
    {
      CreateState(name);
      // Objects join deactivated, so only SetState decides which state's objects are active.
      obj.Deactivate();
      _states[name].Items.Add(obj);
   }

    /// <summary>
    /// Activates state with the specified name.
    /// </summary>
    /// <param name="name">Name of state to activate</param>
    public void SetState(string name)
    {
      if (!_states.ContainsKey(name))
      {
        // An unknown name throws before the current state is touched, which leaves that state
        // active.
        throw new ArgumentException("There is no such state.");
      }
      if (_currentState != null)
      {
        _currentState.Deactivate();
      }
      _currentState = _states[name];

      if (_restoreObject.IsRestore(_currentState))
      {
        _currentState.Activate(true);

        // IsMergeTab is true only while the saved tab is being selected, so code that reads it
        // during the tab change can tell a restore from a user click.
        _restoreObject.IsMergeTab = true;
        _ribbon.SelectedTab = _restoreObject.SelectedTab;
        _restoreObject.IsMergeTab = false;

        _restoreObject.ClearSavedState();
      }
      else
      {
        _currentState.Activate(false);
      }

      OnStateChange();
    }

    /// <summary>
    /// Creates new state.
    /// </summary>
    /// <param name="name">Name of state to create</param>
    public void CreateState(string name)
    {
      // Repeated calls with the same name keep the existing state and its items.
      if (!_states.ContainsKey(name))
      {
        _states[name] = new StateObject(name);
      }
    }

    /// <summary>
    /// Gets current state object.
    /// </summary>
    public StateObject CurrentState
    {
      get
      {
        return _currentState;
      }
    }

    /// <summary>
    /// Gets state object with the specified name.
    /// </summary>
    public StateObject this[string name]
    {
      get
      {
        return _states[name];
      }
    }

    #endregion

    private void OnStateChange()
    {
      // Copying the delegate first avoids a null call if the last handler unsubscribes between the
      // check and the invocation.
      EventHandler<StateEventArgs> handler = StateChanged;
      if (handler != null)
      {
        handler(this, new StateEventArgs());
      }
    }

    private Dictionary<string, StateObject> _states = new Dictionary<string,StateObject>();

    private RestoreObject _restoreObject = new RestoreObject();
    private StateObject _currentState;
    private Ribbon _ribbon;
  }
}
