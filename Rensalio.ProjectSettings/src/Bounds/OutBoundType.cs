using System;

namespace Rensalio.ProjectSettings.Bounds
{
    /// <summary>
    /// How an outbound server sends mail.
    /// </summary>
    public enum OutBoundType
    {
        SMTP,
        Express
    }
}
