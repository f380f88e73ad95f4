/*
 * Holds the XML element names used both to read and to write the scheduler's saved project list,
 * keeping the two sides in step.
 */
namespace Rensalio.SchedullerService
{
    public static class SchedulerSettings
    {
        public static readonly string schedulerSettings = "schedulersettings";
        public static readonly string projects = "projects";
        public static readonly string project = "project";
        public static readonly string guid = "guid";
        public static readonly string path = "path";
        public static readonly string tasks = "tasks";
        public static readonly string task = "task";
    }
}
