/*
 * Writes a keep-alive request into the connection's buffer from the constructor and treats any
 * reply not beginning with the minus marker as success; IsLast is true.
 */
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Pop3
{
	public class NoopCommand : IMailCommand
	{
		#region Constructor

		public NoopCommand( Pop3Connection conn )
		{
			conn.Append( NOOP );
		}

		#endregion

		#region IMailCommand Members

		public bool IsLast
		{
			get { return true; }
		}

		public void CheckResponse( MailConnection connection )
		{
			ByteString line = connection.ReadLine();
			if( line.StartWith( POP3Helper.Minus ) )
				throw new MailException( "Server return error response.", line );
		}

		//NOOP<CRLF>
		static readonly ByteString NOOP = (ByteString) "NOOP\r\n";

		#endregion
	}
}
