// Stand-in for LumiSoft.Net's IMAP_SequenceSet (the LumiSoft.Net library is not served):
// an IMAP sequence set ("1:*", "5", "1,3:7"); the parsed ranges are handed on to MailKit by IMAP_Client.
using System;
using System.Collections.Generic;

namespace LumiSoft.Net.IMAP
{
    public class IMAP_SequenceSet
    {
        /// <summary>
        /// Value that "*" (the last message) stands for.
        /// </summary>
        public const long Last = long.MaxValue;

        private List<long[]> _ranges = new List<long[]>();
        private string _sequenceString = "";

        public IMAP_SequenceSet()
        {
        }

        /// <summary>
        /// Parses an IMAP sequence set.
        /// </summary>
        public void Parse(string sequenceSetString)
        {
            if (sequenceSetString == null)
                throw new ArgumentNullException("sequenceSetString");

            List<long[]> ranges = new List<long[]>();
            foreach (string part in sequenceSetString.Trim().Split(','))
            {
                string[] bounds = part.Split(':');
                if (bounds.Length > 2)
                    throw new FormatException("Invalid sequence set '" + sequenceSetString + "'.");

                long start = ParseValue(bounds[0], sequenceSetString);
                long end = bounds.Length == 2 ? ParseValue(bounds[1], sequenceSetString) : start;
                if (end < start)
                {
                    long t = start;
                    start = end;
                    end = t;
                }
                ranges.Add(new long[] { start, end });
            }

            _ranges = ranges;
            _sequenceString = sequenceSetString.Trim();
        }

        private static long ParseValue(string value, string sequenceSetString)
        {
            value = value.Trim();
            if (value == "*")
                return Last;

            long res;
            if (!long.TryParse(value, out res) || res < 1)
                throw new FormatException("Invalid sequence set '" + sequenceSetString + "'.");
            return res;
        }

        /// <summary>
        /// The ranges of the set, each {start, end}; "*" is <see cref="Last"/>.
        /// </summary>
        public IList<long[]> Ranges
        {
            get { return _ranges.AsReadOnly(); }
        }

        public string ToSequenceSetString()
        {
            return _sequenceString;
        }

        public override string ToString()
        {
            return _sequenceString;
        }
    }
}
