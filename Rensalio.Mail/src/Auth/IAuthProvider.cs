using System;
using System.Net;
using System.Security;

using Rensalio.Mail.Common;

namespace Rensalio.Mail.Auth
{	
	/// <summary>
	/// Smtp authentication types bit flags.
	/// </summary>
	[FlagsAttribute]
	public enum AuthType
	{
		None = 0,

		/// <summary>
		/// Plain authentication.
		/// </summary>
		Plain = 1,

		/// <summary>
		/// Login authetincation.
		/// </summary>
		Login = 2,

		CramMd5 = 4,

		Ntlm = 8,

		Krb5 = 16,

		Krb4 = 32,

		/// <summary>
		/// Automatically chooses the best authentication type.
		/// </summary>
		Auto = 64,

		/// <summary>
		/// Verify Login To POP Database Before Sending Mail
		/// </summary>
		PopBeforeSMTP = 128
	}

	/// <summary>
	/// Implements Authentication provider interface.
	/// </summary>
	public interface IAuthProvider
	{
		/// <summary>
		/// Authenticates user.
		/// </summary>
		/// <param name="connection">SMTP server connection.</param>
		/// <param name="credentials">User credentials.</param>
		void Authenticate(MailConnection connection,NetworkCredential credentials);
	}
}
