using System;

namespace Rensalio.ProjectSettings.Interfaces
{
    public interface IUserSettingService
    {
        /// <summary>
        /// The user's settings (read from the file the first time); the same instance each call.
        /// </summary>
        UserSettings LoadUserSettings();

        /// <summary>
        /// Writes the instance LoadUserSettings gave.
        /// </summary>
        void SaveUserSettings();
    }
}
