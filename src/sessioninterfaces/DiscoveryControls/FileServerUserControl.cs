/*
 * Lets the user name one file server and choose to include all its shared paths or only a
 * hand-built list of UNC paths, writing each change straight into a WindowsFileServerSource.
 * Initialize binds that source and fills the controls from it, and it must run before any event
 * handler fires, because every handler reads or writes the bound source. Typing in or browsing to
 * a server name updates the source's ServerName through the text box's TextChanged handler. The
 * Add, Edit and Remove buttons keep the list box and the source's UNC paths in step. When the
 * control gets a parent, it stretches its own height and the list's height to the parent's client
 * area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;

using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.SharedObjectType;
using sessioninterfaces.Properties;


namespace sessioninterfaces.DiscoveryControls
{
    /// <summary>
    /// Hosts the file-server source editor; the ISharedObjectSourceUserControl members expose the
    /// bound source, its validation and the caption used for error boxes.
    /// </summary>
    public class FileServerUserControl : UserControl, ISharedObjectSourceUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_serverNameLabel;
        private System.Windows.Forms.Label m_serverPathLabel;
        private System.Windows.Forms.TextBox m_serverNameTextBox;
        private System.Windows.Forms.Button m_browseButton;
        private System.Windows.Forms.Button m_addToListButton;
        private System.Windows.Forms.Button m_removeFromListButton;
        private System.Windows.Forms.ListBox m_sharesListBox;
        private System.Windows.Forms.CheckBox m_auditAllSharesCheckBox;
        private System.Windows.Forms.Button m_editUncPathButton;

        /// <summary>
        /// The source being edited, which is null until Initialize runs; Source returns this same
        /// object, so every handler edit is visible to the caller without any copy step.
        /// </summary>
        WindowsFileServerSource m_fileServerSource;
        /// <summary>
        /// Default caption for validation error boxes; callers may replace it through
        /// ErrorMessageCaption.
        /// </summary>
        string m_errMessageCaption = ResourceAssets.Text24();
        /// <summary>
        /// One browser instance is kept for the control's lifetime; Initialize sets its flags and,
        /// for some source kinds, its title.
        /// </summary>
        EllaVanLib.FolderBrowser m_folderBrowser = new EllaVanLib.FolderBrowser();

        public FileServerUserControl()
        {
            InitializeComponent();
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }
        void InitializeComponent ()
        {
            this.m_serverNameLabel = new System.Windows.Forms.Label();
            this.m_serverPathLabel = new System.Windows.Forms.Label();
            this.m_serverNameTextBox = new System.Windows.Forms.TextBox();
            this.m_browseButton = new System.Windows.Forms.Button();
            this.m_addToListButton = new System.Windows.Forms.Button();
            this.m_removeFromListButton = new System.Windows.Forms.Button();
            this.m_sharesListBox = new System.Windows.Forms.ListBox();
            this.m_auditAllSharesCheckBox = new System.Windows.Forms.CheckBox();
            this.m_editUncPathButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_serverNameLabel
            // 
            this.m_serverNameLabel.AutoSize = true;
            this.m_serverNameLabel.Location = new System.Drawing.Point(41, 25);
            this.m_serverNameLabel.Name = "m_serverNameLabel";
            this.m_serverNameLabel.Size = new System.Drawing.Size(216, 13);
            this.m_serverNameLabel.TabIndex = 19;
            this.m_serverNameLabel.Text = "(no spaces allowed, max length - 15 symbols)";
            // 
            // m_serverPathLabel
            // 
            this.m_serverPathLabel.AutoSize = true;
            this.m_serverPathLabel.Location = new System.Drawing.Point(3, 5);
            this.m_serverPathLabel.Name = "m_serverPathLabel";
            this.m_serverPathLabel.Size = new System.Drawing.Size(38, 13);
            this.m_serverPathLabel.TabIndex = 18;
            this.m_serverPathLabel.Text = "Server";
            // 
            // m_serverNameTextBox
            // 
            this.m_serverNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_serverNameTextBox.Location = new System.Drawing.Point(44, 2);
            this.m_serverNameTextBox.Name = "m_serverNameTextBox";
            this.m_serverNameTextBox.Size = new System.Drawing.Size(303, 20);
            this.m_serverNameTextBox.TabIndex = 0;
            // Pushes every text change into the source's ServerName, so the server name is never
            // read back from the box later; this handler needs m_fileServerSource to be set
            // already.
            this.m_serverNameTextBox.TextChanged += delegate(object s, EventArgs e2) { m_fileServerSource.ServerName = m_serverNameTextBox.Text; };
            // 
            // m_browseButton
            // 
            this.m_browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_browseButton.Location = new System.Drawing.Point(353, 0);
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.Size = new System.Drawing.Size(75, 23);
            this.m_browseButton.TabIndex = 20;
            this.m_browseButton.Text = "&Browse...";
            this.m_browseButton.UseVisualStyleBackColor = true;
            this.m_browseButton.Click += new System.EventHandler(this.m_browseButton_Click);
            // 
            // m_addToListButton
            // 
            this.m_addToListButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // Add, Remove, Edit and the list start disabled to match the checkbox's initial
            // checked state; the CheckedChanged handler keeps them in step afterwards.
            this.m_addToListButton.Enabled = false;
            this.m_addToListButton.Location = new System.Drawing.Point(353, 127);
            this.m_addToListButton.Name = "m_addToListButton";
            this.m_addToListButton.Size = new System.Drawing.Size(75, 23);
            this.m_addToListButton.TabIndex = 66;
            this.m_addToListButton.Text = "&Add";
            this.m_addToListButton.UseVisualStyleBackColor = true;
            this.m_addToListButton.Click += new System.EventHandler(this.m_addToListButton_Click);
            // 
            // m_removeFromListButton
            // 
            this.m_removeFromListButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_removeFromListButton.Enabled = false;
            this.m_removeFromListButton.Location = new System.Drawing.Point(353, 69);
            this.m_removeFromListButton.Name = "m_removeFromListButton";
            this.m_removeFromListButton.Size = new System.Drawing.Size(75, 23);
            this.m_removeFromListButton.TabIndex = 65;
            this.m_removeFromListButton.Text = "&Remove";
            this.m_removeFromListButton.UseVisualStyleBackColor = true;
            this.m_removeFromListButton.Click += new System.EventHandler(this.m_removeFromListButton_Click);
            // 
            // m_sharesListBox
            // 
            this.m_sharesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_sharesListBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_sharesListBox.Enabled = false;
            this.m_sharesListBox.FormattingEnabled = true;
            this.m_sharesListBox.Location = new System.Drawing.Point(6, 69);
            this.m_sharesListBox.Name = "m_sharesListBox";
            this.m_sharesListBox.Size = new System.Drawing.Size(341, 225);
            this.m_sharesListBox.TabIndex = 64;
            // 
            // m_auditAllSharesCheckBox
            // 
            this.m_auditAllSharesCheckBox.AutoSize = true;
            // Starts checked, meaning all shares are included and the hand-built list is locked.
            this.m_auditAllSharesCheckBox.Checked = true;
            this.m_auditAllSharesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_auditAllSharesCheckBox.Location = new System.Drawing.Point(6, 46);
            this.m_auditAllSharesCheckBox.Name = "m_auditAllSharesCheckBox";
            this.m_auditAllSharesCheckBox.Size = new System.Drawing.Size(124, 17);
            this.m_auditAllSharesCheckBox.TabIndex = 63;
            this.m_auditAllSharesCheckBox.Text = "Include all shared paths";
            this.m_auditAllSharesCheckBox.UseVisualStyleBackColor = true;
            // Checked locks the list (grey background, buttons disabled) and unchecked unlocks it
            // (white background, buttons enabled); either way the selection is cleared and the
            // flag is written into the source as AuditAllShares.
            this.m_auditAllSharesCheckBox.CheckedChanged += delegate(object s, EventArgs e2) {
                m_sharesListBox.Enabled = !m_auditAllSharesCheckBox.Checked; 
                m_sharesListBox.BackColor = m_auditAllSharesCheckBox.Checked ? SystemColors.Control : Color.White;
                m_removeFromListButton.Enabled = !m_auditAllSharesCheckBox.Checked; 
                m_addToListButton.Enabled = !m_auditAllSharesCheckBox.Checked; 
                m_editUncPathButton.Enabled = !m_auditAllSharesCheckBox.Checked; 
                m_sharesListBox.SelectedIndex = -1; m_fileServerSource.AuditAllShares = m_auditAllSharesCheckBox.Checked; 
            };
            // 
            // m_editUncPathButton
            // 
            this.m_editUncPathButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_editUncPathButton.Enabled = false;
            this.m_editUncPathButton.Location = new System.Drawing.Point(353, 98);
            this.m_editUncPathButton.Name = "m_editUncPathButton";
            this.m_editUncPathButton.Size = new System.Drawing.Size(75, 23);
            this.m_editUncPathButton.TabIndex = 67;
            this.m_editUncPathButton.Text = "&Edit...";
            this.m_editUncPathButton.UseVisualStyleBackColor = true;
            this.m_editUncPathButton.Click += new System.EventHandler(this.m_editUncPathButton_Click);
            // 
            // FileServerUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_editUncPathButton);
            this.Controls.Add(this.m_addToListButton);
            this.Controls.Add(this.m_removeFromListButton);
            this.Controls.Add(this.m_sharesListBox);
            this.Controls.Add(this.m_auditAllSharesCheckBox);
            this.Controls.Add(this.m_browseButton);
            this.Controls.Add(this.m_serverNameLabel);
            this.Controls.Add(this.m_serverPathLabel);
            this.Controls.Add(this.m_serverNameTextBox);
            this.Name = "FileServerUserControl";
            this.Size = new System.Drawing.Size(428, 299);
            // Sizing to the parent can only happen once a parent exists, so it is hooked to
            // ParentChanged rather than done here.
            this.ParentChanged += new EventHandler(FileServerUserControl_ParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region ISharedObjectSourceUserControl Members

        /// <summary>
        /// Caption for the error box shown by ValidateSource.
        /// </summary>
        public string ErrorMessageCaption
        {
            get { return m_errMessageCaption; }
            set { m_errMessageCaption = value; }
        }

        // Controller

        public void Initialize(WindowsFileServerSource source)
        {
            // The source is assigned before the text box is filled, because setting Text raises
            // TextChanged, which writes ServerName back into this source.
            m_fileServerSource = source;
            m_serverNameTextBox.Text = source.ServerName;
            // Rebuilds the list from the source's current UNC paths, so calling Initialize again
            // shows the new source's paths and none from the old one.
            m_sharesListBox.Items.Clear();
            foreach (string path in source.GetUncPaths())
            {
                m_sharesListBox.Items.Add(path);
            }
            m_browseButton.Visible = true;

            // Setting Checked raises CheckedChanged only when the value actually changes; the
            // designer default is checked, so a source with AuditAllShares false unlocks the list
            // here.
            m_auditAllSharesCheckBox.Checked = source.AuditAllShares;
            // Makes the browser pick computers rather than folders; the browse handler then roots
            // it at the network.
            m_folderBrowser.Flags = EllaVanLib.BrowseFlags.BrowseForComputer;
            // Only these two source kinds replace the browser's title; for any other source the
            // title is left as it is.
            if (source is NetAppFileServerSource)
                m_folderBrowser.Title = DiscoveryRes.FolderBrowserNetApp;
            if (source is CelerraFileServerSource)
                m_folderBrowser.Title = DiscoveryRes.FolderBrowserCelerra;
        }

        /// <summary>
        /// Returns the live source that the handlers have been editing, not a snapshot.
        /// </summary>
        public SharedObjectSource Source
        {
            get { return m_fileServerSource; }
        }

        public bool ValidateSource()
        {
            string errorMessage;
            // Validation rules belong to the source itself; this method only shows the source's
            // error text, using ErrorMessageCaption, and passes the result on.
            bool valid = m_fileServerSource.Validate(out errorMessage);
            if (!valid)
                MessageBox.Show(errorMessage, ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return valid;
        }

        #endregion

        // Handlers

        private void m_browseButton_Click(Object sender, EventArgs e)
        {
            // Opens the computer browser, rooted at the network neighbourhood and owned by the
            // containing form.
            DialogResult res = m_folderBrowser.ShowDialog(this.FindForm(), EllaVanLib.CsIdl.IDL_NETWORK);
            // Prefers the browser's DirectoryPath and falls back to DisplayName when that is
            // empty; setting Text updates ServerName through TextChanged.
            if (res == DialogResult.OK)
                m_serverNameTextBox.Text = (!String.IsNullOrEmpty(m_folderBrowser.DirectoryPath)) ? 
                    m_folderBrowser.DirectoryPath : m_folderBrowser.DisplayName;
        }

        private void m_addToListButton_Click(Object sender, EventArgs e)
        {
            // The picker is given a type object labelled "UNC Path" with no further data, and the
            // user types the path as a name.
            ComputerPickerDialog form = new ComputerPickerDialog(new ISharedObjectType(
                "UNC Path", null)); 
            
            // The dialog is shown again after each rejected entry, so the loop ends only on a
            // valid path (which returns) or when the user cancels.
            while (form.ShowDialog() == DialogResult.OK)
            {
                String uncPathCandidate = form.GetEnteredName();
                // A path must start with two backslashes; an empty entry or one like "srv\share"
                // is rejected here.
                if (string.IsNullOrEmpty(uncPathCandidate) || !uncPathCandidate.StartsWith(@"\\"))
                {
                    MessageBox.Show(DiscoveryRes.InvalidUncPath, ResourceAssets.Text18(), 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
                // Leading and trailing backslashes are stripped before splitting, so the first
                // element is the host: "\\srv\share\dir\" gives ["srv","share","dir"], with
                // elems[0] = "srv".
                String[] elems = uncPathCandidate.Trim('\\').Split('\\');
                    
                if (elems.Length > 0)
                {
                    // The host must match the server already named in the source, ignoring case,
                    // so "\\SRV\share" is accepted for server "srv"; paths on any other host are
                    // refused.
                    if (string.Equals(m_fileServerSource.ServerName, elems[0], StringComparison.OrdinalIgnoreCase))
                    {
                        // The list and the source are both updated, keeping the list box a mirror
                        // of the source's UNC paths.
                        m_sharesListBox.Items.Add(uncPathCandidate);
                        m_fileServerSource.AddUncPath(uncPathCandidate);
                        // Writes the source's server name back into the box, raising TextChanged
                        // only if the text differs.
                        m_serverNameTextBox.Text = m_fileServerSource.ServerName;
                        return;
                    }
                    else
                    {
                        MessageBox.Show(DiscoveryRes.InvalidServerName, ResourceAssets.Text18(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                }
                else
                {
                    MessageBox.Show(DiscoveryRes.InvalidUncPath, ResourceAssets.Text18(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
            }
        }

        private void m_removeFromListButton_Click(Object sender, EventArgs e)
        {
            // With nothing selected, SelectedIndex is -1 and nothing happens.
            int index = m_sharesListBox.SelectedIndex;
            if (index != -1)
            {
                // The path string is read out before RemoveAt, because after removal that index
                // refers to a different item or none.
                m_fileServerSource.RemoveUncPath((string)m_sharesListBox.Items[index]);
                m_sharesListBox.Items.RemoveAt(index);
            }
        }

        private void FileServerUserControl_ParentChanged(object sender, EventArgs e)
        {
            // Runs on attach and on detach; only a non-null parent gets a SizeChanged hook.
            UserControl ctrl = sender as UserControl;
            if (ctrl != null && ctrl.Parent != null)
            {
                // Each resize of the parent re-stretches this control and its list.
                ctrl.Parent.SizeChanged += delegate(object s, EventArgs e2)
                {
                    Control parent = s as Control;
                    if (parent != null)
                        OnResize(parent);
                };
                // Sizes once straight away, because the parent may not resize again soon.
                OnResize(ctrl.Parent);
            }
        }

        void OnResize(Control ctrl)
        {
            // Stretches this control down to the bottom of the parent's client area; for example,
            // a client height of 400 with this control at Y = 50 gives a height of 350.
            Size ctrlSize = ctrl.ClientSize;
            Size thisSize = this.Size;
            Point thisLocation = this.Location;

            thisSize.Height = ctrlSize.Height - thisLocation.Y;
            this.Size = thisSize;

            Size listBoxSize = m_sharesListBox.Size;
            // The list then fills from its own top to the control's bottom: continuing the
            // example, 350 - 69 = 281.
            listBoxSize.Height = thisSize.Height - m_sharesListBox.Location.Y;
            m_sharesListBox.Size = listBoxSize;
        }

        private void m_editUncPathButton_Click(object sender, EventArgs e)
        {
            // Edit needs a selected item; without one the dialog is never shown.
            if (m_sharesListBox.SelectedIndex == -1)
                return;
            // The old path is kept so that the source can remove it once the new one is accepted.
            String prevUncPath = m_sharesListBox.SelectedItem.ToString();
            UncPathEditDialog form = new UncPathEditDialog(new ISharedObjectType(
                "UNC Path", null), prevUncPath);

            // Same validation loop as Add: each rejected entry reopens the dialog, and Cancel
            // leaves both the list and the source unchanged.
            while (form.ShowDialog() == DialogResult.OK)
            {
                String uncPathCandidate = form.GetEditedPath();
                if (string.IsNullOrEmpty(uncPathCandidate) || !uncPathCandidate.StartsWith(@"\\"))
                {
                    MessageBox.Show(DiscoveryRes.InvalidUncPath, ResourceAssets.Text18(),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
                String[] elems = uncPathCandidate.Trim('\\').Split('\\');

                if (elems.Length > 0)
                {
                    if (string.Equals(m_fileServerSource.ServerName, elems[0], StringComparison.OrdinalIgnoreCase))
                    {
                        // Replacing at the same index keeps the list order, and the new item is
                        // then reselected.
                        int index = m_sharesListBox.SelectedIndex;
                        m_sharesListBox.Items.RemoveAt(index);
                        m_sharesListBox.Items.Insert(index,uncPathCandidate);
                        m_sharesListBox.SelectedItem = uncPathCandidate;
                        // The old path is removed from the source before the new one is added, so
                        // an edit that leaves the text unchanged still ends with that path in the
                        // source.
                        m_fileServerSource.RemoveUncPath(prevUncPath);
                        m_fileServerSource.AddUncPath(uncPathCandidate);
                        m_serverNameTextBox.Text = m_fileServerSource.ServerName;
                        return;
                    }
                    else
                    {
                        MessageBox.Show(DiscoveryRes.InvalidServerName, ResourceAssets.Text18(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                }
                else
                {
                    MessageBox.Show(DiscoveryRes.InvalidUncPath, ResourceAssets.Text18(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
            }
        }

    }
}
