/*
 * Builds an Excel "add to database" action from a workbook path, a worksheet, a header row, a
 * column span and two field choices, and reloads these from a saved action. Browsing for a file or
 * calling UpdateContent fills the sheet list and default range through DetectedExcelSetRanges.
 * Loading columns reads the range's schema through GetDataSchema into both field lists. Any change
 * to sheet, row or columns empties those lists, so columns must be loaded again before
 * ValidateData passes and GetAction reads the current control values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rensalio.Data;
using Rensalio.PopMonger.Actions;
using Rensalio.Data.DataMappers;
using Rensalio.Common;


namespace SyvaRex.PopMonger.Wizards.WizardsControls
{
  public partial class WizardExcelControl : DataBaseControl
  {
    public WizardExcelControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Setting these values fires the text-changed handlers, which call ClearAddPart again. The
    /// explicit SetVisibleForTime call leaves the date list disabled even when the Add date check
    /// box was already unchecked and so raised no CheckedChanged.
    /// </summary>
    public void SetDafultValues()
    {
      tbBookPath.Text = string.Empty;
      ClearExcelPart();
      errorProvider.Clear();
      SetVisibleForTime();
    }
    private void ClearExcelPart()
    {
      tbStartingColumn.Text = string.Empty;
      tbEndingColumn.Text = string.Empty;
      tbRow.Text = string.Empty;
      cbWorksheet.Items.Clear();
      cbWorksheet.Text = string.Empty;
      ClearAddPart();
    }
    private void ClearAddPart()
    {
      cBAllowDublicate.Checked = false;
      cbAddDate.Checked = false;
      ClearColumns();
    }

    /// <summary>
    /// The checks stop at the first failure, so only one error is shown at a time: path first, then
    /// sheet and range, then fields.
    /// </summary>
    public bool ValidateData()
    {
      return (ValidateExcelPathToFile()
        && ValidateExcelSheetAndRange()
        && ValidateExcelColumns());
    }
    /// <summary>
    /// The range string is built the same way as in validation and column loading, so the saved
    /// table name matches the range whose columns were listed.
    /// </summary>
    public UpdateDataBaseAction GetAction()
    {
      string tableName = ValidatorsHelper.ConcateSheetWithPath(cbWorksheet.Text.Trim(), tbRow.Text.Trim(), tbStartingColumn.Text.Trim(), tbEndingColumn.Text.Trim());
      UpdateDataBaseAction action = new UpdateDataBaseAction();

      action.Name = "Update database";
      action.ProviderType = Rensalio.PopMonger.Actions.HelperTypes.ProviderType.Excel;
      action.ConnectionString = tbBookPath.Text.Trim();
      action.TableName = tableName;
      action.ActionType = Rensalio.PopMonger.Actions.HelperTypes.ActionTypeDatabase.Add;
      action.AddPart.AllowDublicate = cBAllowDublicate.Checked;
      action.AddPart.SenderField = cbAddSenderToFieldList.SelectedItem.ToString();
      action.AddPart.AddDate = cbAddDate.Checked;
      action.AddPart.DateField = cbDateTimeField.SelectedItem.ToString();

      return action;
    }

    #region Events
    private void bthBrowse_Click(object sender, EventArgs e)
    {
      if (openFileDialogExcel.ShowDialog() == DialogResult.OK)
      {
        if (!System.IO.File.Exists(openFileDialogExcel.FileName.Trim()))
        {
          MessageBox.Show("Enter correct path to file.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        tbBookPath.Text = openFileDialogExcel.FileName.Trim();

        // Lets pending window messages, such as the text change just made, be processed before the
        // workbook is opened.
        Application.DoEvents();

        DetectedExcelSetRanges();
      }
    }

    /// <summary>
    /// OnControlChange runs whether loading succeeded or failed. Validation failures inside
    /// LoadDataColumns return without throwing, after they show their own error.
    /// </summary>
    private void LoadData_Click(object sender, EventArgs e)
    {
      try
      {
        ClearError();
        LoadDataColumns();
      }
      catch (M5DataException ex)
      {
        ShowError(LoadData, ex.Message);
      }
      OnControlChange();
    }

    #endregion

    #region Validation
    private bool ValidateExcelPathToFile()
    {
      if (string.IsNullOrEmpty(tbBookPath.Text.Trim()))
      {
        ShowError(bthBrowse, "Add path to Excel workbook");
        tbBookPath.Focus();
        return false;
      }
      if (!FileHelper.IsValidFilePath(tbBookPath.Text.Trim()))
      {
        ShowError(bthBrowse, "Enter correct path to file");
        tbBookPath.Focus();
        return false;
      }
      // The extension is compared in upper case, so ".xlsx" and ".XLSX" both pass.
      if ((FileHelper.GetExtension(tbBookPath.Text.Trim()).ToUpper() != ".XLS") && (FileHelper.GetExtension(tbBookPath.Text.Trim()).ToUpper() != ".XLSX"))
      {
        ShowError(bthBrowse, "File has invalid extention");
        tbBookPath.Focus();
        return false;
      }

      if (!System.IO.File.Exists(tbBookPath.Text.Trim()))
      {
        ShowError(bthBrowse, "Excel workbook not exist");
        tbBookPath.Focus();
        return false;
      }
      return true;
    }
    private bool ValidateExcelSheetAndRange()
    {
      if (string.IsNullOrEmpty(cbWorksheet.Text.Trim()))
      {
        ShowError(cbWorksheet, "Select sheet");
        cbWorksheet.Focus();
        return false;
      }
      if (string.IsNullOrEmpty(tbRow.Text.Trim()))
      {
        ShowError(tbRow, "Enter row");
        tbRow.Focus();
        return false;
      }
      if (string.IsNullOrEmpty(tbStartingColumn.Text.Trim()))
      {
        ShowError(tbStartingColumn, "Enter starting column");
        tbStartingColumn.Focus();
        return false;
      }
      if (string.IsNullOrEmpty(tbEndingColumn.Text.Trim()))
      {
        ShowError(tbEndingColumn, "Enter ending column");
        tbEndingColumn.Focus();
        return false;
      }

      // The four fields are first checked one by one for emptiness, so this combined check only
      // reports a bad combination of non-empty values.
      string rangeString = ValidatorsHelper.ConcateSheetWithPath(cbWorksheet.Text.Trim(), tbRow.Text.Trim(), tbStartingColumn.Text.Trim(), tbEndingColumn.Text.Trim());
      if (!ValidatorsHelper.ValidateRange(rangeString))
      {
        ShowError(cbWorksheet, "Enter correct data to 'Worksheet Name', 'Row', 'Starting Column', 'Ending Column'");
        cbWorksheet.Focus();
        return false;
      }
      return true;
    }
    private bool ValidateExcelColumns()
    {
      if (cbAddSenderToFieldList.SelectedItem == null)
      {
        ShowError(cbAddSenderToFieldList, "Select field");
        cbAddSenderToFieldList.Focus();
        return false;
      }

      // The date field is required whenever the Add date check box is enabled, whether or not it
      // is checked.
      if (cbAddDate.Enabled && cbDateTimeField.SelectedItem == null)
      {
        ShowError(cbDateTimeField, "Select field");
        cbDateTimeField.Focus();
        return false;
      }

      return true;
    }
    #endregion

    /// <summary>
    /// Everything is cleared before the workbook is opened, so a failed open leaves an empty sheet
    /// list and empty range fields, with the error shown on the browse button.
    /// </summary>
    private void DetectedExcelSetRanges()
    {
      ClearError();
      ClearExcelPart();

      M5DataManager manager = new M5DataManager();
      IM5DataMaper dataMapper = manager.DataMaperFactory.Create(CreateXmlToLoadSheets(tbBookPath.Text.Trim()));
      try
      {
        dataMapper.Open();
        ExcelDataMapper excelDataMaper = dataMapper as ExcelDataMapper;
        System.Collections.ObjectModel.ReadOnlyCollection<string> sheets = excelDataMaper.GetExcelWorkSheets();
        cbWorksheet.Items.Clear();
        for (int i = 0; i < sheets.Count; i++)
        {
          cbWorksheet.Items.Add(sheets[i]);
        }

        // For example, a workbook with sheets "Data" and "Summary" lists both, selects "Data" and
        // sets the range to columns A to B on row 1.
        if (sheets.Count > 0)
        {
          cbWorksheet.SelectedIndex = 0;
        }
        tbStartingColumn.Text = "A";
        tbEndingColumn.Text = "B";
        tbRow.Text = "1";
      }
      catch (M5DataException dataException)
      {
        ShowError(bthBrowse, dataException.Message);
      }
      finally
      {
        if (dataMapper != null)
        {
          // The mapper is closed whether or not reading the sheets failed.
          dataMapper.Close();
        }
      }
    }
    /// <summary>
    /// Any failure, including one from opening or loading, is rethrown as an M5DataException
    /// carrying the same message. This lets callers catch that one type.
    /// </summary>
    private DataSchema GetDataSchema(string pathToFile, string SheetAndRange)
    {
      try
      {
        M5DataManager manager = new M5DataManager();
        IM5DataMaper dataMapper = manager.DataMaperFactory.Create(CreateXmlToLoadColumns(pathToFile, SheetAndRange));
        try
        {
          dataMapper.Open();
          dataMapper.Load();
          dataMapper.Close();
        }
        catch (Exception)
        {
          // Closes the mapper before rethrowing. Success and failure both close it before the
          // schema is read.
          dataMapper.Close();
          throw;
        }
        return dataMapper.Schema;
      }
      catch (Exception ex)
      {
        throw new M5DataException(ex.Message, ex);
      }
    }

    private void LoadDataColumns()
    {
      if (!ValidateExcelPathToFile() || !ValidateExcelSheetAndRange())
      {
        return;
      }
      // Runs after validation, so when validation fails the existing lists stay as they were.
      ClearColumns();

      string tableName = ValidatorsHelper.ConcateSheetWithPath(cbWorksheet.Text.Trim(), tbRow.Text.Trim(), tbStartingColumn.Text.Trim(), tbEndingColumn.Text.Trim());

      string pathTofile = tbBookPath.Text.Trim();

      DataSchema schema = GetDataSchema(pathTofile, tableName);
      // Both lists receive the same column names in the same order. With zero columns they stay
      // empty, and ValidateExcelColumns then fails with "Select field".
      for (int i = 0; i < schema.Columns.Count; i++)
      {
        cbAddSenderToFieldList.Items.Add(schema.Columns[i].Name);
        cbDateTimeField.Items.Add(schema.Columns[i].Name);
      }
      if (schema.Columns.Count > 0)
      {
        cbAddSenderToFieldList.SelectedIndex = 0;
        cbDateTimeField.SelectedIndex = 0;
      }
    }

    private void ClearColumns()
    {
      cbAddSenderToFieldList.Items.Clear();
      cbDateTimeField.Items.Clear();
    }

    private void cbWorksheet_SelectionChangeCommitted(object sender, EventArgs e)
    {
      ClearAddPart();
      OnControlChange();
    }

    private void tbBookPath_TextChanged(object sender, EventArgs e)
    {
      OnControlChange();
    }
    private void tbStartingColumn_TextChanged(object sender, EventArgs e)
    {
      ClearAddPart();
      OnControlChange();
    }
    private void tbEndingColumn_TextChanged(object sender, EventArgs e)
    {
      ClearAddPart();
      OnControlChange();
    }
    private void tbRow_TextChanged(object sender, EventArgs e)
    {
      ClearAddPart();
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

    private void cBAllowDublicate_CheckedChanged(object sender, EventArgs e)
    {
      OnControlChange();
    }

    private void cbAddDate_CheckedChanged(object sender, EventArgs e)
    {
      SetVisibleForTime();
      OnControlChange();
    }

    private void SetVisibleForTime()
    {
      cbDateTimeField.Enabled = cbAddDate.Checked;
    }

    /// <summary>
    /// Setting the path does not load sheets by itself, so DetectedExcelSetRanges is called
    /// directly; it resets the range to A, B and 1 before the saved values overwrite it.
    /// </summary>
    public void UpdateContent(UpdateDataBaseAction action)
    {
      tbBookPath.Text = action.ConnectionString;
      DetectedExcelSetRanges();

      cbWorksheet.Text = UpdateDataBaseAction.GetSheet(action.TableName);
      List<string> range = UpdateDataBaseAction.SplitRange(UpdateDataBaseAction.GetRange(action.TableName));
      // The parts are read as starting column, row and ending column. If the split does not give
      // four parts, the A, B and 1 defaults stay.
      if (range.Count == 4)
      {
        tbStartingColumn.Text = range[0];
        tbRow.Text = range[1];
        tbEndingColumn.Text = range[2];
      }
      // A loading error is shown rather than thrown, so the remaining saved settings are still
      // applied.
      try
      {
        LoadDataColumns();
      }
      catch (M5DataException ex)
      {
        ShowError(LoadData, ex.Message);
      }

      if (!string.IsNullOrEmpty(action.AddPart.SenderField))
      {
        for (int i = 0; i < cbAddSenderToFieldList.Items.Count; i++)
        {
          // Names match only on exact, case-sensitive equality. When none matches, the first
          // column chosen by LoadDataColumns stays selected.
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

      cbAddDate.Checked = action.AddPart.AddDate;
      cBAllowDublicate.Checked = action.AddPart.AllowDublicate;

      // Keeps the date list's enabled state in step even when setting Checked raised no
      // CheckedChanged because the value did not change.
      SetVisibleForTime();
    }
  }
}
