using System;

namespace SyvaRex.State
{
    /// <summary>
    /// Arguments of IUIStateService.StateChanged; the new state is the service's CurrentState.
    /// </summary>
    public class StateEventArgs : EventArgs
    {
        public StateEventArgs()
        {
        }
    }
}
