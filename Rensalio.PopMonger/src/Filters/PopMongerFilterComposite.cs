/*
 * Decides whether a mail message passes a filter built from a tree of search blocks, and saves and
 * loads that tree, with a name and two flags, as XML. In normal mode Pass walks the stored tree
 * from left to right. It combines each element's match with the running result through that
 * element's AND, OR or None operation. In bounce-failure mode it instead builds a temporary OR
 * list of subject matches from the application's failure strings. It then looks inside the message
 * for a To address and records it as the failed address. Site must be set before Pass, because it
 * supplies both the logger and the application settings.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Xml;
using Rensalio.Common;
using Rensalio.Common.Log;
using Rensalio.Mail.Mime;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.PopMonger.Filters.Enum;
using Rensalio.ProjectSettings;

#endregion

namespace Rensalio.PopMonger.Filters
{
	#region PopMongerFilterComposite

	public sealed class PopMongerFilterComposite : IFilter, IFactoryCreator<IFilter>, ICloneable
	{
		#region private members

		#region constants

		/// <summary>
		/// Used as a regular expression: it needs a CRLF both before and after the To line, so a To
		/// header on the very first line of the text does not match.
		/// </summary>
		private const string TO_HEADER_PATERN = "\r\nTo:.*\r\n";

		/// <summary>
		/// Matches a local part of letters, digits, underscores and hyphens with optional
		/// dot-separated parts, then @ and one or more dot-separated domain labels.
		/// </summary>
		private const string MAIL_PATERN = "[_a-zA-Z0-9-]+(\\.[_a-zA-Z0-9-]+)*@[a-zA-Z0-9-]+(\\.[a-zA-Z0-9-]+)*";

		/// <summary>
		/// Used only by the non-RFC body check, where an X-Mailer line in the body text must be
		/// present before a To address is searched for.
		/// </summary>
		private const string X_MAILER = "\r\nX-Mailer:.*\r\n";

		#endregion

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private XmlDocument _xmlDoc = new XmlDocument();
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ISite _site;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _filterName = "Filter...";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BlockComposite _searchBlocks = new BlockComposite();
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _caseInsensitive = false;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _useCsvSepatator = false;
		/// <summary>
		/// When true, Pass ignores _searchBlocks entirely and matches against the application's
		/// failures list.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _bounce_failure = false;
		/// <summary>
		/// Set at the start of every Pass from the site's logger service; the bounce helpers write
		/// to it, so they must only run after Pass has set it.
		/// </summary>
		private ILogger _logger = null;

		#endregion

		#region public members

		public ISite Site
		{
			get
			{
				return _site;
			}
			set
			{
				this._site = value;
			}
		}

		public BlockComposite SearchBlocks
		{
			get
			{
				return _searchBlocks;
			}
			set
			{
				this._searchBlocks = value;
			}
		}

		public bool CaseInsensitive
		{
			get
			{
				return _caseInsensitive;
			}
			set
			{
				this._caseInsensitive = value;
			}
		}

		public bool UseCsvSeparator
		{
			get
			{
				return _useCsvSepatator;
			}
			set
			{
				this._useCsvSepatator = value;
			}
		}

		public bool BounceFailure
		{
			get
			{
				return _bounce_failure;
			}
			set
			{
				this._bounce_failure = value;
			}
		}

		/// <summary>
		/// Returns a new filter with default settings, not a copy of this one; Clone gives a copy.
		/// </summary>
		public IFilter Create()
		{
			return new PopMongerFilterComposite();
		}

		public string Name
		{
			get
			{
				return _filterName;
			}
			set
			{
				// Only the setter rejects null or empty; Load writes the field directly, so a name
				// loaded from XML can be empty.
				if (string.IsNullOrEmpty(value))
				{
					throw new ArgumentNullException();
				}
				_filterName = value;
			}
		}

		#endregion
		#region save helper functions

		private XmlElement SaveDescription()
		{
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l7_description);
			ret.InnerText = _filterName;
			return ret;
		}

		private XmlElement SaveBounceFailure()
		{
			// saving bounced failure property
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l9_bounce_failure);
			ret.InnerText = _bounce_failure.ToString();
			return ret;
		}

		private XmlElement SaveCaseInsensitive()
		{
			// save ignore case property
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l9_ignore_case);
			ret.InnerText = _caseInsensitive.ToString();
			return ret;
		}

		private XmlElement SaveSearchArea(SearchBlock elem)
		{
			// save search area
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l9_search_area);
			ret.InnerText = Pop3MongerHelper.DetectSearchArea(elem.SearchArea);
			return ret;
		}

		private XmlElement SaveSearchType(SearchBlock elem)
		{
			// save search type
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l9_search_type);
			ret.InnerText = Pop3MongerHelper.DetectSearchType(elem.SearchType);
			return ret;
		}

		private XmlElement SaveCustomHeader(SearchBlock elem)
		{
			// save custom header name
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l9_custom_header);
			ret.InnerText = elem.CustomHeader;
			return ret;
		}

		private XmlElement SaveSearchStrings(SearchBlock elem)
		{
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l9_strings);
			for (int j = 0; j < elem.SearchStrings.Count; ++j)
			{
				XmlElement e = _xmlDoc.CreateElement(SettingsHelper.l9_string);
				e.InnerText = elem.SearchStrings[j];
				ret.AppendChild(e);
			}
			return ret;
		}

		/// <summary>
		/// Child elements are written in a fixed order (area, type, custom header, strings), and
		/// Load looks each one up by name.
		/// </summary>
		private XmlElement SaveBlock(SearchBlock elem, SearchOperation operation)
		{
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l9_search_block);
			ret.SetAttribute(SettingsHelper.l9_search_operation, operation.ToString());
			ret.AppendChild(this.SaveSearchArea(elem));
			ret.AppendChild(this.SaveSearchType(elem));
			ret.AppendChild(this.SaveCustomHeader(elem));
			ret.AppendChild(this.SaveSearchStrings(elem));
			return ret;
		}
		
		// XmlNode represents BlockComposite object
		private XmlElement SaveBlockComposite(BlockComposite composite, SearchOperation operation)
		{
			XmlElement ret = _xmlDoc.CreateElement(SettingsHelper.l9_search_blocks);
			ret.SetAttribute(SettingsHelper.l9_search_operation, Pop3MongerHelper.DetectSearchOperation(operation));
			for (int i = 0; i < composite.Count; ++i)
			{
				// The first element is saved with None whatever operation it holds. After a
				// reload, the first element therefore contributes only its own match, because
				// DoOperation returns the first operand for None.
				SearchOperation so = i == 0 ? SearchOperation.None : composite[i].SearchOperation;
				switch (composite[i].BlockType)
				{
					case BlockType.Simple:
						XmlElement elem = SaveBlock(composite[i].Block, so);
						ret.AppendChild(elem);
						break;
					case BlockType.Composite:
						XmlElement node = SaveBlockComposite(composite[i].Composite, so);
						ret.AppendChild(node);
						break;
				}
			}
			return ret;
		}

		#endregion
		#region public functions

		public string Save()
		{
			// An XmlDocument accepts only one root element, so without RemoveAll a second call to
			// Save would throw when appending another root.
			_xmlDoc.RemoveAll();

			// save <PopMongerFilter> node
			XmlElement root = _xmlDoc.CreateElement(SettingsHelper.l8_filter);

			// append description
			root.AppendChild(SaveDescription());

			// append bounce failure
			root.AppendChild(SaveBounceFailure());

			// append ignore case
			root.AppendChild(SaveCaseInsensitive());

			// append search block
			root.AppendChild(SaveBlockComposite(_searchBlocks, SearchOperation.None));

			_xmlDoc.AppendChild(root);
			return _xmlDoc.InnerXml;
		}

		#endregion
		#region load helper functions

		private void LoadDescription(XmlNode xmlNode)
		{
			// A missing description falls back to the same default name the field starts with.
			_filterName = xmlNode == null ? "Filter..." : xmlNode.InnerText;
		}

		private void LoadBounceFailure(XmlNode xmlNode)
		{
			bool curBool = false;
			// A missing node, or text that bool.TryParse rejects, gives false. TryParse accepts
			// "True" and "False" in any case, which covers what bool.ToString writes in Save.
			_bounce_failure = xmlNode != null ? bool.TryParse(xmlNode.InnerText, out curBool) ? curBool : false : false;
		}

		private void LoadIgnoreCase(XmlNode xmlNode)
		{
			bool curBool = false;
			_caseInsensitive = xmlNode != null ? bool.TryParse(xmlNode.InnerText, out curBool) ? curBool : false : false;
		}

		/// <summary>
		/// A missing area element defaults to Subject, a missing type element to Matches, and a
		/// missing custom header to an empty string.
		/// </summary>
		private SearchArea LoadSearchArea(XmlNode xmlNode)
		{
			XmlNode node = xmlNode.SelectSingleNode(SettingsHelper.l9_search_area);
			if (node != null)
			{
				return Pop3MongerHelper.DetectSearchArea(node.InnerText);
			}
			return SearchArea.Subject;
		}

		private SearchType LoadSearchType(XmlNode xmlNode)
		{
			XmlNode node = xmlNode.SelectSingleNode(SettingsHelper.l9_search_type);
			if (node != null)
			{
				return Pop3MongerHelper.DetectSearchType(node.InnerText);
			}
			return SearchType.Matches;
		}

		private string LoadCustomHeader(XmlNode xmlNode)
		{
			XmlNode node = xmlNode.SelectSingleNode(SettingsHelper.l9_custom_header);
			if (node != null)
			{
				return node.InnerText;
			}
			return "";
		}

		/// <summary>
		/// The strings element is required. If it is absent, node is null and SelectNodes throws a
		/// NullReferenceException. Save always writes this element, even when there are no strings.
		/// </summary>
		private List<string> LoadSearchStrings(XmlNode xmlNode)
		{
			XmlNode node = xmlNode.SelectSingleNode(SettingsHelper.l9_strings);
			XmlNodeList nodes = node.SelectNodes(SettingsHelper.l9_string);
			List<string> strings = new List<string>();

			foreach (XmlNode item in nodes)
			{
				strings.Add(item.InnerText);
			}
			return strings;
		}

		private SearchBlock LoadSearchBlock(XmlNode searchBlockNode)
		{

			// The initializer replaces the block's default empty list with the newly loaded list.
			return new SearchBlock
				{
					SearchArea = LoadSearchArea(searchBlockNode),
					SearchType = LoadSearchType(searchBlockNode),
					CustomHeader = LoadCustomHeader(searchBlockNode),
					SearchStrings = LoadSearchStrings(searchBlockNode)
				};
		}

		private SearchOperation LoadSearchOperation(XmlNode xmlNode)
		{
			XmlAttribute attr = xmlNode.Attributes[SettingsHelper.l9_search_operation];
			// A missing operation attribute means None.
			return attr != null ? Pop3MongerHelper.DetectSearchOperation(attr.InnerText) : SearchOperation.None;
		}
		
		/// <summary>
		/// Recurses in the same shape that SaveBlockComposite writes and keeps the child order,
		/// which matters because PassComposite has no operator precedence. A null node returns
		/// null, so Load leaves _searchBlocks null when the tree element is absent.
		/// </summary>
		private BlockComposite LoadSearchBlocks(XmlNode xmlNode)
		{
			if (xmlNode == null)
			{
				return null;
			}

			BlockComposite comp = new BlockComposite();
			XmlNodeList list = xmlNode.ChildNodes;
			
			foreach (XmlNode item in list)
			{
			    BlockCompositeElem blockElem = null;
			    if (item.Name == SettingsHelper.l9_search_blocks)
			    {
				    BlockComposite composite = LoadSearchBlocks(item);
				    blockElem = new BlockCompositeElem(composite);
				    blockElem.SearchOperation = LoadSearchOperation(item);
                    
			    }
			    else if (item.Name == SettingsHelper.l9_search_block)
			    {
				    SearchBlock block = LoadSearchBlock(item);
				    blockElem = new BlockCompositeElem(block);
				    blockElem.SearchOperation = LoadSearchOperation(item);
			    }
			    comp.Add(blockElem);
		    }
			return comp;
		}

		#endregion
		#region public functions

		public void Load(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				throw new ArgumentNullException();
			}

			// With no resolver, parsing does not fetch external DTDs or entities that the XML
			// refers to.
			_xmlDoc.XmlResolver = null;
			_xmlDoc.LoadXml(str);

			// The filter element is looked up as the document's root element. If it is not there,
			// root is null and the next call throws a NullReferenceException.
			XmlNode root = _xmlDoc.SelectSingleNode(SettingsHelper.l8_filter);

			// load description
			this.LoadDescription(root.SelectSingleNode(SettingsHelper.l7_description));

			// load bounce failure
			this.LoadBounceFailure(root.SelectSingleNode(SettingsHelper.l9_bounce_failure));

			// load ignore case flag
			this.LoadIgnoreCase(root.SelectSingleNode(SettingsHelper.l9_ignore_case));

			// load search block
			_searchBlocks = LoadSearchBlocks(root.SelectSingleNode(SettingsHelper.l9_search_blocks));
		}

		#endregion

		#region helper functions

		/// <summary>
		/// Builds one Simple element per failure string, each matching the Subject with
		/// WildcardsMatchesOneOf and joined by OR. For example, two strings give two OR elements,
		/// and the message passes if either string matches the subject. As a side effect it forces
		/// case-insensitive matching whenever the list is non-empty; Pass restores the flag
		/// afterwards.
		/// </summary>
		private BlockComposite ConvertFromBouncedFaileredFilter()
		{
			Rensalio.ProjectSettings.ApplicationSettingService service =
				_site.Provider.GetService(typeof(IApplicationSettingService)) as Rensalio.ProjectSettings.ApplicationSettingService;

			BlockComposite com = new BlockComposite();

			for (int i = 0; i < service.ApplicationSettings.FailuresList.Count; ++i)
			{
				BlockCompositeElem bce = new BlockCompositeElem(new SearchBlock
				{
					SearchStrings = { service.ApplicationSettings.FailuresList[i] },
					SearchArea = SearchArea.Subject,
					SearchType = SearchType.WildcardsMatchesOneOf
				});
				bce.SearchOperation = SearchOperation.OR;
				com.Add(bce);
				_caseInsensitive = true;
			}
			return com;
		}

		/// <summary>
		/// operand1 is the current element's match and operand2 is the running result. AND gives
		/// both, OR gives either, and None gives only operand1, discarding the earlier result. Any
		/// other operation throws ApplicationException.
		/// </summary>
		private bool DoOperation(bool operand1, bool operand2, SearchOperation operation)
		{
			switch (operation)
			{
				case SearchOperation.AND:
					if (operand1)
					{
						return operand2;
					}
					else
					{
						return false;
					}
				case SearchOperation.OR:
					if (!operand1)
					{
						return operand2;
					}
					else
					{
						return true;
					}
				case SearchOperation.None:
					return operand1;
				default:
					throw new ApplicationException("Operation not supported");
			}
		}

		/// <summary>
		/// The result starts as false and elements are applied strictly in order, so "A OR B AND C"
		/// means "(A OR B) AND C". For example, A true (None) then B false (AND) gives false, and
		/// then C true (OR) gives true. A nested composite is evaluated on its own first, an empty
		/// composite returns false, and no element is skipped early.
		/// </summary>
		private bool PassComposite(MailMessage msg, BlockComposite composite)
		{
			bool result = false;

			foreach (BlockCompositeElem blockElem in composite)
			{
				switch (blockElem.BlockType)
				{
					case BlockType.Composite:
						result = this.DoOperation(this.PassComposite(msg, blockElem.Composite), result, blockElem.SearchOperation);
						break;
					
					case BlockType.Simple:
						string str = this.GetSourse(blockElem.Block.SearchArea, msg, blockElem.Block.CustomHeader);
						bool pass = FilterHelper.MatchSearchBlock(blockElem.Block, str, _caseInsensitive);
						result = this.DoOperation(pass, result, blockElem.SearchOperation);
						break;
				}
			}
			return result;
		}

        /// <summary>
        /// Finds the To line first and then an address inside the text that FilterHelper.GetMatch
        /// returns. If either step fails, the method returns false and extractMail stays empty.
        /// </summary>
        bool CheckToHeader(string strToCheck, out string extractMail)
        {
            extractMail = String.Empty;
            if (FilterHelper.CheckRegExp(TO_HEADER_PATERN, strToCheck))
            {
                // extract header's To
                string toValue = FilterHelper.GetMatch(TO_HEADER_PATERN, strToCheck);

                if (FilterHelper.CheckRegExp(MAIL_PATERN, toValue))
                {
                    // extract mail 
                    extractMail = FilterHelper.GetMatch(MAIL_PATERN, toValue);
                    return true;
                }
            }
            return false;
        }

		bool BodyCheckForBounceNotRfc(string strToCheck, out string extractMail)
		{
			extractMail = string.Empty;
			// Because of the && short-circuit, CheckToHeader is not called when there is no
			// X-Mailer line, and extractMail stays empty.
			return FilterHelper.CheckRegExp(X_MAILER, strToCheck) && CheckToHeader(strToCheck, out extractMail);
		}

		/// <summary>
		/// Looks only at parts whose content type contains "message/" in any case, and skips parts
		/// that have no content type. The first such part with a To address wins; a part without
		/// one does not stop the loop.
		/// </summary>
		bool ProcessMimerPartForDetectBounce(MimePartCollection collection, out string extractMail)
		{
			extractMail = string.Empty;
			foreach (MimePart part in collection)
			{
				if (part.ContentType != null && part.ContentType.Value.ToLower().Contains(@"message/"))
				{
					if (this.CheckToHeader(part.DataText, out extractMail))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Reads Block directly, so every element must be Simple, which
		/// ConvertFromBouncedFaileredFilter guarantees. Once the subject matches, it searches for a
		/// failed address in this order: the body's To header, the alternative views, the
		/// attachments, then the X-Mailer-plus-To check on the body. The first hit sets
		/// FailedAddress, logs, and returns true. A subject match with no address found still
		/// returns true, without setting FailedAddress.
		/// </summary>
		bool PassCompositeBounceFailure(MailMessage msg, BlockComposite composite)
		{
            string extractMail = "";
			bool result = false;

			foreach (BlockCompositeElem blockElem in composite)
			{
				string str = this.GetSourse(blockElem.Block.SearchArea, msg, blockElem.Block.CustomHeader);
				bool pass = FilterHelper.MatchSearchBlock(blockElem.Block, str, _caseInsensitive);
				result = this.DoOperation(pass, result, blockElem.SearchOperation);
			}

			if (result && CheckToHeader(msg.BodyAsText, out extractMail)) 
			{
				msg.FailedAddress = extractMail;
				_logger.Write(new LogMes(LogDetail.Fundamental, "Bounced message!"));
				return true;
			}

			// check the alternative view content type
            if (result && ProcessMimerPartForDetectBounce(msg.AlternativeView, out extractMail))
			{
				msg.FailedAddress = extractMail;
				_logger.Write(new LogMes(LogDetail.Fundamental, "Bounced message!"));
				return true;
			}

            // This line is logged whenever attachments exist, even when the subject did not match.
            if (msg.Attachment.Count != 0)
            {
                _logger.Write(new LogMes(LogDetail.Fundamental, "Attachments processing ..."));
            }

            if (result && ProcessMimerPartForDetectBounce(msg.Attachment, out extractMail))
			{
				msg.FailedAddress = extractMail;
				_logger.Write(new LogMes(LogDetail.Fundamental, "Bounced message!"));
				return true;
			}
			if (result && this.BodyCheckForBounceNotRfc(msg.BodyAsText, out extractMail))
			{
				msg.FailedAddress = extractMail;
				_logger.Write(new LogMes(LogDetail.Fundamental, "Bounced message!"));
				return true;
			}
			return result;
		}


		
		#endregion

		#region Rensalio.PopMonger.Filters.IFilter Members

		public bool Pass(MailMessage msg)
		{

			if (msg == null)
			{
				throw new ArgumentNullException(@"msg");
			}

			ILoggerService service = _site.Provider.GetService(typeof(ILoggerService)) as ILoggerService;
			_logger = service.GetLogger();

			if (_bounce_failure)
			{
				// ConvertFromBouncedFaileredFilter forces _caseInsensitive to true. The user's
				// setting is saved here and restored in finally, so Save and later normal passes
				// still see the user's value, even if matching throws.
				bool caseInsensitive = _caseInsensitive;
				try
				{
					return this.PassCompositeBounceFailure(msg, ConvertFromBouncedFaileredFilter());
				}
				finally
				{
					_caseInsensitive = caseInsensitive;
				}
			}
			return this.PassComposite(msg, _searchBlocks);
		}

		#endregion
		#region helper functions

		/// <summary>
		/// The header key is the lower-cased name from DetectSearchArea. The loop returns the value
		/// of the first header stored under that key; a missing key or an empty list gives an empty
		/// string.
		/// </summary>
		private string GetHeader(SearchArea area, MailMessage msg)
		{
			string keyName = Pop3MongerHelper.DetectSearchArea(area).ToLower();
			if (msg.Headers.ContainsKey(keyName))
			{
				foreach (MailHeader item in msg.Headers[keyName])
				{
					return item.Value;
				}
			}
			return string.Empty;
		}

		private string GetCustomHeader(SearchArea area, MailMessage msg, string customHeader)
		{
			if (msg.Headers.ContainsKey(customHeader.ToLower()))
			{
				foreach (MailHeader item in msg.Headers[customHeader.ToLower()])
				{
					return item.Value;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Subject, From, ReplyTo and To are read as headers, CustomHeader uses the block's own
		/// header name, and Body uses BodyText. Any other area is matched against an empty string.
		/// </summary>
		private string GetSourse(SearchArea area, MailMessage msg, string customHeader)
		{
			switch (area)
			{
				case SearchArea.Subject:
				case SearchArea.From:
				case SearchArea.ReplyTo:
				case SearchArea.To:
					return this.GetHeader(area, msg);
				case SearchArea.CustomHeader:
					return this.GetCustomHeader(area, msg, customHeader);
				case SearchArea.Body:
					return msg.BodyText;
				default:
					return string.Empty;
			}
		}

		#endregion

		#region debug members

		/// <summary>
		/// Writes one line per top-level element. In bounce mode it writes a single fixed line,
		/// because the search tree is not used there.
		/// </summary>
		public string GetHint()
		{
			StringBuilder ret = new StringBuilder();
			if (_bounce_failure)
			{
				ret.AppendLine(@"Is bounce or failure list");
			}
			else
			{
				for (int i = 0; i < _searchBlocks.Count; ++i)
				{
					ret.AppendLine(_searchBlocks[i].GetHint());
				}
			}
			return ret.ToString();
		}

		#endregion

		#region Members of ICloneable

		public override string ToString()
		{
			return _filterName;
		}

		/// <summary>
		/// The block tree is deep-copied, so editing the clone's search strings leaves this filter
		/// unchanged. The site is shared, and the logger is not copied; it is set on the clone's
		/// next Pass.
		/// </summary>
		public object Clone()
		{
			PopMongerFilterComposite clone = new PopMongerFilterComposite
				{
					_site = _site,
					_filterName = _filterName,
					_bounce_failure = _bounce_failure,
					_caseInsensitive = _caseInsensitive,
					_useCsvSepatator = _useCsvSepatator,
					_xmlDoc = (XmlDocument)_xmlDoc.Clone(),
				};
			clone._searchBlocks.AddRange(CopyBlocks(_searchBlocks));
			return clone;
		}

		/// <summary>
		/// Recurses through nested composites. Each simple block gets a new SearchBlock with its
		/// own string list, and every element keeps its operation.
		/// </summary>
		private BlockComposite CopyBlocks(BlockComposite source)
		{
			BlockComposite ret = new BlockComposite();
			foreach (BlockCompositeElem elem in source)
			{
				BlockCompositeElem copy = elem.BlockType == BlockType.Composite
					? new BlockCompositeElem(CopyBlocks(elem.Composite))
					: new BlockCompositeElem(new SearchBlock
						{
							SearchArea = elem.Block.SearchArea,
							SearchType = elem.Block.SearchType,
							CustomHeader = elem.Block.CustomHeader,
							SearchStrings = new List<string>(elem.Block.SearchStrings)
						});
				copy.SearchOperation = elem.SearchOperation;
				ret.Add(copy);
			}
			return ret;
		}

		/// <summary>
		/// Compares the Save output of both filters, which also rebuilds each filter's _xmlDoc.
		/// Settings that Save does not write, such as UseCsvSeparator, do not affect the result.
		/// </summary>
		public bool IsXmlEqual(PopMongerFilterComposite filter)
		{
			if (filter == null)
				return false;
			return this.Save() == filter.Save();
		}

		#endregion
	}
	#endregion
}
