/*
 * Maps the register and mailer types reported by an ILicenceService to yes/no answers for redirect
 * and scripting, asking the service afresh on each call.
 */
namespace Rensalio.Common.LicenceManager
{
    public static class LicenceActionChecker
    {
        public static bool IsRedirectAvailable(ILicenceService licenceService)
        {
            // Any mailer type except M4Free also enables redirect.
            return ((licenceService.GetRegisterType() == RegisterType.PM4Gold)
                    || (licenceService.GetRegisterMailerType() != RegisterMailerType.M4Free));
        }

        public static bool IsScriptingAvailable(ILicenceService licenceService)
        {
            return ((licenceService.GetRegisterType() == RegisterType.PM4Gold)
                    || (licenceService.GetRegisterMailerType() == RegisterMailerType.M4Gold));
        }

    }
}
