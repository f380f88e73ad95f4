using System;
using System.IO;

namespace Rensalio.Common.Helpers
{
    public class PathHelper
    {
        public static string PathToBaseDirectory()
        {
            // Папка с базой данных - независимая
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Rensalio Mailer");
        }

        public static string PathToUserSettings()
        {
            // Папка с User Setting - зависимая от пользователя
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Rensalio Mailer");
        }
    }
}
