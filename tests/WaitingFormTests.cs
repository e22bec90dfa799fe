using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace sessioninterfaces.Tests
{
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class WaitingFormTests
    {
        [Test]
        public void ClosingStopsTheAnimation()
        {
            WaitingForm form = new WaitingForm();
            ProgressIndicator indicator = (ProgressIndicator)form.Controls["progressAnimatorNotification"];
            bool runningAfterClose = true;
            form.FormClosed += delegate { runningAfterClose = indicator.IsRunning; };
            form.Show();
            Assert.IsTrue(indicator.IsRunning);
            form.Close();
            Assert.IsFalse(runningAfterClose);
        }

        [Test]
        public void DescriptionShownAndCancelReachesTheCaller()
        {
            using (WaitingForm form = new WaitingForm())
            {
                int cancels = 0;
                form.CancelClicked += delegate { cancels++; };
                form.Show();
                Button cancel = (Button)form.Controls["buttonCancel"];
                Assert.IsFalse(cancel.Visible);

                form.DescriptionText = "Copying 3 files";
                form.ShowCancel = true;
                cancel.PerformClick();

                Assert.AreEqual("Copying 3 files", form.Controls["textBoxDescription"].Text);
                Assert.IsTrue(cancel.Visible);
                Assert.AreEqual(1, cancels);
            }
        }

        // Alt+F4 cancels the user close it causes; the next close is let through.
        [Test]
        public void AltF4DoesNotCloseTheForm()
        {
            using (WaitingForm form = new WaitingForm())
            {
                int closed = 0;
                form.FormClosed += delegate { closed++; };
                form.Show();
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new KeyEventArgs(Keys.Alt | Keys.F4) });
                form.Close();
                Assert.AreEqual(0, closed);
                Assert.IsTrue(form.Visible);
                Assert.IsTrue(((ProgressIndicator)form.Controls["progressAnimatorNotification"]).IsRunning);

                form.Close();
                Assert.AreEqual(1, closed);
            }
        }
    }
}
