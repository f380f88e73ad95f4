/*
 * Opens a page of the online help in the browser. The pages are named as in UrlHelp
 * ("Page#Anchor"); the help's address comes from the "HelpUrl" application setting and is the
 * Help folder beside the program when the setting is missing.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Rensalio.Common.Log;

namespace SyvaRex.Helpers
{
    public static class BrowserHelper
    {
        private const string HELP_URL_SETTING = "HelpUrl";

        /// <summary>
        /// Gives the address of a help page: "TasksCommon#AddinRunMailer" is
        /// "&lt;help&gt;/TasksCommon.html#AddinRunMailer".
        /// </summary>
        public static string GetHelpPageUrl(string page)
        {
            string baseUrl = ConfigurationManager.AppSettings[HELP_URL_SETTING];
            if (string.IsNullOrEmpty(baseUrl))
            {
                baseUrl = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help") + Path.DirectorySeparatorChar).AbsoluteUri;
            }
            if (!baseUrl.EndsWith("/"))
            {
                baseUrl += "/";
            }
            string name = page ?? "";
            string anchor = "";
            int index = name.IndexOf('#');
            if (index >= 0)
            {
                anchor = name.Substring(index);
                name = name.Substring(0, index);
            }
            if (name.Length == 0)
            {
                name = "Index";
            }
            return baseUrl + name + ".html" + anchor;
        }

        public static void BrowseHelpPage(string page)
        {
            try
            {
                Process.Start(GetHelpPageUrl(page));
            }
            catch (FileNotFoundException ex)
            {
                MessageBox.Show("Browser not found", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                SystemLog.WriteToLog(ex);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show("Browser not found", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                SystemLog.WriteToLog(ex);
            }
        }
    }
}
