using System;

namespace Rensalio.Mail.Mime	
{
	/// <summary>
	/// Implements Mail header creator interface.
	/// </summary>
	public interface IMailHeaderCreator
	{
		/// <summary>
		/// Creates mail header from byte buffer.
		/// </summary>
		/// <param name="data">Byte buffer which containts mail header data.</param>
		/// <returns>Returns parsed MailHeader object.</returns>
		MailHeader Create(ByteString data);
	}
}
