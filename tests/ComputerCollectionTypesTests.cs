using System.Collections.Generic;
using System.IO;
using EllaVanLib;
using NUnit.Framework;
using sessioninterfaces.Collection;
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
            Assert.IsFalse(new ComputerNameSource("ws/01").Validate(out message));
            Assert.IsNotEmpty(message);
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
            container.PageSize = 500;
            container.Timeout = System.TimeSpan.FromSeconds(30);
            container.Asynchronous = true;
            ADContainerSource clone = (ADContainerSource)container.Clone();

            Assert.AreEqual(container, clone);
            Assert.AreEqual(container.GetHashCode(), clone.GetHashCode());
            Assert.AreEqual(new object[] { 500, System.TimeSpan.FromSeconds(30), true }, new object[] { clone.PageSize, clone.Timeout, clone.Asynchronous });
            clone.ExcludeContainers.Add("corp.local/Servers/New");
            Assert.AreEqual(1, container.ExcludeContainers.Count);
        }

        [Test]
        public void DiscoveredObjectsSavedAndLoadedKeepPlatformAndSource()
        {
            PlatformCollection platforms = PlatformCollection.DefaulCollection;
            WindowsFileServerSource server = new WindowsFileServerSource("fs1", @"\\fs1\docs");
            server.AddUncPath(@"\\fs1\team\sales");
            List<DiscoverySharedObject> objects = new List<DiscoverySharedObject>
            {
                new DiscoverySharedObject(platforms[(int)PredefinedPlatform.WindowsFileServer], server),
                new DiscoverySharedObject(platforms[(int)PredefinedPlatform.Workstation], new ComputerNameSource("ws01"))
            };
            string path = Path.GetTempFileName();
            try
            {
                new CollectionItem<List<DiscoverySharedObject>>(path, objects).Save();
                CollectionItem<List<DiscoverySharedObject>> loaded = new CollectionItem<List<DiscoverySharedObject>>(path);
                loaded.Load();

                CollectionAssert.AreEqual(objects, loaded.Item);
                Assert.AreEqual(objects[0].GetHashCode(), loaded.Item[0].GetHashCode());
                WindowsFileServerSource loadedServer = (WindowsFileServerSource)loaded.Item[0].Source;
                CollectionAssert.AreEqual(new[] { @"\\fs1\docs", @"\\fs1\team\sales" }, loadedServer.GetUncPathsExt());
                Assert.AreEqual("Windows File Server", loaded.Item[0].Platform.Name);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Test]
        public void FileServerNeedsServerAndPathsUnlessAllSharesOrFiler()
        {
            string message;
            Assert.IsFalse(new WindowsFileServerSource { ServerName = "  " }.Validate(out message));
            Assert.IsNotEmpty(message);
            WindowsFileServerSource noPaths = new WindowsFileServerSource { ServerName = "fs1", AuditAllShares = false };
            Assert.IsFalse(noPaths.Validate());
            noPaths.AuditAllShares = true;
            Assert.IsTrue(noPaths.Validate());
            Assert.Throws<System.ArgumentException>(() => noPaths.AddUncPath(@"\\fs2\docs"));
            // The server part matches ignoring case, as the file server control accepts it.
            noPaths.AddUncPath(@"\\FS1\Temp");
            Assert.AreEqual(new[] { @"\\fs1\Temp" }, noPaths.GetUncPaths());
            noPaths.RemoveUncPath(@"\\FS1\Temp");
            Assert.IsEmpty(noPaths.GetUncPaths());
            Assert.Throws<System.InvalidOperationException>(() => new WindowsFileServerSource().AddUncPath(@"\\fs1\docs"));

            NetAppFileServerSource filer = new NetAppFileServerSource { AuditAllShares = false };
            Assert.IsFalse(filer.Validate());
            filer.NetAppFilerList.Add("filer1");
            Assert.IsTrue(filer.Validate());
        }

        [Test]
        public void EqualSourcesHashAlike()
        {
            ADContainerSource upper = new ADContainerSource("corp.local/Servers", ComputerType.Workstations);
            upper.ExcludeContainers.Add("corp.local/Servers/OLD");
            ADContainerSource lower = new ADContainerSource("CORP.local/servers", ComputerType.Workstations);
            lower.ExcludeContainers.Add("corp.local/servers/old");
            WindowsFileServerSource server = new WindowsFileServerSource { ServerName = "fs1" };

            Assert.AreEqual(upper, lower);
            Assert.AreEqual(upper.GetHashCode(), lower.GetHashCode());
            Assert.AreEqual(server, server.Clone());
            Assert.AreEqual(server.GetHashCode(), server.Clone().GetHashCode());
            Assert.AreEqual(new ComputerNameSource("WS01").GetHashCode(), new ComputerNameSource("ws01").GetHashCode());
            Assert.AreNotEqual(new WindowsFileShareSource(@"\\FS1\docs"), new WindowsFileShareSource(@"\\fs1\docs"));
            Assert.AreNotEqual(new ADDomainSource("corp.local", ComputerType.Workstations), new ADDomainSource("corp.local", ComputerType.MemberServers));
            Assert.AreNotEqual(new ADDomainSource("corp.local", ComputerType.Workstations), new ADSiteSource("corp.local", ComputerType.Workstations));
        }
    }
}
