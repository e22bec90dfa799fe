using System.Windows.Forms;

namespace sessioninterfaces.Tests
{
    static class Ui
    {
        // The control of that name anywhere inside the owner.
        public static T Find<T>(Control owner, string name) where T : Control
        {
            return (T)owner.Controls.Find(name, true)[0];
        }
    }
}
