/*
 * Names a plain list of Mailbox items with no added members.
 */
using System.Collections.Generic;

namespace Rensalio.PopMonger.Mailboxes
{
	public class MailboxCollection : List<Mailbox>
	{
	}
}
