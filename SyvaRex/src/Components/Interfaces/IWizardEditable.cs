/*
 * Internal contract holding a single read-only Boolean, AllWizardChange.
 */
using System;

namespace SyvaRex.Components.Interfaces
{
    interface IWizardEditable
    {
        Boolean AllWizardChange { get; }

    }
}
