/*
 * Names of UI states, pages and sections, kept as static readonly strings so every caller uses one
 * spelling. Because these are readonly fields and not constants, their values are read at run
 * time, and they cannot serve as switch case labels or attribute arguments.
 */
using System;

namespace SyvaRex.State
{
    public static class States
    {
        public static readonly string All = "All";

        //	Rensalio:About
        public static readonly string LicenceTextPartOne = "LicenceTextPartOne";
        public static readonly string LicenceTextPartTwo = "LicenceTextPartTwo";

        //	Rensalio:Home
        public static readonly string Register = "Register";
        public static readonly string GoldInfo = "GoldInfo";
        public static readonly string GoldInfoMailer = "GoldInfoMailer";
        public static readonly string FreeInfo = "FreeInfo";
        public static readonly string PopMongerSite = "PopMongerSite";
        public static readonly string MailerSite = "MailerSite";
        public static readonly string MercurySite = "MercurySite";

        //	Rensalio:License
        public static readonly string BuyGoldLicense = "BuyGoldLicense";

        public static readonly string Reports = "Reports";

        public static readonly string License = "License";
        public static readonly string About = "About";

        #region Outbound
        /// <summary>
        /// In this region, OutboundMailWizartPage keeps the spelling "Wizart" in both its name and
        /// its value, so code that matches the string must use that spelling exactly.
        /// </summary>
        public static readonly string OutboundEditMailWizardPage = "OutboundEditMailWizardPage";

        //		Rensalio:Outbound
        public static readonly string OutboundMailWizartPage = "OutboundMailWizartPage";
        public static readonly string OutboundMail = "OutboundMail";
        public static readonly string Outbound = "Outbound";
        /// <summary>
        /// Inbound sits inside the Outbound region but is an ordinary member like the rest.
        /// </summary>
        public static readonly string Inbound = "Inbound";

        #endregion

        // Rensalio:Data
        public static readonly string Data = "Data";
        public static readonly string Scheduler = "Scheduler";
        /// <summary>
        /// Several values from here on differ from their field names: UserSettings is "User
        /// Settings", MailBox is "Mailbox" and FailuresProcessing is "Failures processing
        /// settings". Code that compares by value must use these values.
        /// </summary>
        public static readonly string UserSettings = "User Settings";
        public static readonly string ServerSettings = "Server Settings";
        public static readonly string MailBox = "Mailbox";
        /// <summary>
        /// Tasks and Task are separate names, as are Log and Logs, and MailBox and MailBoxes.
        /// </summary>
        public static readonly string Tasks = "Tasks";
        public static readonly string Task = "Task";
        /// <summary>
        /// Each TaskStep value is the same as its field name.
        /// </summary>
        public static readonly string TaskStepSelectType = "TaskStepSelectType";
        public static readonly string TaskStepSelectAction = "TaskStepSelectAction";
        public static readonly string TaskStepSelectFilter = "TaskStepSelectFilter";
        public static readonly string TaskStepSelectFilterConfirmation = "TaskStepSelectFilterConfirmation";
        public static readonly string TaskStepSelectActionExtended = "TaskStepSelectActionExtended";
        public static readonly string TaskStepReplyWithText = "TaskStepReplyWithText";
        public static readonly string TaskStepWelcomeMessage = "TaskStepWelcomeMessage";

        public static readonly string Action = "Action";
        public static readonly string Filter = "Filter";
        public static readonly string FailuresProcessing = "Failures processing settings";
        public static readonly string Log = "Log";
        public static readonly string Logs = "Logs";
        public static readonly string Proxy = "Proxy";
        public static readonly string ProxyServers = "Proxy Servers";

        public static readonly string Settings = "Settings";

        public static readonly string PopMongerSettings = "PopMonger settings";


        // Rensalio:Scheduler
        public static readonly string SchedulerTask = "SchedulerTask";
        public static readonly string SchedulerLoadProject = "SchedulerLoadProject";
        public static readonly string SchedulerLogView = "SchedulerLogView";


        // Rensalio:Setting
        public static readonly string SettingPageInbounds = "SettingPageInbounds";
        /// <summary>
        /// Singular and plural setting pages are separate names, for example SettingPageInbound and
        /// SettingPageInbounds.
        /// </summary>
        public static readonly string SettingPageInbound = "SettingPageInbound";
        public static readonly string SettingPageOutbounds = "SettingPageOutbounds";
        public static readonly string SettingPageOutbound = "SettingPageOutbound";

        //Rensalio:PHP Site
        public static readonly string Php_Site = "Php_Site";

        // Rensalio:Outbound Mail
        public static readonly string checkBoxText = "checkBoxText";
        /// <summary>
        /// Both values keep the lowercase first letter, and ordinary string equality is
        /// case-sensitive.
        /// </summary>
        public static readonly string useWizard = "useWizard";

        /// <summary>
        /// These values contain spaces; MailBoxes is the same string as
        /// TreeViewPopMongerSectionHelper.MailBoxes.
        /// </summary>
        public static readonly string BounceFailList = "Bounce failures list";
        public static readonly string MailBoxes = "Mailboxes";
        public static readonly string SchedulerTasks = "Scheduler tasks";

    }
}
