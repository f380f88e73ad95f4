namespace Rensalio.Mail
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using Common;
	using Rensalio.Mail.Common;
	using Rensalio.Common.Log;

	/// <summary>
	/// Handles TCP connection to the server.
	/// </summary>
	public class MailConnection : IDisposable
	{
		#region Members
		private const int BufSize = 1024;
		private ByteStringBuilder _bufferBuilderIn = new ByteStringBuilder();
		private Socket _tempSocket;

		#region Protected
		/// <summary>
		/// Socket.
		/// </summary>
		protected Socket _socket;

		/// <summary>
		/// Server port.
		/// </summary>
		protected int _port;

		/// <summary>
		/// If specified than this datetime is used for read, write timeouts.
		/// </summary>
		protected int _timeout = 10000;

		/// <summary>
		/// Server host.
		/// </summary>
		protected string _host;

		/// <summary>
		/// SSL security settings.
		/// </summary>
		protected SecuritySettings _securitySettings = new SecuritySettings();

		/// <summary>
		/// Stream ued for read.
		/// </summary>		
		protected Stream _stream;

		/// <summary>
		/// For logging client and server actions.
		/// </summary>
		protected ILogger _connectionLog;
		#endregion
		#endregion

		/// <summary>
		/// Releases unmanaged resources.
		/// </summary>
		~MailConnection()
		{
			Dispose(false);
		}

		#region PublicMethods
		
		/// <summary>
		/// Gets or sets host name.
		/// </summary>		
		public string Host
		{
			get
			{
				return _host;
			}

			set
			{
				_host = value;
			}
		}

		/// <summary>
		/// Gets or sets server port.
		/// </summary>
		public int Port
		{
			get
			{
				return _port;
			}

			set
			{
				_port = value;
			}
		}

		/// <summary>
		/// If specified than this datetime is used for read, write timeouts.
		/// </summary>
		public int TimeOut
		{
			get
			{
				return _timeout;
			}

			set
			{
				_timeout = value;
			}
		}

		public ILogger MailConnectionLog
		{
			get
			{
				return _connectionLog;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_connectionLog = value;
			}
		}
		/// <summary>
		/// Gets or sets client ceritifcaes used to authenticate client in SSL connection.
		/// </summary>
		public SecuritySettings SecuritySettings
		{
			get { return _securitySettings; }
			set { _securitySettings = value; }
		}
		#endregion

		#region Methods
		public void Flush()
		{
			lock (_streamLocker)
			{
				if (_stream != null && _stream.CanRead && _socket != null && _socket.Connected)
				{
					_stream.Write(_bufferBuilderIn.ToByteString(), 0, _bufferBuilderIn.Count);
					_stream.Flush();
					this._bufferBuilderIn = new ByteStringBuilder();
				}
			}
		}

		/// <summary>
		/// Starts secure(SSL) connection.
		/// </summary>
		/// <param name="domain">Server domain name.</param>
		public void StartSsl(string domain)
		{
			this._connectionLog.Write(
				new LogMes("Try to starting security connection.")
				);
			// Create SSL stream and initialize secure connection
			System.Net.Security.SslStream secureStream = new System.Net.Security.SslStream(
				new NetworkStream(_socket, false),
				true,
				_securitySettings.CertificateValidationCallback,
				_securitySettings.CertificateSelectionCallback
				);

			// Set timeout
			secureStream.ReadTimeout = _timeout;

			try
			{
				secureStream.AuthenticateAsClient(
					domain,
					_securitySettings.ClientSertificates,
					System.Security.Authentication.SslProtocols.Tls | System.Security.Authentication.SslProtocols.Tls11 | System.Security.Authentication.SslProtocols.Tls12,
					_securitySettings.CheckCertificateRevocation
					);
			}
			catch (System.Security.Authentication.AuthenticationException x)
			{
				throw new MailException(x.Message, x);
			}
			catch (System.IO.IOException x)
			{
				throw new MailException(x.Message, x);
			}

			// Check if secure authentication was strarted
			if (secureStream.IsAuthenticated)
			{
				_stream = secureStream;
				this._connectionLog.Write(
                    new LogMes("Security connection was started.")
				);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

        /// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">If true all resources are released, else only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
		}

		public void Append(ByteString bstr)
		{
			if (bstr != null)
			{
				_bufferBuilderIn.Append(bstr);
			}
		}
		/// <summary>
		/// Connects to specified host.
		/// </summary>
		/// <param name="socket">TCP connected socket.</param>
		public virtual void Connect(Socket socket)
		{
			if (socket == null)
			{
				throw new ArgumentNullException("socket");
			}

			// Set socket
			this._socket = socket;
			this._stream = new NetworkStream(_socket);
			this._stream.ReadTimeout = this._timeout;
		}

		/// <summary>
		/// Connects to specified host.
		/// </summary>
		/// <param name="host">Host name or IP address.</param>
		/// <param name="port">Port number.</param>
		/// <returns></returns>
		public virtual bool Connect(string host, int port)
		{
			this._socket = null;
			this._host = host;
			this._port = port;

			bool isNotSocket = true;

			try
			{
				// Connect to host
				IPHostEntry ips = Dns.GetHostEntry(_host);

				foreach (IPAddress ipAddress in ips.AddressList)
				{
					IPEndPoint ep = new IPEndPoint(ipAddress, this._port);
					this._tempSocket = new Socket(ep.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
					try
					{
						this._tempSocket.Connect(ep);
					}
					catch (SocketException)
					{
						// Try the host's next address; the last one's error is reported.
						this._tempSocket.Close();
						if (ipAddress == ips.AddressList[ips.AddressList.Length - 1])
							throw;
						continue;
					}

					if (this._tempSocket.Connected)
					{
						this._socket = _tempSocket;
						this._tempSocket = null;
						break;
					}
				}
			}
			catch (SocketException sx)
			{
				isNotSocket = sx.SocketErrorCode == SocketError.NotSocket;
				if (!isNotSocket)
					throw new MailException(sx.Message, sx);
				isNotSocket = false;
			}

			if (this._socket != null && this._socket.Connected)
			{
				this._stream = new NetworkStream(_socket);
				this._stream.ReadTimeout = this._timeout;
			}
			return isNotSocket;
		}

		/// <summary>
		/// Shut down TCP connection.
		/// </summary>
		public void ShutDown()
		{
			lock (_streamLocker)
			{
				if (_tempSocket != null)
				{
					Close(_tempSocket, null);
				}
				else
				{
					Close(this._socket, this._stream);
				}
			}
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void Close()
		{
			Close(this._socket, this._stream);
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		private void Close(Socket socket, Stream stream)
		{
			if (socket != null)
			{
				if (socket.Connected)
				{
					socket.Shutdown(SocketShutdown.Both);
				}

				socket.Close();

				socket = null;
			}

			if (stream != null)
			{
				stream.Dispose();
				stream = null;
			}
		}

		#region ReadLine

        #region Private
        private byte[] _serverBuffer = new byte[BufSize];
		private int _count;
		private int _offset;
        private readonly object _streamLocker = new object();
        #endregion

		/// <summary>
		/// Reads a line terminated by CRLF.
		/// </summary>
		public ByteString ReadLine()
		{
			ByteStringBuilder dataBuilder = new ByteStringBuilder();

			bool partsReaded = false;

			while (true)
			{
				int diff = _count - _offset;
				if (diff < 2)
				{
					Buffer.BlockCopy(_serverBuffer, _offset, _serverBuffer, 0, diff);
					_offset = 0;
					_count = diff;
					lock (_streamLocker)
					{
						if (_socket != null && _socket.Connected && _stream != null && _stream.CanRead)
						{
							int read = _stream.Read(_serverBuffer, diff, BufSize - diff);
							if (read <= 0)
							{
								throw new AbortException("Underline connection was closed");
							}
							_count += read;
						}
						else
						{
							throw new AbortException("Underline connection was closed");
						}
					}
				}

				int start = _offset;

				while (_offset < _count - 1 )
				{
					if (_serverBuffer[_offset] == Convert.ToByte('\r') & _serverBuffer[_offset + 1] == Convert.ToByte('\n') )
					{
						_offset += 2;

						byte[] b = new byte[_offset - start];
						Buffer.BlockCopy(_serverBuffer, start, b, 0, _offset - start);

						if (!partsReaded)
						{
							return new ByteString(b);
						}

						dataBuilder.Append((ByteString)b);
						partsReaded = false;
						return dataBuilder.ToByteString();
					}
					_offset++;
				}

				if (_count >= 1 && _serverBuffer[_count - 1] == Convert.ToByte('\r'))
				{
					partsReaded = true;
					dataBuilder.Append((ByteString)_serverBuffer, start, _count - 1 - start);
					_serverBuffer[0] = Convert.ToByte('\r');
					this._offset = 0;
					this._count = 1;
				}
				else
				{
					partsReaded = true;
					dataBuilder.Append((ByteString)_serverBuffer, start, _count - start);
					this._offset = 0;
					this._count = 0;
				}
			}
		}
        #endregion Read Line
        /// <summary>
        /// Check if socket is connected.
        /// </summary>
		public bool IsConnected
		{
			get
			{
				lock (_streamLocker)
				{
					if (_socket == null)
					{
						return false;
					}
					return _socket.Connected;
				}
			}
		}
        #endregion
	}
}
