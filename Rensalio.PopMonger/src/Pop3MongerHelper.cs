/*
 * Converts between text labels and enum values for SSL protocol, search type, search area and
 * search operation, each with a string-to-enum and an enum-to-string overload. It also normalises
 * a protocol name and joins or splits lists on one separator character. The SSL and protocol
 * converters fall back to a default for unknown input, while the search converters throw
 * ApplicationException. Matching is exact and case-sensitive, so text must be spelled as in the
 * switch cases for a round trip to hold.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.Mail.Pop3;
using System.Security.Authentication;
using System.Net.Security;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Actions;

namespace Rensalio.PopMonger
{
    /// <summary>
    /// Pop3 helper class
    /// </summary>
    public static class Pop3MongerHelper
    {
        /// <summary>
        /// Detect SSL type
        /// </summary>
        /// <param name="str">Type of SSL</param>
        /// <returns>Protocol</returns>
        public static SslProtocols DetectSSLType(string str)
        {
            // Unknown or null text, including different casing such as "tls", maps to
            // SslProtocols.None instead of throwing.
            switch (str)
            {
                case "SSL2":
                    return SslProtocols.Ssl2;
                case "SSL3":
                    return SslProtocols.Ssl3;
                case "TLS":
                    return SslProtocols.Tls;
                case "None":
                    return SslProtocols.None;
                default:
                    return SslProtocols.None;
            }
        }

        /// <summary>
        /// Detect protocol
        /// </summary>
        /// <param name="protocol">Protocol</param>
        /// <returns>SSL string</returns>
        public static string DetectSSLType(SslProtocols protocol)
        {
            // Any value outside the four cases, including combined flags such as Ssl3 | Tls,
            // yields "None".
            switch (protocol)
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

        /// <summary>
        /// Detect protocol
        /// </summary>
        /// <param name="protocol">Protocol</param>
        /// <returns>Pop3</returns>
        public static String DetectPtotocol(String protocol)
        {
            // The comparison is case-sensitive: "imap" or null returns "Pop3", while "IMAP" is
            // returned unchanged.
            if (protocol == "Pop3" || protocol == "IMAP" || protocol == "MAPI")
            {
                return protocol;
            }
            return "Pop3";
        }

        /// <summary>
        /// Should detect a search type
        /// </summary>
        /// <param name="str">Search type</param>
        /// <returns></returns>
        public static SearchType DetectSearchType(String str)
        {
            // Labels must match exactly; e.g. "contains" or null throws ApplicationException
            // rather than falling back to a default.
            switch (str)
            {
                case "Starts with":
                    return SearchType.StartWith;
                case "Contains":
                    return SearchType.Contains;
                case "Doesn't contain":
                    return SearchType.NotContains;
                case "Matches one of":
                    return SearchType.WildcardsMatchesOneOf;
                case "Matches None Of":
                    return SearchType.WildcardsMatchesNoneOneOf;
                case "Is Exactly":
                    return SearchType.Matches;
                default:
                    throw new ApplicationException("Search type isn't supported");
            }
        }

        /// <summary>
        /// Should convert SearchType to string
        /// </summary>
        /// <param name="type">Type</param>
        /// <returns>search string</returns>
        public static String DetectSearchType(SearchType type)
        {
            // This is the inverse of the overload above; each label here must stay identical to
            // its case there for saved text to read back.
            switch (type)
            {
                case SearchType.StartWith:
                    return "Starts with";
                case SearchType.Contains:
                    return "Contains";
                case SearchType.NotContains:
                    return "Doesn't contain";
                case SearchType.WildcardsMatchesOneOf:
                    return "Matches one of";
                case SearchType.WildcardsMatchesNoneOneOf:
                    return "Matches None Of";
                case SearchType.Matches:
                    return "Is Exactly";
                default:
                    throw new ApplicationException("Search type isn't supported");
            }
        }
        /// <summary>
        /// Convert list to string with splitter char
        /// </summary>
        /// <param name="list">List</param>
        /// <param name="ch">Char</param>
        /// <returns></returns>
        public static string ConvertListToString(List<string> list, char ch)
        {
            // An empty list gives an empty string. Otherwise every item but the last is followed
            // by the separator, e.g. ["a","b","c"] with ';' gives "a;b;c".
            if (list.Count == 0)
            {
                return "";
            }
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < list.Count - 1; i++)
            {
                // Adding a char to a string appends the character itself, not its numeric code.
                builder.Append(list[i] + ch);
            }
            builder.Append(list[list.Count - 1]);
            return builder.ToString();
        }

        /// <summary>
        /// Should detect a search area
        /// </summary>
        /// <param name="str">Search string</param>
        /// <returns>Search area</returns>
        public static SearchArea DetectSearchArea(String str)
        {
            // The match is exact and case-sensitive; any other text, such as "subject", throws
            // ApplicationException.
            switch (str)
            {
                case "From":
                    return SearchArea.From;
                case "To":
                    return SearchArea.To;
                case "Reply-To":
                    return SearchArea.ReplyTo;
                case "Body":
                    return SearchArea.Body;
                case "Custom header":
                    return SearchArea.CustomHeader;
                case "Subject":
                    return SearchArea.Subject;
                default:
                    throw new ApplicationException("Search area isn't supporated");
            }
        }

        /// <summary>
        /// Should convert search area to string
        /// </summary>
        /// <param name="area">Search area</param>
        /// <returns>search string</returns>
        public static String DetectSearchArea(SearchArea area)
        {
            // Each label must equal its counterpart in the overload above so an area survives a
            // round trip through text.
            switch (area)
            {
                case SearchArea.From:
                    return "From";
                case SearchArea.To:
                    return "To";
                case SearchArea.ReplyTo:
                    return "Reply-To";
                case SearchArea.Body:
                    return "Body";
                case SearchArea.CustomHeader:
                    return "Custom header";
                case SearchArea.Subject:
                    return "Subject";
                default:
                    throw new ApplicationException("Search area isn't supported");
            }
        }

        /// <summary>
        /// Should detect a seach operation 
        /// </summary>
        /// <param name="str">Search operation</param>
        /// <returns>Operation</returns>
        public static SearchOperation DetectSearchOperation(String str)
        {
            // The match is exact and case-sensitive; e.g. "or" throws ApplicationException.
            switch (str)
            {
                case "OR":
                    return SearchOperation.OR;
                case "NOT":
                    return SearchOperation.NOT;
                case "None":
                    return SearchOperation.None;
                case "AND":
                    return SearchOperation.AND;
                default:
                    throw new ApplicationException("Search operation isn't supported");
            }
        }

        /// <summary>
        /// Convert operation to string
        /// </summary>
        /// <param name="operation">Search operation</param>
        /// <returns>Operation</returns>
        public static String DetectSearchOperation(SearchOperation operation)
        {
            // Produces the same labels the overload above accepts, so every enum value handled
            // here reads back unchanged.
            switch (operation)
            {
                case SearchOperation.OR:
                    return "OR";
                case SearchOperation.NOT:
                    return "NOT";
                case SearchOperation.AND:
                    return "AND";
                case SearchOperation.None:
                    return "None";
                default:
                    throw new ApplicationException("Search operation isn't supported");
            }
        }

        /// <summary>
        /// Convert string to List
        /// </summary>
        /// <param name="str">String</param>
        /// <param name="spliter">Splitter</param>
        /// <param name="list">List</param>
        public static void ConevrtStringToList(String str, char spliter, List<String> list)
        {
            // Items are appended to the caller's list without clearing it. Empty pieces are
            // skipped before trimming, so "a;;b" adds "a" and "b", but "a; ;b" adds "a", "" and
            // "b".
            String[] tmp = str.Split(new Char[] { spliter });
            foreach (string item in tmp)
            {
                if (!String.IsNullOrEmpty(item))
                {
                    list.Add(item.Trim());
                }
            }
        }      
    }
}
