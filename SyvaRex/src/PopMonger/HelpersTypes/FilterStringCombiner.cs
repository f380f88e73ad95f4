/*
 * Turns the comma list a user types into a filter's search strings and back again.
 */
using System;
using System.Collections.Generic;

namespace SyvaRex.PopMonger.HelpersTypes
{
    public static class FilterStringCombiner
    {
        private const char SEPARATOR = ',';

        /// <summary>
        /// Splits "a, b,c" into its trimmed, non-empty parts
        /// </summary>
        public static List<string> Split(string line)
        {
            List<string> list = new List<string>();
            if (String.IsNullOrEmpty(line))
            {
                return list;
            }
            string[] parts = line.Split(SEPARATOR);
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                if (part.Length != 0)
                {
                    list.Add(part);
                }
            }
            return list;
        }

        /// <summary>
        /// Joins search strings into the comma list Split reads
        /// </summary>
        public static string Restore(string[] strings)
        {
            if (strings == null)
            {
                return String.Empty;
            }
            return String.Join(SEPARATOR + " ", strings);
        }
    }
}
