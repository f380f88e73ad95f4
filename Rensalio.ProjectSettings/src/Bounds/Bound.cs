using System;

using Rensalio.Mail;

namespace Rensalio.ProjectSettings.Bounds
{
    /// <summary>
    /// A mail server: address, port and connection security.
    /// </summary>
    [Serializable]
    public abstract class Bound
    {
        #region Members

        private Guid _id = Guid.NewGuid();

        private string _server = string.Empty;

        private int _port;

        private SecuritySettings _securitySettings = new SecuritySettings();

        private bool _isProject;

        #endregion

        #region Constructors

        protected Bound(bool isProject)
        {
            _isProject = isProject;
        }

        #endregion

        #region Properties

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Server
        {
            get { return _server; }
            set { _server = value == null ? string.Empty : value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public SecuritySettings SecuritySettings
        {
            get { return _securitySettings; }
            set { _securitySettings = value; }
        }

        /// <summary>
        /// True when the server belongs to the open project (saved in the project file),
        /// false when it is available to all projects (saved in the application settings).
        /// </summary>
        public bool IsProject
        {
            get { return _isProject; }
        }

        #endregion

        public override string ToString()
        {
            return _server;
        }
    }
}
