/*
 * A button strip that turns clicks on its Add and Delete buttons into the AddCriteria and
 * DeleteCriteria events. Each event is sent with the control itself as sender and empty arguments,
 * and only when a handler is attached. The host can switch the Delete button off through
 * EnableDelete.
 */
using System;
using System.Windows.Forms;


namespace SyvaRex.PopMonger.FilterControl
    {
    public partial class AddControl : UserControl
        {
        public event EventHandler AddCriteria;
        public event EventHandler DeleteCriteria;

        /// <summary>
        /// Starts as true. The setter pushes the value to the Delete button at once, so the host
        /// can change it at any time after construction.
        /// </summary>
        private bool _enableDelete = true;
        public bool EnableDelete
            {
            get { return _enableDelete; }
            set
                {
                _enableDelete = value;
                btnDelete.Enabled = _enableDelete;
                }
            }

        #region Constructors

        public AddControl()
            {
            InitializeComponent();
            }
        #endregion Constructors


        private void btnAdd_Click(object sender, EventArgs e)
            {
            if (AddCriteria != null)
                AddCriteria(this, new EventArgs());
            }

        private void btnDelete_Click(object sender, EventArgs e)
            {
            if (DeleteCriteria != null)
                DeleteCriteria(this, new EventArgs());
            }
        }
    }
