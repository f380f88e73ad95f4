/*
 * Records who a mail message came from by appending one line per message to a text file: the
 * failed-delivery address if the message has one, otherwise the first From address, or that
 * entry's screen name when its address is empty. The line can carry a delimiter and a local
 * timestamp. When duplicates are disallowed, Run first reads the file back through LoadFile and
 * compares against it. LoadFile cuts each line at the delimiter, so entries written with a
 * timestamp still match a bare address. Load and Save round-trip the settings as XML through the
 * shared _xmlDoc, and Clone copies them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Xml;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.Mail.Mime;

namespace Rensalio.PopMonger.Actions
{
    /// <summary>
    /// Добавление фразы из строки в файл
    /// </summary>
    public sealed class AddSenderToListAction : PopMongerAction
    {
        #region public properties

        public override PopMongerActionType Type
        {
            get
            {
                return PopMongerActionType.AddToList;
            }
        }

        #endregion

        #region fields

        string _name = SettingsHelper.default_AddSenderToListActionName;
        /// <summary>
        /// Separates the address from the timestamp in lines that Run writes. LoadFile cuts at the
        /// same character when reading lines back.
        /// </summary>
        char _delimiter = ';';
        /// <summary>
        /// Starts empty. Run passes it to File.Open unchanged, so the list file must be configured
        /// before the action runs.
        /// </summary>
        private string _senderlistPath = "";
        private bool _allowDuplicates = false;
        private bool _addExtraInfo = false;

        #endregion

        #region public methods

        public string Path
        {
            get
            {
                return _senderlistPath;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _senderlistPath = value;
            }
        }

        public bool AllowDuplicates
        {
            get
            {
                return _allowDuplicates;
            }
            set { _allowDuplicates = value; }
        }

        public bool AddExtraInfo
        {
            get
            {
                return _addExtraInfo;
            }
            set { _addExtraInfo = value; }
        }
        
        #endregion

        #region PopMongerAction Members

        public override IAction Create()
        {
            return new AddSenderToListAction();
        }

        public override string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                _name = value;
            }
        }

        public override void Load(string str)
        {
            // Null and empty input are both rejected with ArgumentNullException, before the try
            // block can swallow anything.
            if (String.IsNullOrEmpty(str)) throw new ArgumentNullException();
            

            // Any exception is caught and only sets _statusError. This includes a missing action
            // node, which makes nAction null, and a flag that is not an integer. Fields assigned
            // before the failure keep their new values; later fields keep their old ones.
            try
            {
                _xmlDoc.LoadXml(str);
                XmlNode nAction = _xmlDoc.SelectSingleNode(SettingsHelper.l8_action);

                XmlNode nSenderlist = nAction.SelectSingleNode(SettingsHelper.l9_sender_list);
                // The stored path is URI-unescaped, so "%20" in the XML becomes a space in
                // _senderlistPath.
                _senderlistPath = nSenderlist == null ? "" : Uri.UnescapeDataString(nSenderlist.InnerText);

                XmlNode nAllowDuplicates = nAction.SelectSingleNode(SettingsHelper.l9_allow_duplicates);
                // A missing allow-duplicates node means true, while a missing extra-info or skip
                // node means false. Flags are stored as integers: "0" gives false, and any other
                // integer gives true.
                _allowDuplicates = nAllowDuplicates == null || Convert.ToBoolean(Convert.ToInt32(nAllowDuplicates.InnerText));

                XmlNode nAddExtraInfo = nAction.SelectSingleNode(SettingsHelper.l9_add_extrainfo);
                _addExtraInfo = nAddExtraInfo != null && Convert.ToBoolean(Convert.ToInt32(nAddExtraInfo.InnerText));

                XmlNode nSkipRemainingAction = nAction.SelectSingleNode(SettingsHelper.l9_skip_remaining);
                _skipRemainingAction = (nSkipRemainingAction != null) && Convert.ToBoolean(Convert.ToInt32(nSkipRemainingAction.InnerText));

                // When there is no description node, the name falls back to
                // SettingsHelper.l9_defaultAddSender, not to the field's initial default.
                _name = nAction.SelectSingleNode(SettingsHelper.l7_description) == null ? SettingsHelper.l9_defaultAddSender : nAction.SelectSingleNode(SettingsHelper.l7_description).InnerText;
            }
            catch (Exception)
            {
                _statusError = true;
            }
        }

        public override string Save()
        {
            // Clears the previous content so repeated Save calls produce a single root element.
            _xmlDoc.RemoveAll();
            XmlElement nAction = _xmlDoc.CreateElement(SettingsHelper.l8_action);
            XmlAttribute nType = _xmlDoc.CreateAttribute("type");
            nType.Value = SettingsHelper.action_add_to_list;
            nAction.Attributes.Append(nType);

            XmlElement nDescription = _xmlDoc.CreateElement(SettingsHelper.l5_description);
            nDescription.InnerText = _name;
            nAction.AppendChild(nDescription);

            XmlElement nSenderList = _xmlDoc.CreateElement(SettingsHelper.l9_sender_list);
            nSenderList.InnerText = _senderlistPath;
            nAction.AppendChild(nSenderList);

            XmlElement nAllowDuplicates = _xmlDoc.CreateElement(SettingsHelper.l9_allow_duplicates);
            // Booleans are written as "0" or "1", the integer form that Load converts back.
            nAllowDuplicates.InnerText = Convert.ToInt32(_allowDuplicates).ToString();
            nAction.AppendChild(nAllowDuplicates);

            XmlElement nAddExtraInfo = _xmlDoc.CreateElement(SettingsHelper.l9_add_extrainfo);
            nAddExtraInfo.InnerText = Convert.ToInt32(_addExtraInfo).ToString();
            nAction.AppendChild(nAddExtraInfo);

            XmlElement nSkipRemainingAction = _xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
            nSkipRemainingAction.InnerText = Convert.ToInt32(_skipRemainingAction).ToString();
            nAction.AppendChild(nSkipRemainingAction);

            _xmlDoc.AppendChild(nAction);
            // Returns the XML text, which is the form Load accepts.
            return _xmlDoc.InnerXml;
        }

        public override void Prepare()
        {
            return;
        }

        [System.Security.Permissions.FileIOPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override bool Run(MailMessage msg)
        {
            // A null message is rejected before the try block, so it surfaces as
            // ArgumentNullException rather than ActionException.
            if (msg == null)
                throw new ArgumentNullException("msg");

            bool result = false;
            var logger = LoggerService.GetLogger();

            try
            {
                string strToSearch = "";
                // A null From collection gives a placeholder text and an error log entry. The
                // placeholder is only used for the duplicate check, because the guard before the
                // write skips it.
                if (msg.From == null)
                {
                    strToSearch = "Header from not found";
                    logger.Write(new LogMes(LogMessageType.Error, LogDetail.Fundamental, "\"From\" header not found."));
                }
                else if (String.IsNullOrEmpty(msg.FailedAddress))
                {
                    if (msg.From != null && msg.From.Count > 0)
                    {
                        if (String.IsNullOrEmpty(msg.From[0].Address))
                        {
                            strToSearch = msg.From[0].ScreenName;
                        }
                        else
                        {
                            strToSearch = msg.From[0].Address;
                        }
                    }
                    else strToSearch = "";
                }
                else strToSearch = msg.FailedAddress;                


                // Compares with exact, case-sensitive string equality. A match logs and returns
                // true without writing, so the caller sees success either way.
                if (!_allowDuplicates)
                {
                    List<string> strs = LoadFile();
                    if (strs.FindIndex(strf => strToSearch == strf) > -1)
                    {
                        logger.Write(new LogMes(LogDetail.Detailed, @"Address " + strToSearch + @" already contains in list."));
                        return true;
                    }
                }

                StringBuilder strbuilder = new StringBuilder();
                // The address is appended only when From has at least one entry. With a
                // FailedAddress but an empty From list, the written line holds only the optional
                // timestamp, or nothing.
                if (msg.From != null && msg.From.Count > 0)
                {
                    strbuilder.Append(strToSearch);
                }
                if (_addExtraInfo) strbuilder.Append(" " + _delimiter + @"  " + DateTimeHelper.GetDateTime(DateTime.Now.ToLocalTime()));

                // OpenOrCreate creates the list file on first use.
                using (FileStream fs = File.Open(_senderlistPath, FileMode.OpenOrCreate))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // Moving to the end before the writer flushes makes the write append
                        // instead of overwriting the start of the file.
                        fs.Position = fs.Length;
                        sw.WriteLine(strbuilder.ToString());
                        sw.Flush();
                        logger.Write(new LogMes(@"Add " + strbuilder.ToString() + @" to list."));
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure, including file access errors, in an ActionException that
                // keeps the original as its inner exception.
                throw new ActionException(ex.Message, ex);
            }
            result = true;
            return result;
        }

        private List<string> LoadFile()
        {
            var result = new List<string>();

            // A missing file gives an empty list, so the duplicate check passes and Run then
            // creates the file.
            if (!File.Exists(_senderlistPath)) return result;

            using (FileStream fs = File.Open(_senderlistPath, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    while (sr.Peek() >= 0)
                    {
                        string badString = sr.ReadLine();
                        badString = badString.Trim();
                        // Only a delimiter after the first character cuts the line. A line that
                        // starts with ';', or that has no delimiter, is kept whole after trimming.
                        // Blank lines become empty entries.
                        int delim = badString.IndexOf(_delimiter);
                        if (delim > 0)
                        {
                            badString = badString.Substring(0, delim);
                            result.Add(badString.Trim());
                        }
                        else
                        {
                            result.Add(badString.Trim());
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the settings and the site reference, and deep-copies the XML document so that a
        /// Save on the clone leaves the original's document untouched. _statusError is not copied.
        /// </summary>
        public override object Clone()
        {
            return new AddSenderToListAction
                {
                    _addExtraInfo = _addExtraInfo,
                    _allowDuplicates = _allowDuplicates,
                    _name = _name,
                    _senderlistPath = _senderlistPath,
                    _site = _site,
                    _skipRemainingAction = _skipRemainingAction, 
                    _xmlDoc = (XmlDocument)_xmlDoc.Clone()
                };
        }

        public override string ToString()
        {
            return _name;
        }

        public override string GetHint()
        {
            var sb = new StringBuilder();
            sb.Append("Add From address ");
            if (_addExtraInfo)
            {
                sb.Append("with extra info (time) ");
            }
            sb.Append("to list ");
            // The hint shows only the file name, not the full list path.
            sb.Append(Common.FileHelper.GetFileName(_senderlistPath));
            if (!_allowDuplicates)
            {
                sb.Append(" without duplicates");
            }

            return sb.ToString();
        }

        #endregion

    }
}
