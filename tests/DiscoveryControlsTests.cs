using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using static sessioninterfaces.Tests.Ui;
using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.DiscoveryControls;
using sessioninterfaces.SharedObjectType;

namespace sessioninterfaces.Tests
{
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class DiscoveryControlsTests
    {
        static Form Host(Control control)
        {
            Form form = new Form();
            form.Controls.Add(control);
            form.Show();
            return form;
        }

        [Test]
        public void NameControlGivesBackTheTypedNameAsTheSourceType()
        {
            NameUserControl control = new NameUserControl();
            control.Initialize(new WindowsFileShareSource(@"\\fs1\a"));
            Find<TextBox>(control, "_nameBox").Text = @"  \\fs1\docs ";

            bool valid = true;
            Assert.IsEmpty(MessageBoxes.Answer(() => valid = control.ValidateSource()));
            Assert.IsTrue(valid);
            Assert.IsInstanceOf<WindowsFileShareSource>(control.Source);
            Assert.AreEqual(@"\\fs1\docs", ((NameSource)control.Source).Name);
        }

        // An empty computer name and a share path without the leading \\ are refused with a message.
        [Test]
        public void NameControlRefusesEmptyOrMalformedNames()
        {
            NameUserControl computer = new NameUserControl();
            Assert.Throws<Exception>(() => { object s = computer.Source; });
            computer.Initialize(new ComputerNameSource("pc1"));
            Find<TextBox>(computer, "_nameBox").Text = "   ";
            NameUserControl share = new NameUserControl();
            share.Initialize(new WindowsFileShareSource(@"\\fs1\a"));
            Find<TextBox>(share, "_nameBox").Text = @"fs1\docs";

            bool[] valid = { true, true };
            Assert.AreEqual(2, MessageBoxes.Answer(() =>
            {
                valid[0] = computer.ValidateSource();
                valid[1] = share.ValidateSource();
            }).Count);
            CollectionAssert.AreEqual(new[] { false, false }, valid);
        }

        [Test]
        public void IPRangeControlGivesBackTypedRangeAndItsExclusions()
        {
            List<IPRange> excluded = new List<IPRange>
            {
                new IPRange(new byte[] { 10, 0, 0, 3 }, new byte[] { 10, 0, 0, 4 }),
                new IPRange(new byte[] { 10, 0, 0, 6 }, new byte[] { 10, 0, 0, 6 })
            };
            IPRangeUserControl control = new IPRangeUserControl();
            control.Initialize(new IPRangeSource(new IPRange(new byte[] { 10, 0, 0, 1 }, new byte[] { 10, 0, 0, 9 }), excluded));
            Assert.AreEqual("10.0.0.9", Find<IPAddressControl>(control, "_ipEnd").Text);
            excluded.RemoveAt(1);
            Find<IPAddressControl>(control, "_ipStart").Text = "10.0.0.2";
            Find<IPAddressControl>(control, "_ipEnd").Text = "10.0.0.20";

            bool valid = false;
            Assert.IsEmpty(MessageBoxes.Answer(() => valid = control.ValidateSource()));
            Assert.IsTrue(valid);
            IPRangeSource source = (IPRangeSource)control.Source;
            Assert.AreEqual("10.0.0.2 - 10.0.0.20", source.IncludeRange.ToString());
            CollectionAssert.AreEqual(new[] { "10.0.0.3 - 10.0.0.4", "10.0.0.6 - 10.0.0.6" },
                source.ExcludeRanges.ConvertAll(r => r.ToString()));
        }

        // An empty start or an end before the start is refused and turns the Exclude button off,
        // whichever box is typed in.
        [Test]
        public void IPRangeControlRefusesEmptyOrReversedRange()
        {
            IPRangeUserControl control = new IPRangeUserControl();
            IPAddressControl start = Find<IPAddressControl>(control, "_ipStart");
            IPAddressControl end = Find<IPAddressControl>(control, "_ipEnd");
            Button exclude = Find<Button>(control, "_excludeButton");
            MethodInfo keyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);
            List<bool> valid = new List<bool>();

            Assert.AreEqual(2, MessageBoxes.Answer(() =>
            {
                end.Text = "10.0.0.9";
                valid.Add(control.ValidateSource());
                start.Text = "10.0.0.10";
                keyUp.Invoke(end, new object[] { new KeyEventArgs(Keys.D9) });
                valid.Add(control.ValidateSource());
            }).Count);
            CollectionAssert.AreEqual(new[] { false, false }, valid);
            Assert.IsFalse(exclude.Enabled);

            end.Text = "10.0.0.10";
            keyUp.Invoke(end, new object[] { new KeyEventArgs(Keys.D0) });
            Assert.IsTrue(exclude.Enabled);

            // Typing in the start box refreshes the button too.
            start.Text = "10.0.0.11";
            keyUp.Invoke(start, new object[] { new KeyEventArgs(Keys.D1) });
            Assert.IsFalse(exclude.Enabled);
            start.Text = "10.0.0.1";
            keyUp.Invoke(start, new object[] { new KeyEventArgs(Keys.D1) });
            Assert.IsTrue(exclude.Enabled);
        }

        // A range wider than the limit asks first (answered No here); a narrower one does not ask.
        [Test]
        public void IPRangeControlAsksBeforeAWideRange()
        {
            IPRangeUserControl control = new IPRangeUserControl();
            control.Initialize(new IPRangeSource(new IPRange(new byte[] { 10, 0, 0, 1 }, new byte[] { 10, 0, 1, 0 }), null));
            bool[] accepted = { false, true };

            Assert.IsEmpty(MessageBoxes.Answer(() => accepted[0] = control.ValidateRangeSize(1000)));
            Assert.AreEqual(1, MessageBoxes.Answer(() => accepted[1] = control.ValidateRangeSize(100)).Count);
            CollectionAssert.AreEqual(new[] { true, false }, accepted);
        }

        [Test]
        public void FileControlGivesBackAnExistingFile()
        {
            string first = Path.GetTempFileName(), second = Path.GetTempFileName();
            try
            {
                FileUserControl control = new FileUserControl();
                control.Initialize(new FilePathSource(first));
                Assert.AreEqual(first, control.FileName);
                Find<TextBox>(control, "m_filePathTextBox").Text = second;

                bool valid = false;
                Assert.IsEmpty(MessageBoxes.Answer(() => valid = control.ValidateSource()));
                Assert.IsTrue(valid);
                Assert.AreEqual(second, ((FilePathSource)control.Source).Path);
            }
            finally
            {
                File.Delete(first);
                File.Delete(second);
            }
        }

        [Test]
        public void FileControlRefusesEmptyOrMissingFile()
        {
            FileUserControl control = new FileUserControl();
            control.Initialize(new FilePathSource(""));
            List<bool> valid = new List<bool>();

            Assert.AreEqual(2, MessageBoxes.Answer(() =>
            {
                valid.Add(control.ValidateSource());
                control.Initialize(new FilePathSource(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt")));
                valid.Add(control.ValidateSource());
            }).Count);
            CollectionAssert.AreEqual(new[] { false, false }, valid);
        }

        // The server name typed and the "all shares" box reach the source; without all shares a
        // path is needed, and an empty server name is refused.
        [Test]
        public void FileServerControlGivesBackServerAndShareChoice()
        {
            WindowsFileServerSource given = new WindowsFileServerSource { ServerName = "fs1" };
            FileServerUserControl control = new FileServerUserControl();
            control.Initialize(given);
            TextBox server = Find<TextBox>(control, "m_serverNameTextBox");
            server.Text = "fs2";

            List<bool> valid = new List<bool>();
            Assert.IsEmpty(MessageBoxes.Answer(() => valid.Add(control.ValidateSource())));
            Assert.AreEqual("fs2", ((WindowsFileServerSource)control.Source).ServerName);

            Find<CheckBox>(control, "m_auditAllSharesCheckBox").Checked = false;
            Assert.IsFalse(((WindowsFileServerSource)control.Source).AuditAllShares);
            Assert.AreEqual(2, MessageBoxes.Answer(() =>
            {
                valid.Add(control.ValidateSource());
                control.Initialize(new WindowsFileServerSource { ServerName = " " });
                valid.Add(control.ValidateSource());
            }).Count);
            CollectionAssert.AreEqual(new[] { true, false, false }, valid);
        }

        // Remove takes the selected path out of the list and the source (it once opened the
        // picker that belongs to Add: the timer closes any such dialog so the test cannot hang).
        [Test]
        public void FileServerControlRemoveButtonRemovesTheSelectedPath()
        {
            WindowsFileServerSource given = new WindowsFileServerSource("fs1", @"\\fs1\a");
            given.AddUncPath(@"\\fs1\b");
            FileServerUserControl control = new FileServerUserControl();
            control.Initialize(given);
            using (Form form = Host(control))
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                        if (open is ComputerPickerDialog)
                            open.Close();
                };
                timer.Start();
                ListBox list = Find<ListBox>(control, "m_sharesListBox");
                list.SelectedIndex = 0;
                Find<Button>(control, "m_removeFromListButton").PerformClick();

                CollectionAssert.AreEqual(new[] { @"\\fs1\b" }, list.Items);
                CollectionAssert.AreEqual(new[] { @"\b" }, given.UncPathTails);
            }
        }

        // What is typed reaches the source, and a second control initialized from it shows it all
        // again (the password is kept encrypted and shown decrypted).
        [Test]
        public void NetAppControlGivesBackWhatWasTyped()
        {
            NetAppSettingsUserControl control = new NetAppSettingsUserControl();
            NetAppSettingsUserControl reopened = new NetAppSettingsUserControl();
            using (Form form = Host(control))
            using (Form other = Host(reopened))
            {
                control.Initialize(new NetAppFileServerSource { ServerName = "old", ConType = NetAppFileServerSource.ConnectionType.Https });
                Assert.AreEqual("old", Find<TextBox>(control, "m_txtServerName").Text);
                Assert.AreEqual(1, Find<ComboBox>(control, "m_cbConnectionType").SelectedIndex);

                Find<TextBox>(control, "m_txtServerName").Text = "na1, na2";
                Find<TextBox>(control, "m_txtLogin").Text = @"dom\adm";
                Find<TextBox>(control, "m_txtPassword").Text = "s3cret";
                Find<TextBox>(control, "m_txtSharePath").Text = "/vol/v1/logs";
                Find<TextBox>(control, "m_txtLocalIndexPath").Text = @"C:\idx";
                Find<ComboBox>(control, "m_cbConnectionType").SelectedIndex = 2;

                NetAppFileServerSource source = (NetAppFileServerSource)control.Source;
                CollectionAssert.AreEqual(new[] { "na1", "na2" }, source.NetAppFilerList);
                Assert.AreEqual(@"dom\adm", source.Login);
                Assert.AreNotEqual("s3cret", source.Password);
                Assert.AreEqual("/vol/v1/logs", source.ShareLogPath);
                Assert.AreEqual(@"C:\idx", source.LocalLogPath);
                Assert.AreEqual(NetAppFileServerSource.ConnectionType.Http, source.ConType);

                reopened.Initialize(source);
                Assert.AreEqual("na1,na2", Find<TextBox>(reopened, "m_txtServerName").Text);
                Assert.AreEqual("s3cret", Find<TextBox>(reopened, "m_txtPassword").Text);
                Assert.AreEqual(2, Find<ComboBox>(reopened, "m_cbConnectionType").SelectedIndex);
            }
        }

        class BlockingVerifier : INetAppVerifier
        {
            public readonly System.Threading.ManualResetEvent Started = new System.Threading.ManualResetEvent(false);
            public volatile bool Stopped;

            public NetAppReport VerifyNetApp(NetAppFileServerSource source)
            {
                Started.Set();
                try { System.Threading.Thread.Sleep(3000); }
                catch (System.Threading.ThreadAbortException) { Stopped = true; }
                return new NetAppReport();
            }
        }

        // Closing the dialog while a verification runs stops it, the verifier's call too.
        [Test]
        public void NetAppVerificationStopsWhenTheControlIsDisposed()
        {
            BlockingVerifier verifier = new BlockingVerifier();
            NetAppSettingsUserControl control = new NetAppSettingsUserControl();
            using (Form form = Host(control))
            {
                control.Initialize(new NetAppFileServerSource { ServerName = "na1" }, verifier);
                Find<Button>(control, "m_btnVerify").PerformClick();
                Assert.IsTrue(verifier.Started.WaitOne(3000));
            }
            for (int i = 0; i < 20 && !verifier.Stopped; i++) System.Threading.Thread.Sleep(100);
            Assert.IsTrue(verifier.Stopped);
        }

        [Test]
        public void ComputerPickerOkEnabledOnlyWithAName()
        {
            using (ComputerPickerDialog dialog = new ComputerPickerDialog(new ISharedObjectType("UNC Path", null)))
            {
                Button ok = Find<Button>(dialog, "btnOk");
                TextBox name = Find<TextBox>(dialog, "textBox1");
                Assert.IsFalse(ok.Enabled);
                name.Text = "   ";
                Assert.IsFalse(ok.Enabled);
                name.Text = @"\\fs1\docs";
                Assert.IsTrue(ok.Enabled);
                name.Text = "";
                Assert.IsFalse(ok.Enabled);
            }
        }
    }
}
