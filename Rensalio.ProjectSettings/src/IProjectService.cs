using System;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// The service of the open project.
    /// </summary>
    public interface IProjectService
    {
        Guid ProjectID { get; set; }

        string ProjectPath { get; set; }

        ISettingsSection GetSection(string name);

        void SetSection(string name, ISettingsSection section);
    }
}
