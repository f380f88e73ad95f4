/*
 * Gives receive clients async wrappers and cooperative stop and pause control. Derived classes
 * implement Connect, GetMessages, Close and IsConnected. BeginConnect and BeginGetMessages run
 * these on delegate worker threads, and the End methods recover the delegate from the AsyncResult
 * to collect results or exceptions. Stop and pause requests are recorded in _doStop and _doPause,
 * exposed through IsStopFlagEnable and IsPauseFlagEnable, with _stopEvent and _pauseEvent as the
 * signals. OnMessageReceived logs each parsed message and raises MessageReceived.
 */
namespace Rensalio.Mail
{
    using System;
    using System.Collections.ObjectModel;
    using System.Net.Sockets;
    using System.Runtime.CompilerServices;
    using System.Runtime.Remoting.Messaging;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Net.Security;
    using Rensalio.Common.Log;
    using Rensalio.Mail.Common;
    using Rensalio.Mail.Mime;
    using Pop3;
    using Mime;
    using System.Threading;
    /// <summary>
    /// Base class for POP3 and IMAP4 clients.Handles socket connection, server command sending and server response receiving.
    /// </summary>
    public abstract class ReceiveClient
    {
        /// <summary>
        /// The StopGetMessages watcher waits on this event. Nothing in this class sets it, so
        /// onStoped runs only after other code sets it.
        /// </summary>
        protected ManualResetEvent _stopEvent = new ManualResetEvent(false);
        /// <summary>
        /// PauseGetMessages resets this event and ResumeGetMessages sets it.
        /// </summary>
        protected ManualResetEvent _pauseEvent = new ManualResetEvent(false);
        /// <summary>
        /// Occurs when new messages received while monitoring.
        /// </summary>
        public event MessageReceivedEventHandler MessageReceived;
        /// <summary>
        /// For logging client and server actions.
        /// </summary>
        protected ILogger _logger;
        protected bool _doPause;
        protected bool _doStop;
        /// <summary>
        /// BeginConnect clears this flag and ShutDown sets it.
        /// </summary>
        protected bool _isShutDown;

        #region Abstract Methods
        /// <summary>
        /// Closes server connection.
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Connects specified POP3 server.
        /// </summary>		 
        public abstract bool Connect();

        /// <summary>
        /// Gets messages according email id-s in "messageInfos".
        /// </summary>        
        /// <returns>Returns readed messages.</returns>
        public abstract ReadOnlyCollection<MailMessage> GetMessages(MessageInfoCollection infos);

        /// <summary>
        /// Gets whether the client is connected.
        /// </summary>
        public abstract bool IsConnected { get; }

        protected delegate bool ConnectHandler();

        protected delegate ReadOnlyCollection<MailMessage> GetMessagesHandler(MessageInfoCollection infos);


        #endregion

        #region ASYNC

        /// <summary>
        /// Synchronized locks the instance for each marked method, so these calls run one at a time
        /// per client.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IAsyncResult BeginConnect(AsyncCallback callback)
        {
            // Clears any earlier ShutDown request before the new connection attempt.
            this._isShutDown = false;
            ConnectHandler ch = Connect;
            return ch.BeginInvoke(callback, null);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool EndConnect(IAsyncResult result)
        {
            // The result must come from BeginConnect: a result from another source fails the
            // AsyncResult cast, and one from BeginGetMessages leaves ch null. EndInvoke blocks
            // until Connect finishes, keeping the instance lock meanwhile, and rethrows any
            // exception Connect threw.
            ConnectHandler ch = ((AsyncResult)result).AsyncDelegate as ConnectHandler;
            return ch.EndInvoke(result);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public IAsyncResult BeginGetMessages(MessageInfoCollection infos, AsyncCallback callback, object state)
        {
            GetMessagesHandler gmh = GetMessages;
            // state is passed through and comes back as the AsyncState of the result given to the
            // callback.
            return gmh.BeginInvoke(infos, callback, state);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ReadOnlyCollection<MailMessage> EndGetMessages(IAsyncResult result)
        {
            GetMessagesHandler gmh = ((AsyncResult)result).AsyncDelegate as GetMessagesHandler;
            return gmh.EndInvoke(result);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void StopGetMessages(EventHandler onStoped)
        {
            // The flag only requests a stop, and it is not cleared here. A background delegate
            // waits for _stopEvent and then calls onStoped on that worker thread, so this method
            // returns at once.
            this._doStop = true;
            Handler h = delegate()
            {
                this._stopEvent.WaitOne();
                onStoped(this, EventArgs.Empty);
            };
            h.BeginInvoke(null, null);
        }
        private delegate void Handler();
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void PauseGetMessages()
        {
            // The event is reset first so that an earlier Set does not end the wait at once.
            // ResumeGetMessages is synchronized too, so it cannot run during this wait; the call
            // returns after at most one second, or sooner if other code sets _pauseEvent.
            this._pauseEvent.Reset();
            this._doPause = true;
            this._pauseEvent.WaitOne(1000, false);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ResumeGetMessages()
        {
            this._doPause = false;
            // The flag is cleared before the signal, so a waiter released by the event already
            // sees _doPause as false.
            this._pauseEvent.Set();
        }
        #endregion

        protected void OnMessageReceived(MailMessage message)
        {
            // ReceiveLogger must be set first, because _logger is used here without a null check.
            this._logger.Write(
                new LogMes(
                   LogMessageType.Info,
                   Rensalio.Common.LogDetail.Detailed,
                   "Mail successfully parsed.")
               );

            LogMes lm = new LogMes();
            lm.TableName = "Mails";
            lm.LogAction = Rensalio.Common.Log.enums.LogAction.Insert;
            lm.MailID = message.MailGuid;
            lm.Subject = message.Subject;;
            // A message with no From addresses is logged with an empty From.
            if (message.From != null && message.From.Count > 0)
            {
                lm.From = message.From[0].Address;
            }
            else 
            {
                lm.From = "";
            }
            this._logger.Write(lm);

            // Copying the handler first keeps an unsubscribe on another thread from nulling it
            // between the check and the call.
            MessageReceivedEventHandler handler = MessageReceived;
            if (handler != null)
            {
                handler(this, new MessageReceivedEventArgs(message));
            }
        }

        public bool IsStopFlagEnable
        {
            get
            {
                return _doStop;
            }
        }

        public bool IsPauseFlagEnable
        {
            get
            {
                return _doPause;
            }
        }

        /// <summary>
        /// For logging client and server actions.
        /// </summary>
        public ILogger ReceiveLogger
        {
            get
            {
                return _logger;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                _logger = value;
            }
        }

        protected void ConnectionFailed() 
        {
            this._logger.Write(new LogMes("Connection failed."));
        }

        protected void ConnectionSuccess()
        {
            this._logger.Write(new LogMes("Connection success."));
        }

        protected void ConnectionTo(string host) 
        {
            this._logger.Write(new LogMes("Connecting to " + host + "..."));
        }

        protected void ConnectionClosed()
        {
            this._logger.Write(new LogMes("Connection closed."));
        }

        public virtual void ShutDown()
        {
            // This only records the request, and the next BeginConnect clears it again.
            this._isShutDown = true;
        }
    }
}
