using EllaVanLib;
using NUnit.Framework;
using sessioninterfaces.License;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class LicenseTests
    {
        [Test]
        public void NoProductIsEnabledWithoutAnActiveLicence()
        {
            ADCR_License license = new ADCR_License(new LicenseHelper());

            Assert.IsFalse(license.IsADCREnabled());
            Assert.IsFalse(license.IsGPCREnabled());
            Assert.IsFalse(license.IsECREnabled());
            Assert.IsFalse(license.IsRWEnabled());
        }
    }
}
