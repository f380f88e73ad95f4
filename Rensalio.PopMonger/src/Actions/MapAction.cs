/*
 * Changes a message's IMAP folder record from one folder name to another; Run only edits data on
 * the message object. Load and Save move From, To, the name and the skip flag between the action
 * and an XML fragment. Run updates the message's Uid.IMAP folder list and original folder in
 * place. Clone copies the configured fields, while Create returns a blank instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Sockets;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.PopMonger.Filters;
using System.Security.Permissions;
using Rensalio.Common;
using Rensalio.Common.Log;

namespace Rensalio.PopMonger.Actions
{
    /// <summary>
    /// Mapped IMAP folder to another IMAP folder
    /// </summary>
    sealed public class MapAction : PopMongerAction
    {
        /// <summary>
        /// _from and _to start null until Load or the setters assign them; Run, Save and Clone use
        /// them as they are.
        /// </summary>
        string _name = SettingsHelper.default_MapName;
        string _from;
        string _to;
        /// <summary>
        /// Create MapAction Task
        /// </summary>
        public MapAction() : 
            base()
        {
        }
        #region Properties
        /// <summary>
        /// Get PopMonger Action Type
        /// </summary>
        public override PopMongerActionType Type
        {
            get { return PopMongerActionType.Map; }
        }
        /// <summary>
        /// Gets or sets value sorted between two folder
        /// </summary>
        public string From
        {
            get
            {
                return _from;
            }
            // The setters reject null. Load goes through them, so a present element always sets a
            // non-null value.
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _from = value;
            }
        }
        /// <summary>
        /// Gets or sets value sorted between two folder
        /// </summary>
        public string To
        {
            get
            {
                return _to;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _to = value;
            }
        }
        #endregion
        #region Interface
        /// <summary>
        /// Create Move Action
        /// </summary>
        /// <returns></returns>
        public override IAction Create()
        {
            return new MapAction();
        }
        /// <summary>
        /// Gets or set MoveAction name
        /// </summary>
        public override string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _name = value;
            }
        }
        /// <summary>
        /// Loading to MapAction a xml document
        /// </summary>
        /// <param name="str">Xml document</param>
        public override void Load(string str)
        {
            // Null or empty text throws before parsing. Any later failure, such as a missing root
            // node or a non-integer skip value, is caught and only sets _statusError, leaving
            // earlier assignments in place.
            if (String.IsNullOrEmpty(str))
            {
                throw new ArgumentNullException();
            }
            try
            {
                _xmlDoc.LoadXml(str);
                XmlNode node = _xmlDoc.SelectSingleNode(SettingsHelper.l8_action);
                XmlNode filterNode = node.SelectSingleNode(SettingsHelper.l9_from);
                // Absent From or To elements leave the current values unchanged rather than
                // resetting them.
                if (filterNode != null)
                {
                    From = filterNode.InnerText;
                }
                filterNode = node.SelectSingleNode(SettingsHelper.l9_to);
                if (filterNode != null)
                {
                    To = filterNode.InnerText;
                }
                filterNode = node.SelectSingleNode(SettingsHelper.l9_skip_remaining);
                // Only integers above zero count as true: "1" gives true, while "0" or "-1" give
                // false.
                _skipRemainingAction = (filterNode != null) && Convert.ToInt32(filterNode.InnerText) > 0;
                filterNode = node.SelectSingleNode(SettingsHelper.l7_description);
                _name = filterNode == null ? SettingsHelper.default_MapName : filterNode.InnerText;
            }
            catch (Exception)
            {
                _statusError = true;
            }
        }
        /// <summary>
        /// save a MapAction in a xml 
        /// </summary>
        /// <returns></returns>
        public override string Save()
        {
            // The reused document is cleared so a second Save does not append a second root
            // element.
            _xmlDoc.RemoveAll();
            XmlElement actionElement = _xmlDoc.CreateElement(SettingsHelper.l8_action);
            XmlAttribute attribute = _xmlDoc.CreateAttribute("type");
            attribute.Value = SettingsHelper.action_map;
            actionElement.Attributes.Append(attribute);
            XmlElement element = _xmlDoc.CreateElement(SettingsHelper.l5_description);
            element.InnerText = _name;
            actionElement.AppendChild(element);
            element = _xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
            // The flag is written as "1" or "0", which Load's greater-than-zero test reads back.
            element.InnerText = Convert.ToInt32(_skipRemainingAction).ToString();
            actionElement.AppendChild(element);
            element = _xmlDoc.CreateElement(SettingsHelper.l9_from);
            element.InnerText = _from;
            actionElement.AppendChild(element);
            element = _xmlDoc.CreateElement(SettingsHelper.l9_to);
            element.InnerText = _to;
            actionElement.AppendChild(element);
            _xmlDoc.AppendChild(actionElement);
            return _xmlDoc.InnerXml;
        }
        /// <summary>
        /// Does nothing
        /// </summary>
        public override void Prepare()
        {
        }
        /// <summary>
        /// Run map action
        /// </summary>
        /// <param name="msg">Message</param>
        /// <returns>Object</returns>
        [WebPermission(SecurityAction.Demand)]
        public override bool Run(MailMessage msg)
        {
            if (msg == null)
            {
                throw new System.ArgumentNullException("msg");
            }
            // A missing Uid, IMAP record or folder list is created on the caller's message itself,
            // so the message changes even when the method returns false.
            if (msg.Uid == null)
            {
                msg.Uid = new MessageUid();
            }
            if (msg.Uid.IMAP == null)
            {
                msg.Uid.IMAP = new IMAPUid();
            }
            // With no folders recorded, From is taken as the current folder, so it becomes the
            // entry replaced below.
            if ((msg.Uid.IMAP.Folders == null) || (msg.Uid.IMAP.Folders.Count == 0))
            {
                msg.Uid.IMAP.Folders = new List<string>();
                msg.Uid.IMAP.Folders.Add(_from);
            }
            // Returns false with no further change when To is already listed, so running the
            // action again does not remap.
            if (msg.Uid.IMAP.Folders.Contains(_to))
            {
                return false;
            }
            // Only the first folder entry is replaced, whatever its value; e.g. ["Inbox","Old"]
            // with To "Archive" becomes ["Archive","Old"].
            string temp = msg.Uid.IMAP.Folders[0];
            msg.Uid.IMAP.Folders[0] = _to;
            // If the original folder equals the destination, it is set to the replaced folder. For
            // example, with OriginalFolder "Archive", first folder "Inbox" and To "Archive",
            // OriginalFolder becomes "Inbox".
            if (String.Compare(_to, msg.Uid.IMAP.OriginalFolder) == 0)
            {
                LoggerService.GetLogger().Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Map Message've got original folder = destination folder."));
                msg.Uid.IMAP.OriginalFolder = temp;
            }
            LoggerService.GetLogger().Write(new LogMes(LogMessageType.Info, LogDetail.Detailed, "Mapping from " + temp + " To " + _to));
            return true;
        }
        #endregion
        /// <summary>
        /// Clone Move Action
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Assigns fields directly, bypassing the setters. The XML document is cloned so the
            // copy's Save cannot clear the original's.
            return new MapAction
                                    {
                                        _site = _site,
                                        _from = _from,
                                        _to = _to,
                                        _xmlDoc = (XmlDocument) _xmlDoc.Clone(),
                                        _name = _name,
                                        _skipRemainingAction = _skipRemainingAction
                                    };
        }

        /// <summary>
        /// Return a name Action
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _name;
        }
        /// <summary>
        /// Return Action Hint
        /// </summary>
        /// <returns></returns>
        public override string GetHint()
        {
            // Both folder names pass through SearchOperationHint.InQuotes before they are joined
            // into the sentence.
            return
                "Map the folder " + SearchOperationHint.InQuotes(_from) +
                " to " + SearchOperationHint.InQuotes(_to) + " on the server.";                
        }
    }
}
