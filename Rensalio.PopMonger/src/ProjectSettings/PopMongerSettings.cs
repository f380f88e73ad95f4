/*
 * Reads and writes a project's mail-checking settings as XML. Create makes a fresh instance with
 * the same factories and service provider, then Load parses the popmonger root. Inbound server
 * entries are merged into the settings held by the application setting service, and each mailbox
 * element becomes a MailboxInfo with its tasks, filters and actions, added to MailBoxes. Save
 * works the other way: it clears the held XmlDocument and rebuilds it from the application's
 * inbound pool and a given collection of Mailbox objects. The shared XmlDocument is both what Load
 * parses and the document that creates every element Save builds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Rensalio.ProjectSettings;
using System.Net;
using System.Collections.Generic;
using Rensalio.PopMonger;
using System.Xml;
using Rensalio.Scripting;
using System.Collections.ObjectModel;
using Rensalio.PopMonger.Mailboxes;
using Rensalio.PopMonger.Tasks;
using Rensalio.PopMonger.Tasks.Enum;
using Rensalio.ProjectSettings.Bounds;
using Rensalio.Common;

namespace Rensalio.PopMonger.ProjectSettings
{
	/// <summary>
	/// Serves as both a settings section and its own creator: an instance used as creator acts as a
	/// template whose factories and service provider are handed to each section it creates.
	/// </summary>
	public class PopMongerSettings : ISettingsSection, ISectionCreator
	{
		private IServiceProvider _servProvider = null;
		/// <summary>
		/// Turns the action type names read from XML into IAction instances.
		/// </summary>
		private Factory<IAction> _actionFactory = null;
		/// <summary>
		/// Only ever asked for the composite filter name, so each filter element becomes one
		/// composite filter that loads itself.
		/// </summary>
		private Factory<IFilter> _filterFactory = null;

		public IServiceProvider ServiceProvider
		{
			get
			{
				return _servProvider;
			}
		}

		/// <summary>
		/// Holds the last loaded or saved XML. It is also the owner document for every element Save
		/// creates, because an XmlDocument only accepts nodes it created or imported.
		/// </summary>
		private XmlDocument _xmlDocument = new XmlDocument();
		/// <summary>
		/// Filled only by Load, one entry per mailbox element. Save never reads or clears it and
		/// works from the collection passed to it.
		/// </summary>
		private List<MailboxInfo> _mailBoxes = new List<MailboxInfo>();


		public PopMongerSettings(Factory<IAction> actionFactory, Factory<IFilter> filterFactory, IServiceProvider servProvider)
		{
			_actionFactory = actionFactory;
			_filterFactory = filterFactory;
			_servProvider = servProvider;
		}

		public List<MailboxInfo> MailBoxes
		{
			get { return _mailBoxes; }
		}

		#region ISettingsSection Members

		public XmlDocument Document
		{
			get
			{
				return _xmlDocument;
			}
		}

		public string InnerXml
		{
			get
			{
				return _xmlDocument.InnerXml;
			}
			set
			{

				// The setter replaces the document's content with the parsed value but leaves
				// MailBoxes as it was.
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				_xmlDocument.InnerXml = value;

			}
		}

		/// <summary>
		/// The section returned is new, so the template's own document and mailbox list stay
		/// untouched. Any exception from Load, such as malformed XML, a missing popmonger root or a
		/// missing required element, is wrapped in a SettingsException that keeps the cause as its
		/// inner exception.
		/// </summary>
		public ISettingsSection Create(string xml)
		{
			PopMongerSettings popMongerSettings = new PopMongerSettings(_actionFactory, _filterFactory, _servProvider);

			try
			{
				popMongerSettings.Load(xml);
			}
			catch(Exception exp)
			{
				throw new SettingsException("Can't load project, bad format.", exp);
			}

			return popMongerSettings;

		}

		public void Save(ReadOnlyCollection<Mailbox> collection)
		{
			// Clearing first matters: appending a second root element to a document that already
			// has one makes XmlDocument throw.
			_xmlDocument.RemoveAll();


			XmlElement popmonger = _xmlDocument.CreateElement(SettingsHelper.l2_popmonger);

			XmlElement inbounds = _xmlDocument.CreateElement("inbounds");
			// The service is looked up by its interface and cast to the concrete class. When
			// ApplicationSettings is null, the inbounds element is still written, but empty.
			ApplicationSettingService appServ = _servProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

			if (appServ.ApplicationSettings != null)
			{
				for (int i = 0; i < appServ.ApplicationSettings.ProjectInboundPool.Count; i++)
				{
					inbounds.AppendChild(GenerateInBound(appServ.ApplicationSettings.ProjectInboundPool[i]));
				}
			}

			popmonger.AppendChild(inbounds);


			XmlElement mailboxesXML = _xmlDocument.CreateElement(SettingsHelper.l3_mailboxes);
			// Mailboxes are written in collection order. An empty collection yields an empty
			// mailboxes element, which Load then reads back as no mailboxes.
			foreach (Mailbox mbox in collection)
			{
				mailboxesXML.AppendChild(SaveMailBox(mbox));
			}

			popmonger.AppendChild(mailboxesXML);

			// The root is appended only after it is fully built, so the document never holds a
			// partial tree.
			_xmlDocument.AppendChild(popmonger);

		}

		/// <summary>
		/// Writes the id, port, server, proxyid and ssltype elements. ParseInbound reads these back
		/// by the same names, and its defaults cover any that are missing.
		/// </summary>
		private XmlNode GenerateInBound(Inbound inBound)
		{
			XmlElement inbndNode = _xmlDocument.CreateElement("inbound");
			XmlElement xmlElement = _xmlDocument.CreateElement("id");
			xmlElement.InnerText = inBound.Id.ToString();
			inbndNode.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement("port");
			xmlElement.InnerText = inBound.Port.ToString();
			inbndNode.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement("server");
			xmlElement.InnerText = inBound.Server;
			inbndNode.AppendChild(xmlElement);


			xmlElement = _xmlDocument.CreateElement("proxyid");
			xmlElement.InnerText = inBound.ProxyId.ToString();
			inbndNode.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement("ssltype");
			// The protocol flags are turned into text by the helper, and ParseInbound turns that
			// text back with the string overload of the same helper.
			xmlElement.InnerText = ApplicationSettingsHelper.ConvertSslType(inBound.SecuritySettings.SslProtocols);
			inbndNode.AppendChild(xmlElement);

			return inbndNode;
		}

		/// <summary>
		/// Each boolean is stored as 0 or 1 through Convert.ToInt32 (true gives "1"). This matches
		/// ParseMailbox, which reads it back with Convert.ToBoolean(Convert.ToInt32(text)).
		/// </summary>
		private XmlElement SaveMailBox(Mailbox mbox)
		{
			XmlElement mboxXml = _xmlDocument.CreateElement(SettingsHelper.l4_mailbox);
			XmlElement xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_name);
			xmlElement.InnerText = mbox.MailboxInfo.Name;
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_name_address);
			xmlElement.InnerText = mbox.MailboxInfo.MailBoxAddress;
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_id);
			xmlElement.InnerText = mbox.MailboxInfo.MailboxId.ToString();
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement("type");
			xmlElement.InnerText = mbox.MailboxInfo.Protocol;
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_inbound_id);
			xmlElement.InnerText = mbox.MailboxInfo.InboundID.ToString();
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_active);
			xmlElement.InnerText = Convert.ToInt32(mbox.MailboxInfo.Active).ToString();
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_account);
			xmlElement.InnerText = mbox.MailboxInfo.Credential.UserName;
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_password);
			xmlElement.InnerText = mbox.MailboxInfo.Credential.Password;
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_profile);
			xmlElement.InnerText = mbox.MailboxInfo.Credential.Domain;
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_folder);
			xmlElement.InnerText = mbox.MailboxInfo.Folder;
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_leave_server);
			xmlElement.InnerText = Convert.ToInt32(mbox.MailboxInfo.LeaveMessagesOnServer).ToString();
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_delete_after);
			xmlElement.InnerText = Convert.ToInt32(mbox.MailboxInfo.DeleteMessagesOnServerAfter).ToString();
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_del_period);
			xmlElement.InnerText = mbox.MailboxInfo.DayCountDelete.ToString();
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_reset_time);
			xmlElement.InnerText = Convert.ToInt32(mbox.MailboxInfo.ResetTime).ToString();
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_last_check);
			// Uses the general date and long time pattern of en-US, the same culture ParseMailbox
			// parses with, so the stored text does not depend on the machine's culture.
			xmlElement.InnerText = mbox.MailboxInfo.LastCheckTime.ToString("G", new System.Globalization.CultureInfo("en-US"));
			mboxXml.AppendChild(xmlElement);


			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_check);
			xmlElement.InnerText = mbox.MailboxInfo.CheckTime.ToString();
			mboxXml.AppendChild(xmlElement);

			xmlElement = _xmlDocument.CreateElement(SettingsHelper.l5_check_mode);
			xmlElement.InnerText = ProjectSettingsHelper.ConvertCheckMode(mbox.MailboxInfo.CheckMode);
			mboxXml.AppendChild(xmlElement);

			// The tasks element is written even when a mailbox has no tasks, because ParseMailbox
			// calls SelectNodes on it without a null check.
			XmlElement tasksXml = _xmlDocument.CreateElement(SettingsHelper.l5_tasks);

			for (int i = 0; i < mbox.Tasks.Count; i++)
			{
				tasksXml.AppendChild(SaveTask(mbox.Tasks[i]));
			}

			mboxXml.AppendChild(tasksXml);


			return mboxXml;
		}

		/// <summary>
		/// The task serializes itself to XML text, which is loaded into a scratch document. The
		/// l6_task node is then deep-imported, because a node owned by another document cannot be
		/// appended directly.
		/// </summary>
		private XmlNode SaveTask(CheckMailTask task)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(task.Save());


			return _xmlDocument.ImportNode(doc.SelectSingleNode(SettingsHelper.l6_task), true);
		}

		#endregion

		private void Load(string xml)
		{
			// For null or empty input, the method returns with no error and leaves the document
			// and MailBoxes empty.
			if (string.IsNullOrEmpty(xml))
			{
				return;
			}

			_xmlDocument.LoadXml(xml);

			// When called on the document with a bare name, this matches only a root element of
			// that name. A missing root throws, and Create reports it as a bad format.
			XmlNode ndPopMonger = _xmlDocument.SelectSingleNode(SettingsHelper.l2_popmonger);

			if (ndPopMonger == null)
			{
				throw new Exception();
			}

			ApplicationSettingService appServ = _servProvider.GetService(typeof(IApplicationSettingService)) as ApplicationSettingService;

			// Without the service, the inbounds are skipped, but the mailboxes are still parsed.
			if (appServ != null)
			{
				XmlNode ndNodeInbounds = ndPopMonger.SelectSingleNode("inbounds");
				if (ndNodeInbounds != null)
				{
					XmlNodeList boundNodes = ndNodeInbounds.SelectNodes("inbound");
					foreach (XmlNode boundNode in boundNodes)
					{
						Inbound newInBound = ParseInbound(boundNode);

						// ExistInbound decides what counts as a duplicate. An existing entry is
						// kept as it is and is not overwritten by the loaded one.
						if (!appServ.ApplicationSettings.ExistInbound(newInBound))
						{
							appServ.ApplicationSettings.AddInBound(newInBound);
						}
					}
				}
			}

			XmlNode ndMBoxes = ndPopMonger.SelectSingleNode(SettingsHelper.l3_mailboxes);
			{
				// The mailboxes element is required: if it is absent, ndMBoxes is null and this
				// call throws, which Create reports as a bad format.
				XmlNodeList mBoxNodes = ndMBoxes.SelectNodes(SettingsHelper.l4_mailbox);

				foreach (XmlNode mBoxNode in mBoxNodes)
				{
					_mailBoxes.Add(ParseMailbox(mBoxNode));
				}
			}
		}

		/// <summary>
		/// Every child element is optional, with these defaults: Guid.Empty for both ids, port 110,
		/// an empty server and SslProtocols.None. For example, an inbound with only a server child
		/// gets port 110. A port that is not an integer throws FormatException.
		/// </summary>
		private Inbound ParseInbound(XmlNode node)
		{
			Inbound inBnd = new Inbound(true);
			XmlNode child = node.SelectSingleNode("id");

			inBnd.Id = child == null ? Guid.Empty : ApplicationSettingsHelper.CreateGuid(node.SelectSingleNode("id").InnerText);

			child = node.SelectSingleNode("proxyid");
			inBnd.ProxyId = child == null ? Guid.Empty : ApplicationSettingsHelper.CreateGuid(node.SelectSingleNode("proxyid").InnerText);

			child = node.SelectSingleNode("port");
			inBnd.Port = child == null ? 110 : Convert.ToInt32(child.InnerText);

			child = node.SelectSingleNode("server");
			inBnd.Server = child == null ? "" : child.InnerText;

			child = node.SelectSingleNode("ssltype");
			inBnd.SecuritySettings.SslProtocols = child == null ? System.Security.Authentication.SslProtocols.None : ApplicationSettingsHelper.ConvertSslType(child.InnerText);

			return inBnd;
		}

		private MailboxInfo ParseMailbox(XmlNode node)
		{
			MailboxInfo mailboxinfo = new MailboxInfo();
			// A mailbox with no id element gets a newly generated Guid, so ids stay distinct. An
			// id that is present but malformed throws FormatException.
			mailboxinfo.MailboxId = node.SelectSingleNode(SettingsHelper.l5_id) == null ? System.Guid.NewGuid() : new Guid(node.SelectSingleNode(SettingsHelper.l5_id).InnerText);
			// The active and reset-time elements are required. "1" gives true, "0" gives false,
			// and any other nonzero integer also gives true.
			mailboxinfo.Active = Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.l5_active).InnerText));
			mailboxinfo.ResetTime = Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.l5_reset_time).InnerText));

			NetworkCredential cred = new NetworkCredential();
			cred.Password = node.SelectSingleNode(SettingsHelper.l5_password) == null ? "" : node.SelectSingleNode(SettingsHelper.l5_password).InnerText;
			cred.UserName = node.SelectSingleNode(SettingsHelper.l5_account) == null ? "" : node.SelectSingleNode(SettingsHelper.l5_account).InnerText;
			cred.Domain = node.SelectSingleNode(SettingsHelper.l5_profile) == null ? "" : node.SelectSingleNode(SettingsHelper.l5_profile).InnerText;
			mailboxinfo.Credential = cred;

			mailboxinfo.Name = node.SelectSingleNode(SettingsHelper.l5_name) == null ? "" : node.SelectSingleNode(SettingsHelper.l5_name).InnerText;
			mailboxinfo.MailBoxAddress = node.SelectSingleNode(SettingsHelper.l5_name_address) == null ? "" : node.SelectSingleNode(SettingsHelper.l5_name_address).InnerText;
			
			// The type element is required. Only the exact text "IMAP" or "MAPI" is kept, and
			// anything else, including "pop3" in another case, becomes "Pop3".
			switch (node.SelectSingleNode(SettingsHelper.l7_type).InnerText)
			{
				case "IMAP":
					mailboxinfo.Protocol = "IMAP";
					break;
				case "MAPI":
					mailboxinfo.Protocol = "MAPI";
					break;
				default:
					mailboxinfo.Protocol = "Pop3";
					break;
			}

			mailboxinfo.InboundID = node.SelectSingleNode(SettingsHelper.l5_inbound_id) == null ? Guid.Empty : (new Guid(node.SelectSingleNode(SettingsHelper.l5_inbound_id).InnerText));
			mailboxinfo.Folder = node.SelectSingleNode(SettingsHelper.l5_folder) == null ? "" : node.SelectSingleNode(SettingsHelper.l5_folder).InnerText;
			// The leave-on-server, delete-after and delete-period elements are required integers,
			// with no default.
			mailboxinfo.LeaveMessagesOnServer = Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.l5_leave_server).InnerText));
			mailboxinfo.DeleteMessagesOnServerAfter = Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.l5_delete_after).InnerText));
			mailboxinfo.DayCountDelete = Convert.ToInt32(node.SelectSingleNode(SettingsHelper.l5_del_period).InnerText);
			DateTime lastCheckTime = new DateTime();

			// If the text does not parse in en-US, the current local time is used instead.
			if (DateTime.TryParse(node.SelectSingleNode(SettingsHelper.l5_last_check).InnerText, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out lastCheckTime))
			{
				mailboxinfo.LastCheckTime = lastCheckTime;
			}
			else
			{
				mailboxinfo.LastCheckTime = DateTime.Now;
			}
            // A missing check element gives 0, and a missing check mode falls back to
            // CheckMode.Period.
            mailboxinfo.CheckTime = node.SelectSingleNode(SettingsHelper.l5_check) == null ? 0 : Convert.ToInt32(node.SelectSingleNode(SettingsHelper.l5_check).InnerText);
			mailboxinfo.CheckMode = node.SelectSingleNode(SettingsHelper.l5_check_mode) == null ? Rensalio.Scheduler.CheckMode.Period : ProjectSettingsHelper.ConvertCheckMode(node.SelectSingleNode(SettingsHelper.l5_check_mode).InnerText);
			
			// The tasks element is required. An empty one gives a mailbox with no tasks.
			XmlNode taskNode = node.SelectSingleNode(SettingsHelper.l5_tasks);
			XmlNodeList taskNodes = taskNode.SelectNodes(SettingsHelper.l6_task);
			foreach (XmlNode tNode in taskNodes)
			{
				mailboxinfo.Tasks.Add(ParseTask(tNode));
			}
			return mailboxinfo;
		}

		/// <summary>
		/// Optional children take these defaults: the default task name, Guid.Empty ids, enabled,
		/// the All filter policy, no skipping and the Custom wizard type.
		/// </summary>
		private CheckMailTask ParseTask(XmlNode node)
		{
			CheckMailTask task = new CheckMailTask();

			XmlNode descrNode = node.SelectSingleNode(SettingsHelper.l5_description);
			task.Name = descrNode == null ? SettingsHelper.default_TaskName : descrNode.InnerText;

			XmlNode taskID = node.SelectSingleNode(SettingsHelper.l5_task_id);
			task.TaskID = taskID == null ? System.Guid.Empty : ApplicationSettingsHelper.CreateGuid(taskID.InnerText);

			XmlNode subTaskID = node.SelectSingleNode(SettingsHelper.l5_subtask_id);
			task.SubTaskID = subTaskID == null ? System.Guid.Empty : ApplicationSettingsHelper.CreateGuid(subTaskID.InnerText);

			XmlNode activeNode = node.SelectSingleNode(SettingsHelper.l5_active);
			task.Enable = activeNode == null ? true : Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.l5_active).InnerText));

			XmlNode filterpolicy = node.SelectSingleNode(SettingsHelper.l5_filter_policy);
			// Stored as a boolean: "true" gives All and "false" gives Any. Convert.ToBoolean
			// ignores case, and any other text throws FormatException.
			task.FilterPolicy = (filterpolicy == null) ? FiltersPolicy.All : 
				(Convert.ToBoolean(filterpolicy.InnerText)) ? FiltersPolicy.All : FiltersPolicy.Any;

			XmlNode skipRemaningTask = node.SelectSingleNode(SettingsHelper.l5_skip_remaning_task);
			// Only an element present with the value true turns skipping on.
			task.SkipRemaningTasks = (skipRemaningTask != null) && (Convert.ToBoolean(skipRemaningTask.InnerText));

            XmlNode tasktypenode = node.SelectSingleNode(SettingsHelper.l5_task_type);
			task.TaskType = (tasktypenode == null) ? TaskWizardType.Custom : ProjectSettingsHelper.TaskWizardTypeConvert(tasktypenode.InnerText);

			// The filters and actions containers must both exist, even if they are empty. Each
			// filter element's whole OuterXml is passed to a new composite filter.
			XmlNode filtersNode = node.SelectSingleNode(SettingsHelper.l7_filters);
			XmlNodeList filterNodes = filtersNode.SelectNodes(SettingsHelper.l8_filter);
			foreach (XmlNode fNode in filterNodes)
			{
				task.Filters.Add(ParseFilter(fNode));
			}

			XmlNode actionNode = node.SelectSingleNode(SettingsHelper.l7_actions);

			XmlNodeList actionNodes = actionNode.SelectNodes(SettingsHelper.l8_action);
			foreach (XmlNode aNode in actionNodes)
			{
				task.Actions.Add(ParseAction(aNode));
			}

			return task;
		}

		private IFilter ParseFilter(XmlNode node)
		{
			IFilter filter = _filterFactory.Create(SettingsHelper.popMongerFilterComposite);
			filter.Load(node.OuterXml);

			return filter;
		}

		/// <summary>
		/// The type attribute, read by the same constant name as the mailbox type element, selects
		/// the factory key. Without that attribute, the add-to-list action is created. The action
		/// then loads itself from the element's full OuterXml.
		/// </summary>
		private IAction ParseAction(XmlNode node)
		{
			IAction action;
			if (node.Attributes[SettingsHelper.l7_type] != null)
			{
				action = _actionFactory.Create(node.Attributes[SettingsHelper.l7_type].Value); 
			}
			else
			{
				action = _actionFactory.Create(SettingsHelper.action_add_to_list);
			}

			action.Load(node.OuterXml);

			return action;
		}

		/// <summary>
		/// Copies the node's name and inner content into a new element owned by _xmlDocument.
		/// Attributes on the source node itself are not carried over, while nested children keep
		/// theirs because they come through InnerXml.
		/// </summary>
		private XmlElement CopyNode(XmlNode node)
		{
			XmlElement xmlnd = _xmlDocument.CreateElement(node.Name);
			xmlnd.InnerXml = node.InnerXml;

			xmlnd.Attributes.RemoveAll();

			return xmlnd;
		}

	}
}
