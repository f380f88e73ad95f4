/*
 * Opens the message data of an SMTP transaction: writes the DATA line and accepts only the 354
 * reply that asks for the message text.
 */
namespace Rensalio.Mail.Smtp
{
	public class Data1Command : IMailCommand
	{
		public void Send( SmtpConnection conn )
		{
			conn.Append( DATA );
		}

		public bool IsLast
		{
			get { return false; }
		}

		public void CheckResponse( MailConnection response )
		{
			ByteString line = response.ReadLine();
			if( !line.StartWith( SmtpResponseCode._354 ) )
				throw new Common.MailException( "Server return error response.", line );
		}

		//DATA<CRLF>
		private static readonly ByteString DATA = (ByteString)"DATA\r\n";
	}
}
