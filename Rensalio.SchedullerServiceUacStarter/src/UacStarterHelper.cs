/*
 * Holds the exact, case-sensitive action names that UacStarter.Main accepts as its only argument.
 */
namespace Rensalio.SchedullerServiceUacStarter
{
    public static class UacStarterHelper
    {
        #region Constants

        public const string Start = "Start";
        public const string Stop = "Stop";
        public const string Restart = "Restart";

        #endregion
    }
}
