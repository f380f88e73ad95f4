/*
 * Relays wizard requests between components that hold no reference to each other. A caller passes
 * create-mail or create-outbound-server arguments to OnWizardCall, and the relay forwards them to
 * whoever subscribed to the matching event. The argument type picks the overload.
 */
using System;
using SyvaRex.Retanslator.Events;

namespace SyvaRex
{
    interface IWizardCallRetranslatorService
    {
        event WizardCallCreateMailEventHandler WizardCallCreateMailEvent;

        event WizardCallCreateOutboundServerEventHandler WizardCallCreateOutboundServerEvent;

        void OnWizardCall(Object sender, WizardCallCreateMailEventArgs e);

        void OnWizardCall(Object sender, WizardCallCreateOutboundServerEventArgs e);
    }

    /// <summary>
    /// OnWizardCall is public, so any holder of an instance can raise either event.
    /// </summary>
    class WizardCallRetranslator : IWizardCallRetranslatorService
    {
        /// <summary>
        /// Private multicast delegates behind the events; the explicit add and remove accessors
        /// combine handlers into these fields and remove them.
        /// </summary>
        private WizardCallCreateMailEventHandler _wizardCallCreateMail;

        private WizardCallCreateOutboundServerEventHandler _wizardCallCreateOutboundServer;

        public event WizardCallCreateMailEventHandler WizardCallCreateMailEvent
        {
            add { _wizardCallCreateMail += value; }
            remove { _wizardCallCreateMail -= value; }
        }

        public event WizardCallCreateOutboundServerEventHandler WizardCallCreateOutboundServerEvent
        {
            add { _wizardCallCreateOutboundServer += value; }
            remove { _wizardCallCreateOutboundServer -= value; }
        }


        public void OnWizardCall(Object sender, WizardCallCreateMailEventArgs e)
        {
            // With no subscribers the call does nothing; sender and e reach every handler
            // unchanged.
            if (this._wizardCallCreateMail != null)
            {
                this._wizardCallCreateMail(sender, e);
            }
        }

        public void OnWizardCall(Object sender, WizardCallCreateOutboundServerEventArgs e)
        {
            if (this._wizardCallCreateOutboundServer != null)
            {
                this._wizardCallCreateOutboundServer(sender, e);
            }
        }
    }
}
