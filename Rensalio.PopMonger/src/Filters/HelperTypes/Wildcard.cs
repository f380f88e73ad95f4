using System;

namespace Rensalio.PopMonger.Filters.HelperTypes
{
	public static class Wildcard
	{
	  public static bool Match(string pattern, string s)
		{
		  return Match(pattern, s, false);
		}
		//--------------------
		static char[] Wildcards = new char[] { '*', '?' };
		//--------------------
		public static bool Match(string pattern, string s, bool caseSensitive)
		{            
			if (!caseSensitive)
			{
				pattern = pattern.ToLower();
				s = s.ToLower();
			}
			if (pattern.IndexOfAny(Wildcards) == -1)
				return s == pattern;

			int iCh = 0, iPattern = 0;    // comparision index for string and pattern
			for (; iCh < s.Length && iPattern < pattern.Length && pattern[iPattern] != '*'; iCh++, iPattern++)
				if (pattern[iPattern] != s[iCh] && pattern[iPattern] != '?') return false;
			if (iPattern == pattern.Length) return s.Length == pattern.Length;
			int iBookmarkPattern = 0, iBookmarkCh = 0;
			while (iCh < s.Length)
			{
				if (iPattern < pattern.Length && pattern[iPattern] == '*')
				{ // a * - attempt a match right away. If the match fails, come back here and consume a char
					if (++iPattern >= pattern.Length) return true; //short-circuit in case the * is the last char in the pattern
					iBookmarkPattern = iPattern; iBookmarkCh = iCh + 1;
					continue;
				}
				else if (iPattern < pattern.Length && (pattern[iPattern] == s[iCh] || pattern[iPattern] == '?'))
				{ //both characters match or ? matches any character
					iPattern++; iCh++;
				}
				else
				{ // characters don't match
					iPattern = iBookmarkPattern; // go back to where we last decided to try a match
					iCh = iBookmarkCh++;        // come back to the char where we're supposed to, and consume the char
				}
			}
			while (iPattern < pattern.Length && pattern[iPattern] == '*') iPattern++;    // consume any trailing *'s on the pattern
			return iPattern >= pattern.Length;
		}
	}

}
