/*
 * Writes the message body and the end-of-data marker, then, as the transaction's last command,
 * accepts only a 250 reply.
 */
namespace Rensalio.Mail.Smtp
{
	public class Data2Command : IMailCommand
	{
		public void Send( SmtpConnection conn, ByteString data )
		{
			conn.Append( data );
			// The marker begins with its own CRLF.
			conn.Append( END );
		}

		public bool IsLast
		{
			get { return true; }
		}

		public void CheckResponse( MailConnection response )
		{
			ByteString line = response.ReadLine();
			if( !line.StartWith( SmtpResponseCode._250 )  )
				throw new Common.MailException( "Server return error response.", line );
		}

		//<CRLF>.<CRLF>

		private static readonly ByteString END = (ByteString)"\r\n.\r\n";
	}
}
