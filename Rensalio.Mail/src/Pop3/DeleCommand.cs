/*
 * Writes a request to mark one message for deletion from the constructor, so building the object
 * queues the line; CheckResponse then reads one reply.
 */
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Pop3
{
	public class DeleCommand : IMailCommand
	{
		#region Constructors

		public DeleCommand( Pop3Connection conn, int msgNumber )
		{
			conn.Append( DELE );
			conn.Append( POP3Helper.Space );
			conn.Append( (ByteString)msgNumber.ToString() );
			conn.Append(POP3Helper.CrLf);
		}

		#endregion
		#region IMailCommand Members

		public bool IsLast
		{
			get { return false; }
		}

		public void CheckResponse( MailConnection connection )
		{
			ByteString line = connection.ReadLine();
			// Only a reply starting with the minus marker fails; every other reply counts as
			// success.
			if( line.StartWith( POP3Helper.Minus ) )
				throw new MailException( "Server return error response.", line );
		}

		#endregion


		//DELE<SP>msgnumber<CRLF>
		private static readonly ByteString DELE = (ByteString) "DELE";
	}
}
