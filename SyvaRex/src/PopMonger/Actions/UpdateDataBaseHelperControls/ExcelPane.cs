/*
 * A user control that lets the user pick an Excel workbook, then lists its worksheets and holds
 * the worksheet, row and column range where field names sit. Browsing checks that the file exists,
 * shows its path and calls DetectedSetRanges, which describes the workbook as connection XML
 * through CreateXml, opens a data mapper from it, fills the worksheet list and resets the range to
 * columns A to B on row 1. Every edit reports through the inherited OnControlChange, while
 * FileSelected and ExcelSheetChnaged tell owners about a new file or sheet.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Rensalio.Data;
using Rensalio.Data.DataMappers;

namespace SyvaRex.PopMonger.Actions.UpdateDataBaseHelperControls
{
    public partial class ExcelPane : ParentActionControl
    {
        private const string READONLY = "true";

        /// <summary>
        /// Raised from DetectedSetRanges after the old sheet data is cleared and before the
        /// workbook is opened, so handlers run even when opening fails.
        /// </summary>
        public EventHandler FileSelected;

        public EventHandler ExcelSheetChnaged;

        #region Constructors

        public ExcelPane(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        #region public

        /// <summary>
        /// Clearing the text boxes fires their TextChanged handlers, so the base class is notified
        /// of each reset.
        /// </summary>
        public override void SetDefaultValues()
        {
            tbBookPath.Clear();

            ClearExcelSheet();
        }

        /// <summary>
        /// Set values in control combo boxes
        /// from selected workbook.
        /// </summary>
        public void DetectedSetRanges()
        {
            M5DataManager manager = new M5DataManager();

            IM5DataMaper mapper = manager.DataMaperFactory.Create(CreateXml(tbBookPath.Text.Trim()));

            // Clearing before the open means a failed open leaves the list and range fields empty,
            // not showing the previous workbook.
            ClearExcelSheet();

            OnFileSelected();

            try
            {
                mapper.Open();

                ExcelDataMapper map = mapper as ExcelDataMapper;

                ReadOnlyCollection<string> worksheets = map.GetExcelWorkSheets();

                cbWorksheet.Items.Clear();

                for (int i = 0; i < worksheets.Count; i++)
                {
                    cbWorksheet.Items.Add(worksheets[i]);
                }

                // Setting index 0 fires cbWorksheet_SelectedIndexChanged and so ExcelSheetChnaged;
                // a workbook with no sheets selects nothing and raises neither.
                if (worksheets.Count > 0)
                {
                    cbWorksheet.SelectedIndex = 0;
                }

                tbStartingColumn.Text = "A";
                tbEndingColumn.Text = "B";
                tbRow.Text = "1";
            }
            catch (M5DataException ex)
            {
                // Only M5DataException is shown to the user; any other exception leaves the method
                // after finally has closed the mapper.
                MessageBox.Show(ex.Message, "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                if (mapper != null)
                {
                    mapper.Close();
                }
            }
        }

        /// <summary>
        /// Builds the description, e.g. for C:\a.xls: connection holding type "excelserver" and
        /// connectionData with connectionString "C:\a.xls" and readonly "true"; InnerText escapes
        /// characters such as &amp; in the path.
        /// </summary>
        public string CreateXml(string pathToFile)
        {
            XmlDocument document = new XmlDocument();

            XmlElement root = document.CreateElement("connection");
            document.AppendChild(root);

            XmlElement type = document.CreateElement("type");
            type.InnerText = "excelserver";
            root.AppendChild(type);

            XmlElement dataConnection = document.CreateElement("connectionData");
            XmlElement connection = document.CreateElement("connectionString");
            connection.InnerText = pathToFile;
            dataConnection.AppendChild(connection);
            XmlElement isReadOnly = document.CreateElement("readonly");
            isReadOnly.InnerText = READONLY;
            dataConnection.AppendChild(isReadOnly);
            root.AppendChild(dataConnection);

            return document.OuterXml;
        }

        #endregion

        #region private

        private void ClearExcelSheet()
        {
            cbWorksheet.Items.Clear();
            cbWorksheet.Text = string.Empty;
            tbStartingColumn.Text = string.Empty;
            tbEndingColumn.Text = string.Empty;
            tbRow.Text = string.Empty;
        }

        private void bthBrowse_Click_1(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The trimmed name is both checked and shown, so the text box never holds a path
                // that failed the existence test.
                if (!File.Exists(openFileDialog.FileName.Trim()))
                {
                    MessageBox.Show("Enter correct path to file.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                tbBookPath.Text = openFileDialog.FileName.Trim();

                // Lets pending window messages, such as repainting after the dialog closes, run
                // before the workbook is opened.
                Application.DoEvents();

                DetectedSetRanges();
            }
       }

        private void tbBookPath_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void tbStartingColumn_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void tbEndingColumn_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void tbRow_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void tbRow_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters pass so Backspace still works; text pasted into the box does not
            // raise KeyPress and is not filtered.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void tbStartingColumn_KeyPress(object sender, KeyPressEventArgs e)
        {
            // char.IsLetter accepts any Unicode letter in either case, not only A to Z.
            if (!char.IsLetter(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void tbEndingColumn_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsLetter(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void cbWorksheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnControlChange();
            OnExcelSheetChanged();
        }

        private void OnFileSelected()
        {
            // Copying to a local keeps the null check and the call on the same delegate if a
            // handler is removed in between.
            EventHandler handler = FileSelected;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnExcelSheetChanged()
        {
            EventHandler handler = ExcelSheetChnaged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #endregion
    }
}
