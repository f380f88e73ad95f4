/*
 * Delegate signatures for the two events that WizardCallRetranslator relays, each taking a sender
 * and typed arguments.
 */
using System;

namespace SyvaRex.Retanslator.Events
{
    public delegate void WizardCallCreateMailEventHandler(Object sender, WizardCallCreateMailEventArgs e);

    public delegate void WizardCallCreateOutboundServerEventHandler(Object sender, WizardCallCreateOutboundServerEventArgs e);
}
