/*
 * Mail header names as constants; ReplyTo holds the hyphenated form "Reply-To".
 */
using System.Windows.Forms;
using SyvaRex.State;

namespace SyvaRex
{
    public static class HeaderHelper
    {
        public const string Subject = "Subject";
        public const string From = "From";
        public const string To = "To";
        public const string ReplyTo = "Reply-To";
    }
}
