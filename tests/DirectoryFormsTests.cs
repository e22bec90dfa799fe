using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using static sessioninterfaces.Tests.Ui;
using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.DiscoveryControls;

namespace sessioninterfaces.Tests
{
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class DirectoryFormsTests
    {
        // Runs an action that opens the container entry dialog, types the path into it and accepts it
        // (or cancels it when path is null).
        static void EnterContainer(string path, Action action)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        if (form.Modal && form.Text == sessioninterfaces.Properties.DiscoveryRes.BrowseContainerTitle)
                        {
                            form.Controls.OfType<TextBox>().First().Text = path ?? string.Empty;
                            (path == null ? form.CancelButton : form.AcceptButton).PerformClick();
                        }
                };
                timer.Start();
                action();
            }
        }

        static ComputersFromADForm AdForm(string checkedButton, string control, string name)
        {
            List<DiscoverySharedObject> existing = new List<DiscoverySharedObject>
            {
                new DiscoverySharedObject(null, new ADDomainSource("Corp.Local", ComputerType.Workstations)),
                new DiscoverySharedObject(null, new OUSource("corp.local/Sales", ComputerType.Workstations)),
                new DiscoverySharedObject(null, new ComputerNameSource("ws01"))
            };
            ComputersFromADForm form = new ComputersFromADForm(existing);
            form.Show();
            Find<RadioButton>(form, checkedButton).Checked = true;
            Find<TextBox>(Find<ADUserControl>(form, control), "_nameBox").Text = name;
            return form;
        }

        [Test]
        public void AdFormGivesBackTheCheckedSourceTrimmed()
        {
            using (ComputersFromADForm form = AdForm("rbOU", "ouUserControl", "  corp.local/Support "))
            {
                Assert.IsFalse(Find<ADUserControl>(form, "dmnUserControl").Enabled);
                Assert.IsTrue(Find<ADUserControl>(form, "ouUserControl").Enabled);
                Find<Button>(form, "okButton").PerformClick();

                Assert.AreEqual(DialogResult.OK, form.DialogResult);
                Assert.AreEqual(new OUSource("corp.local/Support", ComputerType.None), form.Source);
            }
        }

        // A name already collected (in any case) or an empty one is refused with a message.
        [Test]
        public void AdFormRefusesExistingOrEmptyName()
        {
            foreach (string name in new[] { "corp.local", "  " })
                using (ComputersFromADForm form = AdForm("rbDomain", "dmnUserControl", name))
                {
                    List<string> boxes = MessageBoxes.Answer(() => Find<Button>(form, "okButton").PerformClick());

                    Assert.AreEqual(1, boxes.Count, name);
                    Assert.AreNotEqual(DialogResult.OK, form.DialogResult, name);
                }
        }

        // Only site and domain names can be browsed for; without Active Directory the current
        // domain can't be found, which is reported and leaves the name as it was.
        [Test]
        public void DomainBrowseWithoutDirectoryReportsAndKeepsName()
        {
            using (ComputersFromADForm form = AdForm("rbDomain", "dmnUserControl", "typed.local"))
            {
                ADUserControl domain = Find<ADUserControl>(form, "dmnUserControl");
                Assert.IsTrue(Find<Button>(domain, "_browseButton").Visible);
                Assert.IsFalse(Find<Button>(Find<ADUserControl>(form, "ouUserControl"), "_browseButton").Visible);

                List<string> boxes = MessageBoxes.Answer(() => Find<Button>(domain, "_browseButton").PerformClick());

                Assert.AreEqual(1, boxes.Count);
                Assert.AreEqual(new ADDomainSource("typed.local", ComputerType.None), form.Source);
            }
        }

        // Without Active Directory the tree holds the one domain node and no sites; OK needs a site.
        [Test]
        public void SiteFormGivesBackOnlyAChosenSite()
        {
            using (SelectSiteForm form = new SelectSiteForm())
            {
                form.Show();
                TreeView tree = Find<TreeView>(form, "ComponentSelectionTreeView");
                Assert.AreEqual(1, tree.Nodes.Count);
                Assert.AreEqual(0, tree.Nodes[0].Nodes.Count);

                tree.SelectedNode = tree.Nodes[0];
                List<string> boxes = MessageBoxes.Answer(() => Find<Button>(form, "OKButton").PerformClick());
                Assert.AreEqual(1, boxes.Count);
                Assert.IsNull(form.SiteName);
                Assert.AreNotEqual(DialogResult.OK, form.DialogResult);

                // A site node as the directory search adds it.
                TreeNode site = new TreeNode("Branch") { Tag = @"corp.local\Branch", ImageIndex = 1 };
                tree.Nodes[0].Nodes.Add(site);
                tree.SelectedNode = site;
                Find<Button>(form, "OKButton").PerformClick();
                Assert.AreEqual(@"corp.local\Branch", form.SiteName);
                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
        }

        [Test]
        public void ExcludedContainersAreListedAddedAndGivenBack()
        {
            using (ExcludeContainerForm form = new ExcludeContainerForm())
            {
                form.Show();
                form.ExcludeContainers = new EllaVanLib.HashSet<string> { "corp.local/Old", "corp.local/Test" };
                Button browse = Find<Button>(form, "btnBrowse");

                EnterContainer("corp.local/Lab", () => browse.PerformClick());
                EnterContainer(null, () => browse.PerformClick());

                CollectionAssert.AreEquivalent(new[] { "corp.local/Old", "corp.local/Test", "corp.local/Lab" }, form.ExcludeContainers);
            }
        }

        // A container already listed (in any case) is refused with a message; Remove takes the
        // selected one and is enabled only while the list has a selection.
        [Test]
        public void ExcludedContainerDuplicateRefusedAndSelectedRemoved()
        {
            using (ExcludeContainerForm form = new ExcludeContainerForm())
            {
                form.Show();
                form.ExcludeContainers = new EllaVanLib.HashSet<string> { "corp.local/Old", "corp.local/Test" };
                Button remove = Find<Button>(form, "btnRemove");
                ListView list = Find<ListView>(form, "listView");
                Assert.IsFalse(remove.Enabled);

                List<string> boxes = MessageBoxes.Answer(() => EnterContainer("CORP.LOCAL/old", () => Find<Button>(form, "btnBrowse").PerformClick()));
                Assert.AreEqual(1, boxes.Count);

                list.Focus();
                list.Items[0].Selected = true;
                Assert.IsTrue(remove.Enabled);
                remove.PerformClick();

                CollectionAssert.AreEquivalent(new[] { "corp.local/Test" }, form.ExcludeContainers);
            }
        }
    }
}
