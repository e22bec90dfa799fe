/*
 * Provides a panel for mail server sign-in and encryption settings. The SmtpSettings getter builds
 * a new settings object from the current control values. The setter fills the controls and then
 * sets their enabled states directly. The credential fields are enabled only when the
 * authentication box is checked. The implicit encryption box is enabled only when the encryption
 * box is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using EllaVanLib.Common;
using EllaVanLib;

namespace sessioninterfaces.Controls
{
	public class AdvancedSmtpSettings : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private EllaVanLib.Controls.HelpIcon helpIcon1;
		private System.Windows.Forms.CheckBox cbUseSSLImplicit;
		private System.Windows.Forms.CheckBox cbUseSSL;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MaskedTextBox mtbAccount;
		private System.Windows.Forms.MaskedTextBox mtbPassword;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox cbCredRequired;
		private System.Windows.Forms.Label lbl;
		private HLine line;

		public AdvancedSmtpSettings()
		{
			InitializeComponent();
		}
    
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSmtpSettings));
			this.cbUseSSLImplicit = new System.Windows.Forms.CheckBox();
			this.cbUseSSL = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.mtbAccount = new System.Windows.Forms.MaskedTextBox();
			this.mtbPassword = new System.Windows.Forms.MaskedTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cbCredRequired = new System.Windows.Forms.CheckBox();
			this.lbl = new System.Windows.Forms.Label();
			this.helpIcon1 = new EllaVanLib.Controls.HelpIcon();
			this.line = new EllaVanLib.HLine();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbUseSSLImplicit
			// 
			this.cbUseSSLImplicit.AutoSize = true;
			this.cbUseSSLImplicit.Location = new System.Drawing.Point(30, 128);
			this.cbUseSSLImplicit.Name = "cbUseSSLImplicit";
			this.cbUseSSLImplicit.Size = new System.Drawing.Size(188, 17);
			this.cbUseSSLImplicit.TabIndex = 16;
			this.cbUseSSLImplicit.Text = "Use SSL Implicit encryption (SMTPS)";
			this.cbUseSSLImplicit.UseVisualStyleBackColor = true;
			// 
			// cbUseSSL
			// 
			this.cbUseSSL.AutoSize = true;
			this.cbUseSSL.Location = new System.Drawing.Point(5, 105);
			this.cbUseSSL.Name = "cbUseSSL";
			this.cbUseSSL.Size = new System.Drawing.Size(288, 17);
			this.cbUseSSL.TabIndex = 15;
			this.cbUseSSL.Text = "Use SSL (Secure Sockets Layer) encryption connection";
			this.cbUseSSL.UseVisualStyleBackColor = true;
			this.cbUseSSL.CheckedChanged += new System.EventHandler((sender, e) => cbUseSSLImplicit.Enabled = cbUseSSL.Checked);
      // 
			// panel1
			// 
			this.panel1.Controls.Add(this.mtbAccount);
			this.panel1.Controls.Add(this.mtbPassword);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Location = new System.Drawing.Point(21, 45);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(290, 54);
			this.panel1.TabIndex = 14;
			// 
			// mtbAccount
			// 
			this.mtbAccount.Location = new System.Drawing.Point(68, 4);
			this.mtbAccount.Name = "mtbAccount";
			this.mtbAccount.Size = new System.Drawing.Size(220, 20);
			this.mtbAccount.TabIndex = 1;
			// 
			// mtbPassword
			// 
			this.mtbPassword.Location = new System.Drawing.Point(68, 30);
			this.mtbPassword.Name = "mtbPassword";
			this.mtbPassword.Size = new System.Drawing.Size(220, 20);
			this.mtbPassword.TabIndex = 3;
			this.mtbPassword.UseSystemPasswordChar = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(61, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "User name:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 33);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Password:";
			// 
			// cbCredRequired
			// 
			this.cbCredRequired.AutoSize = true;
			this.cbCredRequired.Location = new System.Drawing.Point(8, 22);
			this.cbCredRequired.Name = "cbCredRequired";
			this.cbCredRequired.Size = new System.Drawing.Size(148, 17);
			this.cbCredRequired.TabIndex = 13;
			this.cbCredRequired.Text = "SMTP server requires auth";
			this.cbCredRequired.UseVisualStyleBackColor = true;
			this.cbCredRequired.CheckedChanged += new System.EventHandler(this.cbCredRequired_CheckedChanged);
			// 
			// lbl
			// 
			this.lbl.AutoSize = true;
			this.lbl.Location = new System.Drawing.Point(-3, 0);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(78, 13);
			this.lbl.TabIndex = 11;
			this.lbl.Text = "Authentication";
			// 
			// helpIcon1
			// 
			this.helpIcon1.Image = ((System.Drawing.Image)(resources.GetObject("helpIcon1.Image")));
			this.helpIcon1.Location = new System.Drawing.Point(224, 128);
			this.helpIcon1.Name = "helpIcon1";
			this.helpIcon1.Size = new System.Drawing.Size(16, 16);
			this.helpIcon1.TabIndex = 17;
			this.helpIcon1.ToolTipText = resources.GetString("helpIcon1.ToolTipText");
			// 
			// hLine1
			// 
			this.line.Location = new System.Drawing.Point(78, 7);
			this.line.Name = "hLine1";
			this.line.Size = new System.Drawing.Size(233, 2);
			this.line.TabIndex = 12;
			this.line.TabStop = false;
			// 
			// AdvancedSmtpSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.helpIcon1);
			this.Controls.Add(this.cbUseSSLImplicit);
			this.Controls.Add(this.cbUseSSL);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cbCredRequired);
			this.Controls.Add(this.lbl);
			this.Controls.Add(this.line);
			this.Name = "AdvancedSmtpSettings";
			this.Size = new System.Drawing.Size(311, 149);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public SmtpSettings SmtpSettings
		{
			get
			{
				return new SmtpSettings()
				{
					Login = mtbAccount.Text,
					Password = mtbPassword.Text,
					UseAuthentication = cbCredRequired.Checked,
					UseSSL = cbUseSSL.Checked,
					UseSSLImplicit = cbUseSSLImplicit.Checked
				};
			}
			set
			{
				mtbAccount.Text = value.Login;
				mtbPassword.Text = value.Password;
				cbCredRequired.Checked = value.UseAuthentication;
				cbUseSSL.Checked = value.UseSSL;
				cbUseSSLImplicit.Checked = value.UseSSLImplicit;

				// Setting Checked to the value it already has raises no CheckedChanged, so the
				// handlers might not run; the enabled states are set here directly.
				cbUseSSLImplicit.Enabled = value.UseSSL;
				panel1.Enabled = cbCredRequired.Checked;
			}
		}

		private void cbCredRequired_CheckedChanged(object sender, EventArgs e)
		{
			panel1.Enabled = cbCredRequired.Checked;
		}
	}
}
