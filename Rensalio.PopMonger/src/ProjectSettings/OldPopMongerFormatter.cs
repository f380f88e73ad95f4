/*
 * Rebuilds a project settings XML document in a newer layout and returns it as a string. Format
 * writes a new project header with a version tag, a freshly generated project id and a sections
 * element. It then passes each old mailbox to ConvertEachMailBox, which calls ConvertEachTask for
 * each task, and that in turn calls ConvertEachRule for each rule and ConvertActions once. Every
 * output node is created in or imported into the shared _xmlDocNew, which Format clears on each
 * call. Converting a mailbox also finds or registers inbound server settings through the
 * application setting service.
 */
using System;
using System.Xml;
using Rensalio.ProjectSettings.Exceptions;
using Rensalio.ProjectSettings;
using System.Security.Authentication;


namespace Rensalio.PopMonger.ProjectSettings
{
    /// <summary>
    /// Converter from PopMonger settings of format 2.0 to Project settings of format 3.0.
    /// </summary>
    class OldPopMongerFormatter : ISettingsFormatter
    {
        /// <summary>
        /// Supplies the application setting service that ConvertEachMailBox uses to find, add and
        /// save inbound servers.
        /// </summary>
        private IServiceProvider _servProvider;
        /// <summary>
        /// Owner document for every node the converter creates. XmlDocument only accepts children
        /// it owns, so nodes from the old document are brought in through ImportNode.
        /// </summary>
        private XmlDocument _xmlDocNew = new XmlDocument();

        public OldPopMongerFormatter(IServiceProvider servProvider)
        {
            _servProvider = servProvider;
        }        

        public IServiceProvider ServiceProvider
        {
            get { return _servProvider; }
        }       

        /// <summary>
        /// Parses the old text, builds the new tree in _xmlDocNew and returns its OuterXml. Any
        /// exception inside the try block, such as a missing required node or non-numeric text, is
        /// rethrown as a ConvertException.
        /// </summary>
        public string Format(string text)
        {
            // Null or empty input is rejected here with a ConvertException, before any parsing.
            if (string.IsNullOrEmpty(text))
            {
                throw new ConvertException("parametr text is null");
            }

            try
            {
                XmlDocument xmlDocOld = new XmlDocument();
                // With no resolver, loading the old text does not fetch external DTDs or entities
                // that it refers to.
                xmlDocOld.XmlResolver = null;
                xmlDocOld.LoadXml(text);
                // Clears the previous call's output, so the returned string holds only this
                // conversion.
                _xmlDocNew.RemoveAll();

                // If the old text has no project root, root is null and the mailbox lookup below
                // throws, which the catch rewraps.
                XmlNode root = xmlDocOld.SelectSingleNode(SettingsHelper.l1_project);

                #region Root and general settings

                
                XmlElement projectNode = _xmlDocNew.CreateElement(SettingsHelper.l1_project);


                XmlElement versionTag = _xmlDocNew.CreateElement(SettingsHelper.l1_version);
                versionTag.InnerText = "3.0";
                projectNode.AppendChild(versionTag);

                XmlElement projIdTag = _xmlDocNew.CreateElement(SettingsHelper.l1_projectid);
                // A new Guid is generated on every call, so converting the same text twice gives
                // two different project ids.
                projIdTag.InnerText = Guid.NewGuid().ToString();
                projectNode.AppendChild(projIdTag);

                // Sections is attached now and filled later, which fixes the child order as
                // version, project id, sections.
                XmlElement sections = _xmlDocNew.CreateElement(SettingsHelper.l1_sections);
                projectNode.AppendChild(sections);

                #endregion

                
                XmlElement popmong = _xmlDocNew.CreateElement(SettingsHelper.l2_popmonger);

                // Mailboxes are read only from directly under the old root, and their order is
                // kept in the output.
                XmlNode mailboxesNode = root.SelectSingleNode(SettingsHelper.l3_mailboxes);
                XmlNodeList mailboxNodeList = mailboxesNode.SelectNodes(SettingsHelper.l4_mailbox);
                XmlElement mailboxesTag = _xmlDocNew.CreateElement(SettingsHelper.l3_mailboxes);

                foreach (XmlNode node in mailboxNodeList)
                {
                    // Each mailbox starts as an empty element that ConvertEachMailBox fills in
                    // place.
                    XmlElement mailboxTag = _xmlDocNew.CreateElement(SettingsHelper.l4_mailbox);
                    ConvertEachMailBox(node, ref mailboxTag);
                    mailboxesTag.AppendChild(mailboxTag);
                }

                popmong.AppendChild(mailboxesTag);
                sections.AppendChild(popmong);

                // The project node is attached only after all its children are built, and it
                // becomes the document's single root.
                _xmlDocNew.AppendChild(projectNode);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception.
                throw new ConvertException("Convertation falied, bad format.", ex);
            }
            return _xmlDocNew.OuterXml;
        }


        /// <summary>
        /// Fills element with one mailbox in a fixed order: type, then a profile or folder
        /// depending on the protocol, account name and address, inbound id, password, the copied
        /// general settings, and finally tasks. For every type other than MAPI, it either reuses a
        /// stored inbound with the same settings or adds and saves a new one. The inbound id
        /// written out then refers to that stored inbound.
        /// </summary>
        private void ConvertEachMailBox(XmlNode node, ref XmlElement element)
        {
            #region Protocol settings

            XmlElement typeTag = _xmlDocNew.CreateElement(SettingsHelper.l7_type);
            // The old type node is required, since reading InnerText on a missing node throws. The
            // branches below compare against the converted values "MAPI" and "IMAP".
            typeTag.InnerText = ProjectSettingsHelper.ConvertProtocol(node.SelectSingleNode(SettingsHelper.l7_type).InnerText);
            element.AppendChild(typeTag);


            // Only the IMAP and default branches use appServ; the MAPI branch never touches it.
            ApplicationSettingService appServ =
                _servProvider.GetService(typeof (IApplicationSettingService)) as ApplicationSettingService;


            //Inbound creating
            Inbound bound = new Inbound(true);

            // A missing port becomes 0, which the default rule below replaces; port text that is
            // not numeric throws FormatException.
            bound.Port = node.SelectSingleNode(SettingsHelper.l5_port) == null ? 0 : 
                                                Convert.ToInt32(node.SelectSingleNode(SettingsHelper.l5_port).InnerText);

            XmlNode ssl = node.SelectSingleNode(SettingsHelper.l5_usessl);
            // A missing SSL node means SslProtocols.None.
            bound.SecuritySettings.SslProtocols = ssl == null ? SslProtocols.None : ProjectSettingsHelper.ConvertSslProtocols(ssl.InnerText);

            // Standard ports are filled in before the inbound is matched or stored. IMAP gets 143
            // without SSL and 993 with it, and every other type, MAPI included, gets 110 or 995.
            // For example, a POP mailbox with no port and SSL set ends up with port 995.
            if (bound.Port == 0)
                bound.Port = typeTag.InnerText == "IMAP"
                                 ? (bound.SecuritySettings.SslProtocols == SslProtocols.None ? 143 : 993)
                                 : (bound.SecuritySettings.SslProtocols == SslProtocols.None ? 110 : 995);


            XmlElement serverTag;
            string server;
            string folder;
            int separatorIndex;


            switch (typeTag.InnerText)
            {
                case "MAPI":
                    // For MAPI the server text is stored as a profile element, and no inbound is
                    // looked up or saved.
                    serverTag = _xmlDocNew.CreateElement(SettingsHelper.l5_profile);
                    serverTag.InnerText = SettingsHelper.StringConverter(node.SelectSingleNode(SettingsHelper.l5_server) == null ? 
                                                        "" : node.SelectSingleNode(SettingsHelper.l5_server).InnerText);
                    element.AppendChild(serverTag);
                    break;

                //there is server and folder in one string
                case "IMAP":                    
                    server = node.SelectSingleNode(SettingsHelper.l5_server) == null ? 
                                                    "" : node.SelectSingleNode(SettingsHelper.l5_server).InnerText;
                    folder = "";
                    string sServer = "";
                    
                    // The text is converted before the search, so '#' is looked for in the
                    // converted string.
                    server = SettingsHelper.StringConverter(server);

                    // The string is split at the first '#': "host#INBOX/Sub" gives server "host"
                    // and folder "INBOX/Sub". Text with no '#' is used whole as the server, with
                    // an empty folder.
                    separatorIndex = server.IndexOf('#');
                    if (separatorIndex == -1)
                    {
                        sServer = server;
                    }
                    else
                    {
                        sServer = server.Substring(0, server.IndexOf('#')); //server
                        folder = server.Substring
                            (server.IndexOf('#') + 1, server.Length - server.IndexOf('#') - 1); //folder
                    }

                    bound.Server = sServer;
                    // A match replaces bound with the stored instance, so its Id is used later.
                    // Otherwise the new inbound is added and the user settings are saved at once.
                    if (appServ.ApplicationSettings.ExistInboundWithSameSettings(bound))
                        bound = appServ.ApplicationSettings.GetInboundWithSameSettings(bound);
                    else
                    {
                        appServ.ApplicationSettings.AddInBound(bound);
                        appServ.SetUserSettings();
                    }

                    // The folder element is written even when the folder is empty.
                    XmlElement folderTag = _xmlDocNew.CreateElement(SettingsHelper.l5_folder);
                    folderTag.InnerText = folder;
                    element.AppendChild(folderTag);
                    break;

                //there is only server
                default:
                    // The whole server text is the server here, and it goes through the same
                    // find-or-add step as IMAP.
                    bound.Server = node.SelectSingleNode(SettingsHelper.l5_server) == null ? 
                                                "" : SettingsHelper.StringConverter(node.SelectSingleNode(SettingsHelper.l5_server).InnerText);
                    if (appServ.ApplicationSettings.ExistInboundWithSameSettings(bound))
                        bound = appServ.ApplicationSettings.GetInboundWithSameSettings(bound);
                    else
                    {
                        appServ.ApplicationSettings.AddInBound(bound);
                        appServ.SetUserSettings();
                    }
                    break;
            }
            #endregion


            #region Account settings

            XmlElement accNameTag = _xmlDocNew.CreateElement(SettingsHelper.l5_name);
            XmlElement addrTag = _xmlDocNew.CreateElement(SettingsHelper.l5_name_address);

            // The account node is required on both paths; for MAPI, the name and the address are
            // both the converted account text.
            if (typeTag.InnerText == "MAPI")
            {
                accNameTag.InnerText = SettingsHelper.StringConverter(node.SelectSingleNode(SettingsHelper.l5_account).InnerText);
                addrTag.InnerText =  SettingsHelper.StringConverter(node.SelectSingleNode(SettingsHelper.l5_account).InnerText);
            }
            else 
            {
                string accname = SettingsHelper.StringConverter(node.SelectSingleNode(SettingsHelper.l5_account).InnerText);
                // An account without '@' gets "@" plus bound.Server appended. That server comes
                // from the stored inbound when one was reused above.
                if (!accname.Contains("@"))
                    accname += "@" + bound.Server;

                accNameTag.InnerText = accname;
                addrTag.InnerText = accname;
            }
                                    
            element.AppendChild(accNameTag);
            element.AppendChild(addrTag);


            // taking Id from actually created Inbound
            XmlElement numTag = _xmlDocNew.CreateElement(SettingsHelper.l5_inbound_id);
            // For IMAP and the default branch this is the stored or newly added inbound's Id. For
            // MAPI it is the Id of the Inbound created in this method.
            numTag.InnerText = bound.Id.ToString();
            element.AppendChild(numTag);


            XmlNode pwdold = node.SelectSingleNode(SettingsHelper.l5_password);
            // A missing password passes an empty string to Crypto.DecryptOldPassword.
            string pwdEnc = pwdold == null ? "" : pwdold.InnerText;
            
            XmlElement passwordTag = _xmlDocNew.CreateElement(SettingsHelper.l5_password);
            passwordTag.InnerText = Crypto.DecryptOldPassword(pwdEnc);
            element.AppendChild(passwordTag);

            #endregion



            //another general settings
            element.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l5_account)));
            // The general settings from here on are imported as they are, with no StringConverter
            // pass, unlike the account node just above.
            element.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l5_active)));
            element.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l5_reset_time)));
            element.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l5_check)));
            element.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l5_leave_server)));
            element.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l5_delete_after)));
            element.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l5_del_period)));
            element.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l5_last_check)));


            #region Tasks


            // The tasks node is required. Each task is converted into a new element and appended
            // in document order.
            XmlNode tasks = node.SelectSingleNode(SettingsHelper.l5_tasks);
            XmlNodeList taskList = tasks.SelectNodes(SettingsHelper.l6_task);
            XmlElement tasksTag = _xmlDocNew.CreateElement(SettingsHelper.l5_tasks);


            foreach (XmlNode taskNode in taskList)
            {
                XmlElement elemTaskTag = _xmlDocNew.CreateElement(SettingsHelper.l6_task);
                ConvertEachTask(taskNode, ref elemTaskTag);
                tasksTag.AppendChild(elemTaskTag);
            }

            element.AppendChild(tasksTag);


            #endregion
        }


        /// <summary>
        /// Writes a task in a fixed order: description, active flag, filter policy, an optional
        /// skip-remaining flag, filters and actions. Each old rule becomes a filter, and the single
        /// old action node is expanded into separate action elements.
        /// </summary>
        private void ConvertEachTask(XmlNode node, ref XmlElement element)
        {
            //task specific
            element.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l5_description)));
            element.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l5_active)));

            XmlNode rulesMatchAny =  node.SelectSingleNode(SettingsHelper.l9_rules_match_any);
            // The match-any text "1" gives "False", and any other text, or no node at all, gives
            // "True".
            XmlElement filterPolicyTag = _xmlDocNew.CreateElement(SettingsHelper.l5_filter_policy);
            //either All or Any ==> 1 or 0 respectively
            filterPolicyTag.InnerText = rulesMatchAny == null ? "True" : rulesMatchAny.InnerText == "1" ? "False" : "True";
            element.AppendChild(filterPolicyTag);
            
            // The "//" path finds the skip-remaining flag at any depth under the action node. When
            // it is absent, no element is written.
            XmlNode skipRemainTask = node.SelectSingleNode(SettingsHelper.l8_action + "//" + SettingsHelper.l9_skip_remaining);

            if (skipRemainTask != null)
            {
                XmlElement skipRemainingTasksTag = _xmlDocNew.CreateElement(SettingsHelper.l5_skip_remaning_task);
                // The text is parsed as an integer and any nonzero value gives "True", so "2"
                // gives "True" and "0" gives "False". Non-numeric text throws FormatException.
                if (Convert.ToBoolean(Convert.ToInt32(skipRemainTask.InnerText)))
                    skipRemainingTasksTag.InnerText = "True";
                else
                    skipRemainingTasksTag.InnerText = "False";

                element.AppendChild(skipRemainingTasksTag);
            }


            // filters
            XmlNode filters = node.SelectSingleNode(SettingsHelper.l7_rules);
            // The rules node is required, and filters keep the rules' order.
            XmlNodeList filterList = filters.SelectNodes(SettingsHelper.l8_rule);


            XmlElement filtersTag = _xmlDocNew.CreateElement(SettingsHelper.l7_filters);
            foreach (XmlNode filterNode in filterList)
            {
                XmlElement elemFilterTag = _xmlDocNew.CreateElement(SettingsHelper.l8_filter);
                ConvertEachRule(filterNode, ref elemFilterTag);
                filtersTag.AppendChild(elemFilterTag);
            }


            element.AppendChild(filtersTag);


            //actions
            XmlNode actions = node.SelectSingleNode(SettingsHelper.l8_action);
            // Each enabled old action flag becomes its own child of this element.
            XmlElement actionsTag = _xmlDocNew.CreateElement(SettingsHelper.l7_actions);
            ConvertActions(actions, ref actionsTag);
            element.AppendChild(actionsTag);
        }

       
        /// <summary>
        /// Turns one old rule into a filter holding a description, bounce-failure and ignore-case
        /// flags, and a search-blocks element. That element always contains exactly one search
        /// block, built from the rule's match type, field and strings.
        /// </summary>
        private void ConvertEachRule(XmlNode node, ref XmlElement element)
        {
            XmlElement descriptionTag = _xmlDocNew.CreateElement(SettingsHelper.l7_description);
            // The description node is required, and its text is passed through StringConverter.
            descriptionTag.InnerText = SettingsHelper.StringConverter(node.SelectSingleNode(SettingsHelper.l7_description).InnerText);
            element.AppendChild(descriptionTag);

            XmlElement bounceFailureTag = _xmlDocNew.CreateElement(SettingsHelper.l9_bounce_failure);
            // bool.ToString writes "True" or "False".
            bounceFailureTag.InnerText = ConvertBounceFailure(node.SelectSingleNode(SettingsHelper.l9_bounce_failure)).ToString();
            element.AppendChild(bounceFailureTag);

            XmlElement ignoreCaseTag = _xmlDocNew.CreateElement(SettingsHelper.l9_ignore_case);
            ignoreCaseTag.InnerText = ConvertIgnoreCase(node.SelectSingleNode(SettingsHelper.l9_ignore_case)).ToString();
            element.AppendChild(ignoreCaseTag);

            //searchblocks
            XmlElement searchBlocksTag = _xmlDocNew.CreateElement(SettingsHelper.l9_search_blocks);
            
            //only one searchblock
            XmlElement searchBlockTag = _xmlDocNew.CreateElement(SettingsHelper.l9_search_block);
            XmlElement seacrhTypeTag = _xmlDocNew.CreateElement(SettingsHelper.l9_search_type);
           
            // The numeric match code becomes a text name through ConvertMatches.
            seacrhTypeTag.InnerText = ConvertMatches(node.SelectSingleNode(SettingsHelper.l9_match));
            searchBlockTag.AppendChild(seacrhTypeTag);

            // The variable is reused to build the search-area element.
            seacrhTypeTag = _xmlDocNew.CreateElement(SettingsHelper.l9_search_area);
            seacrhTypeTag.InnerText = ConvertField(node.SelectSingleNode(SettingsHelper.l9_field));
            searchBlockTag.AppendChild(seacrhTypeTag);


            XmlNode strings = node.SelectSingleNode(SettingsHelper.l9_strings);
            // The strings node is required. Each string keeps its element but has its line breaks
            // turned into commas.
            XmlNodeList listStrings = strings.SelectNodes(SettingsHelper.l9_string);

            XmlElement stringsTag = _xmlDocNew.CreateElement(SettingsHelper.l9_strings);
            foreach (XmlNode s in listStrings)
            {
                stringsTag.AppendChild(CopyNodeWithUnescapeForStrings(s));
            }

            searchBlockTag.AppendChild(stringsTag);
            searchBlocksTag.AppendChild(searchBlockTag);

            element.AppendChild(searchBlocksTag);
        }

        /// <summary>
        /// Checks a fixed sequence of action flags on the old action node: delete when done, add to
        /// list, redirect, reply with text, execute script and manage subscriber. For each flag
        /// whose text parses to a nonzero integer, it appends an action element whose type
        /// attribute is that flag's name. Every action produced gets a skip-remaining child set to
        /// "0" and a default description. A missing flag node skips its action, while flag text
        /// that is not numeric throws.
        /// </summary>
        private void ConvertActions(XmlNode node, ref XmlElement element)
        {
            #region DeleteWhenDone

            // The null test comes first, so InnerText is read only when the flag node exists.
            if (node.SelectSingleNode(SettingsHelper.action_delete_when_done) != null &&
                Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.action_delete_when_done).InnerText)))
            {
                XmlElement actionTag = _xmlDocNew.CreateElement(SettingsHelper.l8_action);
                XmlAttribute attr = _xmlDocNew.CreateAttribute(SettingsHelper.l7_type);
                // The type attribute reuses the old flag's element name as its value.
                attr.Value = SettingsHelper.action_delete_when_done;

                actionTag.Attributes.Append(attr);

                XmlElement propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_skip_remaining);
                propertyTag.InnerText = "0";
                actionTag.AppendChild(propertyTag);

                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l7_description);
                propertyTag.InnerText = SettingsHelper.default_DeleteWhenDoneActionName;
                actionTag.AppendChild(propertyTag);

                element.AppendChild(actionTag);
            }
            #endregion


            #region Add sender to list


            if (node.SelectSingleNode(SettingsHelper.action_add_to_list) != null &&
                Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.action_add_to_list).InnerText)))
            {
                XmlElement actionTag = _xmlDocNew.CreateElement(SettingsHelper.l8_action);
                XmlAttribute attr = _xmlDocNew.CreateAttribute(SettingsHelper.l7_type);
                attr.Value = SettingsHelper.action_add_to_list;
                actionTag.Attributes.Append(attr);

                
                // The sender list text is converted, while the duplicate and extra-info flags are
                // copied unchanged.
                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_sender_list)));
                
                actionTag.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l9_allow_duplicates)));
                actionTag.AppendChild(CopyNode(node.SelectSingleNode(SettingsHelper.l9_add_extrainfo)));

                XmlElement propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_skip_remaining);
                propertyTag.InnerText = "0";
                actionTag.AppendChild(propertyTag);

                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l5_description);
                propertyTag.InnerText = SettingsHelper.default_AddSenderToListActionName;
                actionTag.AppendChild(propertyTag);

                element.AppendChild(actionTag);
            }
            #endregion


            #region Redirect


            if (node.SelectSingleNode(SettingsHelper.action_redirect) != null &&
                Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.action_redirect).InnerText)))
            {
                XmlElement actionTag = _xmlDocNew.CreateElement(SettingsHelper.l8_action);


                XmlAttribute attr = _xmlDocNew.CreateAttribute(SettingsHelper.l7_type);
                attr.Value = SettingsHelper.action_redirect;
                actionTag.Attributes.Append(attr);


                XmlElement propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_skip_remaining);
                propertyTag.InnerText = "0";
                actionTag.AppendChild(propertyTag);
               
                
                
                // The mail server id is always written empty.
                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_mailserver_id);
                propertyTag.InnerText = "";
                actionTag.AppendChild(propertyTag);

                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_redirect_list);
                // The old redirect target is nested inside a new redirect-list element.
                propertyTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_redirect_to)));
                actionTag.AppendChild(propertyTag);

                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l5_description);
                propertyTag.InnerText = SettingsHelper.default_RedirectActionName;
                actionTag.AppendChild(propertyTag);

                element.AppendChild(actionTag);
            }

            #endregion


            #region Reply with text


            if (node.SelectSingleNode(SettingsHelper.action_reply_with_text) != null &&
                Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.action_reply_with_text).InnerText)))
            {
                XmlElement actionTag = _xmlDocNew.CreateElement(SettingsHelper.l8_action);
                XmlAttribute attr = _xmlDocNew.CreateAttribute(SettingsHelper.l7_type);
                attr.Value = SettingsHelper.action_reply_with_text;
                actionTag.Attributes.Append(attr);

                // The reply file, from address and subject are each imported with their text
                // converted.
                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_reply_text_file)));
                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_from_address)));
                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_subject)));

                XmlElement propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_skip_remaining);
                propertyTag.InnerText = "0";
                actionTag.AppendChild(propertyTag);
                
                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l5_description);
                propertyTag.InnerText = SettingsHelper.default_ReplyWithTextActionName;
                actionTag.AppendChild(propertyTag);

                element.AppendChild(actionTag);
            }



            #endregion            


            #region Execute script


            if (node.SelectSingleNode(SettingsHelper.action_execute_script) != null &&
                Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.action_execute_script).InnerText)))
            {
                XmlElement actionTag = _xmlDocNew.CreateElement(SettingsHelper.l8_action);
                XmlAttribute attr = _xmlDocNew.CreateAttribute(SettingsHelper.l7_type);
                attr.Value = SettingsHelper.action_execute_script;
                actionTag.Attributes.Append(attr);

                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_script_file)));
                // Parse feedback, expected fields and forward-bad-format are imported unchanged,
                // while file names, delimiters and the address have their text converted.
                actionTag.AppendChild(_xmlDocNew.ImportNode(node.SelectSingleNode(SettingsHelper.l9_parse_feedback), true));
                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_delimeter_1)));
                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_delimeter_2)));
                actionTag.AppendChild(_xmlDocNew.ImportNode(node.SelectSingleNode(SettingsHelper.l9_expecting_fields), true));
                actionTag.AppendChild(_xmlDocNew.ImportNode(node.SelectSingleNode(SettingsHelper.l9_forward_badformat), true));
                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_bad_format_address)));



                XmlElement propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_skip_remaining);
                propertyTag.InnerText = "0";
                actionTag.AppendChild(propertyTag);

                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l5_description);
                propertyTag.InnerText = SettingsHelper.default_ExecuteScriptName;
                actionTag.AppendChild(propertyTag);

                element.AppendChild(actionTag);
            }
            #endregion


            #region Manage subscriber

            if (node.SelectSingleNode(SettingsHelper.action_manage_m5_subscriber) != null &&
                Convert.ToBoolean(Convert.ToInt32(node.SelectSingleNode(SettingsHelper.action_manage_m5_subscriber).InnerText)))
            {
                XmlElement actionTag = _xmlDocNew.CreateElement(SettingsHelper.l8_action);
                
                XmlAttribute attr = _xmlDocNew.CreateAttribute(SettingsHelper.l7_type);
                attr.Value = SettingsHelper.action_manage_m5_subscriber;
                actionTag.Attributes.Append(attr);


                XmlElement propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_m5_login);
                string decrypted;
                XmlNode m5name = node.SelectSingleNode(SettingsHelper.l9_m5_login);
                // The login and the password both pass through Crypto.DecryptOldPassword, and a
                // missing node gives an empty string.
                decrypted = m5name == null ? "" : Crypto.DecryptOldPassword(m5name.InnerText);
                propertyTag.InnerText = decrypted;
                actionTag.AppendChild(propertyTag);

                
                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_m5_password);
                XmlNode m5Password = node.SelectSingleNode(SettingsHelper.l9_m5_password);
                decrypted = m5Password == null ? "" : Crypto.DecryptOldPassword(m5Password.InnerText);
                propertyTag.InnerText = decrypted;
                actionTag.AppendChild(propertyTag);
                
                // The subscriber preferences are copied with their text converted.
                actionTag.AppendChild(CopyNodeWithUnescape(node.SelectSingleNode(SettingsHelper.l9_m5_prefs)));

                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l9_skip_remaining);
                propertyTag.InnerText = "0";
                actionTag.AppendChild(propertyTag);

                propertyTag = _xmlDocNew.CreateElement(SettingsHelper.l5_description);
                propertyTag.InnerText = SettingsHelper.default_ManageWithSubscriberActionName;
                actionTag.AppendChild(propertyTag);

                element.AppendChild(actionTag);
            }
            #endregion
        }


        /// <summary>
        /// Converts node with 0 or 1 as InnerText 
        /// </summary>
        private bool ConvertCSV(XmlNode node)
        {
            // Gives the same result as ConvertBinary for every input.
            return ConvertBinary(node);
        }

        private bool ConvertIgnoreCase(XmlNode node)
        {    
            // Follows ConvertBinary's rules, so any nonzero integer counts as true.
            return ConvertBinary(node);
        }


        /// <summary>
        /// Null or non-integer text gives false, and any nonzero integer gives true: "5" gives true
        /// and "0" gives false.
        /// </summary>
        private bool ConvertBinary(XmlNode node)
        {
            if (node == null)
                return false;
            int i;
            if (!int.TryParse(node.InnerText, out i))
                return false;
            return Convert.ToBoolean(i);
        }

        /// <summary>
        /// Only exactly 1 counts as true, so "5" gives false here, unlike in ConvertBinary.
        /// </summary>
        private bool ConvertBounceFailure(XmlNode node)
        {
            if (node == null)
                return false;
            int i;
            if (!int.TryParse(node.InnerText, out i))
                return false;
            return i == 1;
        }


        /// <summary>
        /// Codes 1, 2 and 4 map to names. Anything else, including 3, text that is not a number or
        /// a missing node, falls back to "Is Exactly".
        /// </summary>
        private string ConvertMatches(XmlNode node)
        {
            if (node == null)
                return "Is Exactly";
            int i;
            if (!int.TryParse(node.InnerText, out i))
                return "Is Exactly";
            switch (i)
            {
                case 1:
                    return "Is Exactly";
                case 2:
                    return "Starts with";
                case 4:
                    return "Contains";
                default:
                    return "Is Exactly";
            } 
        }
        /// <summary>
        /// Codes 1, 2, 4, 8 and 16 each map to one header or the body. A combined value such as 3,
        /// text that is not a number or a missing node gives "Subject".
        /// </summary>
        private string ConvertField(XmlNode node)
        {
            if (node == null)
                return "Subject";
            int i;
            if (!int.TryParse(node.InnerText, out i))
                return "Subject";
            switch (i)
            {
                case 1:
                    return "Subject";
                case 2:
                    return "From";
                case 4:
                    return "To";
                case 8:
                    return "Reply-To";
                case 16:
                    return "Body";
                default:
                    return "Subject";
            } 
        }

        private XmlNode CopyNode(XmlNode node)
        {
            // Deep import: attributes and children come along, and the text is unchanged.
            return  _xmlDocNew.ImportNode(node, true);
        }

        private XmlNode CopyNodeWithUnescape(XmlNode node)
        {
            // Setting InnerText below replaces all of the imported element's children with a
            // single converted text node.
            XmlNode copy =  _xmlDocNew.ImportNode(node, true);
            copy.InnerText = SettingsHelper.StringConverter(node.InnerText);
            return copy;
        }

        private XmlNode CopyNodeWithUnescapeForStrings(XmlNode node)
        {
            XmlNode copy = _xmlDocNew.ImportNode(node, true);
            // The CRLF pairs are replaced after conversion, so "a\r\nb" becomes "a,b"; a lone "\n"
            // is left as it is.
            copy.InnerText = SettingsHelper.StringConverter(node.InnerText).Replace("\r\n", ",");
            return copy;
        }

    }
}
