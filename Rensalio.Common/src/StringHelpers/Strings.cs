/*
 * Groups string constants by area: filter, message, log and tree keys, data and project file
 * extensions, and project names. Using these constants instead of literals keeps every use of a
 * key spelled the same.
 */
namespace Rensalio.Common.StringHelpers
{
    public static class FilterStringHelper
    {
        /// <summary>
        /// There are nine keys: three filter positions, each with Confirmation, Subscribe and
        /// UnSubscribe, and each value equals its constant's name.
        /// </summary>
        public const string FirstFilterConfirmation = "FirstFilterConfirmation";
        public const string FirstFilterSubscribe = "FirstFilterSubscribe";
        public const string FirstFilterUnSubscribe = "FirstFilterUnSubscribe";
        public const string SecondFilterConfirmation = "SecondFilterConfirmation";
        public const string SecondFilterSubscribe = "SecondFilterSubscribe";
        public const string SecondFilterUnSubscribe = "SecondFilterUnSubscribe";
        public const string ThirdFilterConfirmation = "ThirdFilterConfirmation";
        public const string ThirdFilterSubscribe = "ThirdFilterSubscribe";
        public const string ThirdFilterUnSubscribe = "ThirdFilterUnSubscribe";
    }

    public static class DataBaseStringHelper
    {
        /// <summary>
        /// Extensions are stored upper-case with a leading dot, so an ordinal comparison needs the
        /// file's extension upper-cased first; for example, .xlsx becomes .XLSX.
        /// </summary>
        public const string OldExcelExtension = ".XLS";
        public const string NewExcelExtension = ".XLSX";
        public const string TextFileExtension = ".TXT";
    }

    public static class ProjectSettingsStringHelper
    {
        /// <summary>
        /// The three project file extensions use the same upper-case dotted form, while the other
        /// three constants are lower-case words.
        /// </summary>
        public const string PmoExtension = ".PMO";
        public const string PmoNewExtension = ".PM4";
        public const string M5mExtension = ".M5M";
        public const string PopMongerFormater = "popmongerformater";
        public const string PopMonger = "popmonger";
        public const string MailBodies = "mailbodies";

    }

    public static class MessageStringHelper
    {
        /// <summary>
        /// The value of each message key equals its constant's name.
        /// </summary>
        public const string SchedulerAlertMessageExist = "SchedulerAlertMessageExist";
        public const string SchedulerAlertMessageNotExist = "SchedulerAlertMessageNotExist";
        public const string EnterValidEmail = "EnterValidEmail";
        public const string EnterEmail = "EnterEmail";
       
    }
    public static class LogStringHelper
    {
        /// <summary>
        /// Each value equals its constant's name, including Infomation, so matching text must use
        /// that exact spelling.
        /// </summary>
        public const string Error = "Error";
        public const string Warning = "Warning";
        public const string Infomation = "Infomation";

    }

    public static class TreeStringHelper
    {
        /// <summary>
        /// Each tree node kind has an enable key and a disable key, in singular and plural form;
        /// the values put an underscore before the state, so TreeTaskEnable holds TreeTask_Enable.
        /// </summary>
        public const string TreeMailBoxesEnable = "TreeMailBoxes_Enable";
        public const string TreeMailBoxEnable = "TreeMailBox_Enable";
        public const string TreeTasksEnable = "TreeTasks_Enable";
        public const string TreeTaskEnable = "TreeTask_Enable";
        public const string TreeFiltersEnable = "TreeFilters_Enable";
        public const string TreeFilterEnable = "TreeFilter_Enable";
        public const string TreeActionEnable = "TreeAction_Enable";
        public const string TreeActionsEnable = "TreeActions_Enable";

        public const string TreeMailBoxesDisable = "TreeMailBoxes_Disable";
        public const string TreeMailBoxDisable = "TreeMailBox_Disable";
        public const string TreeTasksDisable = "TreeTasks_Disable";
        public const string TreeTaskDisable = "TreeTask_Disable";
        public const string TreeFiltersDisable = "TreeFilters_Disable";
        public const string TreeFilterDisable = "TreeFilter_Disable";
        public const string TreeActionDisable = "TreeAction_Disable";
        public const string TreeActionsDisable = "TreeActions_Disable";

        public const string TreeLog = "TreeLog";

        /// <summary>
        /// reload is the only lower-case key in this class.
        /// </summary>
        public const string reload = "reload";

    }
}
