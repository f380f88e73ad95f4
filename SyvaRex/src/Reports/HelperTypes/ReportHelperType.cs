/*
 * Titles of the two report kinds, each written as "area - detail".
 */
namespace SyvaRex.Reports.HelperTypes
{
    public static class ReportHelperType
    {
        public const string SummaryReport = "Inbound - Summary";
        public const string MailboxDetailedReport = "Mailbox - Detailed";
    }
}
