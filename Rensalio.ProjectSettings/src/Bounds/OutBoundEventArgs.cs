using System;

namespace Rensalio.ProjectSettings.Bounds
{
    public class OutBoundEventArgs : EventArgs
    {
        private OutBound _outBound;

        public OutBoundEventArgs(OutBound outBound)
        {
            _outBound = outBound;
        }

        public OutBound OutBound
        {
            get { return _outBound; }
        }
    }
}
