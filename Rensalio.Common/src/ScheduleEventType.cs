using Rensalio.Common.Log.enums;

namespace Rensalio.Common
{
    public enum ScheduleEventType
    {
        State, //< State change.
        Time  // < Due time.
    }
}
