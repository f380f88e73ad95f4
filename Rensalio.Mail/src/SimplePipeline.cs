/*
 * Runs commands one at a time: each added command's buffered text is flushed and its reply checked
 * at once, so Flush has nothing left to do.
 */
using System;

namespace Rensalio.Mail
{
	public class SimplePipeline : IPipeline
	{
		#region State

		private MailConnection _connection;

		#endregion
		#region Constructors

		public SimplePipeline( MailConnection MailConnection )
		{
			if( MailConnection == null )
				throw new ArgumentNullException();

			_connection = MailConnection;
		}

		#endregion
		#region IPipeline Members

		public void AddCommand( IMailCommand command )
		{
			_connection.Flush();
			command.CheckResponse( _connection );
		}

		public void Flush()
		{}

		#endregion
	}
}
