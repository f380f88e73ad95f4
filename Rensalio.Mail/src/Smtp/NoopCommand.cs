/*
 * Implements the SMTP NOOP command: writes the NOOP line and accepts only a 250 reply, so a
 * connection kept in the pool can be checked.
 */
namespace Rensalio.Mail.Smtp
{
	public class NoopCommand : IMailCommand
	{
		public void Send( SmtpConnection conn )
		{
			conn.Append( NOOP );
		}

		public bool IsLast
		{
			get { return true; }
		}

		public void CheckResponse( MailConnection response )
		{
			ByteString line = response.ReadLine();
			if( !line.StartWith( SmtpResponseCode._250 ) )
				throw new Common.MailException( "Server return error response.", line );
		}

		//NOOP<CRLF>
		private static readonly ByteString NOOP = (ByteString)"NOOP\r\n";
	}
}
