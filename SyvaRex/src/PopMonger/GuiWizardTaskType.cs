/*
 * Four wizard task kinds, numbered 0 to 3 in declared order.
 */
namespace SyvaRex.PopMonger
{
    public enum GuiWizardTaskType : int
    {

        ManageFailures,

        Unsubscribe,

        Subscribe,

        SubscribeConfirmation
    }
}
