/*
 * Constant names of the five ribbon tabs, each spelled exactly like its own field name.
 */
namespace SyvaRex.Ribbons
{
    public static class RibbonStringHelper
    {
        public const string ribbonInboundTab = "ribbonInboundTab";
        public const string ribbonOutboundTab = "ribbonOutboundTab";
        public const string ribbonSettingsTab = "ribbonSettingsTab";
        public const string ribbonSchedulerTab = "ribbonSchedulerTab";
        public const string ribbonReportsTab = "ribbonReportsTab";
    }
}
