using System.Collections.Generic;
using EllaVanLib;
using NUnit.Framework;
using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class ComputerCollectionTypesTests
    {
        [Test]
        public void SourcesSavedToXmlLoadBackEqual()
        {
            ADContainerSource container = new ADContainerSource("corp.local/Servers", ComputerType.MemberServers);
            container.ExcludeContainers.Add("corp.local/Servers/Old");
            List<SharedObjectSource> sources = new List<SharedObjectSource>
            {
                new ComputerNameSource("ws01"),
                new SQLInstanceSource(@"db01\main"),
                new WindowsFileShareSource(@"\\fs1\docs"),
                new ADDomainSource("corp.local", ComputerType.DomainControllers | ComputerType.Workstations),
                new ADSiteSource("Default-First-Site", ComputerType.Workstations),
                new OUSource("corp.local/Sales", ComputerType.OrdinaryServers),
                container
            };

            string xml = XmlUtility.Obj2XmlStr(sources);
            List<SharedObjectSource> loaded = XmlUtility.XmlStr2Obj<List<SharedObjectSource>>(xml);

            CollectionAssert.AreEqual(sources, loaded);
            Assert.AreEqual(typeof(OUSource), loaded[5].GetType());
            Assert.AreEqual(ComputerType.MemberServers, ((OUSource)loaded[5]).ComputerType);
            Assert.AreEqual(sources[3], ((SharedObjectSource)loaded[3]).Clone());
            Assert.AreNotEqual(new ComputerNameSource("ws02"), loaded[0]);
        }

        [Test]
        public void ComputerTypeTextListsEachSetFlag()
        {
            string two = ComputerTypeHelper.GetString(ComputerType.DomainControllers | ComputerType.MemberServers);
            string all = ComputerTypeHelper.GetString(ComputerType.DomainControllers | ComputerType.MemberServers | ComputerType.Workstations);

            Assert.AreEqual(string.Empty, ComputerTypeHelper.GetString(ComputerType.None));
            Assert.AreEqual(ComputerTypeHelper.GetString(ComputerType.DomainControllers) + ", " + ComputerTypeHelper.GetString(ComputerType.MemberServers), two);
            Assert.AreEqual(two + ", " + ComputerTypeHelper.GetString(ComputerType.Workstations), all);
        }

        [Test]
        public void EmptyNameIsRejected()
        {
            string message;
            Assert.IsFalse(new ComputerNameSource(string.Empty).Validate(out message));
            Assert.IsNotEmpty(message);
            Assert.IsFalse(new SQLInstanceSource().Validate());
            Assert.IsFalse(new WindowsFileShareSource("fs1\\docs").Validate());
            Assert.IsTrue(new ComputerNameSource("ws01").Validate());
        }

        // Read from XML, Type picks a default platform by ID and Name makes that platform's source.
        [Test]
        public void SharedObjectReadFromXmlGetsPlatformAndSource()
        {
            string[] types = { "Computer", "FileShare", "SQLServer" };
            System.Type[] sources = { typeof(ComputerNameSource), typeof(WindowsFileShareSource), typeof(SQLInstanceSource) };
            for (int i = 0; i < types.Length; i++)
            {
                DiscoverySharedObject loaded = XmlUtility.XmlStr2Obj<DiscoverySharedObject>(
                    "<DiscoverySharedObject><Name>srv01</Name><Type>" + types[i] + "</Type></DiscoverySharedObject>");
                Assert.AreEqual(4 + i, loaded.Platform.ID);
                Assert.AreEqual(sources[i], loaded.Source.GetType());
                Assert.AreEqual(loaded, loaded.Clone());
            }
        }

        [Test]
        public void ContainerCloneKeepsExcludedContainers()
        {
            ADContainerSource container = new ADContainerSource("corp.local/Servers", ComputerType.MemberServers);
            container.ExcludeContainers.Add("corp.local/Servers/Old");
            ADContainerSource clone = (ADContainerSource)container.Clone();

            Assert.AreEqual(container, clone);
            Assert.AreEqual(container.GetHashCode(), clone.GetHashCode());
            clone.ExcludeContainers.Add("corp.local/Servers/New");
            Assert.AreEqual(1, container.ExcludeContainers.Count);
        }
    }
}
