using System;
using System.Collections.Generic;
using Rensalio.Mail.Common;

namespace Rensalio.Mail.Pop3
{
	/// <summary>
	/// Provide API for execution STAT query
	/// </summary>
	public static class StatCommand
	{
		private static readonly ByteString STAT = "STAT";

		/// <summary>
		/// Get information about messages the format is
		/// +OK 4 27448
		/// Sequence number = total size
		/// </summary>
		/// <param name="connection"></param>
		/// <returns>Returns dictonary where key is message number and value is size of the message</returns>
		public static Dictionary<Int32, Int32> GetMesagesInfo(Pop3Connection connection)
		{
			connection.Append(STAT);
			connection.Append(POP3Helper.CrLf);
			connection.Flush();

			// Read server response
			ByteString response = connection.ReadLine();
			// Pop3 server returns -ERR server message
			if (response.StartWith(POP3Helper.Minus))
			{
				throw new MailException("Server return error response.", response);
			}
			// Get Messages info. 
			// For example response : '+OK 42 101320' ->  Get '42 101320' message begining at position 4
			// find space delimeter
			Dictionary<Int32, Int32> messagesInfo = new Dictionary<Int32, Int32>();
			Int32 spacePosition = response.IndexOf(POP3Helper.Space, 4);
			Int32 crLfPosition = response.IndexOf(POP3Helper.CrLf);
			try
			{
				messagesInfo.Add(Convert.ToInt32((String)response.Substring(4, spacePosition - 4)), Convert.ToInt32((String)response.Substring(spacePosition + 1, crLfPosition - spacePosition - 1)));
			}
			catch (InvalidCastException)
			{
				throw new MailException("Server return error response", response);
			}
			catch (FormatException)
			{
				throw new MailException("Server return error response", response);
			}
			return messagesInfo;
		}
	}
}
