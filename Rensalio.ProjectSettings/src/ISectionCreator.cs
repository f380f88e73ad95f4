using System;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// Makes a section from its xml (the section element); an empty string gives an empty section.
    /// </summary>
    public interface ISectionCreator
    {
        ISettingsSection Create(string xml);
    }
}
