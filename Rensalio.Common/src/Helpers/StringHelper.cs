namespace Rensalio.Common.Helpers
{
    public static class StringHelper
    {
        /// <summary>
        /// special quetes
        /// </summary>
        /// <example>
        /// {0} => "{0}"
        /// </example>
        public static string QuotedString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return "\"" + str + "\"";
        }

        /// <summary>
        /// converts & to && in string for correct visuales in ToolStrips
        /// </summary>
        public static string ToolStripWordChanger(string str)
        {
            if(string.IsNullOrEmpty(str))
            {
                return "";
            }
            return str.Replace("&","&&");
        }
    }
}
