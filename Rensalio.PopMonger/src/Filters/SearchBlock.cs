/*
 * Holds one filter condition: which part of a message to search, how to match, an optional custom
 * header name, and the strings to look for. Callers fill it through its properties. Clone gives an
 * independent copy, while GetHint and ToString give readable text for display and debugging.
 */
#region using

using System;
using System.Collections.Generic;
using System.Text;


#endregion

namespace Rensalio.PopMonger.Filters
{
	#region SearchBlock


	/// <summary>
	/// Represents filtering strings and options. 
	/// </summary>
	public sealed class SearchBlock
	{
		#region consturctor

		public SearchBlock()
		{

		}
		#endregion
		#region data members
		string _customHeader = "";
		SearchArea _searchArea;
		SearchType _searchType;
		List<string> _searchStrings = new List<string>();
		#endregion
		#region properties

		/// <summary>
		/// Gets or sets the part of the message to search in.
		/// </summary>
		public SearchArea SearchArea
		{
			get
			{
				return _searchArea;
			}
			set
			{
				_searchArea = value;
			}
		}

		/// <summary>
		/// Gets or sets the kind of matching.
		/// </summary>
		public SearchType SearchType
		{
			get
			{
				return _searchType;
			}
			set
			{
				_searchType = value;
			}
		}

		/// <summary>
		/// Gets or sets the strings to search for.
		/// </summary>
		public List<string> SearchStrings
		{
			get
			{
				return _searchStrings;
			}
			// The setter keeps the given list itself, not a copy, so later changes a caller makes
			// to that list show up in this block.
			set
			{
				_searchStrings = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the custom header to search in.
		/// </summary>
		public string CustomHeader
		{
			get
			{
				return _customHeader;
			}
			set
			{
				_customHeader = value;
			}
		}
		#endregion
		#region Members of ICloneable

		public object Clone()
		{
			SearchBlock search = new SearchBlock();
			search._searchArea = _searchArea;
			search._searchType = _searchType;
			search._customHeader = _customHeader;
			// The copy gets its own list, so adding or removing strings in one block does not
			// change the other.
			search._searchStrings.AddRange(_searchStrings);
			return search;
		}
		#endregion

		#region debug methods

		/// <summary>
		/// Builds text such as "Header “From”", then the lower-cased type name from
		/// Pop3MongerHelper.DetectSearchType with " value: " or " values: ", then the strings.
		/// Search types not listed in the switch add no type text at all.
		/// </summary>
		public string GetHint()
		{
			StringBuilder ret = new StringBuilder();
			if (SearchArea == SearchArea.Body)
			{
				ret.Append(@"Body ");
			}
			else
			{
				ret.Append(@"Header ");
				if (SearchArea == SearchArea.CustomHeader)
				{
					ret.Append(@"“" + _customHeader + "”");
				}
				else
				{
					ret.Append(@"“" + SearchArea.ToString() + "”");
				}
			}
			switch (_searchType)
			{
				case SearchType.Matches:
				case SearchType.StartWith:
				case SearchType.Contains:
				case SearchType.NotContains:
					ret.Append(@" " + Pop3MongerHelper.DetectSearchType(_searchType).ToLower());
					ret.Append(@" value: ");
					break;

				case SearchType.WildcardsMatchesOneOf:
				case SearchType.WildcardsMatchesNoneOneOf:
					ret.Append(@" " + Pop3MongerHelper.DetectSearchType(_searchType).ToLower());
					ret.Append(@" values: ");
					break;
			}
			// Strings are joined with commas and no trailing comma, so "a" and "b" give "a,b"; an
			// empty list adds nothing.
			for (int i = 0; i < SearchStrings.Count; ++i)
			{
				ret.Append(SearchStrings[i]);
				if (i != SearchStrings.Count - 1)
				{
					ret.Append(@",");
				}
			}
			return ret.ToString();
		}

		public override string ToString()
		{
			StringBuilder ret = new StringBuilder();
			ret.Append(@"SearchArea: ");
			ret.Append(_searchArea.ToString());
			ret.Append(@" Search Type: ");
			ret.Append(_searchType.ToString());
			ret.Append(@" Search fields: ");
			for (int i = 0; i < SearchStrings.Count; ++i)
			{
				ret.Append(SearchStrings[i]);
				if (i != SearchStrings.Count - 1)
				{
					ret.Append(@",");
				}
			}
			ret.Append(@" Custom Header: ");
			ret.Append(_customHeader);
			return ret.ToString();
		} 
		#endregion
	}

	#endregion
}
