namespace sessioninterfaces.DiscoveryControls
{
    partial class IPRangeUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._excludeButton = new System.Windows.Forms.Button();
            this._ipEnd = new sessioninterfaces.DiscoveryControls.IPAddressControl();
            this._fromLabel = new System.Windows.Forms.Label();
            this._ipStart = new sessioninterfaces.DiscoveryControls.IPAddressControl();
            this._toLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _excludeButton
            // 
            this._excludeButton.Location = new System.Drawing.Point(322, 3);
            this._excludeButton.Name = "_excludeButton";
            this._excludeButton.Size = new System.Drawing.Size(75, 23);
            this._excludeButton.TabIndex = 2;
            this._excludeButton.Text = "Exclude ...";
            this._excludeButton.UseVisualStyleBackColor = true;
            this._excludeButton.Click += new System.EventHandler((object sender, System.EventArgs e) => {
              ExcIpRangeForm excForm = new ExcIpRangeForm(_excRanges);
              if (excForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                _excRanges = excForm.IPRanges;
            });
            // 
            // _ipEnd
            // 
            this._ipEnd.AllowInternalTab = false;
            this._ipEnd.AutoHeight = true;
            this._ipEnd.BackColor = System.Drawing.SystemColors.Window;
            this._ipEnd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipEnd.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipEnd.Location = new System.Drawing.Point(208, 5);
            this._ipEnd.Name = "_ipEnd";
            this._ipEnd.ReadOnly = false;
            this._ipEnd.Size = new System.Drawing.Size(108, 20);
            this._ipEnd.TabIndex = 1;
            this._ipEnd.Text = "...";
            this._ipEnd.KeyUp += new System.Windows.Forms.KeyEventHandler(this._ipStart_KeyUp);
            // 
            // _fromLabel
            // 
            this._fromLabel.AutoSize = true;
            this._fromLabel.Location = new System.Drawing.Point(164, 8);
            this._fromLabel.Name = "_fromLabel";
            this._fromLabel.Size = new System.Drawing.Size(42, 13);
            this._fromLabel.TabIndex = 4;
            this._fromLabel.Text = "From: ";
            // 
            // _ipStart
            // 
            this._ipStart.AllowInternalTab = false;
            this._ipStart.AutoHeight = true;
            this._ipStart.BackColor = System.Drawing.SystemColors.Window;
            this._ipStart.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._ipStart.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._ipStart.Location = new System.Drawing.Point(50, 5);
            this._ipStart.Name = "_ipStart";
            this._ipStart.ReadOnly = false;
            this._ipStart.Size = new System.Drawing.Size(108, 20);
            this._ipStart.TabIndex = 0;
            this._ipStart.Text = "...";
            this._ipStart.KeyUp += new System.Windows.Forms.KeyEventHandler(this._ipStart_KeyUp);
            // 
            // _toLabel
            // 
            this._toLabel.AutoSize = true;
            this._toLabel.Location = new System.Drawing.Point(0, 8);
            this._toLabel.Name = "_toLabel";
            this._toLabel.Size = new System.Drawing.Size(45, 13);
            this._toLabel.TabIndex = 3;
            this._toLabel.Text = "Include";
            // 
            // IPRangeUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._excludeButton);
            this.Controls.Add(this._ipEnd);
            this.Controls.Add(this._toLabel);
            this.Controls.Add(this._fromLabel);
            this.Controls.Add(this._ipStart);
            this.Name = "IPRangeUserControl";
            this.Size = new System.Drawing.Size(400, 29);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _excludeButton;
        private IPAddressControl _ipEnd;
        private System.Windows.Forms.Label _fromLabel;
        private IPAddressControl _ipStart;
        private System.Windows.Forms.Label _toLabel;
    }
}
