/*
 * Converts stored setting strings to enum and string values and back: wizard type, protocol name,
 * check mode and SSL protocol, each with a fallback for unknown input.
 */
using System;
using System.Security.Authentication;
using Rensalio.Scheduler;
using Rensalio.PopMonger.Tasks.Enum;

namespace Rensalio.PopMonger.ProjectSettings
{
    /// <summary>
    /// Intermadiate help
    /// </summary>
    public static class ProjectSettingsHelper
    {
        #region Consts

        // check mode
        const string Daily = "daily";
        /// <summary>
        /// These strings are the stored forms of CheckMode; both ConvertCheckMode overloads fall
        /// back to Period for anything else.
        /// </summary>
        const string Period = "period";
        const string Single = "single";
        #endregion

        #region Convert methods

        /// <summary>
        /// Convert Wizard Type
        /// </summary>
        public static TaskWizardType TaskWizardTypeConvert (string str)
        {
            try
            {
                // Enum.Parse is case-sensitive and accepts numeric strings even when undefined. A
                // rejected name falls back to Custom, and so does null, since
                // ArgumentNullException derives from ArgumentException.
                return (TaskWizardType)Enum.Parse (typeof (TaskWizardType), str);
            }
            catch(ArgumentException)
            {
                return TaskWizardType.Custom;
            }
        }

        /// <summary>
        /// Convert protocols
        /// </summary>
        public static string ConvertProtocol (string str)
        {
            // "2" gives IMAP, "3" gives MAPI and everything else gives Pop3; a null string throws.
            switch ( str.ToLower () )
            {
                case "2"   : return "IMAP" ;
                case "3"   : return "MAPI" ;
                default    : return "Pop3" ;           
            }
        }


        /// <summary>
        /// Convert check mode
        /// </summary>
        public static string ConvertCheckMode (CheckMode mode)
        {
            switch ( mode)
            {
                case CheckMode.Daily   : return Daily ;
                case CheckMode.Single  : return Single ;
                default                : return Period;
            }
        }

        /// <summary>
        /// Convert check mode
        /// </summary>
        public static CheckMode ConvertCheckMode(string str)
        {
            // Matching is exact, so "Daily" falls through to Period.
            switch (str)
            {
                case Daily : return  CheckMode.Daily ; 
                case Single: return CheckMode.Single  ; 
                default    : return CheckMode.Period;
            }
        }

        /// <summary>
        /// Convert Security Protocole
        /// </summary>
        public static SslProtocols ConvertSslProtocols(string str)
        {
            // Only "1" selects TLS 1.2; all other values give None.
            if (str == "1")
            {
                return SslProtocols.Tls12;
            }
            return SslProtocols.None;
        }

        #endregion
    }
}
