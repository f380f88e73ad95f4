/*
 * Contracts for wizard pages. An IWizardItem is activated with a WizardPageInfo, reports its Next
 * and Back targets and whether it changed, and can apply its data; an IWizardItemContainer exposes
 * one such page.
 */
using System;
using SyvaRex.Components;

namespace SyvaRex.Components
{
    public interface IWizardItem
    {
        void Activate(WizardPageInfo info);

        Boolean Deactivate();

        void Apply();

        Boolean NextAction();

        Boolean BackAction();

        Boolean Active { get; set; }

        string WizardEntityName { get; }

        WizardControl Wizard { get; set; }

        string Next { get; }

        string Back { get; }

        Boolean Change { get; }
    }

    public interface IWizardItemContainer
    {
        IWizardItem WizardItem { get; }
    }

    /// <summary>
    /// View is 0, so a CommandType field left unset reads as View.
    /// </summary>
    public enum CommandType : int
    {
        View,
        Add
    }

    // describe type of item in NavigationPath TreeView
    public enum PathItemType : int
    {
        Wizard,
        NotWizard
    }

}
