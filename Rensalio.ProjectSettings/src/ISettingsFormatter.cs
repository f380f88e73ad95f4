using System;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// Converts the text of a project file of an older format into the current (3.0) format.
    /// Throws ConvertException when the text is not of its format.
    /// </summary>
    public interface ISettingsFormatter
    {
        string Format(string text);
    }
}
