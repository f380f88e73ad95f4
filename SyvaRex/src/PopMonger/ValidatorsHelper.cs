/*
 * Checks of values typed into the inbound pages: mail addresses, IMAP folder names and the
 * worksheet ranges of the spreadsheet actions. A range is kept as "Sheet!$A$1:$B$1", the form
 * UpdateDataBaseAction.GetSheet, GetRange and SplitRange read back.
 */
using System;
using System.Text.RegularExpressions;

namespace SyvaRex.PopMonger
{
    public static class ValidatorsHelper
    {
        private static readonly Regex _mailRegex = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)*[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?$",
            RegexOptions.Compiled);

        private static readonly Regex _rangeRegex = new Regex(
            @"^[^!\[\]\*\?/\\:]+!\$([A-Za-z]{1,3})\$([0-9]+):\$([A-Za-z]{1,3})\$([0-9]+)$",
            RegexOptions.Compiled);

        /// <summary>
        /// True for one mail address of the form local@domain
        /// </summary>
        public static bool ValidateMail(string mail)
        {
            if (String.IsNullOrEmpty(mail))
            {
                return false;
            }
            return _mailRegex.IsMatch(mail);
        }

        /// <summary>
        /// True for a folder name an IMAP server can select: not empty, no list wildcards,
        /// quotes, backslashes or control characters
        /// </summary>
        public static bool ValidateImapFolder(string folder)
        {
            if (String.IsNullOrEmpty(folder) || folder.Trim().Length == 0)
            {
                return false;
            }
            foreach (char ch in folder)
            {
                if (ch == '*' || ch == '%' || ch == '"' || ch == '\\' || Char.IsControl(ch))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True for "Sheet!$A$1:$B$1" with rows from 1 and the starting column not after the
        /// ending one
        /// </summary>
        public static bool ValidateRange(string range)
        {
            if (String.IsNullOrEmpty(range))
            {
                return false;
            }
            Match match = _rangeRegex.Match(range);
            if (!match.Success)
            {
                return false;
            }
            int startRow = Int32.Parse(match.Groups[2].Value);
            int endRow = Int32.Parse(match.Groups[4].Value);
            if (startRow < 1 || endRow < 1)
            {
                return false;
            }
            return ColumnNumber(match.Groups[1].Value) <= ColumnNumber(match.Groups[3].Value);
        }

        /// <summary>
        /// Joins a worksheet name, a row and two columns into "Sheet!$A$1:$B$1"
        /// </summary>
        public static string ConcateSheetWithPath(string sheet, string row, string startColumn, string endColumn)
        {
            return sheet + "!$" + startColumn + "$" + row + ":$" + endColumn + "$" + row;
        }

        private static int ColumnNumber(string column)
        {
            int number = 0;
            foreach (char ch in column.ToUpperInvariant())
            {
                number = number * 26 + (ch - 'A' + 1);
            }
            return number;
        }
    }
}
