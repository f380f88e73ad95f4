/*
 * Tells the window message that asks a running PopMonger to close so that it can be updated and
 * started again. The message is registered under one name for every program that sends it.
 */
using System.Windows.Forms;
using SyvaRex;

namespace RestartManager
{
    internal static class PopMongerRestartManager
    {
        public const string RESTART_MESSAGE_NAME = "WM_POPMONGER_RESTART";

        private static readonly int _restartMessage = NativeMethods.RegisterMessage(RESTART_MESSAGE_NAME);

        /// <summary>
        /// The number of the restart message in this session.
        /// </summary>
        public static int RestartMessage
        {
            get { return _restartMessage; }
        }

        public static bool IsRestartMessage(Message m)
        {
            return m.Msg == _restartMessage;
        }
    }
}
