/*
 * Stores three SMTP server capabilities (pipelining, TLS and authentication types) as plain
 * settable properties with no checks.
 */
using System.Diagnostics;
using Rensalio.Mail.Auth;

namespace Rensalio.Mail.Smtp
{
	/// <summary>
	/// Contain information of smtp server
	/// </summary>
	public sealed class SmtpServerInfo
	{
		/// <summary>
		/// DebuggerBrowsable hides each backing field so the debugger shows only the matching
		/// property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isPipeliningSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isTlsSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AuthType _authTypes;

		public bool IsPipeliningSupported
		{
			get { return _isPipeliningSupported; }
			set { _isPipeliningSupported = value; }
		}

		public bool IsTlsSupported
		{
			get { return _isTlsSupported; }
			set { _isTlsSupported = value; }
		}

		public AuthType AuthType
		{
			get { return _authTypes; }
			set { _authTypes = value; }
		}
	}
}
