using System;
using System.Collections.Generic;
using System.IO;
using NUnit.Framework;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class ChangesManagerTests
    {
        const string Product = "adcr";
        string _dir;
        ChangesManager.ChangesManager _manager;

        [SetUp]
        public void SetUp()
        {
            _dir = Path.Combine(Path.GetTempPath(), "changes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            _manager = new ChangesManager.ChangesManager(_dir, default(eSessionProvider));
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(_dir, true);
        }

        string Save(List<string> changes, DateTime date, string product, bool archive)
        {
            string name = _manager.ConstructChangesFileName(date, _manager.GetChangesFileFullExt(product));
            return _manager.SaveChanges(changes, name, archive);
        }

        [TestCase(false)]
        [TestCase(true)]
        public void SavedChangesAreFoundByDateAndReadBack(bool archive)
        {
            DateTime date = new DateTime(2026, 12, 24, 7, 52, 55);
            List<string> changes = new List<string> { "cn=a changed", "cn=b deleted" };

            string file = Save(changes, date, Product, archive);

            Assert.AreEqual(archive, ChangesManager.ChangesManager.IsFileCompressed(file));
            CollectionAssert.AreEqual(new[] { date }, _manager.GetAvailableChanges(_dir, Product));
            CollectionAssert.AreEqual(changes, _manager.ReadChanges<List<string>>(file, string.Empty));
        }

        [Test]
        public void OtherFilesInTheDumpFolderAreNotTakenAsChanges()
        {
            DateTime date = new DateTime(2026, 1, 2, 3, 4, 5);
            Save(new List<string>(), date, Product, false);
            Save(new List<string>(), date.AddDays(1), "gpcr", false);
            File.WriteAllText(Path.Combine(_dir, "notes_" + _manager.GetChangesFileFullExt(Product)), "x");

            CollectionAssert.AreEqual(new[] { date }, _manager.GetAvailableChanges(_dir, Product));
        }

        [Test]
        public void ChangesBetweenDatesExcludeTheFirstAndIncludeTheLast()
        {
            DateTime d1 = new DateTime(2026, 1, 1), d2 = d1.AddDays(1), d3 = d1.AddDays(2), d4 = d1.AddDays(3);

            List<DateTime> result = _manager.GetfromDatetoDateChanges(new List<DateTime> { d1, d2, d3, d4 }, d1, d3);

            CollectionAssert.AreEqual(new[] { d2, d3 }, result);
        }

        [Test]
        public void MissingChangesFileReadsAsNothing()
        {
            Assert.IsNull(_manager.ReadChanges<List<string>>(Path.Combine(_dir, "absent"), string.Empty));
        }
    }
}
