using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using EllaVanLib.Common;
using NUnit.Framework;
using static sessioninterfaces.Tests.Ui;
using sessioninterfaces.Common;
using sessioninterfaces.Controls;

namespace sessioninterfaces.Tests
{
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class SmtpAndLabelsTests
    {
        [Test]
        public void SmtpSettingsShownAreReadBack()
        {
            using (AdvancedSmtpSettings control = new AdvancedSmtpSettings())
            {
                control.SmtpSettings = new SmtpSettings { Login = @"corp\mailer", Password = "p@ss w0rd", UseAuthentication = true, UseSSL = true, UseSSLImplicit = true };
                SmtpSettings read = control.SmtpSettings;

                Assert.AreEqual(@"corp\mailer", read.Login);
                Assert.AreEqual("p@ss w0rd", read.Password);
                Assert.IsTrue(read.UseAuthentication && read.UseSSL && read.UseSSLImplicit);
                EllaVanLib.Controls.HelpIcon help = Find<EllaVanLib.Controls.HelpIcon>(control, "helpIcon1");
                Assert.IsNotNull(help.Image);
                Assert.IsNotEmpty(help.ToolTipText);
            }
        }

        // The credential fields follow the authentication box and the implicit SSL box follows the
        // SSL box, whether the settings set them or the user checks them.
        [Test]
        public void CredentialsAndImplicitSslFollowTheirBoxes()
        {
            using (AdvancedSmtpSettings control = new AdvancedSmtpSettings())
            {
                Control panel = Find<Panel>(control, "panel1");
                CheckBox implicitSsl = Find<CheckBox>(control, "cbUseSSLImplicit");
                control.SmtpSettings = new SmtpSettings { Login = "mailer", UseAuthentication = true, UseSSL = true };
                Assert.IsTrue(panel.Enabled && implicitSsl.Enabled);

                control.SmtpSettings = new SmtpSettings { Login = string.Empty, Password = string.Empty };
                Assert.IsFalse(panel.Enabled || implicitSsl.Enabled);

                Find<CheckBox>(control, "cbCredRequired").Checked = true;
                Find<CheckBox>(control, "cbUseSSL").Checked = true;
                Assert.IsTrue(panel.Enabled && implicitSsl.Enabled);
                Find<CheckBox>(control, "cbUseSSL").Checked = false;
                Assert.IsFalse(implicitSsl.Enabled);
            }
        }

        static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
                Application.DoEvents();
        }

        [Test]
        public void BlinkingLabelAlternatesUntilStopped()
        {
            using (Form form = new Form())
            {
                BlinkingLabel label = new BlinkingLabel { Interval = 20, BlinkColor = Color.White, BlinkColorAlt = Color.Red };
                form.Controls.Add(label);
                form.Show();
                Pump(100);
                Assert.AreEqual(SystemColors.Control, label.BackColor);

                label.Start();
                bool sawWhite = false, sawRed = false;
                Stopwatch watch = Stopwatch.StartNew();
                while (!(sawWhite && sawRed) && watch.ElapsedMilliseconds < 3000)
                {
                    Application.DoEvents();
                    sawWhite |= label.BackColor == Color.White;
                    sawRed |= label.BackColor == Color.Red;
                }
                Assert.IsTrue(sawWhite && sawRed);

                label.Stop();
                Color stopped = label.BackColor;
                Pump(200);
                Assert.AreEqual(stopped, label.BackColor);
            }
        }

        class ProbeLink : LabelLinkView
        {
            public Cursor Shown { get { return OverrideCursor; } }
            public void Hover() { OnMouseEnter(EventArgs.Empty); OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0)); }
        }

        // Custom shows the chosen cursor, LabelStyle the cursor it entered with, Default the link's own.
        [Test]
        public void LinkHoverCursorFollowsStyle()
        {
            using (ProbeLink custom = new ProbeLink { Style = LabelLinkView.LabelHoverStyle.Custom, HoverCursor = Cursors.IBeam })
            using (ProbeLink label = new ProbeLink { Style = LabelLinkView.LabelHoverStyle.LabelStyle, HoverCursor = Cursors.IBeam })
            using (ProbeLink plain = new ProbeLink { Style = LabelLinkView.LabelHoverStyle.Default, HoverCursor = Cursors.IBeam })
            {
                Cursor.Current = Cursors.Cross;
                custom.Hover();
                label.Hover();
                plain.Hover();

                Assert.AreEqual(Cursors.IBeam, custom.Shown);
                Assert.AreEqual(Cursors.Cross, label.Shown);
                Assert.AreNotEqual(Cursors.IBeam, plain.Shown);
            }
        }

        [Test]
        public void ImagesAreFoundByTheirKeyOnce()
        {
            string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();
            Bitmap one = new Bitmap(1, 1), two = new Bitmap(2, 2);
            ImagesLibrary.Add(first, one);
            ImagesLibrary.Add(second, two);

            Assert.AreSame(one, ImagesLibrary.GetValue(first));
            Assert.AreSame(two, ImagesLibrary.GetValue(second));
            Assert.IsFalse(ImagesLibrary.ContainsKey(Guid.NewGuid().ToString()));
            Assert.IsNull(ImagesLibrary.GetValue(Guid.NewGuid().ToString()));
            Assert.Throws<ArgumentException>(() => ImagesLibrary.Add(first, two));
        }

        class OnlyOne
        {
            private OnlyOne() { }
        }

        class Open
        {
        }

        // The one instance is made through the private constructor; a class without one can't be made.
        [Test]
        public void SingletonGivesTheSameInstance()
        {
            Assert.IsNotNull(Singleton<OnlyOne>.Instance);
            Assert.AreSame(Singleton<OnlyOne>.Instance, Singleton<OnlyOne>.Instance);
            Assert.Throws<TypeInitializationException>(() => { object o = Singleton<Open>.Instance; });
        }
    }
}
