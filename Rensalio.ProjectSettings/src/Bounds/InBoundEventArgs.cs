using System;

namespace Rensalio.ProjectSettings.Bounds
{
    public class InBoundEventArgs : EventArgs
    {
        private Inbound _inbound;

        public InBoundEventArgs(Inbound inbound)
        {
            _inbound = inbound;
        }

        public Inbound Inbound
        {
            get { return _inbound; }
        }
    }
}
