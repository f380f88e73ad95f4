/*
 * Parses a string into a Guid, giving Guid.Empty for malformed text.
 */
using System;

namespace Rensalio.PopMonger.Actions
{
	public static class HelperAction
	{
		public static Guid CreateGuid(string str)
		{
			try
			{
				return new Guid(str);
			}

			catch (FormatException)
			{
				return Guid.Empty;
			}
		}
	}
}
