/*
 * Declares MailboxesStub, an empty internal class with no members, in the SyvaRex.PopMongerUI
 * namespace.
 */
using System.ServiceProcess;
using System.Security.Principal;
using Divelements.SandRibbon;

using Rensalio.Scheduler;
using Rensalio.Common;
using Rensalio.PopMonger;
using Rensalio.ProjectSettings;
using System.Windows.Forms;

using SyvaRex;
using SyvaRex.Components;

using SyvaRex.Resources;



namespace SyvaRex.PopMongerUI
{
    internal class MailboxesStub
    {
    }
}
