/*
 * Shows log messages for a mail-processing project in a grid, either as they arrive live or loaded
 * from stored history for one mailbox, and can clear or export them. A log source calls
 * LoggerWrite, which marshals onto the grid's thread and filters by table name, by the selected
 * mailbox, by detail level and then by message type before adding a coloured row. The mailbox
 * combo box always begins with the RELLOG string entry, followed by Mailbox objects added on
 * project open or mailbox creation. The two radio-button groups act as filters for live rows, for
 * history loaded with View and for saved files alike. Stored logs are read and deleted through the
 * application's LogKeper, reached by casting the service provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rensalio;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.State;
using System.IO;

namespace SyvaRex.PopMonger
{
    public class LoggerControl : UserControl, IWizardItem, IObjectEditor
    {
        /// <summary>
        /// Text of the first combo box entry, which selects the live log; handlers detect it by
        /// comparing the selected item's ToString with this value.
        /// </summary>
        const string RELLOG = "Realtime log";

        /// <summary>
        /// Matches LoggerWrite's signature so a call from another thread can be replayed on the
        /// grid's thread through Invoke.
        /// </summary>
        private delegate void LoggerWriteDelegate(object o, LogEventArgs arg);

        /// <summary>
        /// An instance of the wizard
        /// </summary>
        private WizardControl _wizard;

        /// <summary>
        /// Service provider
        /// </summary>
        private IServiceProvider _serviceProvider;

        /// <summary>
        /// Raised by Show with a null object and the Logs path.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemSelected;

        #region Public methods

        public LoggerControl(IServiceProvider provider) : base()
        {
            // Must run first, because the following lines use the designer-created controls.
            InitializeComponent();
            _serviceProvider = provider;
            rbAllTypes.Checked = true;
            rbCommon.Checked = true;
            // View stays off while the live entry is selected, since only a Mailbox has stored
            // history to load.
            btnView.Enabled = false;
            // Replaces the designer's single combo item with RELLOG and selects it.
            SetLogToDefault();
        }

        /// <summary>
        /// Implementation of the method to display the object editor
        /// </summary>
        /// <param name="obj">The parameters required to display the object editor</param>
        public void Show(object obj)
        {
            // Only the argument's type is checked; its contents are not used.
            if (!(obj is LoggerHelperStub))
            {
                throw new ArgumentException("obj hasn't LoggerHelperStub type.");
            }

            // Wizard must have been assigned before this call, since _wizard is dereferenced here.
            _wizard.SetPage(SyvaRex.State.States.Log);

            OnItemSelected(null, SyvaRex.State.States.Logs);
        }

        #region Implementation IObjectEditor

        /// <summary>
        /// Implementation of the method for apply the options specified in the control
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Implementation method for entering the following page wizzard
        /// </summary>
        public bool NextAction()
        {
            return true;
        }

        /// <summary>
        /// Implementation method for entering the previous page wizzard
        /// </summary>
        public bool BackAction()
        {
            return true;
        }

        /// <summary>
        /// Implementation of the method to check the current feedback control data is changed
        /// </summary>
        public bool Change
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Implementation of the method of the editor object (IObjectEditor interface)
        /// </summary>
        /// <returns>Flag that specifies whether the deactivation</returns>
        public bool Deactivate()
        {
            return true;
        }

        #endregion

        #endregion

        #region Implementation IWizartItem
        /// <summary>
        /// An instance of the wizard
        /// </summary>
        public WizardControl Wizard { get => _wizard; set => _wizard = value; }

        /// <summary>
        /// Always reports inactive, and assignments are ignored.
        /// </summary>
        public bool Active { get => false; set { } }

        public void Activate(WizardPageInfo info)
        {
            // Navigation buttons are shown but disabled on this page, and its chunk list is
            // emptied.
            info.CanBack = false;
            info.CanNext = false;
            info.CanApply = false;
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
            info.Name = States.Log;
            info.DisplayName = States.Logs;
            info.OnlineHelp = UrlHelp.LogsPage;
        }

        public string Next
        {
            get
            {
                // Both Next and Back lead to the inbound page.
                return States.Inbound;
            }
        }

        public string Back
        {

            get
            {
                return States.Inbound;
            }
        }


        #endregion

        /// <summary>
        /// Entry point for live messages, possibly called from a non-UI thread. The row is built,
        /// the call is re-run on the grid's thread if needed, and then three early returns drop
        /// messages that carry a table name, arrive with no combo selection, or belong to a mailbox
        /// other than the selected one. Any exception is swallowed so a failing display never
        /// reaches the logging caller.
        /// </summary>
        public void LoggerWrite(object o, LogEventArgs arg)
        {
            try
            {
                DataGridViewRow row = new DataGridViewRow();

                // Errors get a light coral background and warnings yellow; other types keep the
                // grid's default style.
                if (arg.LogMes.LogMessageType == LogMessageType.Error)
                {
                    var err = new DataGridViewCellStyle();
                    err.BackColor = Color.LightCoral;
                    row.DefaultCellStyle = err;
                }
                else if (arg.LogMes.LogMessageType == LogMessageType.Warning)
                {
                    var warn = new DataGridViewCellStyle();
                    warn.BackColor = Color.Yellow;
                    row.DefaultCellStyle = warn;
                }

                object[] data = new object[3];

                switch (arg.LogMes.LogMessageType)
                {
                    case LogMessageType.Error:
                        data[0] = "Error";
                        break;
                    case LogMessageType.Warning:
                        data[0] = "Warning";
                        break;
                    default:
                        data[0] = "Infomation";
                        break;
                }

                data[1] = arg.LogMes.Time;
                data[2] = arg.LogMes.Message;

                row.CreateCells(dataGridViewLog, data);

                if (dataGridViewLog.InvokeRequired)
                {
                    LoggerWriteDelegate del = new LoggerWriteDelegate(LoggerWrite);
                    // The row built above is discarded; the marshalled call builds its own on the
                    // UI thread and runs every filter there.
                    dataGridViewLog.Invoke(del, new object[] { o, arg });
                    return;
                }

                // Messages with a table name are never shown live.
                if (!String.IsNullOrEmpty(arg.LogMes.TableName))
                {
                    return;
                }

                object item = cbMailBox.SelectedItem;

                if (item == null)
                {
                    return;
                }

                // With a Mailbox selected, only messages whose MailboxId matches pass; with the
                // live string entry selected, messages from every mailbox pass.
                if (item is Mailbox)
                {
                    Mailbox mbx = item as Mailbox;

                    if (mbx.MailboxInfo.MailboxId == arg.LogMes.MailboxId)
                    {
                        WriteToLogAfterSelect(row, arg);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    WriteToLogAfterSelect(row, arg);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Applies the type filter last and adds the row. With Errors selected, a Warning returns
        /// before autoscroll, so the view moves only when a row was actually added.
        /// </summary>
        private void WriteToLogAfterDetail(DataGridViewRow row, LogEventArgs arg)
        {
            if (rbAllTypes.Checked)
            {
                dataGridViewLog.Rows.Add(row);
            }
            else if (rbErrors.Checked)
            {
                if (arg.LogMes.LogMessageType == LogMessageType.Error)
                {
                    dataGridViewLog.Rows.Add(row);
                }
                else
                {
                    return;
                }
            }
            else if (rbWarnings.Checked)
            {
                if (arg.LogMes.LogMessageType == LogMessageType.Warning)
                {
                    dataGridViewLog.Rows.Add(row);
                }
                else
                {
                    return;
                }
            }

            if (cbAutoscroll.Checked)
            {
                // Scrolls the new row to the top of the view and makes it the only selected row.
                dataGridViewLog.FirstDisplayedScrollingRowIndex = row.Index;
                dataGridViewLog.ClearSelection();
                row.Selected = true;
            }
        }

        /// <summary>
        /// Detail filter: Detailed shows everything, while Common shows only Fundamental messages.
        /// </summary>
        private void WriteToLogAfterSelect(DataGridViewRow row, LogEventArgs arg)
        {
            if (rbDetailed.Checked)
            {
                WriteToLogAfterDetail(row, arg);
                return;
            }

            if(arg.LogMes.Detail == LogDetail.Fundamental)
            {
                WriteToLogAfterDetail(row, arg);
            }
        }

        private void bntClearAll_Click(object sender, EventArgs e)
        {
            // Confirming clears the grid and drops the stored log tables for every mailbox.
            DialogResult conf = MessageBox.Show("Are you really want to delete all logs?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (conf == DialogResult.Yes)
            {
                dataGridViewLog.Rows.Clear();
                ((SyvaRexApplication)_serviceProvider).LogKeper.DropTables();
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            object mb = cbMailBox.SelectedItem;

            // For the live entry, only the grid is emptied and no confirmation is asked, because
            // there is nothing stored to delete.
            if (!(mb is Mailbox))
            {
                dataGridViewLog.Rows.Clear();
                return;
            }

            DialogResult conf = MessageBox.Show("Clear the saved log for mailbox in database?", "Confirmation", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            switch (conf)
            {
                // Yes also deletes this mailbox's stored log, No clears only the screen, and
                // Cancel does nothing.
                case DialogResult.Yes:
                    dataGridViewLog.Rows.Clear();
                    ((SyvaRexApplication)_serviceProvider).LogKeper.DeleteMailBox(((Mailbox)mb).MailboxInfo.MailboxId);
                    break;
                case DialogResult.No:
                    dataGridViewLog.Rows.Clear();
                    break;
                case DialogResult.Cancel:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the grid from stored history; rows pass through PaintLogMes filters, so
        /// unchecked types never appear.
        /// </summary>
        private void UpdateGrid(List<LogMes> list)
        {
            dataGridViewLog.Rows.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                PaintLogMes(list[i]);
            }
        }

        /// <summary>
        /// Same filters as the live path but without the mailbox, table-name or autoscroll
        /// handling. Info is used as a sentinel for "All types". For example, with Warnings and
        /// Common checked, a Detailed warning fails the first test and a Fundamental error fails
        /// the type test.
        /// </summary>
        private void PaintLogMes(LogMes mes)
        {
            if (mes.Detail == LogDetail.Detailed && rbCommon.Checked)
            {
                return;
            }

            LogMessageType select = LogMessageType.Info;

            if (rbErrors.Checked)
            {
                select = LogMessageType.Error;
            }
            else if(rbWarnings.Checked)
            {
                select = LogMessageType.Warning;
            }

            if(select != LogMessageType.Info)
            {
                if(select != mes.LogMessageType)
                {
                    return;
                }
            }

            DataGridViewRow row = new DataGridViewRow();
            if (mes.LogMessageType == LogMessageType.Error)
            {
                var err = new DataGridViewCellStyle();
                err.BackColor = Color.LightCoral;
                row.DefaultCellStyle = err;
            }
            else if (mes.LogMessageType == LogMessageType.Warning)
            {
                var warn = new DataGridViewCellStyle();
                warn.BackColor = Color.Yellow;
                row.DefaultCellStyle = warn;
            }

            object[] data = new object[3];


            switch (mes.LogMessageType)
            {
                case LogMessageType.Error:
                    data[0] = "Error";
                    break;
                case LogMessageType.Warning:
                    data[0] = "Warning";
                    break;
                default:
                    data[0] = "Infomation";
                    break;
            }

            data[1] = mes.Time;
            data[2] = mes.Message;

            row.CreateCells(dataGridViewLog, data);

            dataGridViewLog.Rows.Add(row);
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            object dataSrc = cbMailBox.SelectedItem;
            if (dataSrc == null)
            {
                return;
            }
            
            if (!(dataSrc is Mailbox))
            {
                return;
            }

            // View is disabled during the synchronous load and enabled again afterwards.
            btnView.Enabled = false;

            List<LogMes> list = ((SyvaRexApplication)_serviceProvider).LogKeper.GetMailBoxLog(((Mailbox)dataSrc).MailboxInfo.MailboxId);

            UpdateGrid(list);

            btnView.Enabled = true;
        }

        private void OnItemSelected(object obj, string path)
        {
            var handler = ItemSelected;
            if (handler != null)
            {
                handler(this, new ItemEventArgs(obj, path));
            }
        }

        /// <summary>
        /// Switching source empties the grid so rows from the previous mailbox or from the live
        /// view do not mix with the new one. View is enabled only for Mailbox entries.
        /// </summary>
        private void cbMailBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cbMailBox.SelectedItem == null)
            {
                return;
            }

            btnView.Enabled = !(cbMailBox.SelectedItem.ToString() == RELLOG);
            dataGridViewLog.Rows.Clear();
        }

        #region External events

        public void OnOpenProjectEvent(object sender, EventArgs e)
        {
            SetLogWhenOpen();
        }

        public void OnNewProjectEvent(object sender, EventArgs e)
        {
            SetLogToDefault();
        }

        /// <summary>
        /// Only the mailbox is added; no rows are loaded for it.
        /// </summary>
        public void OnMailboxCreated(object sender, MailboxEventArgs e)
        {
            cbMailBox.Items.Add(e.Mailbox);
        }

        public void OnMailboxDeleted(object sender, MailboxEventArgs e)
        {
            // If the deleted mailbox is currently selected, the selection falls back to index 0,
            // the live entry, before the item is removed.
            if (cbMailBox.SelectedItem == e.Mailbox)
            {
                dataGridViewLog.Rows.Clear();
                cbMailBox.SelectedIndex = 0;
            }

            if (cbMailBox.Items.Contains(e.Mailbox))
            {
                cbMailBox.Items.Remove(e.Mailbox);
            }
        }

        public void OnMailboxChanged(object sender, MailboxEventArgs e)
        {
            // The check starts at index greater than 0 because index 0 holds the RELLOG string,
            // and a missing mailbox gives -1. Removing and reinserting at the same position makes
            // the list re-read the item's text.
            int index = cbMailBox.Items.IndexOf(e.Mailbox);

            if (index > 0)
            {
                cbMailBox.Items.Remove(e.Mailbox);
                cbMailBox.Items.Insert(index, e.Mailbox);
            }
        }
        #endregion

        #region Assistant functions
        /// <summary>
        /// Empties both the grid and the combo box, so a caller must add the RELLOG entry again
        /// before setting SelectedIndex.
        /// </summary>
        private void ClearLog()
        {
            dataGridViewLog.Rows.Clear();
            cbMailBox.Items.Clear();
        }

        /// <summary>
        /// Leaves the combo box with only the live entry, selected at index 0.
        /// </summary>
        private void SetLogToDefault()
        {
            ClearLog();

            cbMailBox.Items.Add(RELLOG);
            cbMailBox.SelectedIndex = 0;
        }

        private void SetLogWhenOpen()
        {
            // Resets first so mailboxes from a previously open project are dropped; a null mailbox
            // list leaves only the live entry.
            SetLogToDefault();

            var mbs = ((SyvaRexApplication)_serviceProvider).PopMongerUIManager.PopMonger.MailboxService.Mailboxes;

            if (mbs != null)
                for (int i = 0; i < mbs.Count; i++)
                {
                    cbMailBox.Items.Add(mbs[i]);
                }
        }
        #endregion

        public string WizardEntityName
        {
            get { return null; }
        }

        /// <summary>
        /// Exports the full stored log for the live entry, or one mailbox's stored log otherwise,
        /// filtered by the current radio buttons rather than by what the grid shows.
        /// </summary>
        private void buttonSaveLogToFile_Click(object sender, EventArgs e)
        {
            if(cbMailBox.SelectedItem == null)
            {
                return;
            }

            if(saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            List<LogMes> list;

            if (cbMailBox.SelectedItem.ToString() == RELLOG)
            {
                list = ((SyvaRexApplication)_serviceProvider).LogKeper.GetAllLog();
            }
            else
            {
                list = ((SyvaRexApplication)_serviceProvider).LogKeper.GetMailBoxLog(((Mailbox)cbMailBox.SelectedItem).MailboxInfo.MailboxId);
            }

            // The radio buttons are read here and passed as values, so SaveLogToFile does not
            // touch the controls.
            SaveLogToFile(saveFileDialog.FileName, list, DetectMessageType(), DetectDetail());
        }

        private void SaveLogToFile(string filename, List<LogMes> list, LogMessageType type, LogDetail detail)
        {
            try
            {
                // FileMode.Create overwrites an existing file. Any failure while opening or
                // writing shows a single error message instead of throwing.
                using (FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter writer = new StreamWriter(file))
                    {
                        foreach (var mes in list)
                        {
                            if (CheckMessage(mes, type, detail))
                            {
                                writer.WriteLine(CreateMessage(mes));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(TextResource.CantSaveFileText, TextResource.Mach5Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string CreateMessage(LogMes mes)
        {
            // Produces one line per message: the type's enum name, the time's ToString, and the
            // text, separated by single spaces.
            return mes.LogMessageType.ToString() + " " + mes.Time.ToString() + " " + mes.Message;
        }

        /// <summary>
        /// File counterpart of the PaintLogMes filters. Fundamental rejects Detailed messages,
        /// Error or Warning keeps only that type, and Info keeps every type.
        /// </summary>
        private bool CheckMessage(LogMes mes, LogMessageType type, LogDetail detail)
        {
            if(mes.Detail == LogDetail.Detailed && detail == LogDetail.Fundamental)
            {
                return false;
            }

            if(type == LogMessageType.Error && mes.LogMessageType != LogMessageType.Error)
            {
                return false;
            }

            if (type == LogMessageType.Warning && mes.LogMessageType != LogMessageType.Warning)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Common maps to Fundamental; any other choice maps to Detailed, which keeps all detail
        /// levels.
        /// </summary>
        private LogDetail DetectDetail()
        {
            if(rbCommon.Checked)
            {
                return LogDetail.Fundamental;
            }

            return LogDetail.Detailed;
        }

        /// <summary>
        /// Info is returned when All types is checked and is treated as no type filter.
        /// </summary>
        private LogMessageType DetectMessageType()
        {
            if(rbErrors.Checked)
            {
                return LogMessageType.Error;
            }

            if(rbWarnings.Checked)
            {
                return LogMessageType.Warning;
            }

            return LogMessageType.Info;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-owned components when disposing explicitly, then lets the base
            // class dispose child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewLog = new System.Windows.Forms.DataGridView();
            this.btnClear = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.bntClearAll = new System.Windows.Forms.Button();
            this.cbMailBox = new System.Windows.Forms.ComboBox();
            this.labelMailBox = new System.Windows.Forms.Label();
            this.gBHistory = new System.Windows.Forms.GroupBox();
            this.cbAutoscroll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbWarnings = new System.Windows.Forms.RadioButton();
            this.rbErrors = new System.Windows.Forms.RadioButton();
            this.rbAllTypes = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbDetailed = new System.Windows.Forms.RadioButton();
            this.rbCommon = new System.Windows.Forms.RadioButton();
            this.btnView = new System.Windows.Forms.Button();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonSaveLogToFile = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLog)).BeginInit();
            this.gBHistory.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // dataGridViewLog
            //
            this.dataGridViewLog.AllowUserToAddRows = false;
            this.dataGridViewLog.AllowUserToDeleteRows = false;
            this.dataGridViewLog.AllowUserToResizeRows = false;
            this.dataGridViewLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colTime,
            this.colText});
            this.dataGridViewLog.Location = new System.Drawing.Point(20, 126);
            this.dataGridViewLog.Name = "dataGridViewLog";
            this.dataGridViewLog.ReadOnly = true;
            this.dataGridViewLog.RowHeadersVisible = false;
            this.dataGridViewLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewLog.ShowCellErrors = false;
            this.dataGridViewLog.Size = new System.Drawing.Size(439, 215);
            this.dataGridViewLog.TabIndex = 2;
            //
            // btnClear
            //
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Location = new System.Drawing.Point(384, 347);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "Clear log";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            //
            // saveFileDialog
            //
            this.saveFileDialog.DefaultExt = "txt";
            this.saveFileDialog.Filter = "Text files (*.txt)|*.txt";
            //
            // bntClearAll
            //
            this.bntClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bntClearAll.Location = new System.Drawing.Point(303, 347);
            this.bntClearAll.Name = "bntClearAll";
            this.bntClearAll.Size = new System.Drawing.Size(75, 23);
            this.bntClearAll.TabIndex = 4;
            this.bntClearAll.Text = "Clear all logs";
            this.bntClearAll.UseVisualStyleBackColor = true;
            this.bntClearAll.Click += new System.EventHandler(this.bntClearAll_Click);
            //
            // cbMailBox
            //
            this.cbMailBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMailBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbMailBox.FormattingEnabled = true;
            this.cbMailBox.Items.AddRange(new object[] {
            "RealTime log"});
            this.cbMailBox.Location = new System.Drawing.Point(68, 19);
            this.cbMailBox.Name = "cbMailBox";
            this.cbMailBox.Size = new System.Drawing.Size(155, 21);
            this.cbMailBox.TabIndex = 0;
            this.cbMailBox.SelectionChangeCommitted += new System.EventHandler(this.cbMailBox_SelectionChangeCommitted);
            //
            // labelMailBox
            //
            this.labelMailBox.AutoSize = true;
            this.labelMailBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelMailBox.Location = new System.Drawing.Point(15, 25);
            this.labelMailBox.Name = "labelMailBox";
            this.labelMailBox.Size = new System.Drawing.Size(46, 13);
            this.labelMailBox.TabIndex = 1;
            this.labelMailBox.Text = "Mailbox:";
            //
            // gBHistory
            //
            this.gBHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gBHistory.Controls.Add(this.cbAutoscroll);
            this.gBHistory.Controls.Add(this.panel2);
            this.gBHistory.Controls.Add(this.panel1);
            this.gBHistory.Controls.Add(this.labelMailBox);
            this.gBHistory.Controls.Add(this.cbMailBox);
            this.gBHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gBHistory.Location = new System.Drawing.Point(20, 3);
            this.gBHistory.Name = "gBHistory";
            this.gBHistory.Size = new System.Drawing.Size(439, 117);
            this.gBHistory.TabIndex = 1;
            this.gBHistory.TabStop = false;
            this.gBHistory.Text = "Mailbox log";
            //
            // cbAutoscroll
            //
            this.cbAutoscroll.AutoSize = true;
            this.cbAutoscroll.Checked = true;
            this.cbAutoscroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoscroll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbAutoscroll.Location = new System.Drawing.Point(255, 45);
            this.cbAutoscroll.Name = "cbAutoscroll";
            this.cbAutoscroll.Size = new System.Drawing.Size(72, 17);
            this.cbAutoscroll.TabIndex = 2;
            this.cbAutoscroll.Text = "Autoscroll";
            this.cbAutoscroll.UseVisualStyleBackColor = true;
            //
            // panel2
            //
            this.panel2.Controls.Add(this.rbWarnings);
            this.panel2.Controls.Add(this.rbErrors);
            this.panel2.Controls.Add(this.rbAllTypes);
            this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panel2.Location = new System.Drawing.Point(18, 41);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(119, 72);
            this.panel2.TabIndex = 0;
            //
            // rbWarnings
            //
            this.rbWarnings.AutoSize = true;
            this.rbWarnings.Location = new System.Drawing.Point(12, 49);
            this.rbWarnings.Name = "rbWarnings";
            this.rbWarnings.Size = new System.Drawing.Size(70, 17);
            this.rbWarnings.TabIndex = 2;
            this.rbWarnings.Text = "Warnings";
            this.rbWarnings.UseVisualStyleBackColor = true;
            //
            // rbErrors
            //
            this.rbErrors.AutoSize = true;
            this.rbErrors.Location = new System.Drawing.Point(12, 26);
            this.rbErrors.Name = "rbErrors";
            this.rbErrors.Size = new System.Drawing.Size(52, 17);
            this.rbErrors.TabIndex = 1;
            this.rbErrors.TabStop = true;
            this.rbErrors.Text = "Errors";
            this.rbErrors.UseVisualStyleBackColor = true;
            //
            // rbAllTypes
            //
            this.rbAllTypes.AutoSize = true;
            this.rbAllTypes.Checked = true;
            this.rbAllTypes.Location = new System.Drawing.Point(12, 3);
            this.rbAllTypes.Name = "rbAllTypes";
            this.rbAllTypes.Size = new System.Drawing.Size(64, 17);
            this.rbAllTypes.TabIndex = 0;
            this.rbAllTypes.TabStop = true;
            this.rbAllTypes.Text = "All types";
            this.rbAllTypes.UseVisualStyleBackColor = true;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.rbDetailed);
            this.panel1.Controls.Add(this.rbCommon);
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panel1.Location = new System.Drawing.Point(143, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(106, 72);
            this.panel1.TabIndex = 1;
            //
            // rbDetailed
            //
            this.rbDetailed.AutoSize = true;
            this.rbDetailed.Location = new System.Drawing.Point(5, 26);
            this.rbDetailed.Name = "rbDetailed";
            this.rbDetailed.Size = new System.Drawing.Size(81, 17);
            this.rbDetailed.TabIndex = 1;
            this.rbDetailed.Text = "Detailed log";
            this.rbDetailed.UseVisualStyleBackColor = true;
            //
            // rbCommon
            //
            this.rbCommon.AutoSize = true;
            this.rbCommon.Checked = true;
            this.rbCommon.Location = new System.Drawing.Point(5, 3);
            this.rbCommon.Name = "rbCommon";
            this.rbCommon.Size = new System.Drawing.Size(83, 17);
            this.rbCommon.TabIndex = 0;
            this.rbCommon.TabStop = true;
            this.rbCommon.Text = "Common log";
            this.rbCommon.UseVisualStyleBackColor = true;
            //
            // btnView
            //
            this.btnView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnView.Location = new System.Drawing.Point(222, 347);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(75, 23);
            this.btnView.TabIndex = 3;
            this.btnView.Text = "View";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            //
            // colType
            //
            this.colType.HeaderText = "Type";
            this.colType.MaxInputLength = 200;
            this.colType.MinimumWidth = 20;
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            //
            // colTime
            //
            this.colTime.HeaderText = "Time";
            this.colTime.MaxInputLength = 200;
            this.colTime.MinimumWidth = 50;
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.Width = 150;
            //
            // colText
            //
            this.colText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colText.FillWeight = 150F;
            this.colText.HeaderText = "Information";
            this.colText.MinimumWidth = 150;
            this.colText.Name = "colText";
            this.colText.ReadOnly = true;
            //
            // buttonSaveLogToFile
            //
            this.buttonSaveLogToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveLogToFile.Location = new System.Drawing.Point(141, 347);
            this.buttonSaveLogToFile.Name = "buttonSaveLogToFile";
            this.buttonSaveLogToFile.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveLogToFile.TabIndex = 3;
            this.buttonSaveLogToFile.Text = "Save To File";
            this.buttonSaveLogToFile.UseVisualStyleBackColor = true;
            this.buttonSaveLogToFile.Click += new System.EventHandler(this.buttonSaveLogToFile_Click);
            //
            // LoggerControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSaveLogToFile);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.gBHistory);
            this.Controls.Add(this.bntClearAll);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.dataGridViewLog);
            this.Name = "LoggerControl";
            this.Size = new System.Drawing.Size(488, 373);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLog)).EndInit();
            this.gBHistory.ResumeLayout(false);
            this.gBHistory.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private DataGridView dataGridViewLog;
        private Button btnClear;
        private SaveFileDialog saveFileDialog;
        private Button bntClearAll;
        /// <summary>
        /// Holds the RELLOG string at index 0, followed by Mailbox objects; handlers tell them
        /// apart with type checks.
        /// </summary>
        private ComboBox cbMailBox;
        private Label labelMailBox;
        private GroupBox gBHistory;
        /// <summary>
        /// Detail filter pair: rbCommon shows only Fundamental messages, and rbDetailed shows every
        /// level.
        /// </summary>
        private RadioButton rbDetailed;
        private RadioButton rbCommon;
        private Panel panel2;
        private Panel panel1;
        /// <summary>
        /// Type filter group together with rbAllTypes and rbWarnings; rbAllTypes means no type
        /// filtering.
        /// </summary>
        private RadioButton rbErrors;
        private RadioButton rbAllTypes;
        private RadioButton rbWarnings;
        private Button btnView;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colTime;
        private DataGridViewTextBoxColumn colText;
        /// <summary>
        /// When checked, each row added live scrolls into view and becomes selected.
        /// </summary>
        private CheckBox cbAutoscroll;
        private Button buttonSaveLogToFile;
    }
}
