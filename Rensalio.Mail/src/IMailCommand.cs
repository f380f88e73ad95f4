namespace Rensalio.Mail
{
    /// <summary>
    /// Provides common methods and properties for mail commands. Mail
    /// commands must implement this interface.
    /// </summary>
	public interface IMailCommand
	{
        /// <summary>
        /// Determines if this is the last command.
        /// </summary>
		bool IsLast{ get; }

        /// <summary>
        /// Checks if the server response is acceptable or not.
        /// </summary>
        /// <param name="response">Connection.</param>
		void CheckResponse(MailConnection response);
	}
}
