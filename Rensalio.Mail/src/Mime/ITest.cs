namespace Rensalio.Mail.Mime
{	
	/// <summary>
	/// Implements test interface
	/// </summary>
	public interface ITest
	{
		/// <summary>
		/// Test mime message parsing.
		/// </summary>
		/// <param name="filename">Name of the file holding the message.</param>
		void FromFile(string filename);
	}
}
