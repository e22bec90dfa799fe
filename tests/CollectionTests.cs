using System.Collections.Generic;
using System.IO;
using NUnit.Framework;
using sessioninterfaces.Collection;
using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class CollectionTests
    {
        class Manager : CollectionManager<string>
        {
            public State StateOf(string item) { return shadow[item]; }
        }

        [Test]
        public void ManagerTracksAddedAndRemovedItems()
        {
            Manager m = new Manager();
            m.Add("a");
            m.Add("b");
            Assert.AreEqual(State.Added, m.StateOf("a"));
            m.Remove("a");
            Assert.AreEqual(State.Removed, m.StateOf("a"));
            Assert.IsFalse(m.Contains("a"));
            m.Remove("x");
            m.Collection.Add("c");
            m.Add("a");
            Assert.AreEqual(State.Added, m.StateOf("a"));
            Assert.AreEqual(State.Added, m.StateOf("c"));
            m.Clear();
            Assert.AreEqual(0, m.Collection.Count);
            Assert.AreEqual(State.Removed, m.StateOf("a"));
            Assert.AreEqual(State.Removed, m.StateOf("c"));
            Assert.Throws<KeyNotFoundException>(() => m.StateOf("x"));
        }

        // An item that is not in the list is not reported as removed.
        [Test]
        public void EventsReportEachItemAddedAndRemoved()
        {
            Collection<string> c = new Collection<string>();
            List<string> log = new List<string>();
            c.AddEvent += (s, e) => log.Add("+" + e.Element);
            c.RemoveEvent += (s, e) => log.Add("-" + e.Element);
            c.Add("a");
            c.Add("b");
            c.Add("c");
            c.Remove("x");
            c.Remove("a");
            c.RemoveAt(0);
            c.Clear();
            CollectionAssert.AreEqual(new[] { "+a", "+b", "+c", "-a", "-b", "-c" }, log);
            Assert.AreEqual(0, c.Count);
        }

        [Test]
        public void SourcesSavedToXmlLoadBackEqual()
        {
            NetAppFileServerSource netApp = new NetAppFileServerSource();
            netApp.NetAppFilerList.Add("filer1");
            netApp.ConType = NetAppFileServerSource.ConnectionType.Https;
            List<SharedObjectSource> sources = new List<SharedObjectSource>
            {
                new IPRangeSource(new IPRange(new byte[] { 10, 0, 0, 1 }, new byte[] { 10, 0, 1, 0 }),
                    new List<IPRange> { new IPRange(new byte[] { 10, 0, 0, 5 }, new byte[] { 10, 0, 0, 9 }) }),
                new FilePathSource(@"C:\names.txt"),
                netApp
            };
            string path = Path.GetTempFileName();
            try
            {
                new CollectionItem<List<SharedObjectSource>>(path, sources).Save();
                CollectionItem<List<SharedObjectSource>> loaded = new CollectionItem<List<SharedObjectSource>>(path);
                loaded.Load();
                CollectionAssert.AreEqual(sources, loaded.Item);
                Assert.AreEqual(NetAppFileServerSource.ConnectionType.Https, ((NetAppFileServerSource)loaded.Item[2]).ConType);
                Assert.AreEqual(sources[0], loaded.Item[0].Clone());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Test]
        public void ReversedOrEmptyRangeAndEmptyPathAreRejected()
        {
            IPRange reversed = new IPRange(new byte[] { 10, 0, 0, 9 }, new byte[] { 10, 0, 0, 1 });
            Assert.IsFalse(new IPRangeSource(reversed, null).Validate());
            Assert.IsFalse(new IPRangeSource().Validate());
            Assert.IsTrue(new IPRangeSource(new IPRange(new byte[] { 10, 0, 0, 1 }, new byte[] { 10, 0, 0, 1 }), null).Validate());
            Assert.IsFalse(new FilePathSource(string.Empty).Validate());
        }
    }
}
