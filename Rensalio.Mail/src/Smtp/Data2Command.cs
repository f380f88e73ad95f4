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
			conn.Append( DotStuff( data ) );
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

		/// <summary>
		/// Doubles the point at the start of each line (RFC 5321 4.5.2), so that no line of the
		/// message reads as the end-of-data marker.
		/// </summary>
		private static ByteString DotStuff( ByteString data )
		{
			ByteStringBuilder builder = new ByteStringBuilder( data.Length );
			bool lineStart = true;
			for( int i = 0; i < data.Length; i++ )
			{
				if( lineStart && data[i] == (byte)'.' )
					builder.Append( (byte)'.' );
				builder.Append( data[i] );
				lineStart = data[i] == (byte)'\n';
			}
			return builder.ToByteString();
		}

		//<CRLF>.<CRLF>

		private static readonly ByteString END = (ByteString)"\r\n.\r\n";
	}
}
