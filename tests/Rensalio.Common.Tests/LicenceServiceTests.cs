using Rensalio.Common.LicenceManager;
using Xunit;

namespace Rensalio.Common.Tests
{
    public class LicenceServiceTests
    {
        [Fact]
        public void FreshServiceIsUnregisteredLimitedAndRefusesMadeUpOrderAndKey()
        {
            LicenceService service = new LicenceService(false);
            // The program's start-up check must not end a fresh install.
            Assert.False(service.IsOidValid(service.OrderID, service.Skey, true));

            Assert.Equal(RegisterType.PM4Free, service.GetRegisterType());
            Assert.Equal(RegisterMailerType.M4Free, service.GetRegisterMailerType());
            Assert.False(LicenceActionChecker.IsRedirectAvailable(service));
            Assert.False(LicenceActionChecker.IsScriptingAvailable(service));

            Assert.False(service.CheckRegistrationValidity("user@example.org", "ORD-123456", "PM4-ABCD-EFGH-IJKL"));
            Assert.False(service.IsOidValid("ORD-123456", "PM4-ABCD-EFGH-IJKL", false));
            Assert.Equal(RegisterType.PM4Free, service.GetRegisterType());
        }
    }
}
