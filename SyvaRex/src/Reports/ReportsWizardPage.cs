/*
 * Runs the "Inbound - Summary" report. SetDefaultValues puts the controls of
 * _reportMailBox.Parameters into the flow panel and fills the combo box at index 5 with "All
 * mailboxes" followed by each mailbox. View reads the From and To pickers (indexes 1 and 3) and
 * that combo box, queries the report over the log connection and binds the result to the grid.
 * Export writes the grid to a CSV file. One ReportMailBox lives for the life of the page, so its
 * parameter controls are reused every time the page is reset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Rensalio.Common;
using Rensalio.Common.Helpers;
using Rensalio.Common.Log.Report;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.Components;
using SyvaRex.Helpers;
using SyvaRex.Resources;
using SyvaRex.Reports.HelperTypes;
using SyvaRex.State;
using System.IO;
using System.Globalization;
namespace SyvaRex.Reports
{
    public partial class ReportsWizardPage : UserControl, IWizardItem,IObjectEditor
    {
        private WizardControl _wizard;
        private IServiceProvider _serviceProvider;
        private bool _active;
        /// <summary>
        /// The same parameter controls are cleared from flowPanel and added again on each reset, so
        /// they keep values the user already entered, apart from the combo box, which is refilled.
        /// </summary>
        private ReportMailBox _reportMailBox = new ReportMailBox();
        public ReportsWizardPage(IServiceProvider provider)
		{
            _serviceProvider = provider;
            InitializeComponent();
		}

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
            }
        }

        /// <summary>
        /// Always false, since the page has nothing to save; for the same reason Apply is empty.
        /// </summary>
        public bool Change
        {
            get { return false; }
        }

        public void Show(object obj)
        {
            if (!(obj is ReportsStub))
            {
                throw new ArgumentException("obj hasn't ReportsStub type.");
            }
            _wizard.SetPage(States.Reports);
            // The stub's ReportType selects what Update does. Only "Inbound - Summary" is handled.
            Update((obj as ReportsStub).ReportType);
        }

        /// <summary>
        /// Every wizard button is visible but disabled; the page is driven by its own View and
        /// Export buttons.
        /// </summary>
        public void Activate(WizardPageInfo info)
        {
            info.VisibleBack = true;
            info.VisibleNext = true;
            info.VisibleApply = true;
            info.CanBack = false;
            info.CanNext = false;
            info.CanApply = false;
            info.TabName = "ribbonReportsTab";
            info.Chunks.Clear();
            info.Name = States.Reports;
            info.DisplayName = States.Reports;
            info.OnlineHelp = UrlHelp.ReportsPage;
            SetDefaultValues();
        }

        public void Apply()
        {
            
        }

        public bool Deactivate()
        {
            return true;
        }

        public string Next
        {
            get { return States.Reports; }
        }
        public bool NextAction()
        {
            return true;
        }
        public string Back
        {
            get { return States.Reports; }
        }
        public bool BackAction()
        {
            return true;
        }

        /// <summary>
        /// This must be set before Activate runs, because SetDefaultValues calls ClearErrors, which
        /// uses Wizard.ErrorMessageLabel.
        /// </summary>
        public WizardControl Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        #region Service methods
        private void AddParamertToFlow(ReportParameter parametr)
        {
            flowPanel.Controls.Add(parametr.Parametr as Control);
        }
        private void SetDefaultValues()
        {
            // Unbinding the grid makes RowCount zero, so Export refuses to run until View is
            // pressed again.
            ClearErrors();
            dataGridViewSummary.DataSource = null;
            flowPanel.Controls.Clear();
            // The service provider must be the SyvaRexApplication instance, because the mailboxes
            // come from its PopMongerUIManager.
            ReadOnlyCollection<Mailbox> mailboxes = (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.MailboxService.Mailboxes;

            (_reportMailBox.Parameters[5].Parametr as ComboBox).Items.Clear();
            (_reportMailBox.Parameters[5].Parametr as ComboBox).Items.Add("All mailboxes");
            (_reportMailBox.Parameters[5].Parametr as ComboBox).SelectedIndex = 0;
            
            // Mailbox objects themselves are added, after the "All mailboxes" text at index 0.
            // UpdateContent tells the two cases apart by the type of the selected item.
            for (int i = 0; i < mailboxes.Count; i++)
            {
                (_reportMailBox.Parameters[5].Parametr as ComboBox).Items.Add(mailboxes[i]);
            }
            // Controls are added in Parameters order, so that order sets their top-to-bottom order
            // in the panel.
            for (int i = 0; i < _reportMailBox.Parameters.Count; i++)
            {
                AddParamertToFlow(_reportMailBox.Parameters[i]);
            }
        }
        private void Update(string reportType)
        {
            // Any other report type leaves the page unchanged.
            switch (reportType)
            {
                case "Inbound - Summary":
                    {
                        SetDefaultValues();
                        break;
                    }
                    
            }
        }
        
        private void UpdateSummary()
        {
            
        }

        private void UpdateContent()
        {
            Guid projectId = (_serviceProvider as SyvaRexApplication).PopMongerUIManager.PopMonger.Setttings.ProjectID;
            _reportMailBox.Connection = (_serviceProvider as SyvaRexApplication).LogKeper.Connection;
            DateTime fromDate = (_reportMailBox.Parameters[1].Parametr as DateTimePicker).Value;
            // The time of day is dropped from both pickers. From starts at 00:00:00 and To ends at
            // 23:59:59, so both whole days are included. For example, picking the same day with
            // times 14:20 and 09:00 gives 00:00:00 to 23:59:59 of that day, and the check passes.
            DateTime fromDateTemp = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
            fromDate = (_reportMailBox.Parameters[3].Parametr as DateTimePicker).Value;
            DateTime toDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day,23,59,59);
            // On this error the method returns before querying, so the grid keeps its previous
            // result.
            if (toDate < fromDateTemp)
            {
                ShowError(_reportMailBox.Parameters[1].Parametr as DateTimePicker, "Date 'To:' less than date 'From:'");
                return;
            }

            object reportData;
            // The order of the arguments is what ShowReport receives: from, to, project id, and
            // the mailbox id only when a real Mailbox is selected. The "All mailboxes" text sends
            // three arguments.
            if ((_reportMailBox.Parameters[5].Parametr as ComboBox).SelectedItem is Mailbox)
            {
                reportData = 
                _reportMailBox.ShowReport(new object[] { fromDateTemp, toDate, projectId, ((_reportMailBox.Parameters[5].Parametr as ComboBox).SelectedItem as Mailbox).MailboxInfo.MailboxId });
            }
            else
            {
                reportData =
                _reportMailBox.ShowReport(new object[] { fromDateTemp, toDate, projectId });
            }

            // The column settings that follow depend on the returned data having columns named
            // Mailbox, Date, Deleted and Received.
            dataGridViewSummary.DataSource = reportData;
            dataGridViewSummary.Columns["Mailbox"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewSummary.Columns["Mailbox"].Width = 150;
            dataGridViewSummary.Columns["Date"].Width = 150;
            dataGridViewSummary.Columns["Deleted"].Width = 60;
            dataGridViewSummary.Columns["Received"].Width = 60;
        }
        private void UpdateMailBox(List<Sessions> list, string mailboxName)
        {
            for (int i = 0; i < list.Count; i++)
            {
                AddStringToLogView(list[i], mailboxName);
            }
        }
        /// <summary>
        /// Cells are filled by position: mailbox name, check time, MailRes, then MailDel, all as
        /// text. They must match the grid's column order.
        /// </summary>
        private void AddStringToLogView(Sessions session, string mailboxName)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(dataGridViewSummary, mailboxName, session.CheckTime.ToString(), session.MailRes.ToString(), session.MailDel.ToString());
            dataGridViewSummary.Rows.Add(row);
        }
        #endregion
        #region Events hundlers
        private void button1_Click(object sender, EventArgs e)
        {
            ClearErrors();
            UpdateContent();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // AllowUserToAddRows is off, so the grid has no placeholder row, and RowCount counts
            // only report rows.
            if (dataGridViewSummary.RowCount == 0)
            {
                MessageBox.Show("Generate the report first.", "Report information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Only access and IO failures become warnings; any other exception is not caught
				// here.
				try
				{
                    Export(saveFileDialog.FileName);
				}
                catch (UnauthorizedAccessException ex)
				{
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (IOException ex)
                {
                    MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        private void Export(string fileName)
		{
            // FileMode.Create overwrites an existing file of the same name.
            using (var stream = new FileStream(fileName, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    string fields = string.Empty;
                    for (int i = 0; i < dataGridViewSummary.Columns.Count; i++)
                    {
                        fields += StringHelper.QuotedString(dataGridViewSummary.Columns[i].Name);
                        if (i != dataGridViewSummary.ColumnCount - 1)
                        {
                            // The separator comes from the current culture's list separator, so it
                            // differs by regional settings, for example "," or ";".
                            fields += CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                        }
                    }
                    writer.WriteLine(fields);

                    for (int i = 0; i < dataGridViewSummary.RowCount; i++)
                    {
                        string line = "";
                        for (int j = 0; j < dataGridViewSummary.ColumnCount; j++)
                        {
                            // A null cell becomes an empty field with no quoting. With a ","
                            // separator and the middle cell of three null, the line is
                            // QuotedString(a) + ",," + QuotedString(c).
                            if (dataGridViewSummary[j, i].Value == null)
                                line += "";
                            else
                                line += StringHelper.QuotedString(dataGridViewSummary[j, i].Value.ToString());
                            if (j != dataGridViewSummary.ColumnCount - 1)
                            {
                                line += CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                            }
                        }
                        writer.WriteLine(line);
                    }
                    writer.Flush();
                }
            }
        }

        #endregion
        private void ShowError(Control control, string message)
        {
            errorProvider.SetError(control, message);

            // The shared wizard error label is shown alongside the error icon and hidden again by
            // ClearErrors.
            Wizard.ErrorMessageLabel.Visible = true;
        }

        private void ClearErrors()
        {
            errorProvider.Clear();

            Wizard.ErrorMessageLabel.Visible = false;
        }

        #region IWizardItem Members

        public string WizardEntityName
        {
            get { return null; }
        }
        #endregion

        private void linkLabelReportExporting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowserHelper.BrowseHelpPage(UrlHelp.ReportsExportingPage);
        }
    }
}
