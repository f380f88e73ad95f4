using System;

namespace Rensalio.ProjectSettings
{
    /// <summary>
    /// Settings of the user: the state of the recent documents list.
    /// </summary>
    public class UserSettings
    {
        private string _recentDocuments = string.Empty;

        public string RecentDocuments
        {
            get { return _recentDocuments; }
            set { _recentDocuments = value == null ? string.Empty : value; }
        }
    }
}
