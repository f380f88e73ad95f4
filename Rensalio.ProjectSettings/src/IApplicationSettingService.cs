using System;

namespace Rensalio.ProjectSettings
{
    public interface IApplicationSettingService
    {
        /// <summary>
        /// The instance that GetUserSettings fills and SetUserSettings saves.
        /// </summary>
        void Init(ApplicationSettings settings);

        ApplicationSettings ApplicationSettings { get; }

        /// <summary>
        /// Reads the machine-wide settings file into the instance given to Init.
        /// </summary>
        ApplicationSettings GetUserSettings();

        /// <summary>
        /// Writes the instance to the machine-wide settings file.
        /// </summary>
        void SetUserSettings();
    }
}
