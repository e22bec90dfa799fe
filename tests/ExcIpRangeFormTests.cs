using System.Collections.Generic;
using System.Windows.Forms;
using NUnit.Framework;
using static sessioninterfaces.Tests.Ui;
using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.DiscoveryControls;

namespace sessioninterfaces.Tests
{
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class ExcIpRangeFormTests
    {
        static void Add(Form form, string start, string end)
        {
            Find<IPAddressControl>(form, "txtStartIP").Text = start;
            Find<IPAddressControl>(form, "txtEndIP").Text = end;
            Find<Button>(form, "btnSelectPath").PerformClick();
        }

        // Given ranges are kept, typed ones added, a selected one removed, and OK gives them back.
        [Test]
        public void TakesAndGivesBackRanges()
        {
            List<IPRange> given = new List<IPRange> { new IPRange(new byte[] { 10, 0, 0, 1 }, new byte[] { 10, 0, 0, 5 }) };
            using (ExcIpRangeForm form = new ExcIpRangeForm(given))
            {
                form.Show();
                Add(form, "10.0.0.7", "10.0.0.7");
                Add(form, "192.168.1.10", "192.168.1.20");
                Assert.AreEqual("...", Find<IPAddressControl>(form, "txtStartIP").Text);
                Find<ListView>(form, "listView").Items[1].Selected = true;
                Find<Button>(form, "btnRemoveRange").PerformClick();
                Find<Button>(form, "btnAddRange").PerformClick();

                Assert.AreEqual(DialogResult.OK, form.DialogResult);
                CollectionAssert.AreEqual(new[] { "10.0.0.1 - 10.0.0.5", "192.168.1.10 - 192.168.1.20" },
                    form.IPRanges.ConvertAll(r => r.ToString()));
                Assert.AreEqual(1, given.Count);
            }
        }

        // An empty start, an end before the start and a range already listed are each refused
        // with a message.
        [Test]
        public void RefusesMalformedAndRepeatedRanges()
        {
            using (ExcIpRangeForm form = new ExcIpRangeForm(null))
            {
                form.Show();
                Add(form, "10.0.0.1", "10.0.0.5");
                Assert.AreEqual(3, MessageBoxes.Answer(() =>
                {
                    Add(form, "", "10.0.0.5");
                    Add(form, "10.0.0.9", "10.0.0.8");
                    Add(form, "10.0.0.1", "10.0.0.5");
                }).Count);
                Assert.AreEqual(1, Find<ListView>(form, "listView").Items.Count);
                CollectionAssert.AreEqual(new[] { "10.0.0.1 - 10.0.0.5" }, form.IPRanges.ConvertAll(r => r.ToString()));
            }
        }
    }
}
