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

        // Every text, bitmap and icon asked for under a hidden name is in its resource set.
        [Test]
        public void EveryHiddenNameLookupFindsItsResource()
        {
            int count = 0;
            foreach (System.Type type in new[] { typeof(ResourceAssets), typeof(TextResources) })
                foreach (System.Reflection.MethodInfo accessor in type.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
                    if (accessor.GetParameters().Length == 0 && !accessor.Name.StartsWith("GetResource"))
                    {
                        Assert.IsNotNull(accessor.Invoke(null, null), type.Name + "." + accessor.Name);
                        count++;
                    }
            Assert.AreEqual(124, count);
            Assert.AreEqual(new System.Drawing.Size(16, 16), ResourceAssets.Bitmap01().Size);
            Assert.AreEqual(new System.Drawing.Size(16, 16), ResourceAssets.Icon01().Size);
        }
    }
}
