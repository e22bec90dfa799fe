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
    }
}
