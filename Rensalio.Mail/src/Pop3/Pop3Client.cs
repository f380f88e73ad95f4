using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net;

using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Mail;
using Rensalio.Mail.Auth;
using Rensalio.Mail.Common;
using Rensalio.Mail.Mime;

namespace Rensalio.Mail.Pop3
{
	/// <summary>
	/// Pop3 client class.
	/// </summary>
	public sealed class Pop3Client : ReceiveClient
	{
		#region Member Variables

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _host = string.Empty;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Pop3Connection _connection;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IPipeline _pipeline;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _port;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NetworkCredential _credential;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SecuritySettings _securitySettings = new SecuritySettings();
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private AuthType _authType = AuthType.Auto;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _timeout = 10000;

		private object _shutDownLocker = new object();

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets server host name.
		/// </summary>
		public string Host
		{
			get { return _host; }
			set { _host = value; }
		}

		/// <summary>
		/// Gets or sets server port number.
		/// <exception cref="System.ArgumentOutOfRangeException">Transfered value in imposible integer diapason.</exception>
		/// </summary>
		public int Port
		{
			get { return _port; }
			set 
			{
				if(value < 0)
					throw new ArgumentOutOfRangeException();

				_port = value; 
			}
		}

		public int TimeOut
		{
			get { return _timeout; }
			set { _timeout = value; }
		}

		/// <summary>
		/// Gets or sets POP3 server account credential information used to authenticate sender.
		/// <exception cref="System.ArgumentNullException" >Transfered null.</exception>
		/// </summary>
		public NetworkCredential Credential
		{
			get { return _credential; }
			set 
			{
				if(value == null)
					throw new ArgumentNullException();

				_credential = value; 
			}
		}

		/// <summary>
		/// Gets POP3 server information if GetServerInfo() method was invoked first.
		/// </summary>
		public Pop3ServerInfo ServerInfo
		{
			get { return _connection.ServerInfo; }
		}

		/// <summary>
		/// Gets or sets secure connection method.
		/// </summary>
		public SecuritySettings SecuritySettings
		{
			get { return _securitySettings; }
			set { _securitySettings = value; }
		}

		/// <summary>
		/// Gets if connected to POP3 server.
		/// </summary>
		public override bool IsConnected
		{
			get
			{
				return _connection != null && _connection.IsConnected;
			}
		}

		#endregion

		#region Others

		/// <summary>
		/// Sends NOOP command to server. NOOP command can be used to check if there are new messages in mail box.
		/// </summary>
		public void SendNoop()
		{
			if(_pipeline != null)
				_pipeline.AddCommand(new NoopCommand(_connection));
		}

		/// <summary>
		/// Closes POP3 connection.
		/// </summary>
		public override void Close()
		{
			// Send QUIT command to server and close connection.
			try
			{
				if(_connection == null)
					return;

				if(_pipeline != null && _connection.IsConnected)
				{
					try
					{
						_pipeline.AddCommand(new QuitCommand(_connection));
						_pipeline.Flush();
					}
					catch (Exception ex)
					{
						_logger.Write(new LogMes(LogMessageType.Warning, LogDetail.Detailed, ex.Message));
					}
				}

				_connection.Close();
			}
            catch (Exception) { }

            // Notify about disconnection.
            ConnectionClosed();
		}

		/// <summary>
		/// Starts to connect server and does authentication.
		/// </summary>
		/// <param name="host">host name or IP address.</param>
		/// <param name="port">port number.</param>
		/// <returns>false - if don't succed connet to host or port.</returns>
		public bool Connect(string host, int port)
		{
            try
            {
			    _doStop = false;

                if(_connection != null && _connection.IsConnected)
                    _connection.Close();

			    Host = host;
			    Port = port;
                lock (_shutDownLocker)
                {
                    _connection = new Pop3Connection();
                    _connection.SecuritySettings = SecuritySettings;
                    _connection.MailConnectionLog = _logger;
                    _connection.TimeOut = _timeout;

                    if (_isShutDown)
                    {
                        _connection.ShutDown();
                        return false;
                    }
                }

                // Notify connecting.
                ConnectionTo(this.Host);

                // Connect server.
                if (!_connection.Connect(host, port))
                    return false;

                if (_isShutDown)
                {
                    _connection.ShutDown();
                    return false;
                }

                // Create commands pipline.
                _pipeline = new SimplePipeline(_connection);

                Authenticate();
            }
            catch (Common.MailException ex)
            {
                // Notify failed connection.
                ConnectionFailed();

                // Disconnect send QUIT command if connection started.
                Close();
                throw ex;
            }
            catch (Exception)
            {
                // Notify failed connection.
                ConnectionFailed();

                // Disconnect send QUIT command if connection started.
                Close();
                throw;
            }

		    // Notify success connection.
            ConnectionSuccess();

            return true;
        }

		/// <summary>
		/// Starts to connect server.
		/// </summary>
		/// <returns>false - if don't succed connet to host or port.</returns>
		public override bool Connect()
		{
            bool ret = false;

            try
            {
                ret = Connect(Host, Port);
            }
            catch (Common.AbortException)
            { }

            return ret;
		}

        public override void ShutDown()
        {
            lock(_shutDownLocker)
            {
                if(_connection != null)
                    _connection.ShutDown();

                base.ShutDown();
            }
        }

		/// <summary>
		/// Does authentication using specified authentication method.
		/// </summary>
		/// <exception cref="System.NullReferenceException">Connection or credential object are null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">User name and password must be non null strings with length > 0.</exception>
		public void Authenticate()
		{
            _logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Starting authenticate."));

            if (_authType == AuthType.None) return;

			if(_connection == null || _credential == null)
				throw new NullReferenceException();

			if(_credential.UserName.Length == 0 || _credential.Password.Length == 0)
				throw new ArgumentOutOfRangeException();

            if (_connection.ServerInfo.IsSASLSupported)
            {
                // Try to CRAM-MD5 auth
                if ((_connection.ServerInfo.AuthTypes & Rensalio.Mail.Auth.AuthType.CramMd5) == Rensalio.Mail.Auth.AuthType.CramMd5)
                {
                    CramMd5AuthProvider ap = new CramMd5AuthProvider(POP3Helper.respAuth, POP3Helper.Plus, POP3Helper.Plus);
                    ap.Authenticate(_connection, _credential);
                }
                else if ((_connection.ServerInfo.AuthTypes & AuthType.Login) == AuthType.Login)
                {
                    LoginAuthProvider ap = new LoginAuthProvider(POP3Helper.respAuth, POP3Helper.Plus, POP3Helper.Plus);
                    ap.Authenticate(_connection, _credential);
                }
                else if ((_connection.ServerInfo.AuthTypes & AuthType.Plain) == AuthType.Plain)
                {
                    PlainAuthProvider ap = new PlainAuthProvider(POP3Helper.respAuth, POP3Helper.Plus, POP3Helper.Plus);
                    ap.Authenticate(_connection, _credential);
                }
                else
                {
                    // Initiate pop3 USER and PASS authentication.
                    _pipeline.AddCommand(new UserCommand(_connection, (ByteString)_credential.UserName));
                    _pipeline.AddCommand(new PassCommand(_connection, (ByteString)_credential.Password));
                    _pipeline.Flush();
                }
            }
            else
            {
                // Initiate pop3 USER and PASS authentication.
                _pipeline.AddCommand(new UserCommand(_connection, (ByteString)_credential.UserName));
                _pipeline.AddCommand(new PassCommand(_connection, (ByteString)_credential.Password));
                _pipeline.Flush();
            }

            _logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Authenticate successfully ended"));
		}

		/// <summary>
		/// Gets POP3 server capabilities.
		/// </summary>
		public void GetServerInfo()
		{
			if(_connection == null)
				throw new NullReferenceException();

            _logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Send CAPA command."));

			// Send CAPA command to server.
			try
			{
				CapaCommand.Send(_connection, _connection.ServerInfo);
			}
			catch(MailException)
			{
				_logger.Write(new LogMes(LogMessageType.Warning, LogDetail.Detailed, "CAPA command not implement on this server."));
			}
		}

		/// <summary>
		/// Gets mail boxmessages sizes.
		/// </summary>
		/// <param name="infos">Mail messages collection.</param>
		/// <exception cref="System.NullReferenceException" >null transfered in any argument</exception>
		public void GetMessagesSize(MessageInfoCollection infos)
		{
			if(infos == null)
				throw new ArgumentNullException();

			// Get messages sizes.
			Dictionary<int,int> msgsSizes = GetMessageSize();

			MessageInfo msgInfo;
			// Loop all messages.
			foreach(KeyValuePair<int,int> item in msgsSizes)
			{
				if(infos.ContainsKey(item.Key))
				{
					infos[item.Key].Size = item.Value;
				}
				else
				{
					msgInfo = new MessageInfo();
					msgInfo.Size = item.Value;
					infos.Add(item.Key,msgInfo);
				}
			}
		}

		/// <summary>
		/// Gets specified email message size.
		/// </summary>
		/// <param name="number">Email message index number.</param>
		/// <returns>Returns email message size in bytes.</returns>
		/// <exception cref="System.NullReferenceException" >If there is no connection to POP3 server.</exception>
		public int GetMessageSize(int number)
		{
			if(_connection == null)
				throw new NullReferenceException();

			return ListCommand.Send(_connection,number);
		}

		/// <summary>
		/// Gets mail box messages sizes.
		/// </summary>
		/// <exception cref="System.NullReferenceException" >null transfered in any argument</exception>
		private Dictionary<int,int> GetMessageSize()
		{
			if(_connection == null)
				throw new NullReferenceException();

            _logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Send LIST command."));

			// 1. Get messages sizes.
			return ListCommand.Send(_connection);
		}

		/// <summary>
		/// Gets mail box messages uidls(only UIDL supporting POP3 servers).
		/// </summary>
		/// <param name="infos">Mail messages collection.</param>
		/// <exception cref="System.NullReferenceException" >null transfered in any argument</exception>
		public void GetMessagesUidl(MessageInfoCollection infos)
		{
			if(infos == null)
				throw new ArgumentNullException();

			// Get messages uidls.
			Dictionary<int,ByteString> msgsUidls = GetMessagesUidls();

			MessageInfo msgInfo;
			// Loop all messages.
			foreach(KeyValuePair<int,ByteString> item in msgsUidls)
			{
				if(infos.ContainsKey(item.Key))
				{
					infos[item.Key].Uidl = (string)item.Value;
				}
				else
				{
					msgInfo = new MessageInfo();
					msgInfo.Uidl = (string)item.Value;
					infos.Add(item.Key,msgInfo);
				}
			}
		}

		/// <summary>
		/// Gets specified email message uidl.
		/// </summary>
		/// <param name="number">Email message index number.</param>
		/// <returns>Returns email message uidl.</returns>
		/// <exception cref="System.NullReferenceException" >If there is no connection to POP3 server.</exception>
		public ByteString GetMessageUidl(int number)
		{
			if(_connection == null)
				throw new NullReferenceException();

			return UidlCommand.Send(_connection,number);
		}

		/// <summary>
		/// Gets mail box messages uidls.
		/// </summary>
		/// <exception cref="System.NullReferenceException" >null transfered in any argument</exception>
		private Dictionary<int,ByteString> GetMessagesUidls()
		{
			if(_connection == null)
				throw new NullReferenceException();

			// Get messages uidls.
			return UidlCommand.Send(_connection);
		}

		/// <summary>
		/// Gets specified emails headers.
		/// </summary>
		/// <param name="messages">Emails numbers.</param>
		/// <returns>Returns ReadOnlyCollection of emails messages.</returns>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.NullReferenceException" />
		/// <exception cref="System.ArgumentException" />
		public ReadOnlyCollection<MailMessage> GetMessagesHeaders(int[] messages)
		{
			if(messages == null)
				throw new ArgumentNullException();
			if(_connection == null)
				throw new NullReferenceException();

			List<MailMessage> list = new List<MailMessage>();

            _logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Start TOP command."));
			
			// Create TOP pipeline.
			// Because we get ordered responses from server, we can add all commands at once.
			_stopEvent.Reset();
			// Add commands.
			for(int i=0;i<messages.Length;i++)
			{
				if(_doStop)
				{
                    // Reset stop flag.
					_doStop = false;
					break;
				}
                if (_doPause)
                {
                    _pauseEvent.Set();
                    _pauseEvent.Reset();
                    _pauseEvent.WaitOne();
                }

				MailMessage msg = new MailMessage();
				list.Add(msg);
				_pipeline.AddCommand(new TopCommand(_connection,messages[i],0,msg));
			}
			_stopEvent.Set();
			// Send TOP pipeline.
			_pipeline.Flush();

			return new ReadOnlyCollection<MailMessage>(list);
		}

		/// <summary>
		/// Gets messages headers for new messages from message information collection.
		/// </summary>
		/// <param name="infos">Messages information.</param>
		/// <returns>Returns ReadOnlyCollection of emails messages.</returns>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.NullReferenceException" />
		/// <exception cref="System.ArgumentException" />
		public ReadOnlyCollection<MailMessage> GetMessagesHeaders(MessageInfoCollection infos)
		{
			if(infos == null)
				throw new ArgumentNullException();
			if(_connection == null)
				throw new NullReferenceException();

			List<MailMessage> list = new List<MailMessage>();

            _logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Send TOP command."));
			
			_stopEvent.Reset();
			// Loop all messages.
			foreach(KeyValuePair<int,MessageInfo> item in infos)
			{
				if(_doStop)
				{
                    // Reset stop flag.
                    _doStop = false;
					break;
				}

				MailMessage msg = new MailMessage();
				list.Add(msg);
				_pipeline.AddCommand(new TopCommand(_connection,item.Key,0,msg));
			}
			_stopEvent.Set();
			// Send TOP pipeline.
			_pipeline.Flush();

			return new ReadOnlyCollection<MailMessage>(list);
		}

		/// <summary>
		/// Gets specified emails from POP3 Mail Box.
		/// </summary>
		/// <param name="messages">Emails numbers.</param>
		/// <returns>Returns ReadOnlyCollection of emails messages.</returns>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.NullReferenceException" />
		/// <exception cref="System.ArgumentException" />
		public ReadOnlyCollection<MailMessage> GetMessages(int[] messages)
		{
			if(messages == null)
				throw new ArgumentNullException();
			if(_connection == null)
				throw new NullReferenceException();

			List<MailMessage> list = new List<MailMessage>();

            _logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Send RETR command."));
			
			// Create RETR pipeline.
			// Because we get ordered responses from server, we can add all commands at once.
			_stopEvent.Reset();
			// Add commands.
			for(int i=0;i<messages.Length;i++)
			{
				if(_doStop)
				{
                    // Reset stop flag.
                    _doStop = false;
					break;
				}

				MailMessage msg = new MailMessage();
				list.Add(msg);
				_pipeline.AddCommand(new RetrCommand(_connection,messages[i],msg,new RetrCommand.NewMailParsedDelegate(OnMessageReceived),this));
			}
			_stopEvent.Set();
			// Send RETR pipeline.
			_pipeline.Flush();

			return new ReadOnlyCollection<MailMessage>(list);
		}

		/// <summary>
		/// Gets messages for new messages from message information collection.
		/// </summary>
		/// <param name="infos">Messages information.</param>
		/// <returns>Returns ReadOnlyCollection of emails messages.</returns>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.NullReferenceException" />
		/// <exception cref="System.ArgumentException" />
		public override ReadOnlyCollection<MailMessage> GetMessages(MessageInfoCollection infos)
		{
			if(infos == null)
				throw new ArgumentNullException();
			if(_connection == null)
				throw new NullReferenceException();

			List<MailMessage> list = new List<MailMessage>();

			_stopEvent.Reset();
			// Loop all messages.
			foreach(KeyValuePair<int,MessageInfo> item in infos)
			{
				if(_doStop)
				{
                    // Reset stop flag.
                    _doStop = false;
					break;
				}

				MailMessage msg = new MailMessage();
				// Set UIDL for message.
				msg.ActionInfo.UidlInMailBox = item.Value.Uidl;
				list.Add(msg);
				// Create RETR command.
                _logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Send RETR command for " + item.Key.ToString() + " message."));
				_pipeline.AddCommand(new RetrCommand(_connection,item.Key,msg, new RetrCommand.NewMailParsedDelegate(OnMessageReceived),this));
			}

            // Reset stop flag if true.
			if(_doStop)
				_doStop = false;
			_stopEvent.Set();
			// Send RETR pipeline.
			_pipeline.Flush();

			return new ReadOnlyCollection<MailMessage>(list);
		}

		/// <summary>
		/// Marks specified email for deletion from POP3 server.
		/// </summary>
		/// <param name="message">Message number to mark as deleted.</param>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.NullReferenceException" />
		/// <exception cref="System.ArgumentException" />
		public void DeleteMessage(int message)
		{
			if(_connection == null)
				throw new NullReferenceException();
			
			_logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Send DELE command."));
			
			DeleCommand cmd = new DeleCommand(_connection,message);
			_pipeline.AddCommand(cmd);
			_pipeline.Flush();
		}

		/// <summary>
		/// Marks specified emails for deletion from POP3 server.
		/// </summary>
		/// <param name="messages">Mail messages numbers.</param>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.NullReferenceException" />
		/// <exception cref="System.ArgumentException" />
		public void DeleteMessages(int[] messages)
		{
			if(messages == null)
				throw new ArgumentNullException();
			if(_connection == null)
				throw new NullReferenceException();

			// Add commands.
			for(int i=0;i<messages.Length;i++)
			{
				_logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Delete " + (i+1).ToString() + " message."));
				_pipeline.AddCommand(new DeleCommand(_connection,messages[i]));
			}
			_pipeline.Flush();
		}

		/// <summary>
		/// Marks specified emails for deletion from POP3 server.
		/// </summary>
		/// <param name="infos">Mail messages information.</param>
		/// <exception cref="System.ArgumentNullException" />
		/// <exception cref="System.NullReferenceException" />
		/// <exception cref="System.ArgumentException" />
		public void DeleteMessages(MessageInfoCollection infos)
		{
			if(infos == null)
				throw new ArgumentNullException();
			if(_connection == null)
				throw new NullReferenceException();

			_logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Send DELE command."));

			foreach(KeyValuePair<int,MessageInfo> item in infos)
			{
				_logger.Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Delete " + item.Key.ToString() + " messages."));
				_pipeline.AddCommand(new DeleCommand(_connection,item.Key));
			}
			_pipeline.Flush();
		}

		#endregion
	}
}
