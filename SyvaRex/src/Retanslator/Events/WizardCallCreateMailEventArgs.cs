/*
 * Serializable event data that carries one MailBody, set once by the constructor and exposed
 * read-only.
 */
namespace SyvaRex.Retanslator.Events
{
    using Rensalio.PopMonger.MailBodys.HelperClass;
    using System;

    [Serializable]
    public class WizardCallCreateMailEventArgs : EventArgs
    {
        private MailBody _mailbody;

        public WizardCallCreateMailEventArgs(MailBody mailbody)
            : base()
        {
            _mailbody = mailbody;
        }

        public MailBody MailBody { get { return _mailbody; } }
    }
}
