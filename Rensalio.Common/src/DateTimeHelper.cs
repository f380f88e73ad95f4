/*
 * Formats date-time values with the fixed en-US culture, so the text does not depend on the
 * machine's regional settings.
 */
using System;
using System.Globalization;

namespace Rensalio.Common
{
    public static class DateTimeHelper
    {
        const string CULTURE = "en-US";

        #region Data access methods
        public static string GetDateTime(DateTime dt)
        {
            CultureInfo US = new CultureInfo(CULTURE);
            return dt.ToString(US);
        }
        #endregion
    }
}
