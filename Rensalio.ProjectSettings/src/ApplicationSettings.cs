using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Rensalio.ProjectSettings.Bounds;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// The settings of the program and the scheduler service: scalar options, the bounce
    /// failures list and the server pools. Servers that belong to the open project are kept
    /// in the project pools; the others are machine-wide (saved by ApplicationSettingService).
    /// </summary>
    public class ApplicationSettings
    {
        #region Members

        private int _operationTimeOut = 60;
        private int _retryFailConnection = 1;
        private int _intervalSeconds = 10;
        private bool _loopPrevention = true;
        private int _loopEmails = 5;
        private int _loopMinutes = 60;
        private bool _wizadShowMessage = true;
        private bool _wizadEnable = true;
        private bool _showTaskEditMessageBox = true;
        private string _phpLocation = string.Empty;
        private string _mailerLocation = string.Empty;

        private List<string> _failuresList = new List<string>(new string[] {
            "Undeliverable*",
            "Undelivered Mail Returned to Sender*",
            "Delivery Status Notification (Failure)*",
            "Mail delivery failed*",
            "Returned mail*",
            "Delivery failure*" });

        private List<Inbound> _inBounds = new List<Inbound>();
        private List<Inbound> _projectInBounds = new List<Inbound>();
        private List<OutBound> _outBounds = new List<OutBound>();
        private List<OutBound> _projectOutBounds = new List<OutBound>();
        private List<Proxy> _proxies = new List<Proxy>();

        private ReadOnlyCollection<Inbound> _inBoundPool;
        private ReadOnlyCollection<Inbound> _projectInboundPool;
        private ReadOnlyCollection<OutBound> _outBoundPool;
        private ReadOnlyCollection<OutBound> _projectOutBoundPool;
        private ReadOnlyCollection<Proxy> _proxyPool;

        #endregion

        #region Constructors

        public ApplicationSettings()
        {
            _inBoundPool = new ReadOnlyCollection<Inbound>(_inBounds);
            _projectInboundPool = new ReadOnlyCollection<Inbound>(_projectInBounds);
            _outBoundPool = new ReadOnlyCollection<OutBound>(_outBounds);
            _projectOutBoundPool = new ReadOnlyCollection<OutBound>(_projectOutBounds);
            _proxyPool = new ReadOnlyCollection<Proxy>(_proxies);
        }

        #endregion

        #region Events

        public event EventHandler<InBoundEventArgs> InBoundCreated;
        public event EventHandler<InBoundEventArgs> InBoundChanged;
        public event EventHandler<InBoundEventArgs> InBoundDeleted;

        public event EventHandler<OutBoundEventArgs> OutBoundCreated;
        public event EventHandler<OutBoundEventArgs> OutBoundChanged;
        public event EventHandler<OutBoundEventArgs> OutBoundDeleted;

        public event EventHandler<ProxyEventArgs> ProxyCreated;
        public event EventHandler<ProxyEventArgs> ProxyChanged;
        public event EventHandler<ProxyEventArgs> ProxyDeleted;

        #endregion

        #region Scalar settings

        /// <summary>
        /// Seconds a network operation may take.
        /// </summary>
        public int OperationTimeOut
        {
            get { return _operationTimeOut; }
            set { _operationTimeOut = value; }
        }

        public int RetryFailConnection
        {
            get { return _retryFailConnection; }
            set { _retryFailConnection = value; }
        }

        /// <summary>
        /// Seconds between connection retries.
        /// </summary>
        public int IntervalSeconds
        {
            get { return _intervalSeconds; }
            set { _intervalSeconds = value; }
        }

        public bool LoopPrevention
        {
            get { return _loopPrevention; }
            set { _loopPrevention = value; }
        }

        public int LoopEmails
        {
            get { return _loopEmails; }
            set { _loopEmails = value; }
        }

        public int LoopMinutes
        {
            get { return _loopMinutes; }
            set { _loopMinutes = value; }
        }

        public bool WizadShowMessage
        {
            get { return _wizadShowMessage; }
            set { _wizadShowMessage = value; }
        }

        public bool WizadEnable
        {
            get { return _wizadEnable; }
            set { _wizadEnable = value; }
        }

        public bool ShowTaskEditMessageBox
        {
            get { return _showTaskEditMessageBox; }
            set { _showTaskEditMessageBox = value; }
        }

        public string PhpLocation
        {
            get { return _phpLocation; }
            set { _phpLocation = value == null ? string.Empty : value; }
        }

        public string MailerLocation
        {
            get { return _mailerLocation; }
            set { _mailerLocation = value == null ? string.Empty : value; }
        }

        /// <summary>
        /// Subjects (wildcards allowed) of bounce messages.
        /// </summary>
        public List<string> FailuresList
        {
            get { return _failuresList; }
        }

        #endregion

        #region Pools

        public ReadOnlyCollection<Inbound> InBoundPool
        {
            get { return _inBoundPool; }
        }

        public ReadOnlyCollection<Inbound> ProjectInboundPool
        {
            get { return _projectInboundPool; }
        }

        public ReadOnlyCollection<OutBound> OutBoundPool
        {
            get { return _outBoundPool; }
        }

        public ReadOnlyCollection<OutBound> ProjectOutBoundPool
        {
            get { return _projectOutBoundPool; }
        }

        public ReadOnlyCollection<Proxy> ProxyPool
        {
            get { return _proxyPool; }
        }

        #endregion

        #region Inbound methods

        public void AddInBound(Inbound inbound)
        {
            if (inbound == null)
                throw new ArgumentNullException("inbound");

            if (inbound.IsProject)
                _projectInBounds.Add(inbound);
            else
                _inBounds.Add(inbound);

            if (InBoundCreated != null)
                InBoundCreated(this, new InBoundEventArgs(inbound));
        }

        public void ChangeInBound(Inbound inbound)
        {
            if (inbound == null)
                throw new ArgumentNullException("inbound");

            List<Inbound> list = inbound.IsProject ? _projectInBounds : _inBounds;
            int index = list.FindIndex(delegate(Inbound item) { return item.Id == inbound.Id; });
            if (index < 0)
                return;
            list[index] = inbound;

            if (InBoundChanged != null)
                InBoundChanged(this, new InBoundEventArgs(inbound));
        }

        public void DeleteInBound(Inbound inbound)
        {
            if (inbound == null)
                throw new ArgumentNullException("inbound");

            if (!RemoveById(_inBounds, inbound.Id) && !RemoveById(_projectInBounds, inbound.Id))
                return;

            if (InBoundDeleted != null)
                InBoundDeleted(this, new InBoundEventArgs(inbound));
        }

        /// <summary>
        /// True when a server with the same id is in a pool.
        /// </summary>
        public bool ExistInbound(Inbound inbound)
        {
            return FindById(_inBounds, inbound.Id) != null || FindById(_projectInBounds, inbound.Id) != null;
        }

        /// <summary>
        /// True when a server with the same address, port and security is in a pool.
        /// </summary>
        public bool ExistInboundWithSameSettings(Inbound inbound)
        {
            return GetInboundWithSameSettings(inbound) != null;
        }

        public Inbound GetInboundWithSameSettings(Inbound inbound)
        {
            List<Inbound> all = new List<Inbound>(_inBounds);
            all.AddRange(_projectInBounds);
            for (int i = 0; i < all.Count; i++)
            {
                if (string.Equals(all[i].Server, inbound.Server, StringComparison.OrdinalIgnoreCase) &&
                    all[i].Port == inbound.Port &&
                    all[i].SecuritySettings.SslProtocols == inbound.SecuritySettings.SslProtocols)
                    return all[i];
            }
            return null;
        }

        #endregion

        #region Outbound methods

        public void AddOutBound(OutBound outBound)
        {
            if (outBound == null)
                throw new ArgumentNullException("outBound");

            if (outBound.IsProject)
                _projectOutBounds.Add(outBound);
            else
                _outBounds.Add(outBound);

            if (OutBoundCreated != null)
                OutBoundCreated(this, new OutBoundEventArgs(outBound));
        }

        public void ChangeOutBound(OutBound outBound)
        {
            if (outBound == null)
                throw new ArgumentNullException("outBound");

            List<OutBound> list = outBound.IsProject ? _projectOutBounds : _outBounds;
            int index = list.FindIndex(delegate(OutBound item) { return item.Id == outBound.Id; });
            if (index < 0)
                return;
            list[index] = outBound;

            if (OutBoundChanged != null)
                OutBoundChanged(this, new OutBoundEventArgs(outBound));
        }

        public void DeleteOutBound(OutBound outBound)
        {
            if (outBound == null)
                throw new ArgumentNullException("outBound");

            if (!RemoveById(_outBounds, outBound.Id) && !RemoveById(_projectOutBounds, outBound.Id))
                return;

            if (OutBoundDeleted != null)
                OutBoundDeleted(this, new OutBoundEventArgs(outBound));
        }

        #endregion

        #region Proxy methods

        public void AddProxy(Proxy proxy)
        {
            if (proxy == null)
                throw new ArgumentNullException("proxy");

            _proxies.Add(proxy);

            if (ProxyCreated != null)
                ProxyCreated(this, new ProxyEventArgs(proxy));
        }

        public void ChangeProxy(Proxy proxy)
        {
            if (proxy == null)
                throw new ArgumentNullException("proxy");

            int index = _proxies.FindIndex(delegate(Proxy item) { return item.Id == proxy.Id; });
            if (index < 0)
                return;
            _proxies[index] = proxy;

            if (ProxyChanged != null)
                ProxyChanged(this, new ProxyEventArgs(proxy));
        }

        public void DeleteProxy(Proxy proxy)
        {
            if (proxy == null)
                throw new ArgumentNullException("proxy");

            int index = _proxies.FindIndex(delegate(Proxy item) { return item.Id == proxy.Id; });
            if (index < 0)
                return;
            _proxies.RemoveAt(index);

            if (ProxyDeleted != null)
                ProxyDeleted(this, new ProxyEventArgs(proxy));
        }

        #endregion

        #region Reload

        /// <summary>
        /// Takes the machine-wide settings of source (as read from the settings file) into this
        /// instance; the servers that leave and come raise the Deleted and Created events.
        /// The project pools stay as they are.
        /// </summary>
        internal void Reload(ApplicationSettings source)
        {
            _operationTimeOut = source._operationTimeOut;
            _retryFailConnection = source._retryFailConnection;
            _intervalSeconds = source._intervalSeconds;
            _loopPrevention = source._loopPrevention;
            _loopEmails = source._loopEmails;
            _loopMinutes = source._loopMinutes;
            _wizadShowMessage = source._wizadShowMessage;
            _wizadEnable = source._wizadEnable;
            _showTaskEditMessageBox = source._showTaskEditMessageBox;
            _phpLocation = source._phpLocation;
            _mailerLocation = source._mailerLocation;

            _failuresList.Clear();
            _failuresList.AddRange(source._failuresList);

            while (_inBounds.Count > 0)
                DeleteInBound(_inBounds[0]);
            while (_outBounds.Count > 0)
                DeleteOutBound(_outBounds[0]);
            while (_proxies.Count > 0)
                DeleteProxy(_proxies[0]);

            for (int i = 0; i < source._proxies.Count; i++)
                AddProxy(source._proxies[i]);
            for (int i = 0; i < source._inBounds.Count; i++)
                AddInBound(source._inBounds[i]);
            for (int i = 0; i < source._outBounds.Count; i++)
                AddOutBound(source._outBounds[i]);
        }

        #endregion

        #region Helpers

        private static T FindById<T>(List<T> list, Guid id) where T : Bound
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Id == id)
                    return list[i];
            }
            return null;
        }

        private static bool RemoveById<T>(List<T> list, Guid id) where T : Bound
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Id == id)
                {
                    list.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
