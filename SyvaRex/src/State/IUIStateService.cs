/*
 * Contracts for named UI states. The service creates states by name, switches the current one,
 * attaches IStateObject parts to a named state and raises StateChanged, and it holds the Ribbon.
 * Each IStateObject can be activated, with a restore flag, and deactivated, and it reports through
 * IsChanged whether it has changed.
 */
using System;
using System.Windows.Forms;
using Divelements.SandRibbon;

namespace SyvaRex.State
{
    public interface IUIStateService
    {
        event EventHandler<StateEventArgs> StateChanged;

        void CreateState(string name);

        void SetState(String name);

        void AddStateObject(String name, IStateObject obj);

        StateObject CurrentState { get; }

        StateObject this[string name]
        {
            get;
        }

        Ribbon Ribbon
        {
            get;
            set;
        }

        Boolean IsMergeTab { get; }

        Boolean IsRestoreEnable { get; }

        void SaveState();
    }

    /// <summary> 
    /// TreeView==StateItemPlace.LeftPane
    /// ListView==StateItemPlace.RightPane
    /// </summary>
    public enum StateItemPlace : int
    {
        LeftPane,
        RightPane,
        Menu,
        Toolbar
    }

    public interface IObjectEditor
    {
        void Show(Object obj);
    }

    public interface IStateObject
    {
        void Activate(Boolean restore);

        void Deactivate();


        Boolean IsChanged();
    }
}
