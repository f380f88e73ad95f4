/*
 * Records the sender of each incoming message in a data store, which may be a SQL table, a CSV
 * file or an Excel range. Load and Save round-trip the action's settings through an XML fragment,
 * including the nested add and update parts. For each message, Run first stores per-message values
 * (the sender address and the value to write) in the add and update parts. It then dispatches by
 * provider. CSV and Excel load the whole table into memory, edit rows and write it back, while SQL
 * runs insert or update commands. Each path first describes its connection in XML for the data
 * mapper factory, so those per-message values must be set before that XML is built.
 */
namespace Rensalio.PopMonger.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Security.Permissions;
    using System.Text;
    using System.Xml;
    using Rensalio.Data;
    using Rensalio.Mail.Mime;
    using Rensalio.PopMonger.Actions.HelperTypes;
    using Rensalio.PopMonger.ProjectSettings;
    using System.Diagnostics;

    /// <summary>
    /// Either adds the sender as a new record or updates the records whose sender column matches,
    /// as ActionType selects; the add and update parts hold the column names and flags for each
    /// mode.
    /// </summary>
    public sealed class UpdateDataBaseAction : PopMongerAction
    {
        #region Variables

        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _connectionString = string.Empty;

        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private M5DataManager _m5DataManager = new M5DataManager();

        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private AddSender _addPart = new AddSender();

        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private UpdateSender _updatePart = new UpdateSender();
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ActionTypeDatabase _type;
        
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _tableName = string.Empty;
        
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _name = string.Empty;

        #endregion

        //-------------------------------------------------------------------
        public override IAction Create()
        {
            // Returns a fresh instance with default settings, not a copy of this one; Clone is the
            // method that copies settings.
            return new UpdateDataBaseAction();
        }

        //-------------------------------------------------------------------
        public override PopMongerActionType Type
        {
            get { return PopMongerActionType.UpdateDataBase; }
        }

        //-------------------------------------------------------------------
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }
        
        //-------------------------------------------------------------------
        public ActionTypeDatabase ActionType
        {
            get { return _type; }
            set { _type = value; }
        }
        
        //-------------------------------------------------------------------
        public AddSender AddPart
        {
            // No setter: Load replaces the part object itself, so a reference taken before a later
            // Load keeps pointing at the old settings.
            get { return _addPart; }
        }
        
        //-------------------------------------------------------------------
        public UpdateSender UpdatePart
        {
            get { return _updatePart; }
        }
        
        //-------------------------------------------------------------------
        public override string Name
        {
            get { return _name; }
            set 
            {
                // Null is rejected; an empty name is accepted.
                if (value == null) throw new ArgumentNullException(); 
                _name = value; 
            }
        }

        //-------------------------------------------------------------------
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ProviderType _providerType;
        public ProviderType ProviderType
        {
            get { return _providerType; }
            set { _providerType = value; }
        }
        
        //-------------------------------------------------------------------
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }
        
        //-------------------------------------------------------------------
        public override void Prepare()
        {
        }

        //-------------------------------------------------------------------
        public override void Load(string str)
        {
            // Null or empty input throws here, before parsing, unlike failures inside the try
            // block, which only set the error flag.
            if (String.IsNullOrEmpty(str)) throw new ArgumentNullException();

            try
            {
                // Parses into the inherited document, so Load and Save work on the same document
                // instance.
                _xmlDoc.LoadXml(str);
                XmlNode nodeMain = _xmlDoc.SelectSingleNode(SettingsHelper.l8_action);

                XmlNode node = nodeMain.SelectSingleNode(SettingsHelper.l9_skip_remaining);
                // The flag is stored as an integer: "0" gives false, "1" or any other nonzero
                // number gives true; non-numeric text throws and ends up in the catch below.
                _skipRemainingAction = node != null ? Convert.ToBoolean(Convert.ToInt32(node.InnerText)) : false;

                node = nodeMain.SelectSingleNode(SettingsHelper.l7_description);
                // A missing description falls back to the settings helper's default name.
                _name = node != null ? node.InnerText : SettingsHelper.default_UpdateSenderInList;

                node = nodeMain.SelectSingleNode(SettingsHelper.l9_provider_type);
                // A missing provider element defaults to SQL.
                _providerType = node != null ? SettingsHelper.ConvertProviderType(node.InnerText) : ProviderType.SQL;
                
                // This element name is written as a literal here and in Save, so the two must stay
                // in step.
                node = nodeMain.SelectSingleNode("connectionString");
                _connectionString = node != null ? node.InnerText : "";
                
                node = nodeMain.SelectSingleNode(SettingsHelper.l9_table);
                _tableName = node != null ? node.InnerText : "";

                node = nodeMain.SelectSingleNode(SettingsHelper.l9_action_sub_type);
                // A missing sub-type defaults to Add.
                _type = node != null ? SettingsHelper.ConvertActionType(node.InnerText) : ActionTypeDatabase.Add;

                node = nodeMain.SelectSingleNode(SettingsHelper.l9_add_part);
                // If the add part element is missing, node is null and ParseAddPart throws; the
                // catch below then marks the action as failed.
                _addPart = ParseAddPart(node);

                node = nodeMain.SelectSingleNode(SettingsHelper.l9_update_part);
                // Both parts are read whatever the sub-type, so the settings of the inactive mode
                // survive a round trip.
                _updatePart = ParseUpdatePart(node);
            }
            catch (Exception)
            {
                // Errors are swallowed: callers must check the status flag, because fields parsed
                // before the failure keep their new values while the rest keep their old ones.
                _statusError = true;
            }

            return;
        }

        //-------------------------------------------------------------------
        public override string Save()
        {
            // Clears the shared document first so that repeated saves don't pile up action
            // elements.
            _xmlDoc.RemoveAll();

            try
            {
                // action
                XmlElement nodeMain = _xmlDoc.CreateElement(SettingsHelper.l8_action);
                XmlAttribute attrib = _xmlDoc.CreateAttribute("type");
                attrib.Value = SettingsHelper.action_update_database;
                nodeMain.Attributes.Append(attrib);

                XmlElement node = _xmlDoc.CreateElement(SettingsHelper.l5_description);
                node.InnerText = _name;
                nodeMain.AppendChild(node);

                node = _xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
                // Written as 0 or 1 so that Load's integer conversion reads it back.
                node.InnerText = Convert.ToInt32(_skipRemainingAction).ToString();
                nodeMain.AppendChild(node);

                node = _xmlDoc.CreateElement(SettingsHelper.l9_provider_type);
                node.InnerText = SettingsHelper.ConvertProviderType(_providerType);
                nodeMain.AppendChild(node);

                node = _xmlDoc.CreateElement("connectionString");
                node.InnerText = _connectionString;
                nodeMain.AppendChild(node);

                node = _xmlDoc.CreateElement(SettingsHelper.l9_table);
                node.InnerText = _tableName;
                nodeMain.AppendChild(node);

                node = _xmlDoc.CreateElement(SettingsHelper.l9_action_sub_type);
                node.InnerText = SettingsHelper.ConvertActionType(_type);
                nodeMain.AppendChild(node);

                // Both parts are written regardless of ActionType, so switching the type later
                // keeps the other part's settings.
                GenerateAddPart(nodeMain, _addPart);

                GenerateUpdatePart(nodeMain, _updatePart);

                // The action element is attached only after all its children are built, so an
                // XmlException partway through leaves the document empty and Save returns an empty
                // string.
                _xmlDoc.AppendChild(nodeMain);
            }
            catch (XmlException)
            {
            }

            return _xmlDoc.InnerXml;
        }
        
        //-------------------------------------------------------------------
        public void GenerateAddPart(XmlElement xmlMainElement, AddSender part)
        {
            XmlElement node = _xmlDoc.CreateElement(SettingsHelper.l9_add_part);

            XmlElement nest = _xmlDoc.CreateElement(SettingsHelper.l9_sender_field);
            nest.InnerText = part.SenderField;
            node.AppendChild(nest);

            nest = _xmlDoc.CreateElement(SettingsHelper.l9_allow_duplicates);
            // bool.ToString writes "True" or "False", which Convert.ToBoolean in ParseAddPart
            // accepts.
            nest.InnerText = part.AllowDublicate.ToString();
            node.AppendChild(nest);

            nest = _xmlDoc.CreateElement(SettingsHelper.l9_add_date);
            nest.InnerText = part.AddDate.ToString();
            node.AppendChild(nest);

            nest = _xmlDoc.CreateElement(SettingsHelper.l9_date_field);
            nest.InnerText = part.DateField;
            node.AppendChild(nest);

            xmlMainElement.AppendChild(node);

            return;
        }
        
        //-------------------------------------------------------------------
        public AddSender ParseAddPart(XmlNode node)
        {
            AddSender add = new AddSender();

            // Each missing child falls back to an empty string or false; a null node makes this
            // first lookup throw.
            XmlNode senderField = node.SelectSingleNode(SettingsHelper.l9_sender_field);
            add.SenderField = senderField != null ? senderField.InnerText : "";

            senderField = node.SelectSingleNode(SettingsHelper.l9_allow_duplicates);
            // Text that is not a boolean literal makes Convert.ToBoolean throw a FormatException,
            // which reaches Load's catch.
            add.AllowDublicate = senderField != null ? Convert.ToBoolean(senderField.InnerText) : false;

            senderField = node.SelectSingleNode(SettingsHelper.l9_add_date);
            add.AddDate = senderField != null ? Convert.ToBoolean(senderField.InnerText) : false;

            senderField = node.SelectSingleNode(SettingsHelper.l9_date_field);
            add.DateField = senderField != null ? senderField.InnerText : "";

            return add;
        }

        //-------------------------------------------------------------------
        public void GenerateUpdatePart(XmlElement xmlMainElement, UpdateSender part)
        {
            XmlElement node = _xmlDoc.CreateElement(SettingsHelper.l9_update_part);

            XmlElement nest = _xmlDoc.CreateElement(SettingsHelper.l9_sender_field);
            nest.InnerText = part.SenderField;
            node.AppendChild(nest);

            nest = _xmlDoc.CreateElement(SettingsHelper.l9_setting_field);
            nest.InnerText = part.SettingField;
            node.AppendChild(nest);

            nest = _xmlDoc.CreateElement(SettingsHelper.l9_setting_field_type);
            // The field type is stored as text through the settings helper and converted back in
            // ParseUpdatePart.
            nest.InnerText = SettingsHelper.ConvertFieldType(part.FieldType);
            node.AppendChild(nest);

            nest = _xmlDoc.CreateElement(SettingsHelper.l9_setting_field_value);
            nest.InnerText = part.SettingValue;
            node.AppendChild(nest);

            nest = _xmlDoc.CreateElement(SettingsHelper.l9_date_field);
            nest.InnerText = part.DateField;
            node.AppendChild(nest);

            nest = _xmlDoc.CreateElement(SettingsHelper.l9_set_field);
            nest.InnerText = part.SetField.ToString();
            node.AppendChild(nest);

            xmlMainElement.AppendChild(node);

            return;
        }

        //-------------------------------------------------------------------
        public UpdateSender ParseUpdatePart(XmlNode node)
        {
            UpdateSender update = new UpdateSender();

            XmlNode senderField = node.SelectSingleNode(SettingsHelper.l9_sender_field);
            update.SenderField = senderField != null ? senderField.InnerText : "";
            
            senderField = node.SelectSingleNode(SettingsHelper.l9_setting_field);
            update.SettingField = senderField != null ? senderField.InnerText : "";

            senderField = node.SelectSingleNode(SettingsHelper.l9_setting_field_type);
            // Defaults to Field, which makes Run treat SettingValue as a header name.
            update.FieldType = senderField != null ? SettingsHelper.ConvertFieldType(senderField.InnerText) : FieldType.Field;

            senderField = node.SelectSingleNode(SettingsHelper.l9_setting_field_value);
            update.SettingValue = senderField != null ? senderField.InnerText : "";

            senderField = node.SelectSingleNode(SettingsHelper.l9_date_field);
            update.DateField = senderField != null ? senderField.InnerText : "";

            senderField = node.SelectSingleNode(SettingsHelper.l9_set_field);
            // SetField decides what Update writes: true sets SettingField, false stamps DateField
            // with the current time.
            update.SetField = senderField != null ? Convert.ToBoolean(senderField.InnerText) : false;

            return update;
        }

        //-------------------------------------------------------------------
        private string ClearString(string str)
        {
            // Null and empty input both yield an empty string.
            if (String.IsNullOrEmpty(str)) return "";

            string res = str.Trim();
            // Line breaks are removed after trimming, so "  Hello\r\n World " becomes "Hello\r\n
            // World" and then "Hello World"; inner spaces are kept.
            res = res.Replace("\r", "");
            res = res.Replace("\n", "");

            return res;
        }

        //-------------------------------------------------------------------
        private string DetectAddress(MailMessage msg)
        {
            // A failed address, when present, takes precedence over From; otherwise the first From
            // entry is used (its address if non-empty, else its screen name), and an empty string
            // is returned when From is null or empty.
            if (String.IsNullOrEmpty(msg.FailedAddress))
            {
                if (msg.From != null && msg.From.Count > 0)
                {
                    if (!String.IsNullOrEmpty(msg.From[0].Address))
                        return msg.From[0].Address;

                    return msg.From[0].ScreenName;
                }

                return String.Empty;
            }
            
            return msg.FailedAddress;
        }
        
        //-------------------------------------------------------------------
        private string DetectElementForUpdating(MailMessage msg, string field)
        {
            // Maps a configured header name to this message's value for it; only the five header
            // names below and "Body" are recognised, compared case-sensitively, and any other name
            // yields an empty string.
            if (msg == null || field == null) return "";
            
            switch (field)
            {
                case "Subject":
                case "From":
                case "Reply-To":
                case "To":
                case "Date":
                    // Header keys are looked up in lower case, so "Reply-To" is searched as
                    // "reply-to".
                    string search = field.ToLower();
                    if (msg.Headers.ContainsKey(search))
                        foreach (MailHeader header in msg.Headers[search])
                        {
                            // Returns only the first header of that name, cleaned by ClearString;
                            // a key with no headers reaches the break and yields an empty string.
                            return ClearString(header.Value);
                        }
                    break;
                case "Body":
                    // The body is returned as is, without ClearString.
                    return msg.BodyText;
            }

            return "";
        }

        //-------------------------------------------------------------------
        private bool CSVRowExists(DataTable table, string colname, string value)
        {
            // Linear scan that stops at the first match; cells that are not strings, such as
            // DBNull, cast to null and so match only a null value.
            bool retVal = false;

            for (int i = 0; i < table.Rows.Count; i++)
            {
                if ((table.Rows[i][colname] as string) == value)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        //-------------------------------------------------------------------
        private string ConvertValue(string str)
        {
            // Escapes each double quote with a backslash, e.g. a"b becomes a\"b; a null argument
            // throws.
            return str.Replace("\"", "\\\"");
        }
        
        //-------------------------------------------------------------------
        private void CSVAddRow(DataTable table, AddSender part)
        {
            DataRow rowAdd = table.NewRow();
            // The value is read from the _addPart field that Run filled, not from the part
            // argument; the callers here pass _addPart, so both refer to the same object.
            rowAdd[part.SenderField] = ConvertValue(_addPart.SenderValue);
            
            if (part.AddDate)
            {
                // The date is written as text in the current culture's default DateTime format.
                rowAdd[part.DateField] = DateTime.Now.ToString();
            }

            table.Rows.Add(rowAdd);

            return;
        }

        //-------------------------------------------------------------------
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", 
            MessageId = "System.Threading.Monitor.Enter")]
        private bool RunCSVAndExcel(MailMessage msg)
        {
            bool retVal = false;

            string xml = CreateXml(_providerType, false);
            IM5DataMaper dataMapper = _m5DataManager.DataMaperFactory.Create(xml);

            // String.Intern returns one shared instance for equal text, so every action in the
            // process that targets the same connection string runs its load-edit-write serially;
            // without the lock, two messages could load the same table and the later Update would
            // drop the other's change.
            lock (String.Intern(dataMapper.ConnectionData.ConnectionString))
            {
                try
                {
                    // Open, Load, the row edits and Update run in that order under the lock; Close
                    // runs in the finally block even when loading or writing fails.
                    dataMapper.Open();
                    dataMapper.Load();

                    switch (_type)
                    {
                        case ActionTypeDatabase.Add:
                            if (_addPart.AllowDublicate)
                            {
                                CSVAddRow(dataMapper.Table, _addPart);
                            }
                            else 
                            {
                                // Without duplicates, a row is appended only when no row's sender
                                // column equals the sender; otherwise existing rows stay and only
                                // their date column is refreshed, and only when AddDate is set.
                                if (!CSVRowExists(dataMapper.Table, _addPart.SenderField, _addPart.SenderValue))
                                {
                                    CSVAddRow(dataMapper.Table, _addPart);
                                }
                                else
                                {
                                    // Every matching row is stamped, not just the first one.
                                    for (int i = 0; i < dataMapper.Table.Rows.Count; i++)
                                    {
                                        if ((dataMapper.Table.Rows[i][_addPart.SenderField] as string) == _addPart.SenderValue)
                                        {
                                            if (_addPart.AddDate)
                                            {
                                                dataMapper.Table.Rows[i][_addPart.DateField] = DateTime.Now.ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case ActionTypeDatabase.Update:
                            // Update never adds rows: with no matching sender the table is written
                            // back unchanged.
                            for (int i = 0; i < dataMapper.Table.Rows.Count; i++)
                            {
                                if ((dataMapper.Table.Rows[i][_updatePart.SenderField] as string) == _updatePart.SenderValue)
                                {
                                    if (_updatePart.SetField)
                                    {
                                        // SettingValueInner was set by Run for this message from
                                        // the header, the sender address or the literal value.
                                        dataMapper.Table.Rows[i][_updatePart.SettingField] = _updatePart.SettingValueInner;
                                    }
                                    else
                                    {
                                        dataMapper.Table.Rows[i][_updatePart.DateField] = DateTime.Now.ToString();
                                    }
                                }
                            }
                            break;
                    }

                    // Writes the whole edited table back through the mapper.
                    dataMapper.Update();
                }
                catch (M5DataException ex)
                {
                    // Both exception kinds are wrapped the same way, keeping the message and
                    // passing the original as the inner exception.
                    throw new ActionException(ex.Message, ex);
                }
                catch (Exception e)
                {
                    throw new ActionException(e.Message, e);
                }
                finally
                {
                    if (dataMapper != null) dataMapper.Close();
                }
            }

            return retVal;
        }
        
        //-------------------------------------------------------------------
        private bool RunSQL(MailMessage msg)
        {
            bool retVal = false;

            try
            {
                // create datamapper
                string xml = CreateXml(_providerType, false);
                // The connection XML already holds the insert and update statements built from the
                // current sender values, which is why Run sets those values before calling here.
                IM5DataMaper dataMapper = _m5DataManager.DataMaperFactory.Create(xml);
                // Unlike the CSV and Excel path, this path calls no Open and takes no lock.
                dataMapper.Load();

                // If the factory returns another mapper type, the cast yields null, the next call
                // throws, and the catch wraps that as an ActionException.
                SqlDataMapper data = dataMapper as SqlDataMapper;

                switch (_type)
                {
                    case ActionTypeDatabase.Add:
                        if (_addPart.AllowDublicate)
                        {
                            // Runs the insertCommand that CreateXmlSQL placed in the connection
                            // XML.
                            data.ExecuteInsert();
                        }
                        else
                        {
                            // Checks for an existing row with this sender: when ExecuteSelect
                            // returns true the row is at most re-dated, otherwise the sender is
                            // inserted.
                            string query_string_1 = "Select * FROM " + DataBaseHelper.FiledWrap(_tableName) + " WHERE " + DataBaseHelper.FiledWrap(_addPart.SenderField) + " = " + DataBaseHelper.ValueWrap(_addPart.SenderValue);
                            if (data.ExecuteSelect(query_string_1))
                            {
                                if (_addPart.AddDate)
                                { 
                                    // Refreshes the date on every row that matches the sender,
                                    // using the current time as text.
                                    string query_string_2 = "UPDATE " + DataBaseHelper.FiledWrap(_tableName) + " SET " + DataBaseHelper.FiledWrap(_addPart.DateField) + " = " + DataBaseHelper.ValueWrap(DateTime.Now.ToString()) + " WHERE " + DataBaseHelper.FiledWrap(_addPart.SenderField) + " = " + DataBaseHelper.ValueWrap(_addPart.SenderValue);
                                    data.ExecuteUpdate(query_string_2);
                                }
                            }
                            else
                            {
                                data.ExecuteInsert();
                            }
                        }
                        break;
                    case ActionTypeDatabase.Update:
                        // Runs the updateCommand from the connection XML, which sets either
                        // SettingField or DateField on the rows matching the sender.
                        data.ExecuteUpdate();
                        break;
                }
            }
            catch (M5DataException ex)
            {
                throw new ActionException(ex.Message, ex);
            }
            catch (Exception e)
            {
                throw new ActionException(e.Message, e);
            }

            return retVal;
        }
        
        //-------------------------------------------------------------------
        [FileIOPermission(SecurityAction.Demand)]
        [SqlClientPermission(SecurityAction.Demand)]
        public override bool Run(MailMessage msg)
        {
            // convert _updatePart.SettingField value
            if (_updatePart.FieldType == FieldType.Field)
            {
                // SettingValue is read as a header name here, e.g. "Subject" gives this message's
                // cleaned subject line.
                _updatePart.SettingValueInner = DetectElementForUpdating(msg, _updatePart.SettingValue);
            }
            else if (_updatePart.FieldType == FieldType.Sender)
            {
                // Writes the sender address itself into the setting field.
                _updatePart.SettingValueInner = DetectAddress(msg);
            }
            else
            {
                // Any other field type uses SettingValue literally.
                _updatePart.SettingValueInner = _updatePart.SettingValue;
            }

            // Both parts get the same address, which is an empty string when none can be found.
            _addPart.SenderValue = DetectAddress(msg);
            _updatePart.SenderValue = DetectAddress(msg);

            try
            {
                // A provider not listed here falls out of the switch, and Run returns false.
                switch (_providerType)
                {
                    case ProviderType.CSV:
                    case ProviderType.Excel:
                        return RunCSVAndExcel(msg);
                    case ProviderType.SQL:
                        return RunSQL(msg);
                }
            }
            catch (M5DataException ex)
            {
                throw new ActionException(ex.Message, ex);
            }
            catch (ActionException)
            {
                // ActionExceptions from the helpers pass through unchanged so they are not wrapped
                // twice.
                throw;
            }
            catch (Exception e)
            {
                throw new ActionException(e.Message, e);
            }
            
            return false;
        }
        
        //-------------------------------------------------------------------
        private string CreateXml(ProviderType providerType, bool readOnly)
        {
            // readOnly affects only the Excel description; an unrecognised provider gives an empty
            // string.
            switch (providerType)
            {
                case ProviderType.SQL:
                    return CreateXmlSQL();
                case ProviderType.CSV:
                    return CreateXmlCSV();
                case ProviderType.Excel:
                    return CreateXmlExcel(readOnly);
            }

            return "";
        }

        //-------------------------------------------------------------------
        private string CreateXmlExcel(bool readOnly)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement root = xmlDoc.CreateElement("connection");
            xmlDoc.AppendChild(root);

            //type
            XmlElement nodeType = xmlDoc.CreateElement("type");
            nodeType.InnerText = "excelserver";
            root.AppendChild(nodeType);

            //connectionData
            XmlElement nodeConnectionData = xmlDoc.CreateElement("connectionData");
            
            XmlElement node = xmlDoc.CreateElement("connectionString");
            node.InnerText = _connectionString;
            nodeConnectionData.AppendChild(node);
            
            node = xmlDoc.CreateElement("firstRowHeader");
            node.InnerText = "true";
            nodeConnectionData.AppendChild(node);

            node = xmlDoc.CreateElement("readonly");
            // Written in lower case, "true" or "false", like the firstRowHeader value above.
            node.InnerText = readOnly.ToString().ToLower();
            nodeConnectionData.AppendChild(node);

            node = xmlDoc.CreateElement("worksheet");
            // Sheet and range come from the table name split at '!'; a table name without '!'
            // leaves both empty.
            node.InnerText = GetSheet(_tableName);
            nodeConnectionData.AppendChild(node);

            node = xmlDoc.CreateElement("range");
            node.InnerText = GetRange(_tableName);
            nodeConnectionData.AppendChild(node);

            root.AppendChild(nodeConnectionData);

            return xmlDoc.OuterXml;
        }

        public static string GetSheet(string str)
        {
            if (String.IsNullOrEmpty(str)) return "";

            // Only the first '!' counts, e.g. "Sheet1!A1:C10" gives "Sheet1"; text with no '!'
            // gives an empty string, not the whole text.
            int indexOf = str.IndexOf('!');

            if (indexOf < 0) return "";

            return str.Substring(0, indexOf);
        }

        public static string GetRange(string str)
        {
            if (String.IsNullOrEmpty(str)) return "";

            int indexOf = str.IndexOf('!');

            if (indexOf < 0) return "";

            // Takes everything after the first '!', e.g. "Sheet1!A1:C10" gives "A1:C10"; a
            // trailing '!' gives an empty string.
            return str.Substring(indexOf + 1, str.Length - indexOf - 1);
        }

        //-------------------------------------------------------------------
        public static List<string> SplitRange(string str)
        {
            List<string> range = new List<string>();
            if (String.IsNullOrEmpty(str)) return range;

            // Splits at ':' and then at '$', dropping empty pieces, so "$A$1:$C$10" yields A, 1,
            // C, 10 and "A1:C10" yields A1, C10.
            foreach (string sheet in str.Split(new char[]{ ':' }))
            {
                string[] cols = sheet.Split(new char[] { '$' });
                for (int i = 0; i < cols.Length; i++)
                {
                    if (String.IsNullOrEmpty(cols[i])) continue;
                    
                    range.Add(cols[i]);
                }
            }

            return range;
        }
        
        //-------------------------------------------------------------------
        private string CreateXmlCSV()
        {
            /*
             
            <?m5 version="4.3.14" ?> 
            <connection> 
             <type>csvserver</type> 
            <connectionData> 
                <connectionString>c:\Test1.csv</connectionString> 
                <delimeter>,</delimeter> 
                <firstRowHeader>true</firstRowHeader> 
            </connectionData> 
            </connection> 
             
             */

            XmlDocument xmlDoc = new XmlDocument();
            XmlElement root = xmlDoc.CreateElement("connection");
            xmlDoc.AppendChild(root);

            //type
            XmlElement nodeType = xmlDoc.CreateElement("type");
            nodeType.InnerText = "csvserver";
            root.AppendChild(nodeType);

            //connectionData
            XmlElement nodeConnectionData = xmlDoc.CreateElement("connectionData");

            XmlElement node = xmlDoc.CreateElement("connectionString");
            node.InnerText = _connectionString;
            nodeConnectionData.AppendChild(node);

            node = xmlDoc.CreateElement("delimeter");
            // The delimiter is always a comma; there is no setting for it.
            node.InnerText = ",";
            nodeConnectionData.AppendChild(node);

            node = xmlDoc.CreateElement("firstRowHeader");
            node.InnerText = "true";
            nodeConnectionData.AppendChild(node);

            root.AppendChild(nodeConnectionData);

            return xmlDoc.OuterXml;
        }
        
        //-------------------------------------------------------------------
        private string CreateXmlSQL()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement root = xmlDoc.CreateElement("connection");
            xmlDoc.AppendChild(root);

            //type
            XmlElement nodeType = xmlDoc.CreateElement("type");
            nodeType.InnerText = "sqlserver";
            root.AppendChild(nodeType);

            //connectionData
            XmlElement nodeConnectionData = xmlDoc.CreateElement("connectionData");
            
            //connectionString
            XmlElement node = xmlDoc.CreateElement("connectionString");
            node.InnerText = _connectionString;
            nodeConnectionData.AppendChild(node);
            
            //selectCommand
            node = xmlDoc.CreateElement("selectCommand");
            // The select covers the whole table; Add or Update then adds one more command below.
            node.InnerText = "SELECT * FROM " + DataBaseHelper.FiledWrap(_tableName);
            nodeConnectionData.AppendChild(node);

            switch (_type)
            {
                case ActionTypeDatabase.Add:
                    node = xmlDoc.CreateElement("insertCommand");
                    StringBuilder sb = new StringBuilder();
                    // The column list and the value list gain the date column together, and only
                    // when AddDate is set, so their counts always match: ( sender , date ) VALUES
                    // ( address , now ).
                    sb.Append("INSERT INTO " + DataBaseHelper.FiledWrap(_tableName) + " ( " + DataBaseHelper.FiledWrap(_addPart.SenderField));
                    if (_addPart.AddDate)
                    {
                        sb.Append(" , " + DataBaseHelper.FiledWrap(_addPart.DateField));
                    }
                    sb.Append(" ) VALUES ( ");
                    // SenderValue is read at build time, so this XML fits only the message that
                    // Run is processing now.
                    sb.Append(DataBaseHelper.ValueWrap(_addPart.SenderValue));
                    if (_addPart.AddDate)
                    {
                        sb.Append("," + DataBaseHelper.ValueWrap(DateTime.Now.ToString()));
                    }
                    sb.Append(")");
                    node.InnerText = sb.ToString();
                    nodeConnectionData.AppendChild(node);
                    break;
                case ActionTypeDatabase.Update:
                    node = xmlDoc.CreateElement("updateCommand");
                    StringBuilder sbb = new StringBuilder();
                    sbb.Append("UPDATE ");
                    sbb.Append(DataBaseHelper.FiledWrap(_tableName));
                    if (_updatePart.SetField)
                    {
                        // Matching is always on the sender column; the value set is the one Run
                        // derived for this message.
                        sbb.Append(" SET " + DataBaseHelper.FiledWrap(_updatePart.SettingField) + " = " + DataBaseHelper.ValueWrap(_updatePart.SettingValueInner));
                        sbb.Append(" WHERE " + DataBaseHelper.FiledWrap(_updatePart.SenderField) + " = " + DataBaseHelper.ValueWrap(_updatePart.SenderValue));
                    }
                    else
                    {
                        // Without SetField, only the date column is stamped, with the current time
                        // as text.
                        sbb.Append(" SET " + DataBaseHelper.FiledWrap(_updatePart.DateField) + " = " + DataBaseHelper.ValueWrap(DateTime.Now.ToString()));
                        sbb.Append(" WHERE " + DataBaseHelper.FiledWrap(_updatePart.SenderField) + " = " + DataBaseHelper.ValueWrap(_updatePart.SenderValue));
                    }
                    node.InnerText = sbb.ToString();
                    nodeConnectionData.AppendChild(node);
                    break;
            }

            root.AppendChild(nodeConnectionData);

            return xmlDoc.OuterXml;
        }
        
        //-------------------------------------------------------------------
        public override object Clone()
        {
            UpdateDataBaseAction act = new UpdateDataBaseAction();

            // The document, both parts and the scalar settings are copied; the parts are copied
            // through their own Clone methods, and the data manager is assigned directly.
            act._xmlDoc = (XmlDocument)_xmlDoc.Clone();

            act._addPart = (AddSender)_addPart.Clone();
            act._connectionString = _connectionString;
            act._m5DataManager = _m5DataManager;
            act._name = _name;
            act._providerType = this.ProviderType;
            act._site = _site;
            act._skipRemainingAction = _skipRemainingAction;
            act._tableName = _tableName;
            act._type = _type;
            act._updatePart = (UpdateSender)_updatePart.Clone();

            return act;
        }

        //-------------------------------------------------------------------
        public override string ToString()
        {
            return _name;
        }

        //-------------------------------------------------------------------
        public override string GetHint()
        {
            // Builds a one-sentence description; e.g. Add on CSV without duplicates and with date
            // field "Added" gives "Add sender to list", the file name, " without duplicates and
            // add date in field “Added”".
            StringBuilder sb = new StringBuilder();

            switch (_type)
            {
                case ActionTypeDatabase.Add:
                    sb.Append("Add sender to ");
                    switch (_providerType)
                    {
                        case ProviderType.CSV:
                            // For CSV the list is named by the file name taken from the connection
                            // string; for Excel only the sheet part of the table name is shown.
                            sb.Append("list " + Rensalio.Common.FileHelper.GetFileName(_connectionString));
                            break;
                        case ProviderType.SQL:
                            sb.Append("table " + _tableName);
                            break;
                        case ProviderType.Excel:
                            sb.Append("excel sheet " + GetSheet(_tableName));
                            break;
                    }

                    if (!_addPart.AllowDublicate)
                    {
                        sb.Append(" without duplicates");
                    }

                    if (_addPart.AddDate)
                    {
                        sb.Append(" and add date in field “" + _addPart.DateField + "”");
                    }
                    break;
                case ActionTypeDatabase.Update:
                    sb.Append("Mark the record that matches the Sender’s email in ");
                    switch (_providerType)
                    {
                        case ProviderType.CSV:
                            sb.Append("list " + Rensalio.Common.FileHelper.GetFileName(_connectionString));
                            break;
                        case ProviderType.SQL:
                            sb.Append("table " + _tableName);
                            break;
                        case ProviderType.Excel:
                            sb.Append("excel sheet " + GetSheet(_tableName));
                            break;
                    }

                    sb.Append(" by ");

                    // Mirrors Run's choice of value: a header name, the sender, or the literal
                    // text.
                    if (_updatePart.SetField)
                    {
                        sb.Append("setting field “" + _updatePart.SettingField + "” to ");
                        if (_updatePart.FieldType == FieldType.Field)
                        {
                            sb.Append( "header " + _updatePart.SettingValue);
                        }
                        else if (_updatePart.FieldType == FieldType.Sender)
                        {
                            sb.Append("Sender");
                        }
                        else
                        {
                            sb.Append("value " + _updatePart.SettingValue);
                        }
                    }
                    else
                    {
                        sb.Append("updating date in field “" + _updatePart.DateField + "”");
                    }
                    break;
            }

            return sb.ToString();
        }
        //-------------------------------------------------------------------
        public DataSchema GetDataSchema()
        {
            // Built read-only, which only the Excel description records.
            string xml = CreateXml(_providerType, true);
            IM5DataMaper dataMapper = _m5DataManager.DataMaperFactory.Create(xml);

            try
            {
                dataMapper.Open();
                // Only a partial schema is loaded, and the mapper is closed before its schema is
                // returned.
                dataMapper.LoadPartialSchema();
                dataMapper.Close();
                return dataMapper.Schema;
            }
            catch (M5DataException ex)
            {
                // Each failure path closes the mapper; data exceptions are rethrown as they are,
                // and anything else is wrapped with a fixed message.
                dataMapper.Close();
                throw ex;
            }
            catch (Exception e)
            {
                dataMapper.Close();
                throw new M5DataException("Can't load database schema.", e);
            }
        }
    }
}
