using NUnit.Framework;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class ResourcesTests
    {
        [Test]
        public void DiscoveryTextsLoadFromTheEmbeddedResources()
        {
            Assert.AreEqual(Properties.DiscoveryRes.PleaseSelectTheComputer, LocalizedText.GetLocalizedText());
            Assert.IsNotEmpty(Properties.DiscoveryRes.FolderBrowserWindowsServer);
            Assert.IsNotEmpty(Resources.svrRes.Shared_WindowsFileServerSourceValidateServerName);
        }

        [Test]
        public void HiddenNameLookupsFindAnEmptySetWithoutThrowing()
        {
            Assert.IsNull(ResourceAssets.Text07());
            Assert.IsNull(TextResources.Text01());
        }
    }
}
