/*
 * Serializable event data carrying one OutBound value, set at construction and read-only
 * afterwards.
 */
using System;
using Rensalio.ProjectSettings;

namespace SyvaRex.Retanslator.Events
{
    [Serializable]
    public class WizardCallCreateOutboundServerEventArgs : EventArgs
    {
        private OutBound _outBound;

        public WizardCallCreateOutboundServerEventArgs(OutBound outBound)
        {
            _outBound = outBound;
        }

        public OutBound OutBound
        {
            get { return _outBound; }
        }

    }
}
