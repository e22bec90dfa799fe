using System.IO;
using NUnit.Framework;
using sessioninterfaces.Forms;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    [Apartment(System.Threading.ApartmentState.STA)]
    public class DirectoryCopierTests
    {
        private string _root;

        [SetUp]
        public void SetUp()
        {
            _root = Path.Combine(Path.GetTempPath(), "dircopier-" + System.Guid.NewGuid().ToString("N"));
            string tree = Path.Combine(_root, "src", "tree");
            Directory.CreateDirectory(Path.Combine(tree, "sub"));
            File.WriteAllText(Path.Combine(tree, "a.txt"), new string('a', 100));
            File.WriteAllText(Path.Combine(tree, "sub", "b.txt"), new string('b', 200));
            File.WriteAllText(Path.Combine(tree, "sub", "c.txt"), new string('c', 300));
        }

        [TearDown]
        public void TearDown()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        // The dialog closes itself when the work is done.
        private DirectoryCopier Run(Mode mode, params string[] sources)
        {
            DirectoryCopier copier = new DirectoryCopier();
            copier.Mode = mode;
            copier.SourceItems = sources;
            copier.Destination = Path.Combine(_root, "dst", "deep");
            copier.ShowDialog();
            return copier;
        }

        // A source that does not exist is passed over; a path deep below the root is shown
        // shortened to its root, its folder and its name.
        [Test]
        public void CopiesFolderTreeAndReportsProgress()
        {
            string dst = Path.Combine(_root, "dst", "deep");
            using (DirectoryCopier copier = Run(Mode.Copy, Path.Combine(_root, "src", "tree"), Path.Combine(_root, "src", "missing")))
            {
                Assert.AreEqual(100, copier.ProgressBarValue);
                Assert.AreEqual(Path.Combine(Path.GetPathRoot(dst), "...", "tree", "a.txt"), copier.Controls.Find("uiToLabel", true)[0].Text);
            }
            Assert.AreEqual(new string('c', 300), File.ReadAllText(Path.Combine(dst, "tree", "sub", "c.txt")));
            Assert.IsTrue(File.Exists(Path.Combine(dst, "tree", "a.txt")));
            Assert.IsTrue(File.Exists(Path.Combine(_root, "src", "tree", "a.txt")));
            Assert.AreEqual(600, Shared_Methods.FolderSize(dst));
        }

        [Test]
        public void MovesFolderTreeAndReachesHundred()
        {
            using (DirectoryCopier copier = Run(Mode.Move, Path.Combine(_root, "src", "tree")))
            {
                Assert.AreEqual(100, copier.ProgressBarValue);
            }
            Assert.AreEqual(600, Shared_Methods.FolderSize(Path.Combine(_root, "dst", "deep", "tree")));
            Assert.IsFalse(Directory.Exists(Path.Combine(_root, "src", "tree")));
        }

        // A file already at the destination is passed over; the items after it are still done.
        [Test]
        public void ExistingTargetFileSkipsOnlyThatItem([Values(Mode.Copy, Mode.Move)] Mode mode)
        {
            string dst = Path.Combine(_root, "dst", "deep");
            Directory.CreateDirectory(dst);
            File.WriteAllText(Path.Combine(dst, "b.txt"), "old");
            Run(mode, Path.Combine(_root, "src", "tree", "sub", "b.txt"), Path.Combine(_root, "src", "tree")).Dispose();
            Assert.AreEqual("old", File.ReadAllText(Path.Combine(dst, "b.txt")));
            Assert.AreEqual(300, new FileInfo(Path.Combine(dst, "tree", "sub", "c.txt")).Length);
        }
    }
}
