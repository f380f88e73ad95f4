/*
 * Writes the envelope sender line, the address inside angle brackets plus an optional 8-bit body
 * parameter, then accepts only a 250 reply; IsLast is false, so more commands follow.
 */
using Rensalio.Mail.Pop3;

namespace Rensalio.Mail.Smtp
{
	public class MailFromCommand : IMailCommand
	{
		public void Send( SmtpConnection conn, ByteString data, bool use8BitMime )
		{
			conn.Append( MAILFROM );
			conn.Append( LEFTC );
			conn.Append( data );
			conn.Append( RIGHTC );

			// The flag alone decides; nothing here checks that the server offered the extension.
			if( use8BitMime )
				conn.Append( _8BITMIME );

			conn.Append( POP3Helper.CrLf );
		}

		public bool IsLast
		{
			get { return false; }
		}

		public void CheckResponse( MailConnection response )
		{
			ByteString line = response.ReadLine();
			if( !line.StartWith( SmtpResponseCode._250 ) )
				throw new Common.MailException( "Server return error response.", line );
		}

		//MAIL FROM:<sender> [BODY=8BITMIME]<CRLF>

		static readonly ByteString MAILFROM		= (ByteString)"MAIL FROM:";
		static readonly ByteString _8BITMIME	= (ByteString)" BODY=8BITMIME";
		static readonly ByteString LEFTC		= (ByteString)"<";
		static readonly ByteString RIGHTC		= (ByteString)">";
	}
}
