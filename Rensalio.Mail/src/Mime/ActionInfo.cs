namespace Rensalio.Mail.Mime
{
	/// <summary>
	/// Specifies information about actions related with email message.
	/// This class is intended for internal library use only, because
	/// it contains a number person properties.
	/// </summary>
	public sealed class ActionInfo
	{
		private bool _markForDelete;
		private string _numberInMailBox;
		private string _uidlInMailBox;

		/// <summary>
		/// If true message will be marked as deleted from POP3 server.
		/// Messages marked as deleted from POP3 server will not be available for download anymore.
		/// </summary>
		public bool MarkForDelete
		{
			get { return _markForDelete; }
			set { _markForDelete = value; }
		}

		/// <summary>
		/// Gest or sets this email number in downloaded mail box.
		/// </summary>
		public string NumberInMailBox
		{
			get { return _numberInMailBox; }
			set { _numberInMailBox = value; }
		}

		/// <summary>
		/// Gest or sets this email uidl in downloaded mail box.
		/// </summary>
		public string UidlInMailBox
		{
			get { return _uidlInMailBox; }
			set { _uidlInMailBox = value; }
		}
	}
}
