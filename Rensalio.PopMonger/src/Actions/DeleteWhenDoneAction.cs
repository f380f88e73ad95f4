/*
 * Marks each message it runs on for deletion, and stores its display name and skip-remaining flag
 * as an XML action fragment that Load reads and Save rebuilds. The MAPI mailbox deletes each
 * message carrying that mark from the server after fetching ends. Clone copies the fields along
 * with a deep copy of the XML document.
 */
using System;
using System.Xml;

using Rensalio.PopMonger.ProjectSettings;
using Rensalio.Common.Log;

using Rensalio.Mail.Mime;


namespace Rensalio.PopMonger.Actions
{
    /// <summary>
    /// Action that marks a message for deletion once processing is done.
    /// </summary>
    public sealed class DeleteWhenDoneAction : PopMongerAction
    {
        private string _name = SettingsHelper.default_DeleteWhenDoneActionName;

        #region Properties
        public override PopMongerActionType Type
        {
            get { return PopMongerActionType.DeleteWhenDone; }
        }
        public override IAction Create()
        {
            return new DeleteWhenDoneAction();
        }
        public override string Name
        {
            get { return this._name; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                this._name = value;
            }
        }
        #endregion
        #region IPersistable
        public override void Load(string str)
        {
            // Empty text is rejected the same way as null, both with ArgumentNullException.
            if (str == null || str.Length == 0)
                throw new ArgumentNullException();
            try
            {
                this._xmlDoc.LoadXml(str);
                XmlNode root = this._xmlDoc.SelectSingleNode(SettingsHelper.l8_action);

                XmlNode element;
                element = root.SelectSingleNode(SettingsHelper.l9_skip_remaining);
                // A missing element means false; the text is parsed as an integer first, so "1"
                // gives true and "0" false, while "true" fails to parse and ends in the catch
                // below.
                this._skipRemainingAction = (element != null && Convert.ToBoolean(Convert.ToInt32(element.InnerText)));

                element = root.SelectSingleNode(SettingsHelper.l7_description);
                this._name = (element == null) ? SettingsHelper.default_DeleteWhenDoneActionName : element.InnerText;
            }
            catch (Exception)
            {
                // Any failure, including a missing root element that leaves root null, only sets
                // the error flag; fields assigned before the failure keep their new values.
                this._statusError = true;
            }
        }
        public override string Save()
        {
            // Clearing first lets Save run repeatedly: an XmlDocument accepts only one root
            // element, so appending a second would throw.
            this._xmlDoc.RemoveAll();

            XmlElement ruleNode = this._xmlDoc.CreateElement(SettingsHelper.l8_action);
            XmlAttribute attribute = this._xmlDoc.CreateAttribute("type");
            attribute.Value = SettingsHelper.action_delete_when_done;
            ruleNode.Attributes.Append(attribute);

            XmlElement element;
            // l5_description and l7_description both hold "description", so the element written
            // here is the one Load reads back.
            element = this._xmlDoc.CreateElement(SettingsHelper.l5_description);
            element.InnerText = this._name;
            ruleNode.AppendChild(element);

            element = this._xmlDoc.CreateElement(SettingsHelper.l9_skip_remaining);
            // The flag is stored as "1" or "0", the integer form Load expects.
            element.InnerText = Convert.ToInt32(this._skipRemainingAction).ToString();
            ruleNode.AppendChild(element);


            this._xmlDoc.AppendChild(ruleNode);

            return this._xmlDoc.InnerXml;
        }
        #endregion

        #region IAction
        public override void Prepare() { }
        public override bool Run(MailMessage msg)
        {
            ILogger log = this.LoggerService.GetLogger();
            log.Write(new LogMes("Mark message for deleting."));
            msg.ActionInfo.MarkForDelete = true;
            return true;
        }
        #endregion
        #region ICloneable
        public override object Clone()
        {
            DeleteWhenDoneAction act = new DeleteWhenDoneAction();
            act._name = this._name;
            act._site = this._site;
            act._skipRemainingAction = this._skipRemainingAction;
            // The XML document is cloned rather than shared, so a later Save on either copy does
            // not clear the other's document.
            act._xmlDoc = (XmlDocument)this._xmlDoc.Clone();
            return act;
        }
        #endregion
        public override string ToString()
        {
            return this._name;
        }

        public override string GetHint()
        {
            return "Delete messages when receiving complete";
        }
    }
}
