// A replacement for the maker's library EllaVanLib (its Windows Forms parts and its Windows shell browse
// dialogs), which can't be had here: only the members this library calls, written from their callers.
// FolderBrowser hands a folder or share browse on to Windows Forms' own FolderBrowserDialog; a computer
// or a directory container, which that dialog can't pick, is asked for by name in a small entry dialog.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EllaVanLib
{
    [Flags]
    public enum BrowseFlags
    {
        None = 0,
        RestrictToFileSystem = 0x0001,
        CSIDL_NODE_BROWSE_SERVER_ONLY = 0x0002,
        BrowseForComputer = 0x1000
    }

    // The shell's CSIDL root folders; the callers name the network folder three ways.
    public enum CsIdl
    {
        CSIDL_NETWORK = 0x0012,
        NETWORK = CSIDL_NETWORK,
        IDL_NETWORK = CSIDL_NETWORK
    }

    public class FolderBrowser
    {
        public string Title { get; set; }
        public BrowseFlags Flags { get; set; }
        public string DirectoryPath { get; private set; }
        public string DisplayName { get; private set; }

        public DialogResult ShowDialog(IWin32Window owner, CsIdl root)
        {
            DirectoryPath = string.Empty;
            DisplayName = string.Empty;
            if ((Flags & (BrowseFlags.BrowseForComputer | BrowseFlags.CSIDL_NODE_BROWSE_SERVER_ONLY)) != 0)
            {
                string name = string.Empty;
                DialogResult res = NameEntryDialog.Ask(owner, Title, Title, ref name);
                DisplayName = name;
                return res;
            }
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Title;
                dialog.ShowNewFolderButton = false;
                DialogResult res = dialog.ShowDialog(owner);
                DirectoryPath = dialog.SelectedPath;
                DisplayName = Path.GetFileName(dialog.SelectedPath);
                return res;
            }
        }
    }

    // A one-line entry dialog: a prompt, a text box, OK and Cancel.
    internal static class NameEntryDialog
    {
        public static DialogResult Ask(IWin32Window owner, string caption, string prompt, ref string text)
        {
            using (Form form = new Form())
            using (Label label = new Label())
            using (TextBox box = new TextBox())
            using (Button ok = new Button())
            using (Button cancel = new Button())
            {
                label.SetBounds(9, 9, 300, 30);
                label.Text = prompt;
                box.SetBounds(12, 42, 296, 20);
                box.Text = text;
                ok.SetBounds(152, 72, 75, 23);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                cancel.SetBounds(233, 72, 75, 23);
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                form.ClientSize = new Size(320, 105);
                form.Controls.AddRange(new Control[] { label, box, ok, cancel });
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.Text = caption;
                DialogResult res = form.ShowDialog(owner);
                text = box.Text.Trim();
                return res;
            }
        }
    }

    // A horizontal separator line.
    public class HLine : Label
    {
        public HLine()
        {
            AutoSize = false;
            Height = 2;
            BorderStyle = BorderStyle.Fixed3D;
        }
    }
}

namespace EllaVanLib.Controls
{
    // A small help image that shows its text as a tool tip.
    public class HelpIcon : PictureBox
    {
        readonly ToolTip _toolTip = new ToolTip();

        public string ToolTipText
        {
            get { return _toolTip.GetToolTip(this); }
            set { _toolTip.SetToolTip(this, value); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace BrowseInterop
{
    public enum BrowseResult
    {
        Ok,
        Cancel
    }

    // Browses for a directory container; the path is entered in EllaVanLib's entry dialog.
    public static class ContainerBrowser
    {
        public static DialogResult BrowseForContainer(IntPtr owner, string title, string text, ref string path)
        {
            return EllaVanLib.NameEntryDialog.Ask(Control.FromHandle(owner), title, text, ref path);
        }

        public static BrowseResult ToResult(DialogResult result)
        {
            return result == DialogResult.OK ? BrowseResult.Ok : BrowseResult.Cancel;
        }
    }
}

// Imported by NameUserControl and IPRangeUserControl; nothing in it is called.
namespace EllaVanLib.InterOp
{
}
