/*
 * Holds what a retrieval server reported it supports: one flag per capability, the login delay and
 * expire time as integers, the authentication types, and any capability names the library did not
 * recognise. Every property has a public getter and an internal setter, so code inside the library
 * fills the object in while callers only read it. Nothing is validated or cross-checked, and each
 * value stays at its default of false, zero or an empty list until it is set.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using Rensalio.Mail.Auth;

namespace Rensalio.Mail.Pop3
{
	/// <summary>
	/// A fresh instance reports no capabilities at all, so a server that was never asked looks the
	/// same as one that supports nothing.
	/// </summary>
	public class Pop3ServerInfo
	{
		#region State

		/// <summary>
		/// Backing fields are hidden from the debugger so that only the matching properties show
		/// when an instance is inspected.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isPipeliningSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isTopSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isUserSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isUidlSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isLoginDelaySupported;

		/// <summary>
		/// Stored apart from _isLoginDelaySupported; setting one never changes the other, so check
		/// the flag before trusting the number.
		/// </summary>
		private int _loginDelay;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isExpireSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _expireTime;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isRespCodesSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isAuthRespCodesSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isXMangleSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isXMarcoSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isInUseSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isSysTempSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isSysPermSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isSASLSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isSTLSSupported;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AuthType authTypes;

		/// <summary>
		/// Starts as an empty read-only wrapper over a new list, so UnknownExtensions is not null
		/// unless the internal setter assigns null; callers cannot add or remove items through it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ReadOnlyCollection<ByteString> _unknownExtensions = new ReadOnlyCollection<ByteString>( new System.Collections.Generic.List<ByteString>() );

		#endregion

		#region Properties

		public bool IsPipeliningSupported
		{
			get { return _isPipeliningSupported; }
			internal set { _isPipeliningSupported = value; }
		}

		public bool IsTopSupported
		{
			get { return _isTopSupported; }
			internal set { _isTopSupported = value; }
		}

		public bool IsUserSupported
		{
			get { return _isUserSupported; }
			internal set { _isUserSupported = value; }
		}

		public bool IsUidlSupported
		{
			get { return _isUidlSupported; }
			internal set { _isUidlSupported = value; }
		}

		public bool IsLoginDelaySupported
		{
			get { return _isLoginDelaySupported; }
			internal set { _isLoginDelaySupported = value; }
		}

		public int LoginDelay
		{
			get { return _loginDelay; }
			internal set { _loginDelay = value; }
		}

		public bool IsExpireSupported
		{
			get { return _isExpireSupported; }
			internal set { _isExpireSupported = value; }
		}

		public int ExpireTime
		{
			get { return _expireTime; }
			internal set { _expireTime = value; }
		}

		public bool IsAuthRespCodesSupported
		{
			get { return _isAuthRespCodesSupported; }
			internal set { _isAuthRespCodesSupported = value; }
		}

		public bool IsRespCodesSupported
		{
			get { return _isRespCodesSupported; }
			internal set { _isRespCodesSupported = value; }
		}

		public bool IsXMangleSupported
		{
			get { return _isXMangleSupported; }
			internal set { _isXMangleSupported = value; }
		}

		public bool IsXMarcoSupported
		{
			get { return _isXMarcoSupported; }
			internal set { _isXMarcoSupported = value; }
		}

		public bool IsInUseSupported
		{
			get { return _isInUseSupported; }
			internal set { _isInUseSupported = value; }
		}

		public bool IsSysTempSupported
		{
			get { return _isSysTempSupported; }
			internal set { _isSysTempSupported = value; }
		}

		public bool IsSysPermSupported
		{
			get { return isSysPermSupported; }
			internal set { isSysPermSupported = value; }
		}

		public bool IsSASLSupported
		{
			get { return _isSASLSupported; }
			internal set { _isSASLSupported = value; }
		}

		public bool IsSTLSSupported
		{
			get { return _isSTLSSupported; }
			internal set { _isSTLSSupported = value; }
		}

		public AuthType AuthTypes
		{
			get { return authTypes; }
			internal set { authTypes = value; }
		}


		public ReadOnlyCollection<ByteString> UnknownExtensions
		{
			get { return _unknownExtensions; }
			internal set { _unknownExtensions = value; }
		}


		#endregion
	}
}
