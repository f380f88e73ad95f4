/*
 * Switches the UI to a named state by first clicking the matching left-panel entry, then setting
 * the same state on the state service.
 */
using SyvaRex.State;
using System.Windows.Forms.Samples;

namespace SyvaRex
{
    internal sealed class StateChanger
    {
        LeftSpine _spine;
        IUIStateService _stateService;
        public StateChanger(LeftSpine spine, IUIStateService stateService)
        {
            _spine = spine;
            _stateService = stateService;
        }

        public void Change(string state)
        {
            _spine.ClickLeftPanel(state);
            _stateService.SetState(state);
        }
    }
}
