/*
 * Sets up a POP3 session on top of MailConnection. Connect opens the TCP socket through the base
 * class and then picks a path from SslProtocols: TLS from the first byte, a later upgrade with
 * STLS, or plain text. Each path reads the server greeting under a time limit and stores any
 * bracketed timestamp. CAPA is given _serverInfo, whose IsSTLSSupported flag the STLS path then
 * reads.
 */
namespace Rensalio.Mail.Pop3
{
	using System;
	using Rensalio.Common.Log;
	using Rensalio.Mail.Common;
	using Rensalio.Mail.Mime;
	using Rensalio.Common;

	/// <summary>
	/// Represents a connection to a POP3 server.
	/// </summary>
	public class Pop3Connection : MailConnection
	{
		private ByteString _serverTimestamp = new ByteString("");
		private Pop3ServerInfo _serverInfo = new Pop3ServerInfo();


		/// <summary>
		/// Server timestamp that is sent after <b>+OK</b> reply.
		/// </summary>
		public ByteString ServerTimestamp
		{
			get
			{
				return _serverTimestamp;
			}
		}

		/// <summary>
		/// POP3 server info.
		/// </summary>
		public Pop3ServerInfo ServerInfo
		{
			get
			{
				return _serverInfo;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_serverInfo = value;
			}
		}
		public override bool Connect(string host, int port)
		{
			// The base method returns false only when the socket error is NotSocket. Every other
			// socket failure is thrown as MailException.
			if (!base.Connect(host, port))
			{ 
				return false;
			}

			//Start secure connection immediately, no command needed
			if (_securitySettings.SslProtocols != System.Security.Authentication.SslProtocols.None &&
				_securitySettings.SslProtocols != System.Security.Authentication.SslProtocols.Tls)
			{
				// Start secure authentication
				this.StartSsl(host);
				// The greeting is read after the handshake, so it arrives over the encrypted
				// stream.
				ReadTimeStampWithTimeot();
			}
			//Send STLS command to start secure connection
			else if (_securitySettings.SslProtocols == System.Security.Authentication.SslProtocols.Tls)
			{
				// Here the greeting and CAPA travel over plain TCP, and the handshake starts only
				// after STLS is sent. StartSsl requests TLS 1.0 to 1.2 in every case; SslProtocols
				// only chooses the path.
				ReadTimeStampWithTimeot();
				try
				{
					this.SendCapa();
				}
				catch (MailException)
				{
				}

				if (this._serverInfo.IsSTLSSupported)
				{
					StlsCommand.Send(this);
					this.StartSsl(host);
				}
				else
				{
					throw new MailException("STLS Command not supported.");
				}
			}

			else
			{
				ReadTimeStampWithTimeot();
				try
				{
					this.SendCapa();
				}
				catch (MailException)
				{
				}
			}
			return true;
		}

        private delegate void WorkDelegate();

        #region Timers
        /// <summary>
        /// Runs ReadTimestamp through a thread-pool delegate and waits up to _timeout ms. If the
        /// read has not finished by then, MailException is thrown while the read keeps running.
        /// EndInvoke rethrows any exception from ReadTimestamp, such as its MailException on a "-"
        /// reply.
        /// </summary>
        private void ReadTimeStampWithTimeot()
        {
            WorkDelegate readTimeStamp = new WorkDelegate(this.ReadTimestamp);
            IAsyncResult ar = readTimeStamp.BeginInvoke(null, null);
            if (!ar.IsCompleted)
            {
                ar.AsyncWaitHandle.WaitOne(_timeout, false);
                if (!ar.IsCompleted)
                {
                    throw new MailException("Timeout detected.");
                }
            }
            readTimeStamp.EndInvoke(ar);
        }
        private void ReadTimestamp()
        {
            bool isConnectionOnline = true;
            ByteString resp = null;
            try
            {
                resp = this.ReadLine();
            }
            catch (AbortException)
            {
                isConnectionOnline = false;
            }
            // A closed connection ends the read quietly and leaves ServerTimestamp unchanged.
            if (!isConnectionOnline)
            {
                return;
            }
            if (resp.StartWith(POP3Helper.Minus))
            {
                throw new MailException("Server return error response.", resp);
            }
            int startpos = resp.IndexOf(new ByteString("<"));
            if (startpos != -1)
            {
                int endpos = resp.LastIndexOf(new ByteString(">"));
                if (endpos != -1)
                {
                    // Takes the text between the first "<" and the last ">". For "+OK <ab>",
                    // startpos is 4 and endpos is 7, so Substring(5, 2) gives "ab". If either
                    // bracket is missing, the timestamp stays as it was.
                    _serverTimestamp = resp.Substring((startpos + 1), (endpos - startpos - 1));

                }
            }
        }
        #endregion Timers
        /// <summary>
        /// Send Capa command
        /// </summary>
		private void SendCapa()
		{
			// A MailException from CAPA is logged and swallowed, so servers without CAPA can still
			// connect.
			try
			{
				this._connectionLog.Write(
					new LogMes(
					LogMessageType.Info,
					LogDetail.Detailed,
					"Send CAPA command.")
					);
				CapaCommand.Send(this, this._serverInfo);
			}
			catch (MailException)
			{
                this._connectionLog.Write(
					new LogMes(
					LogMessageType.Error,
					LogDetail.Detailed,
					"Capa command not implement on this Server")
					);
		    }
        }
	}

}
