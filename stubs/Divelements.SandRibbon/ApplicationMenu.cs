/*
 * Stand-in for the commercial Divelements.SandRibbon library (not available here): the
 * application menu with its items and its list of recent documents. The list keeps the newest
 * document first and is saved and restored as one string (GetState/SetState).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace Divelements.SandRibbon
{
    public class DocumentInformation
    {
        private string _path;

        public DocumentInformation(string path)
        {
            _path = path;
        }

        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// File name shown in the menu.
        /// </summary>
        public string Name
        {
            get { return System.IO.Path.GetFileName(_path); }
        }
    }

    public class DocumentInformationEventArgs : EventArgs
    {
        private DocumentInformation _document;

        public DocumentInformationEventArgs(DocumentInformation document)
        {
            _document = document;
        }

        public DocumentInformation Document
        {
            get { return _document; }
        }
    }

    public delegate void DocumentInformationEventHandler(object sender, DocumentInformationEventArgs e);

    public class RecentDocumentCollection
    {
        /// <summary>
        /// Separates the paths in the saved state; it cannot appear in a Windows path.
        /// </summary>
        private const char SEPARATOR = '|';

        private List<DocumentInformation> _documents = new List<DocumentInformation>();

        internal event EventHandler Changed;

        /// <summary>
        /// Puts path at the top of the list; a path already listed moves to the top.
        /// </summary>
        public void Add(string path)
        {
            int index = IndexOf(path);
            if (index >= 0)
            {
                _documents.RemoveAt(index);
            }
            _documents.Insert(0, new DocumentInformation(path));
            OnChanged();
        }

        public void Remove(string path)
        {
            int index = IndexOf(path);
            if (index >= 0)
            {
                _documents.RemoveAt(index);
                OnChanged();
            }
        }

        public void Clear()
        {
            _documents.Clear();
            OnChanged();
        }

        /// <summary>
        /// The documents, newest first.
        /// </summary>
        public DocumentInformation[] Documents
        {
            get { return _documents.ToArray(); }
        }

        public string GetState()
        {
            List<string> paths = new List<string>();
            foreach (DocumentInformation document in _documents)
            {
                paths.Add(document.Path);
            }
            return string.Join(SEPARATOR.ToString(), paths.ToArray());
        }

        public void SetState(string state)
        {
            _documents.Clear();
            if (!string.IsNullOrEmpty(state))
            {
                foreach (string path in state.Split(SEPARATOR))
                {
                    if (path.Length > 0 && IndexOf(path) < 0)
                    {
                        _documents.Add(new DocumentInformation(path));
                    }
                }
            }
            OnChanged();
        }

        private int IndexOf(string path)
        {
            for (int i = 0; i < _documents.Count; i++)
            {
                if (string.Equals(_documents[i].Path, path, StringComparison.Ordinal))
                {
                    return i;
                }
            }
            return -1;
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    [ToolboxItem(false)]
    public class ApplicationMenu : Component
    {
        private WidgetCollection _items = new WidgetCollection();
        private RecentDocumentCollection _recentDocuments = new RecentDocumentCollection();
        private bool _autoCloseForm = true;
        private Image _exitButtonImage;
        private bool _exitButtonVisible = true;
        private Image _optionsButtonImage;
        private bool _optionsButtonVisible = true;

        public event DocumentInformationEventHandler LoadDocument;

        public WidgetCollection Items
        {
            get { return _items; }
        }

        public RecentDocumentCollection RecentDocuments
        {
            get { return _recentDocuments; }
        }

        public bool AutoCloseForm
        {
            get { return _autoCloseForm; }
            set { _autoCloseForm = value; }
        }

        public Image ExitButtonImage
        {
            get { return _exitButtonImage; }
            set { _exitButtonImage = value; }
        }

        public bool ExitButtonVisible
        {
            get { return _exitButtonVisible; }
            set { _exitButtonVisible = value; }
        }

        public Image OptionsButtonImage
        {
            get { return _optionsButtonImage; }
            set { _optionsButtonImage = value; }
        }

        public bool OptionsButtonVisible
        {
            get { return _optionsButtonVisible; }
            set { _optionsButtonVisible = value; }
        }

        /// <summary>
        /// Raises LoadDocument as a click on the document in the recent list does.
        /// </summary>
        public void OpenRecentDocument(DocumentInformation document)
        {
            DocumentInformationEventHandler handler = LoadDocument;
            if (handler != null)
            {
                handler(this, new DocumentInformationEventArgs(document));
            }
        }
    }
}
