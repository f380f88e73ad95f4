namespace Rensalio.Common.Helpers
{
    public static class ServiceHelper
    {
        /// <summary>
        /// The name the scheduler service is installed and looked up under.
        /// </summary>
        public static string ServiceName()
        {
            return "Rensalio Mailer Scheduler";
        }
    }
}
