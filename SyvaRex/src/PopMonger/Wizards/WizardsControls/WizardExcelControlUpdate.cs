/*
 * Builds an Excel-backed UpdateDataBaseAction from a wizard page: the user picks a workbook, a
 * worksheet and a header row with a column span, loads the header names, and then chooses either
 * Add mode (write the sender into a column, optionally with a date) or Update mode (find rows
 * whose column matches the sender and set a field or a date). Browsing fills the sheet list and
 * default range, "Load columns" reads the schema into five column combos, ValidateData checks
 * everything in order, and GetAction turns the screen state into an action. UpdateContent runs the
 * same steps in reverse to restore a saved action. Editing any range input clears the loaded
 * columns, so columns must be reloaded after the range changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Rensalio.Data;
using Rensalio.Data.DataMappers;
using SyvaRex.Components;
using Rensalio.PopMonger.Actions;
using Rensalio.PopMonger.Actions.HelperTypes;
using System.IO;
using Rensalio.Common;


namespace SyvaRex.PopMonger.Wizards.WizardsControls
{
    public partial class WizardExcelControlUpdate : DataBaseControl
    {
        public WizardExcelControlUpdate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the page to an empty Add-mode state. Ticking rbAdd fires its CheckedChanged
        /// handler, and SetVisible then runs again explicitly so the enabled states are correct
        /// even when rbAdd was already checked.
        /// </summary>
        public void SetDafultValues()
        {
            rbAdd.Checked = true;
            tbBookPath.Text = string.Empty;
            ClearExcelPart();
            SetVisible();
            errorProvider.Clear();
        }

        /// <summary>
        /// Blanking the three range boxes fires their TextChanged handlers, each of which clears
        /// the column lists again and calls OnControlChange. The explicit clears below still run,
        /// so the end state does not depend on those handlers.
        /// </summary>
        private void ClearExcelPart()
        {
            tbStartingColumn.Text = string.Empty;
            tbEndingColumn.Text = string.Empty;
            tbRow.Text = string.Empty;

            cbWorksheet.Items.Clear();
            cbWorksheet.Text = string.Empty;
            ClearUpdatePart();
            ClearAddPart();
        }

        /// <summary>
        /// Restores the Update-mode defaults: "set field" mode, an empty literal and the "Subject"
        /// header as the value source. The column combos are emptied as well, so a fresh load is
        /// needed before anything can be selected.
        /// </summary>
        private void ClearUpdatePart()
        {
            rbSetField.Checked = true;
            tsLiteral.Clear();
            tlValue.Text = @"Subject";
            ClearUpdateColumns();
        }

        /// <summary>
        /// Keeps cbAddSenderToFieldList and cbDateTimeField in step with the other combos by
        /// emptying them too. Only the two Add-mode check boxes and those two combos are reset;
        /// rbAdd is left as it is.
        /// </summary>
        private void ClearAddPart()
        {
            cBAllowDublicate.Checked = false;
            cbAddDate.Checked = false;
            ClearAddColums();
        }

        private void ClearUpdateColumns()
        {
            cbMark.Items.Clear();
            cbSetField.Items.Clear();
            cbUpdateTimeField.Items.Clear();
        }

        private void ClearAddColums()
        {
            cbAddSenderToFieldList.Items.Clear();
            cbDateTimeField.Items.Clear();
        }

        private void ClearColumns()
        {
            ClearUpdateColumns();
            ClearAddColums();
        }



        /// <summary>
        /// SelectionChangeCommitted fires only on a user choice, so programmatic sheet selection in
        /// DetectedExcelSetRanges and UpdateContent does not reach this handler. A user-picked
        /// sheet makes the loaded header names stale, so the column lists are dropped.
        /// </summary>
        private void cbWorksheet_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ClearUpdatePart();
            ClearAddColums();
            OnControlChange();
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first failing step, so only one error is shown at a
        /// time, in the order path, then sheet and range, then column choices. GetAction relies on
        /// this passing first, because it dereferences SelectedItem without null checks.
        /// </summary>
        public bool ValidateData()
        {
            return ValidateExcelPathToFile() && ValidateExcelSheetAndRange() && ValidateExcelColumns();
        }

        /// <summary>
        /// The checks run from cheapest to most expensive: empty, malformed path, extension, then a
        /// disk lookup. The extension test upper-cases the result, so "Book.XlSx" yields ".XLSX"
        /// and passes. Every error is anchored on the browse button while focus goes to the path
        /// box.
        /// </summary>
        private bool ValidateExcelPathToFile()
        {
            if (string.IsNullOrEmpty(tbBookPath.Text.Trim()))
            {
                ShowError(bthBrowse, @"Add path to Excel workbook");
                tbBookPath.Focus();
                return false;
            }
            if (!FileHelper.IsValidFilePath(tbBookPath.Text.Trim()))
            {
                ShowError(bthBrowse, @"Enter correct path to file");
                tbBookPath.Focus();
                return false;
            }
            if ((FileHelper.GetExtension(tbBookPath.Text.Trim()).ToUpper() != ".XLS") && (FileHelper.GetExtension(tbBookPath.Text.Trim()).ToUpper() != ".XLSX"))
            {
                ShowError(bthBrowse, @"File has invalid extention");
                tbBookPath.Focus();
                return false;
            }
            if (!File.Exists(tbBookPath.Text.Trim()))
            {
                ShowError(bthBrowse, @"Excel workbook not exist");
                tbBookPath.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each of the four inputs must be non-blank before ValidatorsHelper combines them into one
        /// sheet-and-range string and checks its form. A malformed combination is reported on the
        /// worksheet combo for all four fields together.
        /// </summary>
        private bool ValidateExcelSheetAndRange()
        {
            if (string.IsNullOrEmpty(cbWorksheet.Text.Trim()))
            {
                ShowError(cbWorksheet, @"Select sheet");
                cbWorksheet.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(tbRow.Text.Trim()))
            {
                ShowError(tbRow, @"Enter row");
                tbRow.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(tbStartingColumn.Text.Trim()))
            {
                ShowError(tbStartingColumn, @"Enter starting column");
                tbStartingColumn.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(tbEndingColumn.Text.Trim()))
            {
                ShowError(tbEndingColumn, @"Enter ending column");
                tbEndingColumn.Focus();
                return false;
            }
            // This combined string is the same value that LoadDataColumns passes to GetDataSchema
            // and that GetAction stores as TableName.
            string concateRange = ValidatorsHelper.ConcateSheetWithPath(cbWorksheet.Text.Trim(), tbRow.Text.Trim(), tbStartingColumn.Text.Trim(), tbEndingColumn.Text.Trim());
            if (!ValidatorsHelper.ValidateRange(concateRange))
            {
                ShowError(cbWorksheet, @"Enter correct data to 'Worksheet Name', 'Row', 'Starting Column', 'Ending Column'");
                cbWorksheet.Focus();
                return false;
            }
     
            return true;
        }

        /// <summary>
        /// Used only when rbAdd is checked. GetActionAdd reads cbDateTimeField.SelectedItem
        /// unconditionally. cbAddDate.Enabled follows panelAdd, which is enabled in Add mode, so a
        /// date column is required here regardless of the tick.
        /// </summary>
        private bool ValidateExcelColumnsAdd()
        {
            if (cbAddSenderToFieldList.SelectedItem == null)
            {
                ShowError(cbAddSenderToFieldList, @"Select field");
                cbAddSenderToFieldList.Focus();
                return false;
            }
            if (cbAddDate.Enabled)
            {
                if (cbDateTimeField.SelectedItem == null)
                {
                    ShowError(cbDateTimeField, @"Select field");
                    cbDateTimeField.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The marking column is always required in Update mode. Only the field combo that belongs
        /// to the chosen sub-mode is checked, which matches the combo that GetActionUpdate reads.
        /// </summary>
        private bool ValidateExcelColumnsUpdate()
        {
            if (cbMark.SelectedItem == null)
            {
                ShowError(cbMark, @"Select field");
                cbMark.Focus();
                return false;
            }

            if (rbSetField.Checked)
            {
                if (cbSetField.SelectedItem == null)
                {
                    ShowError(cbSetField, @"Select field");
                    cbSetField.Focus();
                    return false;
                }
            }
            else if (rbUpdateDate.Checked)
            {
                if (cbUpdateTimeField.SelectedItem == null)
                {
                    ShowError(cbUpdateTimeField, @"Select field");
                    cbUpdateTimeField.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Any state other than rbAdd checked is treated as Update mode, the same rule GetAction
        /// applies.
        /// </summary>
        private bool ValidateExcelColumns()
        {
            if (!rbAdd.Checked)
            {
                return ValidateExcelColumnsUpdate();
            }
            return ValidateExcelColumnsAdd();
        }

        /// <summary>
        /// A file chosen in the dialog is checked again for existence before use. On success the
        /// worksheet list and default range are loaded at once, without a separate click.
        /// </summary>
        private void bthBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialogExcel.ShowDialog() == DialogResult.OK)
            {

                if (!File.Exists(openFileDialogExcel.FileName.Trim()))
                {
                    MessageBox.Show(@"Enter correct path to file.", @"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                tbBookPath.Text = openFileDialogExcel.FileName.Trim();
                // Processes pending window messages so that the new path is painted before the
                // workbook is opened.
                Application.DoEvents();
                DetectedExcelSetRanges();

            }
        }

        /// <summary>
        /// ClearError runs first so that a stale message from an earlier attempt is removed.
        /// Validation failures inside LoadDataColumns show their own errors and return quietly.
        /// Only M5DataException, which GetDataSchema uses to wrap every read failure, lands on the
        /// button. OnControlChange is called whether loading succeeded or not.
        /// </summary>
        private void LoadData_Click(object sender, EventArgs e)
        {
            try
            {
                ClearError();
                LoadDataColumns();
            }
            catch(M5DataException ex)
            {
                ShowError(LoadData, ex.Message);
            }
            OnControlChange();
        }

        /// <summary>
        /// Opens the workbook at tbBookPath only to list its sheets. It fills cbWorksheet, selects
        /// the first sheet when one exists, and puts in the default header range A, B and row 1.
        /// ClearExcelPart runs first, so every earlier range and column choice is lost.
        /// </summary>
        private void DetectedExcelSetRanges()
        {
            ClearError();
            ClearExcelPart();

            M5DataManager dataManager = new M5DataManager();
            IM5DataMaper dataMaper = dataManager.DataMaperFactory.Create(CreateXmlToLoadSheets(tbBookPath.Text.Trim()));

            try
            {
                dataMaper.Open();
                ReadOnlyCollection<string> workSheetsList = (dataMaper as ExcelDataMapper).GetExcelWorkSheets();

                cbWorksheet.Items.Clear();

                for (int i = 0; i < workSheetsList.Count; i++)
                {
                    cbWorksheet.Items.Add(workSheetsList[i]);
                }

                if(workSheetsList.Count > 0)
                {
                    cbWorksheet.SelectedIndex = 0;
                }

                // Setting these texts fires the range TextChanged handlers, which clear the column
                // lists once more. This does no harm, because no columns have been loaded yet.
                tbStartingColumn.Text = "A";
                tbEndingColumn.Text = "B";
                tbRow.Text = "1";
                
            }
            catch (M5DataException ex)
            {
                ShowError(bthBrowse, ex.Message);
            }
            finally
            {
                // The mapper is closed on both the success path and the error path.
                if (dataMaper != null) { dataMaper.Close(); }
            }
        }

        /// <summary>
        /// Opens the workbook with the given sheet and range, loads it, and returns the mapper's
        /// Schema, whose columns are the header names. The inner catch closes the mapper before
        /// rethrowing. The outer catch turns any exception, including one raised by Create, into an
        /// M5DataException carrying the same message, which is what the callers catch.
        /// </summary>
        private DataSchema GetDataSchema(string pathToFile, string SheetAndRange)
        {
            try
            {
                M5DataManager dataManager = new M5DataManager();
                IM5DataMaper dataMaper = dataManager.DataMaperFactory.Create(CreateXmlToLoadColumns(pathToFile, SheetAndRange));

                try
                {
                    dataMaper.Open();
                    dataMaper.Load();
                    dataMaper.Close();
                }
                catch (Exception)
                {
                    dataMaper.Close();
                    throw;
                }

                return dataMaper.Schema;
            }
            catch (Exception ex)
            {
                throw new M5DataException(ex.Message, ex);
            }
        }

        /// <summary>
        /// If validation fails, the combos keep their current items and no exception is thrown.
        /// Otherwise every schema column name is added, in schema order, to all five column combos.
        /// For example, headers Email and Date give each combo exactly those two items, with Email
        /// selected.
        /// </summary>
        private void LoadDataColumns()
        {
          
            if (!ValidateExcelPathToFile() || !ValidateExcelSheetAndRange())
            {
                return;
            }

            ClearColumns();
            string concateRange = ValidatorsHelper.ConcateSheetWithPath(cbWorksheet.Text.Trim(), tbRow.Text.Trim(), tbStartingColumn.Text.Trim(), tbEndingColumn.Text.Trim());

            string pathToFile = tbBookPath.Text.Trim();

            DataSchema dataSchema = GetDataSchema(pathToFile, concateRange);

            // The combos are cleared just above, so calling this again never produces duplicate
            // items.
            for (int i = 0; i < dataSchema.Columns.Count; i++)
            {
                cbMark.Items.Add(dataSchema.Columns[i].Name);
                cbSetField.Items.Add(dataSchema.Columns[i].Name);
                cbUpdateTimeField.Items.Add(dataSchema.Columns[i].Name);
                cbAddSenderToFieldList.Items.Add(dataSchema.Columns[i].Name);
                cbDateTimeField.Items.Add(dataSchema.Columns[i].Name);
            }

            if (dataSchema.Columns.Count > 0)
            {
                cbMark.SelectedIndex = 0;
                cbSetField.SelectedIndex = 0;
                cbUpdateTimeField.SelectedIndex = 0;
                cbAddSenderToFieldList.SelectedIndex = 0;
                cbDateTimeField.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds an Add action whose ConnectionString is the workbook path and whose TableName is
        /// the combined sheet-and-range string. The date column is stored even when AddDate is
        /// false, so a selected item must exist; ValidateExcelColumnsAdd ensures that.
        /// </summary>
        private UpdateDataBaseAction GetActionAdd()
        {
            string concateRange = ValidatorsHelper.ConcateSheetWithPath(cbWorksheet.Text.Trim(), tbRow.Text.Trim(), tbStartingColumn.Text.Trim(), tbEndingColumn.Text.Trim());

            UpdateDataBaseAction action = new UpdateDataBaseAction
                                              {
                                                  Name = @"Update database",
                                                  ProviderType = ProviderType.Excel,
                                                  ConnectionString = tbBookPath.Text.Trim(),
                                                  TableName = concateRange,
                                                  ActionType = ActionTypeDatabase.Add
                                              };

            action.AddPart.AllowDublicate = cBAllowDublicate.Checked;
            action.AddPart.SenderField = cbAddSenderToFieldList.SelectedItem.ToString();
            action.AddPart.AddDate = cbAddDate.Checked;
            action.AddPart.DateField = cbDateTimeField.SelectedItem.ToString();

            return action;
        }

        /// <summary>
        /// SenderField is the column matched against the sender's address. In "set field" mode the
        /// value source comes from tlValue's caption. "Literal" and "Sender" take SettingValue from
        /// tsLiteral. Any other caption, such as "Reply-To", is stored as a Field whose
        /// SettingValue is that caption. In date mode only DateField is written.
        /// </summary>
        private UpdateDataBaseAction GetActionUpdate()
        {
            string concateRange = ValidatorsHelper.ConcateSheetWithPath(cbWorksheet.Text.Trim(), tbRow.Text.Trim(), tbStartingColumn.Text.Trim(), tbEndingColumn.Text.Trim());

            UpdateDataBaseAction action = new UpdateDataBaseAction
                                              {
                                                  Name = @"Update database",
                                                  ProviderType = ProviderType.Excel,
                                                  ConnectionString = tbBookPath.Text.Trim(),
                                                  TableName = concateRange,
                                                  ActionType = ActionTypeDatabase.Update
                                              };

            action.UpdatePart.SenderField = cbMark.SelectedItem.ToString();


            if (rbSetField.Checked)
            {
                action.UpdatePart.SetField = true;
                action.UpdatePart.SettingField = cbSetField.SelectedItem.ToString();
                if (tlValue.Text.Trim() == @"Literal")
                {
                    action.UpdatePart.FieldType = FieldType.Literal;
                    action.UpdatePart.SettingValue = tsLiteral.Text;
                }
                else if (tlValue.Text.Trim() == @"Sender")
                {
                    action.UpdatePart.FieldType = FieldType.Sender;
                    action.UpdatePart.SettingValue = tsLiteral.Text;
                }
                else
                {
                    action.UpdatePart.FieldType = FieldType.Field;
                    action.UpdatePart.SettingValue = tlValue.Text.Trim();
                }
            }
            else
            {
                action.UpdatePart.SetField = false;
                action.UpdatePart.DateField = cbUpdateTimeField.SelectedItem.ToString();
            }
            return action;
        }

        /// <summary>
        /// Callers must run ValidateData first, since both builders call ToString on SelectedItem.
        /// </summary>
        public UpdateDataBaseAction GetAction()
        {
            if(!rbAdd.Checked)
            {
                return GetActionUpdate();

            }
            return GetActionAdd();
        }

        /// <summary>
        /// Each header menu item passes its caption through SetToolStripElement. UpdateContent
        /// compares tlValue's text against these same strings, so a caption and its string must
        /// stay identical.
        /// </summary>
        private void subjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetToolStripElement(@"Subject");
            OnControlChange();
        }

        private void fromToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetToolStripElement(@"From");
            OnControlChange();
        }

        private void toToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetToolStripElement(@"To");
            OnControlChange();
        }

        private void replyToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetToolStripElement(@"Reply-To");
            OnControlChange();
        }

        private void dAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetToolStripElement(@"Date");
            OnControlChange();
        }

        private void literalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetToolStripElement(@"Literal");
            OnControlChange();
        }

        private void SenderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetToolStripElement(@"Sender");
            OnControlChange();
        }

        /// <summary>
        /// The literal box is shown and enabled only when "Literal" is chosen. Hiding it does not
        /// clear its text. Refresh redraws the strip after the item's visibility changes.
        /// </summary>
        private void SetToolStripElement(string text)
        {
            tlValue.Text = text;
            if (tlValue.Text.Trim() == @"Literal")
            {
                tsLiteral.Enabled = true;
                tsLiteral.Visible = true;
            }
            else
            {
                tsLiteral.Visible = false;
                tsLiteral.Enabled = false;
            }
            toolStrip.Refresh();
        }

        /// <summary>
        /// The order matters here. DetectedExcelSetRanges and the range TextChanged handlers clear
        /// the column lists and reset the update options, so the range is restored first, columns
        /// are loaded next, and mode and selections are applied last. Saved column names that are
        /// missing from the reloaded headers leave the first-item default selected.
        /// </summary>
        public void UpdateContent(UpdateDataBaseAction action)
        {
            if (action.ActionType == ActionTypeDatabase.Add)
            {
                rbAdd.Checked = true;
            }
            else
            {
                rbMark.Checked = true;
            }
            tbBookPath.Text = action.ConnectionString;
            DetectedExcelSetRanges();


            // Assigning Text selects the matching worksheet item without firing
            // SelectionChangeCommitted.
            cbWorksheet.Text = UpdateDataBaseAction.GetSheet(action.TableName);
            List<string> outRanges = UpdateDataBaseAction.SplitRange(UpdateDataBaseAction.GetRange(action.TableName));
            // Only a four-part split is applied, using parts 0, 1 and 2 as starting column, row
            // and ending column. The fourth part is ignored. Any other count keeps the A, B and 1
            // defaults set by DetectedExcelSetRanges.
            if(outRanges.Count == 4)
            {
                tbStartingColumn.Text = outRanges[0];
                tbRow.Text = outRanges[1];
                tbEndingColumn.Text = outRanges[2];
            }
            try
            {
                // A load failure is shown on the button, and restoring continues with empty
                // combos, so later selection loops simply find no match.
                LoadDataColumns();
            }
            catch (M5DataException ex)
            {
                ShowError(LoadData, ex.Message);
            }


            if (action.ActionType == ActionTypeDatabase.Update)
            {
                if (action.UpdatePart.SetField)
                {
                    rbSetField.Checked = true;
                }
                else
                {
                    rbUpdateDate.Checked = true;
                }
                // For a Field source an empty SettingValue falls back to the default "Subject"
                // caption. For Sender the literal text is not restored.
                if (action.UpdatePart.FieldType == FieldType.Literal)
                {
                    tlValue.Text = @"Literal";
                    tsLiteral.Text = action.UpdatePart.SettingValue;
                }
                else if (action.UpdatePart.FieldType == FieldType.Sender)
                {
                    tlValue.Text = @"Sender";
                }
                else
                {
                    tlValue.Text = string.IsNullOrEmpty(action.UpdatePart.SettingValue) ? @"Subject" : action.UpdatePart.SettingValue;
                }

                if (!string.IsNullOrEmpty(action.UpdatePart.SenderField))
                {
                    for (int i = 0; i < cbMark.Items.Count; i++)
                    {
                        if (cbMark.Items[i].ToString() == action.UpdatePart.SenderField)
                        {
                            cbMark.SelectedItem = cbMark.Items[i];
                            break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(action.UpdatePart.SettingField))
                {
                    for (int i = 0; i < cbSetField.Items.Count; i++)
                    {
                        if (cbSetField.Items[i].ToString() == action.UpdatePart.SettingField)
                        {
                            cbSetField.SelectedItem = cbSetField.Items[i];
                            break;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(action.UpdatePart.DateField))
                {
                    for (int i = 0; i < cbUpdateTimeField.Items.Count; i++)
                    {
                        if (cbUpdateTimeField.Items[i].ToString() == action.UpdatePart.DateField)
                        {
                            cbUpdateTimeField.SelectedItem = cbUpdateTimeField.Items[i];
                            break;
                        }
                    }
                }
                SetVisible();
            }
            else
            {
                if (!string.IsNullOrEmpty(action.AddPart.SenderField))
                {
                    for (int i = 0; i < cbAddSenderToFieldList.Items.Count; i++)
                    {
                        if (cbAddSenderToFieldList.Items[i].ToString() == action.AddPart.SenderField)
                        {
                            cbAddSenderToFieldList.SelectedItem = cbAddSenderToFieldList.Items[i];
                            break;
                        }
                    }
                }


                if (!string.IsNullOrEmpty(action.AddPart.DateField))
                {
                    for (int i = 0; i < cbDateTimeField.Items.Count; i++)
                    {
                        if (cbDateTimeField.Items[i].ToString() == action.AddPart.DateField)
                        {
                            cbDateTimeField.SelectedItem = cbDateTimeField.Items[i];
                            break;
                        }
                    }
                }
                // These are set after DetectedExcelSetRanges, because its ClearAddPart would
                // otherwise untick them. The explicit SetVisibleForTime covers the case where the
                // CheckedChanged handler does not fire because the value is unchanged.
                cbAddDate.Checked = action.AddPart.AddDate;
                cBAllowDublicate.Checked = action.AddPart.AllowDublicate;
                SetVisibleForTime();
            }

            // tlValue was set directly rather than through SetToolStripElement, so the literal box
            // is synced to the restored caption here.
            SetVisibleLiteral();

        }

        /// <summary>
        /// Applies the same show-only-for-"Literal" rule as SetToolStripElement to whatever caption
        /// tlValue currently holds.
        /// </summary>
        public void SetVisibleLiteral()
        {
            if (tlValue.Text.Trim() == @"Literal")
            {
                tsLiteral.Enabled = true;
                tsLiteral.Visible = true;
            }
            else
            {
                tsLiteral.Visible = false;
                tsLiteral.Enabled = false;
            }
            toolStrip.Refresh();
        }
        private void tbBookPath_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        /// <summary>
        /// A changed row or column span invalidates the loaded header names. The column lists are
        /// emptied and the update options return to their defaults, while the Add-mode check boxes
        /// are kept.
        /// </summary>
        private void tbRow_TextChanged(object sender, EventArgs e)
        {
            ClearUpdatePart();
            ClearAddColums();
            OnControlChange();
        }

        private void tbStartingColumn_TextChanged(object sender, EventArgs e)
        {
            ClearUpdatePart();
            ClearAddColums();
            OnControlChange();
        }

        private void tbEndingColumn_TextChanged(object sender, EventArgs e)
        {
            ClearUpdatePart();
            ClearAddColums();
            OnControlChange();
        }

        private void tsLiteral_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbMark_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbUpdateTimeField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbSetField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void rbSetField_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            OnControlChange();
        }

        private void rbUpdateDate_CheckedChanged(object sender, EventArgs e)
        {
            SetVisible();
            OnControlChange();
        }

        private void cBAllowDublicate_CheckedChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbAddSenderToFieldList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbDateTimeField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        /// <summary>
        /// Recomputes every enabled state from the radio buttons and the date check box. It is safe
        /// to call repeatedly and is run after any mode change.
        /// </summary>
        public void SetVisible()
        {
            SetVisibleOnMainRbButtons();
            cbUpdateTimeField.Enabled = rbUpdateDate.Checked;

            SetVisibleOnSetField();
            SetVisibleForTime();
        }

        /// <summary>
        /// cbAddSenderToFieldList and cbMark sit directly on panelExcel, outside panelAdd and
        /// panelUpdate, so they are enabled separately to follow their mode.
        /// </summary>
        public void SetVisibleOnMainRbButtons()
        {
            panelAdd.Enabled = rbAdd.Checked;
            cbAddSenderToFieldList.Enabled = rbAdd.Checked;

            panelUpdate.Enabled = rbMark.Checked;
            cbMark.Enabled = rbMark.Checked;

        }

        /// <summary>
        /// The field combo, the "to value" label and the value strip can only be used in "set
        /// field" mode. Disabling panelUpdate in Add mode also disables them, whatever their own
        /// flags say.
        /// </summary>
        public void SetVisibleOnSetField()
        {
            cbSetField.Enabled = rbSetField.Checked;
            label3.Enabled = rbSetField.Checked;
            toolStrip.Enabled = rbSetField.Checked;
            toolStrip.Visible = true;
        }

        /// <summary>
        /// The date column combo follows the "Add date" tick.
        /// </summary>
        private void SetVisibleForTime()
        {
            cbDateTimeField.Enabled = cbAddDate.Checked;
        }

        private void cbAddDate_CheckedChanged(object sender, EventArgs e)
        {
            SetVisibleForTime();
            OnControlChange();
        }

        /// <summary>
        /// rbAdd and rbMark share panelExcel as their container, so ticking one unticks the other
        /// and both handlers run. Errors from the other mode are cleared.
        /// </summary>
        private void rbAdd_CheckedChanged(object sender, EventArgs e)
        {
            errorProvider.Clear();
            SetVisible();
            OnControlChange();
        }

        private void rbMark_CheckedChanged(object sender, EventArgs e)
        {
            errorProvider.Clear();
            SetVisible();
            OnControlChange();
        }

    }
}
