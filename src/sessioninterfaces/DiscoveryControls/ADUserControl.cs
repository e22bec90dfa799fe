using System;
using System.Collections.Generic;
using System.Windows.Forms;
using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.DiscoveryControls
{
    /// <summary>
    /// Edits the name of an AD domain, site or OU source: typed in or browsed for
    /// (a site through SelectSiteForm, a domain as the current domain). An empty name
    /// or one already in the collection is rejected.
    /// </summary>
    public class ADUserControl : UserControl
    {
        private Label _nameLabel;
        private TextBox _nameBox;
        private Button _browseButton;
        private ADSource _source;
        private List<string> _existingNames = new List<string>();
        private string _errorMessageCaption = string.Empty;

        public ADUserControl()
        {
            InitializeComponent();
        }

        public string ErrorMessageCaption
        {
            get { return _errorMessageCaption; }
            set { _errorMessageCaption = value; }
        }

        internal string SourceName
        {
            get { return _nameBox.Text; }
            set { _nameBox.Text = value; }
        }

        public void Initialize(ADSource source, List<string> existingNames)
        {
            _source = source;
            _existingNames = existingNames ?? new List<string>();
            _nameBox.Text = source.Name ?? string.Empty;
            _browseButton.Visible = source is ADSiteSource || source is ADDomainSource;
        }

        public SharedObjectSource Source
        {
            get
            {
                if (_source == null)
                    return null;
                ADSource source = (ADSource)_source.Clone();
                source.Name = _nameBox.Text.Trim();
                return source;
            }
        }

        public bool ValidateSource()
        {
            string name = _nameBox.Text.Trim();
            if (_source == null || name.Length == 0)
            {
                ShowError("Please specify a name.");
                return false;
            }
            if (_existingNames.Contains(name.ToLower()))
            {
                ShowError(global::sessioninterfaces.Resources.ComputerCollExists);
                return false;
            }
            return true;
        }

        private void ShowError(string message)
        {
            MessageBox.Show(message, ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Browse()
        {
            try
            {
                if (_source is ADSiteSource)
                {
                    using (SelectSiteForm form = new SelectSiteForm())
                    {
                        if (form.ShowDialog(FindForm()) == DialogResult.OK && !string.IsNullOrEmpty(form.SiteName))
                            _nameBox.Text = form.SiteName;
                    }
                }
                else if (_source is ADDomainSource)
                {
                    _nameBox.Text = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;
                }
            }
            catch (Exception error)
            {
                ShowError(error.Message);
            }
        }

        private void InitializeComponent()
        {
            _nameLabel = new Label();
            _nameBox = new TextBox();
            _browseButton = new Button();
            SuspendLayout();
            _nameLabel.AutoSize = true;
            _nameLabel.Location = new System.Drawing.Point(0, 6);
            _nameLabel.Name = "_nameLabel";
            _nameLabel.Text = "Name:";
            _nameBox.Location = new System.Drawing.Point(50, 3);
            _nameBox.Name = "_nameBox";
            _nameBox.Size = new System.Drawing.Size(266, 20);
            _nameBox.TabIndex = 0;
            _browseButton.Location = new System.Drawing.Point(322, 1);
            _browseButton.Name = "_browseButton";
            _browseButton.Size = new System.Drawing.Size(75, 23);
            _browseButton.TabIndex = 1;
            _browseButton.Text = "&Browse...";
            _browseButton.UseVisualStyleBackColor = true;
            _browseButton.Click += delegate(object sender, EventArgs e) { Browse(); };
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_nameLabel);
            Controls.Add(_nameBox);
            Controls.Add(_browseButton);
            Name = "ADUserControl";
            Size = new System.Drawing.Size(400, 30);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
