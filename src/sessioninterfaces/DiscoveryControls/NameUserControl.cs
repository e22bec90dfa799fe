/*
 * Edits the single name of a NameSource-derived source and rebuilds a source of the same type from
 * the text box. Initialize must run first: it fills the box and hint, sets the label text and
 * layout by source type, and hides Choose for SQL instance sources. It also records the type that
 * Source later instantiates, and sets the flags and title of the folder browser that the Choose
 * button opens.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using EllaVanLib;
using System.Diagnostics.CodeAnalysis;
using System.Management;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices;
using System.IO;
using System.Security;
using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.Properties;
using sessioninterfaces.DiscoveryControls;
using EllaVanLib.InterOp;

namespace sessioninterfaces.DiscoveryControls
{
    public partial class NameUserControl : UserControl, ISharedObjectSourceUserControl
    {
        string _errorMessageCaption = ResourceAssets.Text24();
        Type _sourceType;
        FolderBrowser _folderBrowserDialog = new FolderBrowser();

        public NameUserControl()
        {
            InitializeComponent();
        }

        public string ErrorMessageCaption
        {
            get { return _errorMessageCaption; }
            set { _errorMessageCaption = value; }
        }

        public void Initialize(NameSource source)
        {
            _nameBox.Text = source.Name;
            _hintLabel.Text = source.Hint;
            // Labels match on the exact type, so a subclass of either type gets the generic Name
            // label, unlike the is checks below.
            if (source.GetType() == typeof(WindowsFileShareSource))
            {
                _nameLabel.Text = sessioninterfaces.Properties.DiscoveryRes.Path;
            }
            else if (source.GetType() == typeof(ComputerNameSource))
            {
                _nameLabel.Text = DiscoveryRes.ComputerName;
                _nameBox.Width = 226;
                _nameBox.Left = 90;
            }
            else
            {
                _nameLabel.Text = sessioninterfaces.Properties.DiscoveryRes.Name;
            }
            _chooseButton.Visible = source is SQLInstanceSource ? false : true;
            if (!_chooseButton.Visible)
            {
                // With no button beside it, the box takes the hint label's width.
                _nameBox.Width = _hintLabel.Width;
            }
            _sourceType = source.GetType();
            // File shares browse folders with no flags; every other source type browses for
            // computers.
            _folderBrowserDialog.Flags = source is WindowsFileShareSource ? BrowseFlags.None : BrowseFlags.BrowseForComputer;
            if (source is ComputerNameSource)
            {
                _folderBrowserDialog.Title = DiscoveryRes.FolderBrowserWindowsServer;
            }
            else if (source is WindowsFileShareSource)
            {
                _folderBrowserDialog.Title = DiscoveryRes.FolderBrowserFileShare;
            }
        }

        public SharedObjectSource Source
        {
            get
            {
                if (_sourceType == null)
                    throw new Exception(Strings.UninitializedObjectReference);
                // The stored type needs a public parameterless constructor; only the trimmed name
                // is carried into the new source, not the hint.
                NameSource source = (NameSource)Activator.CreateInstance(_sourceType);
                source.Name = _nameBox.Text.Trim();
                return source;
            }
        }

        public bool ValidateSource()
        {
            string msg;
            if (Source.Validate(out msg))
            {
                return true;
            }

            MessageBox.Show(msg, ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        private void _chooseButton_Click(object sender, EventArgs e)
        {
            // The browser opens at the network folder; when the selection has no file system path,
            // such as a computer, its display name is used instead.
            if (_folderBrowserDialog.ShowDialog(FindForm(), CsIdl.NETWORK) == DialogResult.OK)
                _nameBox.Text = string.IsNullOrEmpty(_folderBrowserDialog.DirectoryPath) ? _folderBrowserDialog.DisplayName : _folderBrowserDialog.DirectoryPath;
        }
    }
}
