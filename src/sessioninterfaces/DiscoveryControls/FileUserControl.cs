/*
 * Lets the user pick a text file of entries and, outside edit mode, choose between two radio
 * options that callers read through ImportChecked. Source builds a new FilePathSource from the
 * current text every time it is read, so there is no stored source object; Initialize only copies
 * a path into the box. ValidateSource checks in turn that a path was given, that the file exists
 * and that it can be opened for reading, and stops at the first failure with an error box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.IO;

using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.Properties;

namespace sessioninterfaces.DiscoveryControls
{
    public class FileUserControl : UserControl, ISharedObjectSourceUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_browseButton;
        private System.Windows.Forms.RadioButton m_importRadioButton;
        private System.Windows.Forms.RadioButton m_syncRadioButton;
        private System.Windows.Forms.TextBox m_filePathTextBox;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;
        /// <summary>
        /// A 16x16 icon beside the path box; its tooltip, set in the constructor, describes the
        /// expected text file.
        /// </summary>
        private System.Windows.Forms.PictureBox m_txtFileExample;

        string m_errMessageCaption = ResourceAssets.Text24();
        public FileUserControl()
        {
            InitializeComponent();
            // The tooltip is attached after InitializeComponent because the picture box must exist
            // first.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.m_txtFileExample, DiscoveryRes.SpecifyTxtFile);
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
            this.m_browseButton = new System.Windows.Forms.Button();
            this.m_importRadioButton = new System.Windows.Forms.RadioButton();
            this.m_syncRadioButton = new System.Windows.Forms.RadioButton();
            this.m_filePathTextBox = new System.Windows.Forms.TextBox();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_txtFileExample = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtFileExample)).BeginInit();
            this.SuspendLayout();
            // 
            // m_browseButton
            // 
            this.m_browseButton.Location = new System.Drawing.Point(322, 2);
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.Size = new System.Drawing.Size(75, 23);
            this.m_browseButton.TabIndex = 1;
            this.m_browseButton.Text = "&Browse...";
            this.m_browseButton.UseVisualStyleBackColor = true;
            // The chosen file name replaces the typed path only when the dialog returns OK.
            this.m_browseButton.Click += delegate(System.Object o, System.EventArgs e2) { if (m_openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) m_filePathTextBox.Text = m_openFileDialog.FileName; };
            // 
            // m_importRadioButton
            // 
            this.m_importRadioButton.AutoSize = true;
            // The "Full synchro" button starts checked, so ImportChecked is true by default.
            this.m_importRadioButton.Checked = true;
            this.m_importRadioButton.Location = new System.Drawing.Point(3, 30);
            this.m_importRadioButton.Name = "m_importRadioButton";
            this.m_importRadioButton.Size = new System.Drawing.Size(81, 17);
            this.m_importRadioButton.TabIndex = 2;
            this.m_importRadioButton.TabStop = true;
            this.m_importRadioButton.Text = "Full synchro";
            this.m_importRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_syncRadioButton
            // 
            this.m_syncRadioButton.AutoSize = true;
            this.m_syncRadioButton.Location = new System.Drawing.Point(3, 49);
            this.m_syncRadioButton.Name = "m_syncRadioButton";
            this.m_syncRadioButton.Size = new System.Drawing.Size(170, 17);
            this.m_syncRadioButton.TabIndex = 3;
            this.m_syncRadioButton.Text = "Synchronize with current scope";
            this.m_syncRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_filePathTextBox
            // 
            this.m_filePathTextBox.Location = new System.Drawing.Point(3, 4);
            this.m_filePathTextBox.Name = "m_filePathTextBox";
            this.m_filePathTextBox.Size = new System.Drawing.Size(292, 20);
            this.m_filePathTextBox.TabIndex = 0;
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.DefaultExt = "txt";
            // Lists .txt files first, and "All files" allows any extension.
            this.m_openFileDialog.Filter = "txt files|*.txt|All files|*.*";
            // 
            // m_txtFileExample
            // 
            this.m_txtFileExample.Image = ResourceAssets.Bitmap04();
            this.m_txtFileExample.Location = new System.Drawing.Point(300, 6);
            this.m_txtFileExample.Name = "m_txtFileExample";
            this.m_txtFileExample.Size = new System.Drawing.Size(16, 16);
            this.m_txtFileExample.TabIndex = 5;
            this.m_txtFileExample.TabStop = false;
            // 
            // FileUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_txtFileExample);
            this.Controls.Add(this.m_browseButton);
            this.Controls.Add(this.m_importRadioButton);
            this.Controls.Add(this.m_syncRadioButton);
            this.Controls.Add(this.m_filePathTextBox);
            this.Name = "FileUserControl";
            this.Size = new System.Drawing.Size(400, 71);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtFileExample)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #region ISharedObjectSourceUserControl Members

        public string ErrorMessageCaption
        {
            get { return m_errMessageCaption; }
            set { m_errMessageCaption = value; }
        }
        /// <summary>
        /// True when the "Full synchro" radio button is selected.
        /// </summary>
        public bool ImportChecked
        {
            get { return m_importRadioButton.Checked; }
        }
        /// <summary>
        /// The raw text of the path box, which is not validated here.
        /// </summary>
        public string FileName
        {
            get { return m_filePathTextBox.Text; }
        }

        // -- IsEditMode
        public bool IsEditMode
        {
            // Edit mode is inferred from visibility: if either radio button is hidden, the control
            // reports edit mode.
            get { return !m_syncRadioButton.Visible || !m_importRadioButton.Visible; }
            // Entering edit mode hides both radio buttons, and leaving it shows them again.
            set { m_importRadioButton.Visible = !value; ; m_syncRadioButton.Visible = !value; }
        }

        // Control

        public void Initialize(FilePathSource source)
        {
            m_filePathTextBox.Text = source.Path;
        }

        public SharedObjectSource Source
        {
            // Returns a new object on each read, so later edits to the path box never change a
            // source that has already been handed out.
            get { return new FilePathSource(m_filePathTextBox.Text); }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, so an empty path is reported as
        /// missing and never as a nonexistent file.
        /// </summary>
        public bool ValidateSource()
        {
            // file name specified
            if (string.IsNullOrEmpty(m_filePathTextBox.Text))
            {
                ShowErrorMessage(DiscoveryRes.PleaseSpecifyFileName);
                return false;
            }

            // File.Exists is also false for a directory path or a file that cannot be reached.
            if (!File.Exists(m_filePathTextBox.Text))
            {
                ShowErrorMessage(DiscoveryRes.FileDoesNotExist);
                return false;
            }

            // read permission
            try
            {
                // The file is opened for reading and closed at once, only to prove access; nothing
                // is read.
                using (FileStream fs = File.Open(m_filePathTextBox.Text, FileMode.Open, FileAccess.Read))
                {
                }
            }
            catch (Exception)
            {
                // Any exception on open is reported as a permission problem, naming only the file:
                // "C:\lists\hosts.txt" is shown as "hosts.txt".
                ShowErrorMessage(String.Format(DiscoveryRes.DontHavePermissionOpen, Path.GetFileName(m_filePathTextBox.Text)));
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// All validation errors share this error box, titled with ErrorMessageCaption.
        /// </summary>
        void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
