/*
 * Gathers the fixed strings used to read and write the project's XML settings: element names
 * grouped under the level in each constant's name, default display names for new tasks, filters
 * and actions, and the type values written into action elements. Static methods convert between
 * saved strings and enum values for SSL protocols, data providers, field types, send options and
 * database action types, and look up an inbound by id. Most string conversions fall back to a
 * default value on unknown text; the field type parse throws instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Security.Authentication;
using System.Web;

using Rensalio.Mail;
using Rensalio.ProjectSettings;
using Rensalio.ProjectSettings.Bounds;
using Rensalio.PopMonger.Actions.HelperTypes;

namespace Rensalio.PopMonger.ProjectSettings
{

	/// <summary>
	/// All members are shared constants and stateless helpers, so nothing needs to be set up before
	/// use.
	/// </summary>
	public static class SettingsHelper
    {
        #region Elements

        #region Level 1
        /// <summary>
        /// Element names are matched by exact text when reading, so changing any value here stops
        /// previously saved settings from matching.
        /// </summary>
        public static readonly string l1_project = "project";
            public static readonly string l1_version = "version";
            public static readonly string l1_projectid = "projectid";
            public static readonly string l1_sections="sections";
        #endregion //Level 1


        #region Level 2
        public static readonly string l2_popmonger="popmonger";
        public static readonly string l2_mailer="mailer";
        public static readonly string l2_datasourse="datasourse";
        public static readonly string l2_mailbodies="mailbodies";
        #endregion //Level 2


        #region Level 3
        public static readonly string l3_mailboxes="mailboxes";
        public static readonly string l3_mailbody="mailbody";
        #endregion //Level 3

        #region Level 4
        public static readonly string l4_mailbox="mailbox";

        #endregion  //Level 4

        #region Level 5
        public static readonly string l5_tasks="tasks";

        public static readonly string l5_account="account";
        public static readonly string l5_reset_time ="reset_time";
        public static readonly string l5_server="server";
        public static readonly string l5_port="port";
        public static readonly string l5_folder="folder";
        public static readonly string l5_password="password";
        public static readonly string l5_check="check";
        public static readonly string l5_usessl="usessl";
        public static readonly string l5_leave_server="leave_server";
        public static readonly string l5_delete_after="delete_after";
        public static readonly string l5_del_period = "del_period";
        public static readonly string l5_last_check="last_check";
        public static readonly string l5_active="active";

        public static readonly string l5_name="name";
        public static readonly string l5_name_address="name_address";
        public static readonly string l5_id="id";
        public static readonly string l5_inbound_id = "inbound_id";
        /// <summary>
        /// Same text as l7_description; DeleteWhenDoneAction writes with this one and reads with
        /// that one, which works only while both stay equal.
        /// </summary>
        public static readonly string l5_description="description";
        
        public static readonly string l5_check_mode="check_mode";
        public static readonly string l5_filter_policy="filter_policy";
        public static readonly string l5_skip_remaning_task="skip_remaning_task";
   

        public static readonly string l5_plain_body="plain_body";
        public static readonly string l5_html_body="html_body";
        public static readonly string l5_profile="profile";

        public static readonly string l5_task_type="task_type";
        public static readonly string l5_task_id="task_id";
        public static readonly string l5_subtask_id="sub_task_id";
        #endregion
        public static readonly string l6_task = "task";

        #region Level 7
        public static readonly string l7_actions="actions";
        public static readonly string l7_rules="rules";
        public static readonly string l7_filters="filters";
        public static readonly string l7_description="description";
        public static readonly string l7_type="type";
        #endregion

        #region Level 8
        /// <summary>
        /// The root element of an action fragment; DeleteWhenDoneAction loads and saves this
        /// element and puts its action type in a "type" attribute.
        /// </summary>
        public static readonly string l8_action="action";
        public static readonly string l8_rule="rule";
        public static readonly string l8_filter="filter";
        #endregion

        #region Level 9
        public static readonly string l9_rules_match_any="rules_match_any";
        public static readonly string l9_bounce_failure="bounce_failure";

        /// <summary>
        /// Declared const, so its value is copied into every compiled caller and changing it needs
        /// those callers rebuilt, unlike the static readonly fields; it has the same text as
        /// l9_field.
        /// </summary>
        public const string @field="field";
        public const string literal="literal";
        public static readonly string l9_field="field";
        public static readonly string l9_match="match";
        public static readonly string l9_csv="csv";
        public static readonly string l9_ignore_case="ignore_case";
        public static readonly string l9_back_address="back_address";
        public static readonly string l9_strings="strings";
        public static readonly string l9_string="string";

        /// <summary>
        /// Same text as default_AddSenderToListActionName.
        /// </summary>
        public static readonly string l9_defaultAddSender = "Add sender to list...";
        public static readonly string l9_mailerPath="mailer_path";
        public static readonly string l9_search_blocks="search_blocks";
        public static readonly string l9_search_block="search_block";
        public static readonly string l9_search_area="search_area";
        public static readonly string l9_search_operation="search_operation";
        public static readonly string l9_search_type="search_type";
        public static readonly string l9_custom_header="custom_header";
        public static readonly string l9_script_file="script_file";
        public static readonly string l9_delimeter_1="delimeter_1";
        public static readonly string l9_delimeter_2="delimeter_2";
        public static readonly string l9_bad_format_address="bad_format_address";
        public static readonly string l9_parse_feedback="parse_feedback";
        public static readonly string l9_expecting_fields="expecting_fields";
        /// <summary>
        /// Holds the skip-remaining flag as "0" or "1" inside an action fragment.
        /// </summary>
        public static readonly string l9_skip_remaining="skip_remaining";
        public static readonly string l9_mailserver_id="mailserver_id";
        public static readonly string l9_sender_list="sender_list";
        public static readonly string l9_allow_duplicates="allow_duplicates";
        public static readonly string l9_add_extrainfo="add_extrainfo";
        public static readonly string l9_reply_text_file="reply_text_file";
        public static readonly string l9_from_address="from_address";
        public static readonly string l9_from="from";
        public static readonly string l9_to="to";
        public static readonly string l9_subject="subject";
        public static readonly string l9_forward_badformat="forward_badformat";
        public static readonly string l9_m5_login="m5_login";
        public static readonly string l9_m5_password="m5_password";
        public static readonly string l9_m5_subscriber="m5_subscriber";
        public static readonly string l9_m5_prefs="m5_prefs";
        public static readonly string l9_redirect_list="redirect_list";
        public static readonly string l9_redirect_to="redirect_to";

        public static readonly string l9_mailer_commandline = "mailer_commandline";
        public static readonly string l9_usefile = "use_file";

        public static readonly string l9_body_id = "body_id";
        public static readonly string l9_provider_type = "provider_type";
        public static readonly string l9_add_part = "add_part";
        public static readonly string l9_update_part = "update_part";
        public static readonly string l9_add_date = "add_date";
        public static readonly string l9_sender_field = "sender_field";
        public static readonly string l9_date_field = "date_field";


        public static readonly string l9_setting_field = "setting_field";
        public static readonly string l9_setting_field_type = "setting_field_type";
        public static readonly string l9_setting_field_value = "setting_field_value";


        public static readonly string l9_set_field = "set_field";


        public static readonly string l9_action_sub_type = "action_sub_type";

        public static readonly string l9_table = "table";
        public static readonly string l9_sid = "sid";

        #endregion

#endregion //Elements

        //Type Names
        public static readonly string popMongerFilterComposite="PopMongerFilterComposite";


        /// <summary>
        /// Default names shown for newly created items; DeleteWhenDoneAction uses its default both
        /// at creation and when a loaded fragment has no description.
        /// </summary>
        public static readonly string default_TaskName = "Task...";
        public static readonly string default_FilterName = "Filter...";
        public static readonly string default_ActionName = "Action...";

        public static readonly string default_ExecuteScriptName = "Execute script...";
        public static readonly string default_RedirectActionName = "Redirect to ...";
        public static readonly string default_ReplyWithTextActionName = "Reply with text ...";
        public static readonly string default_AddSenderToListActionName = "Add sender to list...";
        public static readonly string default_DeleteWhenDoneActionName = "Delete when done...";
        public static readonly string default_ManageWithSubscriberActionName = "Manage with Subscriber...";

        public static readonly string default_UpdateSenderInList = "Update Sender In List...";
        public static readonly string default_MapName = "Map folder...";
        
        /// <summary>
        /// Type identifiers written to the type attribute of an action element;
        /// DeleteWhenDoneAction writes action_delete_when_done there.
        /// </summary>
        public static readonly string action_manage_m5_subscriber="manage_m5_subscriber";
        public static readonly string action_delete_when_done="delete_when_done";
        public static readonly string action_add_to_list="add_to_list";
        public static readonly string action_redirect="redirect";
        public static readonly string action_reply_with_text="reply_with_text";
        public static readonly string action_execute_script="execute_script";
        public static readonly string action_run_mailer="run_mailer";
        public static readonly string action_update_database="action_update_database";
        public static readonly string action_map="map";

		#region Static methods
		public static Inbound FindInbound(ReadOnlyCollection<Inbound> appInbounds, ReadOnlyCollection<Inbound> projectInbounds, Guid guid )
		{
            // App inbounds are searched before project inbounds, so when both hold the same id the
            // app entry is returned; null means neither list has it, and a null list throws.
            for (int i = 0; i < appInbounds.Count; i++)
            {
                if (appInbounds[i].Id == guid)
                    return appInbounds[i];
            }
            for (int i = 0; i < projectInbounds.Count; i++)
            {
                if (projectInbounds[i].Id == guid)
                    return projectInbounds[i];
            }
			return null;
		}
		public static SslProtocols DetectSSLType(string str)
		{
			// Matching is exact and case-sensitive: "tls", null or any other text gives
			// SslProtocols.None, the same result as "None".
			switch(str)
			{
				case "SSL2":
					return SslProtocols.Ssl2;
				case "SSL3":
					return SslProtocols.Ssl3;
				case "TLS":
					return SslProtocols.Tls;
				case "None":
					return SslProtocols.None;
			}
			return SslProtocols.None;
		}
		public static string DetectSSLType(SslProtocols protocol)
		{
			// Any value other than the four listed, including a combination of flags such as Ssl3
			// | Tls, is written as "None" and so reads back as SslProtocols.None.
			switch(protocol)
			{
				case SslProtocols.Ssl2:
					return "SSL2";
				case SslProtocols.Ssl3:
					return "SSL3";
				case SslProtocols.Tls:
					return "TLS";
				case SslProtocols.None:
					return "None";
				default:
					return "None";
			}
		}


        public static string ConvertProviderType(ProviderType type)
        {
            // Any type other than CSV or Excel is written as "sqlserver", and "sqlserver" or any
            // unknown text reads back as SQL, so other provider types come back as SQL.
            switch (type)
            {
                case ProviderType.CSV:
                    return "csvserver";
                case ProviderType.Excel:
                    return "excelserver";
                default:
                    return "sqlserver";
            }
        }

        public static ProviderType ConvertProviderType(string type)
        {
            switch (type)
            {
                case "csvserver":
                    return ProviderType.CSV;
                case "excelserver":
                    return ProviderType.Excel;
                default:
                    return ProviderType.SQL;
            }
        }



        public static FieldType ConvertFieldType(string str)
        {
            // Enum.Parse here is case-sensitive, accepts a member name or a numeric string, and
            // throws ArgumentException for unknown text and ArgumentNullException for null.
            return (FieldType)Enum.Parse(typeof(FieldType), str);
        }

        public static string ConvertFieldType(FieldType type)
        {
            // Returns null for a value with no named member, such as a number cast to FieldType
            // that matches none of its names.
            return Enum.GetName(typeof(FieldType), type);
        }
		


        /// <summary>
        /// The saved text for ActionTypeDatabase values, used by both ConvertActionType overloads.
        /// </summary>
        public const string Add = "Add";
        public const string Update = "Update";

        public static SendOptionType TypeConverter(OutBoundType type)
        {
            // Only SMTP maps to the SMTP server option; every other outbound type maps to
            // MailerExpress.
            switch (type)
            { 
                case OutBoundType.SMTP:
                    return SendOptionType.SmtpServer;
                default:
                    return SendOptionType.MailerExpress;
            };
        }


        public static ActionTypeDatabase ConvertActionType(string str)
        {
            // Only the exact text "Update" gives Update; null, "update" or any other text gives
            // Add.
            if (str == SettingsHelper.Update) return ActionTypeDatabase.Update;

            return ActionTypeDatabase.Add;
        }

        public static string ConvertActionType(ActionTypeDatabase type)
        {
            // Any value other than Update is saved as "Add".
            switch (type)
            {
                case ActionTypeDatabase.Update:
                    return SettingsHelper.Update;

                default:
                    return SettingsHelper.Add;
            }
        }

        public static string StringConverter(string str)
        {
            // Null and empty input are returned unchanged.
            if (String.IsNullOrEmpty(str)) return str;

            try
            {
                // Decodes percent escapes, so "a%20b" gives "a b"; this call leaves a plus sign as
                // it is.
                return Uri.UnescapeDataString(str);
            }
            catch(UriFormatException)
            {
                // The fallback decodes percent escapes and also turns "+" into a space.
                return HttpUtility.UrlDecode(str);
            }
        }
		#endregion
	}
}
