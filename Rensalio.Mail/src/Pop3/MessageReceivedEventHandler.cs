using Rensalio.Mail.Mime;

namespace Rensalio.Mail.Pop3
{		
	/// <summary>
	/// Represents the method that is called when new message is received from POP3 server.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">Event data.</param>
	public delegate void MessageReceivedEventHandler(object sender, MessageReceivedEventArgs e);
}
