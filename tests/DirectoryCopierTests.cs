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
            File.WriteAllText(Path.Combine(tree, "b.txt"), new string('b', 200));
            File.WriteAllText(Path.Combine(tree, "sub", "c.txt"), new string('c', 300));
        }

        [TearDown]
        public void TearDown()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        private DirectoryCopier Run(Mode mode)
        {
            DirectoryCopier copier = new DirectoryCopier();
            copier.Mode = mode;
            copier.SourceItems = new[] { Path.Combine(_root, "src", "tree") };
            copier.Destination = Path.Combine(_root, "dst");
            copier.ShowDialog();
            return copier;
        }

        [Test]
        public void CopiesFolderTreeAndReachesHundred()
        {
            using (DirectoryCopier copier = Run(Mode.Copy))
            {
                Assert.AreEqual(100, copier.ProgressBarValue);
            }
            Assert.AreEqual(new string('c', 300), File.ReadAllText(Path.Combine(_root, "dst", "tree", "sub", "c.txt")));
            Assert.IsTrue(File.Exists(Path.Combine(_root, "dst", "tree", "a.txt")));
            Assert.IsTrue(File.Exists(Path.Combine(_root, "src", "tree", "a.txt")));
            Assert.AreEqual(600, Shared_Methods.FolderSize(Path.Combine(_root, "dst")));
        }

        [Test]
        public void MovesFolderTreeAndReachesHundred()
        {
            using (DirectoryCopier copier = Run(Mode.Move))
            {
                Assert.AreEqual(100, copier.ProgressBarValue);
            }
            Assert.AreEqual(3, Directory.GetFiles(Path.Combine(_root, "dst", "tree"), "*", SearchOption.AllDirectories).Length);
            Assert.IsFalse(Directory.Exists(Path.Combine(_root, "src", "tree")));
        }
    }
}
