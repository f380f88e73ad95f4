/*
 * Lets the user configure a database update action: pick a data source (SQL Server, text file or
 * Excel workbook), load its column names, then choose to add the sender to a column or update
 * matching records. One of three source panes is swapped into panelDataBaseType according to
 * cbDataBaseType. The 'Load columns' button raises LoadColumnEvent, whose handler checks the
 * pane's inputs and then fills the five column combos from the source schema. UpdateContent copies
 * a saved UpdateDataBaseAction into the controls, and SetAction writes the controls back into one.
 * ValidateData should pass before SetAction, because SetAction reads the combo selections without
 * null checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyvaRex.PopMonger.FilterControl;
using System.IO;
using Rensalio.Data;
using Rensalio;
using SyvaRex.PopMonger.Actions;
using SyvaRex.Components;
using Rensalio.PopMonger.Actions;
using SyvaRex.PopMonger.Actions.UpdateDataBaseHelperControls;
using Rensalio.Common;


namespace SyvaRex.PopMonger.Actions
{
    public partial class UpdateDataBaseControl : ParentActionControl
    {
        /// <summary>
        /// One pane per source type. All three are created once and reused; SetAddPanel only swaps
        /// which one sits in panelDataBaseType.
        /// </summary>
        public CSVPane _CSVPane;
        public ExcelPane _ExcelPane;
        public SQLServerPane _SQLServerPane;

        /// <summary>
        /// A public delegate field rather than an event, so outside code can add or replace
        /// handlers. The constructor subscribes UpdateDatabaseLoadColumns, and OnLoadButtonPush
        /// invokes it.
        /// </summary>
        public EventHandler LoadColumnEvent;
        /// <summary>
        /// Raised by OnDataBaseTypeChanged after the user commits a different database type.
        /// </summary>
        public EventHandler DataBaseTypeChangedEvent;

        //for validate on afterselect
        private bool _itemWasClicked = false;
        /// <summary>
        /// The combo item selected when cbDataBaseType was last clicked.
        /// cbDataBaseType_SelectionChangeCommitted compares against it to ignore re-picking the
        /// same type.
        /// </summary>
        private object _selecredItem = null;

        /// <summary>
        /// The panes are built after InitializeComponent and before any handler is attached.
        /// Subscribing to their events any earlier would dereference null fields.
        /// </summary>
        public UpdateDataBaseControl(System.IServiceProvider serviceProvider)
            : base(serviceProvider)
		{
			InitializeComponent();

            InitSubControls(serviceProvider);

            // Any edit inside a pane is forwarded through OnControlChange, the same as edits to
            // this control's own widgets.
            _CSVPane.ControlChange += new EventHandler(SubControlWasChanged);
            _ExcelPane.ControlChange += new EventHandler(SubControlWasChanged);
            _SQLServerPane.ControlChange += new EventHandler(SubControlWasChanged);
            LoadColumnEvent += new EventHandler(UpdateDatabaseLoadColumns);
            // A new Excel file or sheet, or a new text file, makes the loaded column lists stale,
            // so those events reset the second half of the form. The SQL pane has no such hookup.
            _ExcelPane.FileSelected += new EventHandler(ClearColums);
            _ExcelPane.ExcelSheetChnaged += new EventHandler(ClearColums);
            _CSVPane.FileSelected += new EventHandler(ClearColums);
        }

        /// <summary>
        /// Handler for the pane events wired in the constructor; it discards columns and add/update
        /// choices tied to the previous file or sheet.
        /// </summary>
        private void ClearColums(object sender, EventArgs e)
        {
            SecondPanelClear();
        }

        
        private void InitSubControls(System.IServiceProvider serviceProvider)
        {
            _CSVPane = new CSVPane(serviceProvider);
            _ExcelPane = new ExcelPane(serviceProvider);
            _SQLServerPane = new SQLServerPane(serviceProvider);
        }

        /// <summary>
        /// Resets to SQL Server, which is index 0 in the designer's item order. A programmatic
        /// SelectedIndex change does not raise SelectionChangeCommitted, so the SQL pane is reset
        /// and inserted here by hand rather than through SetAddPanel.
        /// </summary>
        public override void SetDefaultValues()
        {
            errorProviderLoadColumns.Clear();

            cbDataBaseType.SelectedIndex = 0;
            panelDataBaseType.Controls.Clear();
            _SQLServerPane.SetDefaultValues();
            panelDataBaseType.Controls.Add(_SQLServerPane);
            panelDataBaseType.Update();

            // Runs after the pane swap so the combos are emptied for the new, not yet loaded
            // source.
            SecondPanelClear();

        }

        /// <summary>
        /// Restores the add/update section to its defaults: Add mode, no duplicates, no date, value
        /// source Subject, empty literal. Checking rbAdd raises its CheckedChanged handler when the
        /// state actually changes. Visibility is recomputed last so enabled states match the reset
        /// values.
        /// </summary>
        void SecondPanelClear()
        {
            rbAdd.Checked = true;
            cBAllowDublicate.Checked = false;
            cbAddDate.Checked = false;

            tsLiteral.Clear();
            tlValue.Text = "Subject";
            
            this.ClearColumns();
            SetVisibleLiteral();
            SetVisible();
        }
        #region Main Visibilities and EventHandlers 

        /// <summary>
        /// rbAdd and rbMark share a container, so checking rbMark unchecks rbAdd and runs this
        /// handler too. That is how switching to Update mode refreshes enabled states without a
        /// handler of its own.
        /// </summary>
        private void rbAdd_CheckedChanged(object sender, System.EventArgs e)
        {
            errorProviderLoadColumns.Clear();
            SetVisible();
            OnControlChange();
        }
        /// <summary>
        /// Sets Visibilities of Forms
        /// </summary>
        public void SetVisible()
        {
            // Order matters only in that the panel-level Enabled values are set before the child
            // controls inside those panels.
            this.SetVisibleOnMainRbButtons();

            // cbUpdateTimeField is enabled only while the "updating the date" option is chosen; it
            // still sits inside panelUpdate, so it is usable only in Update mode.
            this.cbUpdateTimeField.Enabled = this.rbUpdateDate.Checked;
            this.SetVisibleOnSetField();
            this.SetVisibleForTime();
        }

        private void SetVisibleForTime()
        {
            this.cbDateTimeField.Enabled = this.cbAddDate.Checked;
        }

        /// <summary>
        /// Visibility of 1st and 2nd group of controls
        /// </summary>
        public void SetVisibleOnMainRbButtons()
        {
            // Disabling a panel disables all its children, so panelAdd and panelUpdate gate their
            // checkboxes, radios and combos as a group. cbAddSenderToFieldList and cbMark sit
            // outside the panels and are toggled separately.
            this.panelAdd.Enabled = this.rbAdd.Checked;
            this.cbAddSenderToFieldList.Enabled = this.rbAdd.Checked;
            this.panelUpdate.Enabled = this.rbMark.Checked;
            this.cbMark.Enabled = this.rbMark.Checked;
        }
        /// <summary>
        /// Visibility of 3ed group of controls
        /// </summary>
        public void SetVisibleOnSetField()
        {
            // The field combo, its label and the value tool strip follow rbSetField; the strip
            // stays visible either way and is only greyed out.
            this.cbSetField.Enabled = this.rbSetField.Checked;
            this.label3.Enabled = this.rbSetField.Checked;
            this.toolStrip.Enabled = this.rbSetField.Checked;
            this.toolStrip.Visible = true;
        }

        /// <summary>
        /// Each value menu item stores its caption in tlValue.Text. SetAction later reads that text
        /// to pick the FieldType and SettingValue, so the captions work as data. SetVisibleLiteral
        /// then shows or hides the literal box to match.
        /// </summary>
        private void subjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tlValue.Text = "Subject";
            SetVisibleLiteral();
            OnControlChange();
        }

        private void fromToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tlValue.Text = "From";
            SetVisibleLiteral();
            OnControlChange();
        }

        private void toToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tlValue.Text = "To";
            SetVisibleLiteral();
            OnControlChange();
        }

        private void replyToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tlValue.Text = "Reply-To";
            SetVisibleLiteral();
            OnControlChange();
        }

        private void dAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tlValue.Text = "Date";
            SetVisibleLiteral();
            OnControlChange();
        }

        /// <summary>
        /// "Literal" is one of two captions SetAction treats specially; it shows tsLiteral so the
        /// user can type a fixed value.
        /// </summary>
        private void literalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tlValue.Text = "Literal";
            SetVisibleLiteral();
            OnControlChange();
        }

        /// <summary>
        /// "Sender" is the other special caption; SetAction saves it as FieldType.Sender, not as a
        /// plain field name.
        /// </summary>
        private void SenderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tlValue.Text = "Sender";
            SetVisibleLiteral();
            OnControlChange();
        }

        /// <summary>
        /// rbSetField and rbUpdateDate share panelUpdate, so switching between them fires both
        /// handlers, one for the radio being checked and one for the radio being cleared.
        /// </summary>
        private void rbSetField_CheckedChanged(object sender, EventArgs e)
        {
            this.SetVisible();
            OnControlChange();
        }

        private void rbUpdateDate_CheckedChanged(object sender, EventArgs e)
        {
            this.SetVisible();
            OnControlChange();
        }

        /// <summary>
        /// The literal text box is shown and enabled only while tlValue reads "Literal" (after
        /// trimming); for any other source it is hidden and disabled, though its text is kept.
        /// Refresh repaints the strip after the item's visibility changes.
        /// </summary>
        public void SetVisibleLiteral()
        {
            if (this.tlValue.Text.Trim() == "Literal")
            {
                this.tsLiteral.Enabled = true;
                this.tsLiteral.Visible = true;
            }
            else
            {
                this.tsLiteral.Visible = false;
                this.tsLiteral.Enabled = false;
            }
            toolStrip.Refresh();
        }
        #endregion
        #region DataBase Type

        /// <summary>
        /// cbDataBaseType_Click records the current item before the list opens. If the committed
        /// item is the same object, the user re-picked the current type and the method returns, so
        /// the pane's inputs are not reset to defaults. Example: with SQL Server shown, choosing
        /// SQL Server again returns early; choosing Excel swaps panes. The flag is cleared on every
        /// pass, so a stale click never suppresses a later change.
        /// </summary>
        private void cbDataBaseType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (_itemWasClicked)
            {
                _itemWasClicked = false;
                if (_selecredItem == cbDataBaseType.SelectedItem)
                    return;
            }
            errorProviderLoadColumns.Clear();

            // SetAddPanel resets the newly shown pane and clears the column combos; after that,
            // listeners hear first of the general change and then of the type change.
            SetAddPanel((cbDataBaseType.SelectedItem.ToString()));
            OnControlChange();
            OnDataBaseTypeChanged();
        }

        /// <summary>
        /// Runs before the drop-down list opens, so _selecredItem holds the type in force before
        /// the user's pick.
        /// </summary>
        void cbDataBaseType_Click(object sender, EventArgs e)
        {
            _itemWasClicked = true;
            _selecredItem = cbDataBaseType.SelectedItem;
        }

        /// <summary>
        /// Concrete instance of panel on the Select Parametrs Tap
        /// </summary>
        public void SetAddPanel(String str)
        {
            // Keeps the combo in step with the pane shown, which matters when UpdateContent calls
            // this, because later code reads cbDataBaseType.SelectedItem.
            this.cbDataBaseType.Text = str;
            panelDataBaseType.Controls.Clear();
            // Columns are cleared for every type, so a string matching no case leaves an empty
            // pane and empty combos.
            this.ClearColumns();

            switch (str)
            {
                #region Excel
                case "Excel":
                    {
                        // Each pane is reset to its defaults before being shown, so switching
                        // types discards whatever was entered in that pane earlier.
                        _ExcelPane.SetDefaultValues();
                        panelDataBaseType.Controls.Add(_ExcelPane);
                        break;
                    }
                #endregion
                #region SQL
                case "SQL Server":
                    {
                        _SQLServerPane.SetDefaultValues();
                        panelDataBaseType.Controls.Add(_SQLServerPane);
                        break;
                    }
                #endregion
                #region CSV
                case "Text":
                    {
                        _CSVPane.SetDefaultValues();
                        panelDataBaseType.Controls.Add(_CSVPane);
                        break;
                    }
                    #endregion
            }
            // Forces the panel to repaint now that its only child has been replaced.
            panelDataBaseType.Update();
        }
        #endregion
        #region Load Columns
        /// <summary>
        /// Event Handler For 'Load columns' button
        /// </summary>
        public void LoadData_Click(object sender, System.EventArgs e)
        {
            // Raises LoadColumnEvent, whose handler checks the pane inputs and loads columns, and
            // then signals a change so the owner sees the new combo contents.
            this.OnLoadButtonPush();
            OnControlChange();
        }


        /// <summary>
        /// Empties all five column combos, which leaves each SelectedItem null until
        /// LoadDataColumns refills them.
        /// </summary>
        private void ClearColumns()
        {
            this.cbAddSenderToFieldList.Items.Clear();
            this.cbDateTimeField.Items.Clear();
            this.cbMark.Items.Clear();
            this.cbSetField.Items.Clear();
            this.cbUpdateTimeField.Items.Clear();
        }

        /// <summary>
        /// Loads All Columns to panel
        /// </summary>
        public void LoadDataColumns()
        {
            // A throw-away action object is used only to describe the source and ask it for its
            // schema. Nothing from it is kept apart from the column names.
            ClearColumns();

            Rensalio.PopMonger.Actions.UpdateDataBaseAction action = new Rensalio.PopMonger.Actions.UpdateDataBaseAction();


            switch (cbDataBaseType.SelectedItem.ToString())
            {
                #region Excel
                case "Excel":
                    {
                        action.ProviderType = Rensalio.PopMonger.Actions.HelperTypes.ProviderType.Excel;
                        action.ConnectionString = this._ExcelPane.tbBookPath.Text.Trim(); ;
                        // The Excel table name is the sheet combined with row and column bounds by
                        // ValidatorsHelper, the same form SetAction saves and
                        // ValidatorsHelper.ValidateRange checks.
                        action.TableName = ValidatorsHelper.ConcateSheetWithPath(this._ExcelPane.cbWorksheet.Text.Trim(), _ExcelPane.tbRow.Text.Trim(), _ExcelPane.tbStartingColumn.Text.Trim(), _ExcelPane.tbEndingColumn.Text.Trim());
                        break;
                    }
                #endregion
                #region SQL
                case "SQL Server":
                    {
                        action.ProviderType = Rensalio.PopMonger.Actions.HelperTypes.ProviderType.SQL;
                        action.ConnectionString = _SQLServerPane.tbConnectionString.Text.Trim();
                        action.TableName = _SQLServerPane.tbTable.Text.Trim();
                        break;
                    }
                #endregion
                #region CSV
                case "Text":
                    {
                        action.ProviderType = Rensalio.PopMonger.Actions.HelperTypes.ProviderType.CSV;
                        action.ConnectionString = _CSVPane.tbCSV.Text.Trim();
                        // The text-file case sets no TableName; the file path given as
                        // ConnectionString is all it supplies.
                        break;
                    }
                    #endregion
            }

            // Any M5DataException from reading the schema is left to the callers, which show it on
            // the LoadData button.
            DataSchema schema = action.GetDataSchema();


            // Every combo receives the same names in schema order. For example, columns Email,
            // Name, Added give each of the five combos those three entries.
            for (int i = 0; i < schema.Columns.Count; i++)
			{
                cbAddSenderToFieldList.Items.Add(schema.Columns[i].Name);
                cbDateTimeField.Items.Add(schema.Columns[i].Name);
                cbMark.Items.Add(schema.Columns[i].Name);
                cbSetField.Items.Add(schema.Columns[i].Name);
                cbUpdateTimeField.Items.Add(schema.Columns[i].Name);
                
			}

            // With at least one column, every combo starts on the first column, so
            // ValidateAddUpdate passes unless the schema is empty. With no columns every
            // SelectedItem stays null.
            if (schema.Columns.Count > 0)
            {
                cbAddSenderToFieldList.SelectedIndex = 0;
                cbDateTimeField.SelectedIndex = 0;
                cbMark.SelectedIndex = 0;
                cbSetField.SelectedIndex = 0;
                cbUpdateTimeField.SelectedIndex = 0;
            }

        }

        private void OnLoadButtonPush()
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null invocation.
            EventHandler handler = this.LoadColumnEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnDataBaseTypeChanged()
        {
            // Unlike OnLoadButtonPush, this reads the field twice, once to test and once to
            // invoke.
            if (DataBaseTypeChangedEvent != null)
            {
                DataBaseTypeChangedEvent(this, new EventArgs());
            }
        }
        #endregion

        /// <summary>
        /// Choosing a column in any of the five combos only reports a change; the chosen names are
        /// read later by SetAction.
        /// </summary>
        private void cbAddSenderToFieldList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbDateTimeField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbMark_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbSetField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cbUpdateTimeField_SelectionChangeCommitted(object sender, EventArgs e)
        {
            OnControlChange();
        }

        private void cBAllowDublicate_CheckedChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        /// <summary>
        /// The date column combo is enabled only while "Add date" is checked, so its enabled state
        /// is refreshed before the change is reported.
        /// </summary>
        private void cbAddDate_CheckedChanged(object sender, EventArgs e)
        {
            SetVisibleForTime();
            OnControlChange();
        }

        /// <summary>
        /// Shared by the ControlChange events of all three panes.
        /// </summary>
        private void SubControlWasChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        /// <summary>
        /// Typing a literal value counts as a change even while the box is hidden, since the event
        /// is tied to the text, not to visibility.
        /// </summary>
        private void tsLiteral_TextChanged(object sender, EventArgs e)
        {
            OnControlChange();
        }

        /// <summary>
        /// Requires an item in cbDataBaseType, as SetDefaultValues and SetAddPanel provide; a null
        /// SelectedItem would throw at ToString. The source check for the chosen type runs first
        /// and its first failure returns false. An unknown type skips straight to the add/update
        /// checks.
        /// </summary>
        public bool ValidateData()
        {
            switch ((cbDataBaseType.SelectedItem.ToString()))
            {
                case "Excel":
                    {
                        if (!ValidateDataExcel())
                            return false;
                        break;
                    }
                case "SQL Server":
                    {
                        if (!ValidateDataSQLServer())
                            return false;
                        break;
                    }
                case "Text":
                    {
                        if (!ValidateDataCsv())
                            return false;
                        break;
                    }
            }

            // Source inputs being valid is not enough: the add/update section also needs its
            // required columns selected.
            return ValidateAddUpdate();
        }

        /// <summary>
        /// Copies a saved action into the form. The order is needed: the pane is chosen and filled
        /// first, the mode radios set, columns loaded from that source, and only then are the saved
        /// column names looked up in the refilled combos. Selecting names before the load would
        /// find empty combos.
        /// </summary>
        public void UpdateContent(Rensalio.PopMonger.Actions.UpdateDataBaseAction action)
        {
            switch (action.ProviderType)
            {
                case Rensalio.PopMonger.Actions.HelperTypes.ProviderType.SQL:
                    {
                        UpdateSqlPanel(action);
                        break;
                    }
                case Rensalio.PopMonger.Actions.HelperTypes.ProviderType.CSV:
                    {
                        UpdateCsvPanel(action);
                        break;
                    }
                case Rensalio.PopMonger.Actions.HelperTypes.ProviderType.Excel:
                    {
                        UpdateExcelPanel(action);
                        break;
                    }
                // An unrecognised provider leaves the current pane and its inputs untouched.
                default:
                    break;
            }

            // Any action type other than Add is shown as Update.
            if (action.ActionType == Rensalio.PopMonger.Actions.HelperTypes.ActionTypeDatabase.Add)
            {
                this.rbAdd.Checked = true;
            }
            else
            {
                this.rbMark.Checked = true;
            }
            
            try
            {
                // Called directly rather than through LoadColumnEvent, with null EventArgs, which
                // the handler never reads. If a pane input is missing, the handler shows an error
                // and returns, leaving the combos empty.
                this.UpdateDatabaseLoadColumns(this, null);
            }
            catch (M5DataException ex)
            {
                this.OnErrorOcur(LoadData, ex.Message);
            }

            // Saved column names are matched by exact, case-sensitive text. If the name is absent,
            // for example after the column was renamed, the combo keeps the first column chosen by
            // LoadDataColumns.
            if (!string.IsNullOrEmpty(action.AddPart.SenderField))
            {
                for (int i = 0; i < this.cbAddSenderToFieldList.Items.Count; i++)
                {
                    if (this.cbAddSenderToFieldList.Items[i].ToString() == action.AddPart.SenderField)
                    {
                        this.cbAddSenderToFieldList.SelectedItem = this.cbAddSenderToFieldList.Items[i];
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(action.AddPart.DateField))
            {
                for (int i = 0; i < this.cbDateTimeField.Items.Count; i++)
                {
                    if (this.cbDateTimeField.Items[i].ToString() == action.AddPart.DateField)
                    {
                        this.cbDateTimeField.SelectedItem = this.cbDateTimeField.Items[i];
                        break;
                    }
                }
            }

            // Setting these checkboxes raises their CheckedChanged handlers when the value
            // differs, which also refreshes the date combo's enabled state.
            this.cbAddDate.Checked = action.AddPart.AddDate;
            this.cBAllowDublicate.Checked = action.AddPart.AllowDublicate;

            // Only a SetField value of true selects the set-field option; false selects the
            // update-date option.
            if (action.UpdatePart.SetField == true)
            {
                this.rbSetField.Checked = true;
            }
            else
            {
                this.rbUpdateDate.Checked = true;
            }

            // Reverses SetAction's mapping: Literal restores the typed text, Sender restores its
            // caption, and any other type treats SettingValue as the caption of the value menu
            // item. Example: a Field action with SettingValue "Reply-To" shows "Reply-To"; an
            // empty value falls back to "Subject".
            if (action.UpdatePart.FieldType == Rensalio.PopMonger.Actions.HelperTypes.FieldType.Literal)
            {
                this.tlValue.Text = "Literal";

                // Assigning the text raises tsLiteral_TextChanged, which reports a change.
                this.tsLiteral.Text = action.UpdatePart.SettingValue;


            }
            else if(action.UpdatePart.FieldType == Rensalio.PopMonger.Actions.HelperTypes.FieldType.Sender)
            {
                this.tlValue.Text = "Sender";
            }
            else
            {
                if (String.IsNullOrEmpty(action.UpdatePart.SettingValue))
                {
                    this.tlValue.Text = "Subject";
                }
                else
                {
                    this.tlValue.Text = action.UpdatePart.SettingValue;
                }
            }

            if (!string.IsNullOrEmpty(action.UpdatePart.SenderField))
            {
                for (int i = 0; i < this.cbMark.Items.Count; i++)
                {
                    if (this.cbMark.Items[i].ToString() == action.UpdatePart.SenderField)
                    {
                        this.cbMark.SelectedItem = this.cbMark.Items[i];
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(action.UpdatePart.SettingField))
            {
                for (int i = 0; i < this.cbSetField.Items.Count; i++)
                {
                    if (this.cbSetField.Items[i].ToString() == action.UpdatePart.SettingField)
                    {
                        this.cbSetField.SelectedItem = this.cbSetField.Items[i];
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(action.UpdatePart.DateField))
            {
                for (int i = 0; i < this.cbUpdateTimeField.Items.Count; i++)
                {
                    if (this.cbUpdateTimeField.Items[i].ToString() == action.UpdatePart.DateField)
                    {
                        this.cbUpdateTimeField.SelectedItem = this.cbUpdateTimeField.Items[i];
                        break;
                    }
                }
            }



            // Runs last so the literal box and the enabled states match the restored caption and
            // radios.
            SetVisibleLiteral();

            this.SetVisible();




            
        }

        /// <summary>
        /// SetAddPanel resets the Excel pane first, so the saved values written afterwards are the
        /// ones that remain.
        /// </summary>
        private void UpdateExcelPanel(Rensalio.PopMonger.Actions.UpdateDataBaseAction action)
        {
            SetAddPanel("Excel");
            this._ExcelPane.tbBookPath.Text = action.ConnectionString;
            // Called after the workbook path is set and before the sheet and range boxes are
            // filled, so those later values are not overwritten by it.
            this._ExcelPane.DetectedSetRanges();
            this._ExcelPane.cbWorksheet.Text = Rensalio.PopMonger.Actions.UpdateDataBaseAction.GetSheet(action.TableName);
            // Only a split into exactly four parts is applied; parts 0, 1 and 2 go to starting
            // column, row and ending column, and the fourth part is not copied to any box. Any
            // other count leaves the range boxes as SetDefaultValues left them.
            List<string> range = Rensalio.PopMonger.Actions.UpdateDataBaseAction.SplitRange(Rensalio.PopMonger.Actions.UpdateDataBaseAction.GetRange(action.TableName));
            if (range.Count == 4)
            {
                this._ExcelPane.tbStartingColumn.Text = range[0];
                this._ExcelPane.tbRow.Text = range[1];
                this._ExcelPane.tbEndingColumn.Text = range[2];
            }
        }

        /// <summary>
        /// The CSV pane needs only the file path, which the action stores as its connection string.
        /// </summary>
        private void UpdateCsvPanel(Rensalio.PopMonger.Actions.UpdateDataBaseAction action)
        {
            SetAddPanel("Text");
            this._CSVPane.tbCSV.Text = action.ConnectionString;
        }

        /// <summary>
        /// The SQL pane takes the connection string and table name directly from the action.
        /// </summary>
        private void UpdateSqlPanel(Rensalio.PopMonger.Actions.UpdateDataBaseAction action)
        {
            SetAddPanel("SQL Server");
            this._SQLServerPane.tbConnectionString.Text = action.ConnectionString;
            this._SQLServerPane.tbTable.Text = action.TableName;
        }

        /// <summary>
        /// Handler for LoadColumnEvent. It clears earlier errors, then checks the inputs of the
        /// chosen source in order; the first failure shows an error on a control, focuses a control
        /// and returns without touching the database. Only when every check passes are columns
        /// loaded.
        /// </summary>
        private void UpdateDatabaseLoadColumns(object sender, EventArgs e)
        {
            OnErrorSkip();

            switch (this.cbDataBaseType.SelectedItem.ToString())
            {
                #region Excel
                case "Excel":
                    {
                        // Excel checks run from the file outward: path present, file exists, sheet
                        // chosen, row, starting column, ending column, and finally the combined
                        // range.
                        if (string.IsNullOrEmpty(this._ExcelPane.tbBookPath.Text.Trim()))
                        {
                            this.OnErrorOcur(this._ExcelPane.bthBrowse, "Add path to Excel workbook");
                            this._ExcelPane.bthBrowse.Focus();
                            return;
                        }
                        if (!File.Exists(this._ExcelPane.tbBookPath.Text.Trim()))
                        {
                            this.OnErrorOcur(this._ExcelPane.bthBrowse, "Excel workbook not exist");
                            this._ExcelPane.bthBrowse.Focus();
                            return;
                        }

                        if (string.IsNullOrEmpty(this._ExcelPane.cbWorksheet.Text.Trim()))
                        {
                            this.OnErrorOcur(this._ExcelPane.cbWorksheet, "Select sheet");
                            this._ExcelPane.cbWorksheet.Focus();
                            return;
                        }

                        if (string.IsNullOrEmpty(_ExcelPane.tbRow.Text.Trim()))
                        {
                            OnErrorOcur(_ExcelPane.tbRow, "Enter row");
                            _ExcelPane.tbRow.Focus();
                            return;
                        }
                        if (string.IsNullOrEmpty(_ExcelPane.tbStartingColumn.Text.Trim()))
                        {
                            OnErrorOcur(_ExcelPane.tbStartingColumn, "Enter starting column");
                            _ExcelPane.tbStartingColumn.Focus();
                            return;
                        }
                        if (string.IsNullOrEmpty(_ExcelPane.tbEndingColumn.Text.Trim()))
                        {
                            OnErrorOcur(_ExcelPane.tbEndingColumn, "Enter ending column");
                            _ExcelPane.tbEndingColumn.Focus();
                            return;
                        }

 
                        string sheet = ValidatorsHelper.ConcateSheetWithPath(_ExcelPane.cbWorksheet.Text.Trim(),
                                                                         _ExcelPane.tbRow.Text.Trim(),
                                                                         _ExcelPane.tbStartingColumn.Text.Trim(),
                                                                         _ExcelPane.tbEndingColumn.Text.Trim());
                        // The range is built the same way LoadDataColumns builds TableName, so a
                        // range that passes here is the one sent to the schema read.
                        if (ValidatorsHelper.ValidateRange(sheet))
                        {

                        }
                        else
                        {
                            OnErrorOcur(_ExcelPane.cbWorksheet,
                                        "Enter correct data to 'Worksheet Name', 'Row', 'Starting Column', 'Ending Column'");
                            _ExcelPane.cbWorksheet.Focus();
                            return;
                        }
                        break;
                    }
                #endregion
                #region SQL
                // For SQL Server only non-empty text is checked; a bad connection string or table
                // shows up later as an exception from the schema read.
                case "SQL Server":
                    {
                        if (string.IsNullOrEmpty(this._SQLServerPane.tbConnectionString.Text.Trim()))
                        {
                            OnErrorOcur(this._SQLServerPane.tbConnectionString, "Add connection string");
                            this._SQLServerPane.tbConnectionString.Focus();
                            return;
                        }
                        if (string.IsNullOrEmpty(this._SQLServerPane.tbTable.Text.Trim()))
                        {
                            OnErrorOcur(this._SQLServerPane.tbTable, "Add table in database");
                            this._SQLServerPane.tbTable.Focus();
                            return;
                        }
                        break;
                    }
                #endregion
                #region CSV
                case "Text":
                    {
                        if (string.IsNullOrEmpty(this._CSVPane.tbCSV.Text.Trim()))
                        {
                            // The error is attached to the browse button while focus goes to the
                            // path box.
                            OnErrorOcur(this._CSVPane.bthBrowse, "Add path to text database");
                            this._CSVPane.tbCSV.Focus();
                            return;
                        }
                        if (!File.Exists(this._CSVPane.tbCSV.Text.Trim()))
                        {
                            OnErrorOcur(this._CSVPane.bthBrowse, "File not exist, select the correct path");
                            this._CSVPane.tbCSV.Focus();
                            return;
                        }
                        break;
                    }
                    #endregion
            }
            
            // Schema errors of type M5DataException are shown on the LoadData button; the combos
            // stay empty because LoadDataColumns cleared them first.
            try
            {
                LoadDataColumns();
            }
            catch (Rensalio.Data.M5DataException ex)
            {
                this.OnErrorOcur(this.LoadData, ex.Message);
            }
        }

        /// <summary>
        /// Like the Excel checks in UpdateDatabaseLoadColumns, with two more before the existence
        /// check: the path must be well formed and end in .xls or .xlsx in any letter case. For
        /// example "Book.Xlsx" upper-cases to ".XLSX" and passes, while "data.csv" fails.
        /// </summary>
        bool ValidateDataExcel()
        {
            if (string.IsNullOrEmpty(this._ExcelPane.tbBookPath.Text.Trim()))
            {
                this.OnErrorOcur(this._ExcelPane.bthBrowse, "Add path to Excel workbook");
                this._ExcelPane.tbBookPath.Focus();
                return false;
            }
            if (!FileHelper.IsValidFilePath(this._ExcelPane.tbBookPath.Text.Trim()))
            {
                this.OnErrorOcur(this._ExcelPane.bthBrowse, "Enter correct path to file");
                this._ExcelPane.tbBookPath.Focus();
                return false;
            }
            if (FileHelper.GetExtension(this._ExcelPane.tbBookPath.Text.Trim()).ToUpper() != (".XLS")
                && FileHelper.GetExtension(this._ExcelPane.tbBookPath.Text.Trim()).ToUpper() != (".XLSX"))
            {
                this.OnErrorOcur(this._ExcelPane.bthBrowse, "File has invalid extention");
                this._ExcelPane.tbBookPath.Focus();
                return false;
            }
            if (!File.Exists(this._ExcelPane.tbBookPath.Text.Trim()))
            {
                this.OnErrorOcur(this._ExcelPane.bthBrowse, "Excel workbook not exist");
                this._ExcelPane.tbBookPath.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(this._ExcelPane.cbWorksheet.Text.Trim()))
            {
                this.OnErrorOcur(this._ExcelPane.cbWorksheet, "Select sheet");
                this._ExcelPane.cbWorksheet.Focus();
                return false;
            }

            if (string.IsNullOrEmpty(_ExcelPane.tbRow.Text.Trim()))
            {
                OnErrorOcur(_ExcelPane.tbRow, "Enter row");
                _ExcelPane.tbRow.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(_ExcelPane.tbStartingColumn.Text.Trim()))
            {
                OnErrorOcur(_ExcelPane.tbStartingColumn, "Enter starting column");
                _ExcelPane.tbStartingColumn.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(_ExcelPane.tbEndingColumn.Text.Trim()))
            {
                OnErrorOcur(_ExcelPane.tbEndingColumn, "Enter ending column");
                _ExcelPane.tbEndingColumn.Focus();
                return false;
            }

            string sheet = ValidatorsHelper.ConcateSheetWithPath(_ExcelPane.cbWorksheet.Text.Trim(),
                                                                 _ExcelPane.tbRow.Text.Trim(),
                                                                 _ExcelPane.tbStartingColumn.Text.Trim(),
                                                                 _ExcelPane.tbEndingColumn.Text.Trim());
            if (!ValidatorsHelper.ValidateRange(sheet))
            {
                OnErrorOcur(_ExcelPane.cbWorksheet,
                            "Enter correct data to 'Worksheet Name', 'Row', 'Starting Column', 'Ending Column'");
                _ExcelPane.cbWorksheet.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only checks that both fields hold non-blank text; it does not connect.
        /// </summary>
        bool ValidateDataSQLServer()
        {
            if (string.IsNullOrEmpty(this._SQLServerPane.tbConnectionString.Text.Trim()))
            {
                OnErrorOcur(this._SQLServerPane.tbConnectionString, "Add connection string");
                this._SQLServerPane.tbConnectionString.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(this._SQLServerPane.tbTable.Text.Trim()))
            {
                OnErrorOcur(this._SQLServerPane.tbTable, "Add table in database");
                this._SQLServerPane.tbTable.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The path must be non-blank and name an existing file; extension and content are not
        /// checked here.
        /// </summary>
        bool ValidateDataCsv()
        {
            if (string.IsNullOrEmpty(this._CSVPane.tbCSV.Text.Trim()))
            {
                OnErrorOcur(this._CSVPane.bthBrowse, "Add path to text database");
                this._CSVPane.tbCSV.Focus();
                return false;
            }
            if (!File.Exists(this._CSVPane.tbCSV.Text.Trim()))
            {
                OnErrorOcur(this._CSVPane.bthBrowse, "File not exist, select the correct path");
                this._CSVPane.tbCSV.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the selections SetAction will read for the chosen mode. Add mode needs a sender
        /// column, and a date column only when "Add date" is checked. Update mode needs a matching
        /// column plus either the field to set or the date field, depending on the inner radio. The
        /// first missing selection is reported and false returned.
        /// </summary>
        bool ValidateAddUpdate()
        {
            if (this.rbAdd.Checked)
            {
                if (cbAddSenderToFieldList.SelectedItem == null)
                {
                    OnErrorOcur(cbAddSenderToFieldList, "Select field");
                    cbAddSenderToFieldList.Focus();
                    return false;
                }

                if (cbAddDate.Checked)
                {
                    if (cbDateTimeField.SelectedItem == null)
                    {
                        OnErrorOcur(cbDateTimeField, "Select field");
                        cbDateTimeField.Focus();
                        return false;
                    }
                }

            }
            else
            {
                if (cbMark.SelectedItem == null)
                {
                    OnErrorOcur(cbMark, "Select field");
                    cbMark.Focus();
                    return false;
                }

                if (rbSetField.Checked)
                {
                    if (cbSetField.SelectedItem == null)
                    {
                        OnErrorOcur(cbSetField, "Select field");
                        cbSetField.Focus();
                        return false;
                    }
                }
                else
                {
                    if (rbUpdateDate.Checked)
                    {
                        if (cbUpdateTimeField.SelectedItem == null)
                        {
                            OnErrorOcur(cbUpdateTimeField, "Select field");
                            cbUpdateTimeField.Focus();
                            return false;
                        }
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Writes the form into an existing action object instead of creating one. Values of the
        /// mode not chosen are left as they were: Add mode does not touch UpdatePart, and Update
        /// mode does not touch AddPart.
        /// </summary>
        public void SetAction(Rensalio.PopMonger.Actions.UpdateDataBaseAction action, string name, bool skip)
        {
            switch ((cbDataBaseType.SelectedItem.ToString()))
            {
                #region Excel
                case "Excel":
                    {
                        action.ProviderType = Rensalio.PopMonger.Actions.HelperTypes.ProviderType.Excel;
                        action.ConnectionString = this._ExcelPane.tbBookPath.Text.Trim(); ;
                        string sheet = ValidatorsHelper.ConcateSheetWithPath(this._ExcelPane.cbWorksheet.Text.Trim(), _ExcelPane.tbRow.Text.Trim(), _ExcelPane.tbStartingColumn.Text.Trim(), _ExcelPane.tbEndingColumn.Text.Trim());
                        action.TableName = sheet;
                        break;
                    }
                #endregion
                #region SQL
                case "SQL Server":
                    {
                        action.ProviderType = Rensalio.PopMonger.Actions.HelperTypes.ProviderType.SQL;
                        action.ConnectionString = _SQLServerPane.tbConnectionString.Text.Trim();
                        action.TableName = _SQLServerPane.tbTable.Text.Trim();
                        break;
                    }
                #endregion
                #region CSV
                // As in LoadDataColumns, the text-file case sets no TableName, so the action keeps
                // whatever TableName it already had.
                case "Text":
                    {
                        action.ProviderType = Rensalio.PopMonger.Actions.HelperTypes.ProviderType.CSV;
                        action.ConnectionString = _CSVPane.tbCSV.Text.Trim();
                        break;
                    }
                    #endregion
            }


            //ADD or Update ActionDataBaseType?
            if (rbAdd.Checked)
            {
                action.ActionType = Rensalio.PopMonger.Actions.HelperTypes.ActionTypeDatabase.Add;
                action.AddPart.AllowDublicate = cBAllowDublicate.Checked;
                action.AddPart.SenderField = cbAddSenderToFieldList.SelectedItem.ToString();
                action.AddPart.AddDate = cbAddDate.Checked;
                // DateField is read even when "Add date" is unchecked, so cbDateTimeField must
                // have a selected item here as well; after a successful column load it holds the
                // first column.
                action.AddPart.DateField = cbDateTimeField.SelectedItem.ToString();
            }
            else
            {
                action.ActionType = Rensalio.PopMonger.Actions.HelperTypes.ActionTypeDatabase.Update;
                action.UpdatePart.SenderField = cbMark.SelectedItem.ToString();
                if (rbSetField.Checked)
                {
                    action.UpdatePart.SetField = true;
                    action.UpdatePart.SettingField = cbSetField.SelectedItem.ToString();

                    //Literal
                    if (tlValue.Text.Trim() == "Literal")
                    {
                        action.UpdatePart.FieldType = Rensalio.PopMonger.Actions.HelperTypes.FieldType.Literal;
                        action.UpdatePart.SettingValue = tsLiteral.Text;
                    }
                    else
                    {
                        if (tlValue.Text.Trim() == "Sender")
                        {
                            action.UpdatePart.FieldType = Rensalio.PopMonger.Actions.HelperTypes.FieldType.Sender;
                            action.UpdatePart.SettingValue = tsLiteral.Text;
                        }
                        else
                        {

                            action.UpdatePart.FieldType = Rensalio.PopMonger.Actions.HelperTypes.FieldType.Field;
                            action.UpdatePart.SettingValue = tlValue.Text.Trim();
                        }
                    }
                }
                else
                {
                    // In the update-date branch only DateField and the flag are written;
                    // SettingField, FieldType and SettingValue keep their previous values.
                    action.UpdatePart.SetField = false;
                    action.UpdatePart.DateField = cbUpdateTimeField.SelectedItem.ToString();
                }
            }

            // Name and the skip flag are set whatever the source type and mode.
            action.Name = name;
            action.SkipRemainingAction = skip;
        }
    }
}
