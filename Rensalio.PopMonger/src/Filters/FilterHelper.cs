/*
 * Shared matching routines for filters. MatchSearchBlock tests a source string against a
 * SearchBlock's strings in six search modes, and MatchString does the same for a plain list in
 * three modes. CheckRegExp and GetMatch wrap Regex so that an invalid pattern gives false or an
 * empty string instead of an exception. Case-insensitive matching lowercases both the source and
 * every search string before comparing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Rensalio.PopMonger.ProjectSettings;
using Rensalio.PopMonger.Filters.HelperTypes;
using Rensalio.Mail.Mime;
using Rensalio.Mail;
using System.ComponentModel.Design;

namespace Rensalio.PopMonger.Filters
{
    public static class FilterHelper
    {
        /// <summary>
        /// Returns false for a null block. Positive modes return true on the first hit, while
        /// NotContains and WildcardsMatchesNoneOneOf start at true and turn false on any hit, so an
        /// empty string list gives true for those two and false for the rest. For example, source
        /// "Hello World" with strings ["WORLD"] and caseInsensitive set gives true for Contains and
        /// false for NotContains.
        /// </summary>
        public static bool MatchSearchBlock(SearchBlock block, string sourse, bool caseInsensitive)
        {
            if (block == null)
                return false;
            bool result = false;
            // Lowercased copies go into temp, so the block's own strings are never modified.
            List<string> temp = new List<string>();
            if (caseInsensitive)
            {
                sourse = sourse.ToLower();
                for (int i = 0; i < block.SearchStrings.Count; i++)
                    temp.Add(block.SearchStrings[i].ToLower());
            }
            else
            {
                for (int i = 0; i < block.SearchStrings.Count; i++)
                    temp.Add(block.SearchStrings[i]);
            }


            switch (block.SearchType)
            {
                case SearchType.Contains:
                    for (int i = 0; i < temp.Count; i++)
                    {
                        if (sourse.Contains(temp[i]))
                        {
                            result = true;
                            break;
                        }
                    }
                    break;
                case SearchType.NotContains:
                    result = true;
                    for (int i = 0; i < temp.Count; i++)
                    {
                        if (sourse.Contains(temp[i]))
                        {
                            result = false;
                            break;
                        }
                    }
                    break;
                case SearchType.StartWith:
                    for (int i = 0; i < temp.Count; i++)
                    {
                        if (sourse.StartsWith(temp[i]))
                        {
                            result = true;
                            break;
                        }
                    }
                    break;
                case SearchType.Matches:
                    for (int i = 0; i < temp.Count; i++)
                        if (temp[i] == sourse)
                        {
                            result = true;
                            break;
                        }
                    break;
                // Wildcard.Match with two arguments compares case-insensitively, so the wildcard
                // modes ignore case even when caseInsensitive is false.
                case SearchType.WildcardsMatchesOneOf:
                    for (int i = 0; i < temp.Count; i++)
                        if (CheckWildcard(temp[i], sourse))
                        {
                            result = true;
                            break;
                        }
                    break;
                case SearchType.WildcardsMatchesNoneOneOf:
                    result = true;
                    for (int i = 0; i < temp.Count; i++)
                        if (CheckWildcard(temp[i], sourse))
                        {
                            result = false;
                            break;
                        }
                    break;
            }// switch
            return result;
        }
        // by Regular patern
        public static bool CheckRegExp(string regExpPatern, string str)
        {
            try
            {
                Regex regExp = new Regex(regExpPatern);
                if (regExp.IsMatch(str))
                    return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns the text of the first match. No match gives Match.Empty, whose Value is empty,
        /// so it looks the same as an invalid pattern.
        /// </summary>
        public static string GetMatch(string regExpPatern, string str)
        {
            try
            {
                Regex regExp = new Regex(regExpPatern);
                Match m = regExp.Match(str);
                return m.Value;
            }
            catch (ArgumentException)
            {
                return String.Empty;
            }
        }

        private static bool CheckWildcard(string wildPatern, string str)
        {
            return Wildcard.Match(wildPatern, str);
        }

        // simply match string
        public static bool MatchString(string sourse, List<string> list, SearchType search, bool caseInsensitive)
        {
            if (sourse == null || list == null)
                return false;
            bool result = false;

            if (caseInsensitive)
            { sourse = sourse.ToLower(); list = new List<string>(list); for (int i = 0; i < list.Count; i++) list[i] = list[i].ToLower(); }
            switch (search)
            {
                // An empty search string matches every source here and under StartWith, because
                // Contains("") and StartsWith("") are both true.
                case (SearchType.Contains):
                    //containig substring
                    for (int i = 0; i < list.Count; i++)
                        if (sourse.Contains(list[i]))
                        {
                            result = true;
                            break;
                        }
                    break;
                case (SearchType.StartWith):
                    //is start with substring
                    for (int i = 0; i < list.Count; i++)
                        if (sourse.StartsWith(list[i]))
                        {
                            result = true;
                            break;
                        }
                    break;
                case (SearchType.Matches):
                    //is match substring
                    for (int i = 0; i < list.Count; i++)
                        if (list[i] == sourse)
                        {
                            result = true;
                            break;
                        }
                    break;
            }
            return result;
        }
    }
}
