/*
 * Kinds of task wizard; Custom is zero and so the default.
 */
namespace Rensalio.PopMonger.Tasks.Enum
{
    public enum TaskWizardType
    {
        Custom,
        ManageMessageFailures,
        ProcessUnsibscribe,
        ProcessSubscribe,
        ProcessSubscribeConfimationInitialRequest,
        ProcessSubscribeConfimation
    }
}
