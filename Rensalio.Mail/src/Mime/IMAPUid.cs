/*
 * The IMAP location of a message: the folders it is to be filed into (the first one is the target)
 * and the folder it was read from.
 */
using System.Collections.Generic;

namespace Rensalio.Mail.Mime
{
    public class IMAPUid
    {
        private List<string> _folders = new List<string>();
        private string _originalFolder = "";

        /// <summary>
        /// Gets or sets the folders of the message.
        /// </summary>
        public List<string> Folders
        {
            get { return _folders; }
            set { _folders = value; }
        }

        /// <summary>
        /// Gets or sets the folder the message was read from.
        /// </summary>
        public string OriginalFolder
        {
            get { return _originalFolder; }
            set { _originalFolder = value; }
        }
    }
}
