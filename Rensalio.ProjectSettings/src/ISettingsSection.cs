using System;
using System.Xml;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// One named section of a project file (the element under &lt;sections&gt;).
    /// </summary>
    public interface ISettingsSection
    {
        /// <summary>
        /// The section's document; its root element is the section element.
        /// </summary>
        XmlDocument Document { get; }

        string InnerXml { get; set; }
    }
}
