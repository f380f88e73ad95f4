/*
 * Carries one message's size and unique id from a retrieval server; the constructors set either,
 * both or neither, leaving an unset one at zero or null.
 */
namespace Rensalio.Mail.Pop3
{
	public sealed class MessageInfo
	{
		#region State

		private int _size;
		private string _uidl;

		#endregion
		#region Properties

		public int Size
		{
			get { return _size; }
			set { _size = value; }
		}

		public string Uidl
		{
			get { return _uidl; }
			set { _uidl = value; }
		}

		#endregion
		#region Constructors

		public MessageInfo()
		{
		}

		public MessageInfo(int size)
		{
			_size = size;
		}

		public MessageInfo(string uidl)
		{
			_uidl = uidl;
		}

		public MessageInfo(int size, string uidl)
		{
			_size = size;
			_uidl = uidl;
		}

		#endregion
	}
}
