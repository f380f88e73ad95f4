/*
 * Performs PLAIN login in one round trip: the caller's command word, a space, the mechanism name,
 * a space and a base64 payload are written to the connection, flushed, and one reply line is read.
 * The constructor fixes the command and the success code that the reply must contain; a reply
 * without that code raises MailException carrying the reply.
 */
using System;
using System.Net;
using System.Security;

using Rensalio.Mail.Common;

namespace Rensalio.Mail.Auth
{
	/// <summary>
	/// Implements PLAIN authentication.
	/// </summary>
	public class PlainAuthProvider : IAuthProvider
	{
		#region Static Fields
		private static readonly ByteString Plain = (ByteString)"PLAIN";		
		private static readonly ByteString CrLf = (ByteString)"\r\n";		
        public static readonly ByteString Space = (ByteString)" ";
		#endregion

		#region Fields
		private ByteString _code1;
		private ByteString _code2;
		private ByteString _command;
		#endregion

		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="command">Authentication command.</param>
		/// <param name="code1">First server response code.</param>
		/// <param name="code2">Server response code of a successful authentication.</param>
		public PlainAuthProvider(ByteString command,ByteString code1,ByteString code2)
		{
			if(command == null){
				throw new ArgumentNullException();
			}
			if(code1 == null){
				throw new ArgumentNullException();
			}
			if(code2 == null){
				throw new ArgumentNullException();
			}

			_code1 = code1;
			_code2 = code2;
			_command = command;
		}

		#endregion

		#region Methods Implementation


		/// <summary>
		/// Authenticates user.
		/// </summary>
		/// <param name="connection">Server connection.</param>
		/// <param name="credentials">User credentials.</param>
		public void Authenticate(MailConnection connection,NetworkCredential credentials)
		{
			if(connection == null){
				throw new ArgumentNullException();
			}
			if(credentials == null){
				throw new ArgumentNullException();
			}
			// An empty user name or password is rejected before anything is written to the
			// connection.
			if(credentials.UserName.Length == 0 || credentials.Password.Length == 0){
				throw new ArgumentOutOfRangeException();
			}

			connection.Append(_command);
			connection.Append(Space);
			connection.Append(Plain);
			connection.Append(Space);

			// Payload is user name, zero byte, user name, zero byte, password; for user "a" and
			// password "b" the bytes 61 00 61 00 62 encode to "YQBhAGI=".
			ByteStringBuilder builder = new ByteStringBuilder();
			builder.Append((ByteString)credentials.UserName);
			builder.Append((byte)0);
			builder.Append((ByteString)credentials.UserName);
			builder.Append((byte)0);
			builder.Append((ByteString)credentials.Password);

			connection.Append(builder.ToByteString().ToBase64());
			connection.Append(CrLf);
			// Without flushing, the buffered command may not reach the server and ReadLine would
			// wait for a reply.
			connection.Flush();

			ByteString response = connection.ReadLine();
			// Contains matches the code anywhere in the line, not only at its start.
			if(!response.Contains(_code2)){
				throw new MailException("Plain authenticatation error.",response);
			}
		}

		#endregion
	}
}
