using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EllaVanLib;
using NUnit.Framework;
using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class PlatformTests
    {
        static readonly FieldInfo FilePathField = typeof(PlatformCollection).GetField("FilePath", BindingFlags.NonPublic | BindingFlags.Static);
        string savedPath;
        string path;

        // Load and Save use a fixed file under CommonApplicationData; point it at a temp file.
        [SetUp]
        public void PointAtTempFile()
        {
            savedPath = (string)FilePathField.GetValue(null);
            path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cfg");
            FilePathField.SetValue(null, path);
        }

        [TearDown]
        public void RestorePath()
        {
            FilePathField.SetValue(null, savedPath);
            File.Delete(path);
        }

        [Test]
        public void LoadAddsSavedPlatformsAndSaveWritesOnlyThose()
        {
            List<Platform> saved = new List<Platform>
            {
                new Platform("Custom A", 100, false, true, "a"),
                new Platform("Other", (int)PredefinedPlatform.WindowsFileServer, true, false),
                new Platform("Workstation", 200, true, false),
                new Platform("Custom B", 101, true, false, "b")
            };
            File.WriteAllText(path, XmlUtility.Obj2XmlStr(saved));

            PlatformCollection loaded = PlatformCollection.Load();
            Assert.AreEqual(13, loaded.Count);
            Assert.IsTrue(loaded[100].Editable);
            Assert.AreEqual("a", loaded["Custom A"].Description);
            Assert.AreEqual("Windows File Server", loaded[3].Name);
            Assert.IsFalse(loaded[3].Editable);
            Assert.AreEqual(0, loaded["Workstation"].ID);

            File.Delete(path);
            loaded.Save();
            List<Platform> written = XmlUtility.XmlStr2Obj<List<Platform>>(File.ReadAllText(path));
            CollectionAssert.AreEqual(new[] { 100, 101 }, written.Select(p => p.ID));
            Assert.AreEqual(13, PlatformCollection.Load().Count);
        }

        [Test]
        public void UnreadableOrMissingFileLoadsDefaults()
        {
            Assert.AreEqual(11, PlatformCollection.Load().Count);
            File.WriteAllText(path, "<ArrayOfPlatform><Platform>");
            Assert.AreEqual(11, PlatformCollection.Load().Count);
        }

        [Test]
        public void LookupsMatchIdOrExactNameAndAddRejectsEither()
        {
            PlatformCollection platforms = PlatformCollection.DefaulCollection;

            Assert.AreEqual("Syslog", platforms[(int)PredefinedPlatform.Syslog].Name);
            Assert.AreEqual((int)PredefinedPlatform.NetAppFilerOntap, platforms["NetApp Filer"].ID);
            Assert.Throws<ArgumentOutOfRangeException>(() => { Platform p = platforms[42]; });
            Assert.Throws<ArgumentOutOfRangeException>(() => { Platform p = platforms["syslog"]; });
            Assert.AreEqual(new Platform("Renamed", 4, true, false), platforms["NetApp Filer"]);
            Assert.AreEqual(platforms[4].GetHashCode(), new Platform("Renamed", 4, true, false).GetHashCode());

            Assert.Throws<Exception>(() => platforms.Add(new Platform("Syslog", 77, true, true)));
            Assert.Throws<Exception>(() => platforms.Add(new Platform("New", 0, true, true)));
            platforms.Add(new Platform("New", 77, true, true));
            Assert.AreEqual(77, platforms["New"].ID);
        }

        // List<T>(collection) and LINQ copy through ICollection<T>.CopyTo.
        [Test]
        public void CopiedToListKeepsEveryPlatformInOrder()
        {
            PlatformCollection platforms = PlatformCollection.DefaulCollection;
            List<Platform> copy = new List<Platform>(platforms);
            CollectionAssert.AreEqual(platforms.Select(p => p.ID).ToArray(), copy.Select(p => p.ID));
            Assert.AreEqual(11, platforms.Count);
        }
    }
}
