using System;
using System.Collections.Generic;
using System.Windows.Forms;
using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.DiscoveryControls
{
    public partial class ComputersFromADForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public sessioninterfaces.ComputerCollectionTypes.SharedObjectSource Source
        {
            get
            {
                if (rbDomain.Checked)
                    return dmnUserControl.Source;
                else if (rbSite.Checked)
                    return stUserControl.Source;
                else if (rbOU.Checked)
                    return ouUserControl.Source;
                else return null;
            }
        }

        #region Event Handlers

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            dmnUserControl.Enabled = rbDomain.Checked;
            stUserControl.Enabled = rbSite.Checked;
            ouUserControl.Enabled = rbOU.Checked;
        }

        #endregion Event Handlers
        #region Methods


        public bool ValidateSource()
        {
            bool result = false;
            if (rbDomain.Checked && dmnUserControl.ValidateSource())
                result = true;
            else if (rbSite.Checked && stUserControl.ValidateSource())
                result = true;
            else if (rbOU.Checked && ouUserControl.ValidateSource())
                result = true;
            if (!result)
            {
                ShowError(global::sessioninterfaces.Resources.ComputerCollExists);
                return false;
            }
            return true;
        }

        private void InitializeSources(List<DiscoverySharedObject> sharedObjects)
        {
            List<string> existingNames = new List<string>();
            foreach (DiscoverySharedObject sharedObject in sharedObjects)
            {
                if (sharedObject.Source is ADDomainSource)
                    existingNames.Add(((ADDomainSource)sharedObject.Source).Name.ToLower());
            }
            dmnUserControl.Initialize(new ADDomainSource(), existingNames);

            existingNames = new List<string>();
            foreach (DiscoverySharedObject sharedObject in sharedObjects)
            {
                if (sharedObject.Source is ADSiteSource)
                    existingNames.Add(((ADSiteSource)sharedObject.Source).Name.ToLower());
            }
            stUserControl.Initialize(new ADSiteSource(), existingNames);

            existingNames = new List<string>();
            foreach (DiscoverySharedObject sharedObject in sharedObjects)
            {
                if (sharedObject.Source is OUSource)
                    existingNames.Add(((OUSource)sharedObject.Source).Name.ToLower());
            }
            ouUserControl.Initialize(new OUSource(), existingNames);
        }


        #region Event Handlers

        private void OKButton_Click(object sender, EventArgs e)
        {
            bool result = false;
            if (rbDomain.Checked && dmnUserControl.ValidateSource())
                result = true;
            else if (rbSite.Checked && stUserControl.ValidateSource())
                result = true;
            else if (rbOU.Checked && ouUserControl.ValidateSource())
                result = true;
            if (result)
                this.DialogResult = DialogResult.OK;
            else
            {
                if (rbDomain.Checked)
                    dmnUserControl.Focus();
                else if (rbSite.Checked)
                    stUserControl.Focus();
                else if (rbOU.Checked)
                    ouUserControl.Focus();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion Event Handlers

        private void ShowError(string message)
        {
            MessageBox.Show(message, Resources.FormCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

        }

        #endregion Methods


        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rbOU = new System.Windows.Forms.RadioButton();
            this.rbSite = new System.Windows.Forms.RadioButton();
            this.rbDomain = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ouUserControl = new sessioninterfaces.DiscoveryControls.ADUserControl();
            this.stUserControl = new sessioninterfaces.DiscoveryControls.ADUserControl();
            this.dmnUserControl = new sessioninterfaces.DiscoveryControls.ADUserControl();
            this.SuspendLayout();
            // 
            // rbOU
            // 
            this.rbOU.AutoSize = true;
            this.rbOU.Location = new System.Drawing.Point(15, 139);
            this.rbOU.Name = "rbOU";
            this.rbOU.Size = new System.Drawing.Size(193, 17);
            this.rbOU.TabIndex = 5;
            this.rbOU.TabStop = true;
            this.rbOU.Text = "Organizational Unit (OU)";
            this.rbOU.UseVisualStyleBackColor = true;
            this.rbOU.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbSite
            // 
            this.rbSite.AutoSize = true;
            this.rbSite.Location = new System.Drawing.Point(15, 139);
            this.rbSite.Name = "rbSite";
            this.rbSite.Size = new System.Drawing.Size(198, 17);
            this.rbSite.TabIndex = 3;
            this.rbSite.TabStop = true;
            this.rbSite.Text = "Active Directory site (AD Site)";
            this.rbSite.UseVisualStyleBackColor = true;
            this.rbSite.Visible = false;
            this.rbSite.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbDomain
            // 
            this.rbDomain.AutoSize = true;
            this.rbDomain.Location = new System.Drawing.Point(15, 35);
            this.rbDomain.Name = "rbDomain";
            this.rbDomain.Size = new System.Drawing.Size(216, 17);
            this.rbDomain.TabIndex = 1;
            this.rbDomain.TabStop = true;
            this.rbDomain.Text = "Entire Active Directory domain (AD Domain)";
            this.rbDomain.UseVisualStyleBackColor = true;
            this.rbDomain.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(272, 246);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(353, 246);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Would you like to audit one or more Organizational Units?";
            // 
            // ouUserControl
            // 
            this.ouUserControl.ErrorMessageCaption = " ";
            this.ouUserControl.Location = new System.Drawing.Point(28, 161);
            this.ouUserControl.Name = "ouUserControl";
            this.ouUserControl.Size = new System.Drawing.Size(401, 70);
            this.ouUserControl.TabIndex = 6;
            // 
            // stUserControl
            // 
            this.stUserControl.ErrorMessageCaption = " ";
            this.stUserControl.Location = new System.Drawing.Point(28, 161);
            this.stUserControl.Name = "stUserControl";
            this.stUserControl.Size = new System.Drawing.Size(402, 74);
            this.stUserControl.TabIndex = 4;
            this.stUserControl.Visible = false;
            // 
            // dmnUserControl
            // 
            this.dmnUserControl.ErrorMessageCaption = " ";
            this.dmnUserControl.Location = new System.Drawing.Point(28, 57);
            this.dmnUserControl.Name = "dmnUserControl";
            this.dmnUserControl.Size = new System.Drawing.Size(401, 69);
            this.dmnUserControl.TabIndex = 2;
            // 
            // ComputersFromADForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(440, 281);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.ouUserControl);
            this.Controls.Add(this.stUserControl);
            this.Controls.Add(this.rbOU);
            this.Controls.Add(this.dmnUserControl);
            this.Controls.Add(this.rbSite);
            this.Controls.Add(this.rbDomain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComputersFromADForm";
            this.Text = "Current Active Directory domain";
            this.VisibleChanged += new System.EventHandler((sender, e) => { return; });
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton rbDomain;
        private ADUserControl dmnUserControl;
        private System.Windows.Forms.RadioButton rbSite;
        private System.Windows.Forms.RadioButton rbOU;
        private ADUserControl stUserControl;
        private ADUserControl ouUserControl;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label label1;



    }
}
