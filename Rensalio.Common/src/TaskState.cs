/*
 * Lifecycle states in pairs: an -ing state in progress and its completed state.
 */
namespace Rensalio.Common
{
    public enum TaskState
    {
        Starting,
        Started,

        Stopping,
        Stopped,

        Pausing,
        Paused
    }
}
