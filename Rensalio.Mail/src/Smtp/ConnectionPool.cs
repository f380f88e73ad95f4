/*
 * Holds one process-wide set of outgoing mail connections in an in-use list and a free list, both
 * guarded by _syncObject. GetConnection reuses the first free connection whose settings match the
 * options or builds a new one, and FreeConnection moves it back and stamps the time. The sole
 * instance queues itself on a command broker, and Run loops forever, sending NOOP to every free
 * connection each second and closing those that fail, reply with other than 250, or sit idle too
 * long.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Rensalio.PopMonger.Commands;
using System.Threading;

namespace Rensalio.Mail.Smtp
{
	public class ConnectionPool : ICommand, IDisposable
	{
		#region Methods

		/// <summary>
		/// Private, so the static field holds the only instance; field initializers run first, so
		/// the broker exists when the instance queues itself here.
		/// </summary>
		private ConnectionPool()
		{
			_commandBroker.Enqueue( this );
			_commandBroker.Start();
		}
		#endregion

		#region Properties

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		static ConnectionPool _connectionPool = new ConnectionPool();

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		CommandBrokerService _commandBroker = new CommandBrokerService();

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		List<SmtpConnection> _usesConnections = new List<SmtpConnection>();
		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		List<SmtpConnection> _freeConnections = new List<SmtpConnection>();

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		static readonly ByteString NOOP = (ByteString)"NOOP\r\n";
		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		readonly static ByteString QUIT = (ByteString)"QUIT\r\n";

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		object _syncObject = new object();

		public static ConnectionPool Instanse
		{
			get { return _connectionPool; }
		}

		#endregion

		#region Methods

		public SmtpConnection GetConnection( SendOption options )
		{
			lock( _syncObject )
			{
				// Removing inside the loop is harmless because the method returns right after.
				for( int i = 0; i < _freeConnections.Count; i++ )
				{
					if( CheckConnection( _freeConnections[i], options ) )
					{
						SmtpConnection conn = _freeConnections[i];
						_freeConnections.Remove( conn );
						_usesConnections.Add( conn );
						return conn;
					}
				}
			}
			return CreateConnection( options );
		}

		public SmtpConnection CreateConnection( SendOption options )
		{
			SmtpConnection conn = new SmtpConnection();
			conn.Port = options.Port;
			conn.Host = options.Server;
			conn.SecuritySettings = options.SecuritySettings;
			conn.Credential.UserName = options.Credential.UserName;
			conn.Credential.Password = options.Credential.Password;
			conn.AuthType = options.AuthType;
			conn.TimeOut = options.TimeOut;
			lock( _syncObject )
			{
				_usesConnections.Add( conn );
			}
			return conn;
		}

		public void FreeConnection( SmtpConnection connection )
		{
			if( connection == null )
				throw new ArgumentNullException( "connection" );

			lock( _syncObject )
			{
				// Unknown connections, or ones already freed, are ignored without error.
				if( !_usesConnections.Contains( connection ) )
					return;

				connection.LastFreeTime = DateTime.Now;
				_usesConnections.Remove( connection );
				_freeConnections.Add( connection );
			}
		}
			
		private bool CheckConnection( SmtpConnection connection, SendOption options )
		{
			// Of the security settings only SslProtocols is compared, and the timeout is not
			// compared at all.
			if( connection.AuthType != options.AuthType ||
				connection.Port != options.Port ||
				connection.Host != options.Server ||
				connection.SecuritySettings.SslProtocols != options.SecuritySettings.SslProtocols ||
				connection.Credential.UserName != options.Credential.UserName ||
				connection.Credential.Password != options.Credential.Password )
				return false;
			return true;
		}

		#endregion

		#region ICommand Members

		public void Start()
		{
			_commandBroker.Start();
		}

		public void Stop()
		{
			_commandBroker.Stop();
		}

		public void Pause()
		{
			_commandBroker.Pause();
		}

		public void Resume()
		{
			_commandBroker.Resume();
		}

		void ICommand.Run()
		{
			while( true )
			{
				int i = 0;
				lock( _syncObject )
				{
					int count = _freeConnections.Count;
					for( ; i < count; i++ )
					{
						ByteString line = new ByteString( "" );
						bool isError = false;
						try
						{
							_freeConnections[i].Append( NOOP );
							_freeConnections[i].Flush();
							line = _freeConnections[i].ReadLine();
						}
						catch( Exception )
						{
							isError = true;
						}
						TimeSpan time = ( DateTime.Now - _freeConnections[i].LastFreeTime );
						if( isError || 
							!line.StartWith( SmtpResponseCode._250 ) ||
							(int)time.TotalMinutes > 1)
						{
							SmtpConnection conn = _freeConnections[i];
							_freeConnections.Remove( conn );
							try
							{
								if( conn.IsConnected )
									conn.Append( QUIT );
								conn.Close();
							}
							catch( Exception )
							{}
							// Removal shifts later items down, so both step back to revisit this
							// slot.
							count--;
							i--;
						}
					} 
				}
				// Sleeping outside the lock lets callers take and free connections between sweeps.
				Thread.Sleep( 1000 );
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Stops only the broker; the lists are not touched.
		/// </summary>
		public void Dispose()
		{
			//closed queue thread
			_commandBroker.Stop();
		}

		#endregion
	}
}
