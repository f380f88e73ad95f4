namespace Rensalio.Mail.Common
{
	/// <summary>
	/// Connection security modes.
	/// </summary>
	public enum SecurityMode
	{
		/// <summary>
		/// No connection security.
		/// </summary>
		None = 0,

		/// <summary>
		/// Secure connection over SSL.
		/// </summary>
		UseSLL = 1,

		/// <summary>
		/// Secure connection started with STLS command.
		/// </summary>
		UseSTLS = 2
	}
}
