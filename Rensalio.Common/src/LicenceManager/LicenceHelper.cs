/*
 * Holds shared string constants in static readonly fields, so code that reads or writes data by
 * these names gets each spelling from one place.
 */
using System.Security.Cryptography;

namespace Rensalio.Common.LicenceManager
{
    /// <summary>
    /// Summary description for LicenceHelper.
    /// </summary>
    public static class LicenceHelper
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the values at run
        /// time instead of copying them in at compile time.
        /// </summary>
        public static readonly string root = "root";
        public static readonly string days = "days";
        public static readonly string identity = "identity";
        public static readonly string orderInfo = "orderInfo";
        public static readonly string key = "key";
        public static readonly string licensedata = "licensedata";
        public static readonly string registerdate = "registerdate";
        public static readonly string expired = "expired";
        public static readonly string runonce = "runonce";
    }
}
