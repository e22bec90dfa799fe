/*
 * Collects one name from the user: a computer, a UNC share path or a SQL Server instance,
 * depending on the Type of the shared object given to the constructor. The constructor builds the
 * controls and then lets ConfigureTexts set the title, label, example text, browse settings and
 * text-box width for that type. OK stays disabled until the trimmed text is non-empty. Browse
 * fills the text box from a folder-browser dialog rooted at the network. The typed name is read
 * back through GetEnteredName, and the object passed in through GetSharedObject.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using sessioninterfaces.SharedObjectType;

internal class ComputerPickerDialog : Form
{
   /// <summary>
   /// Set once in the constructor; its Type chooses the layout in ConfigureTexts.
   /// </summary>
   readonly sessioninterfaces.SharedObjectType.ISharedObjectType m_sot;
   private IContainer components;
   private System.Windows.Forms.Label label1;
   protected System.Windows.Forms.TextBox textBox1;
   private System.Windows.Forms.Button btnOk;
   private System.Windows.Forms.Button btnCancel;
   private System.Windows.Forms.Button btnBrowse;
   private EllaVanLib.FolderBrowser fb;
   private System.Windows.Forms.Label lblExample;

   public ComputerPickerDialog(sessioninterfaces.SharedObjectType.ISharedObjectType sot)
   {
      m_sot = sot;
      // Must run before ConfigureTexts, which uses btnBrowse, textBox1, fb and the labels; in the
      // other order those fields would still be null.
      this.InitializeComponent();

      this.ConfigureTexts();
   }

   /// <summary>
   /// Returns the raw text without trimming, although OK is enabled on the trimmed text, so "
   /// srv01 " comes back with its spaces.
   /// </summary>
   public string GetEnteredName() { return textBox1.Text; }
   public sessioninterfaces.SharedObjectType.ISharedObjectType GetSharedObject() { return m_sot; }

   #region Events

   void OnTextBox_TextChanged(object sender, EventArgs e)
   {
      // Whitespace-only input counts as empty and keeps OK disabled.
      this.btnOk.Enabled = !string.IsNullOrEmpty(this.textBox1.Text.Trim());
   }

   void ConfigureTexts()
   {
      // Any other type leaves the designer defaults: Browse visible, the generic label text and
      // the example hidden.
      switch (GetSharedObject().Type)
      {
         case SotType.Computer:
            this.btnBrowse.Enabled = true;
            this.btnBrowse.Show();
            // Stretches the text box to the OK button's right edge: at designer size 248 + 75 - 15
            // = 308, which leaves room for Browse at x = 329 on the same row.
            this.textBox1.Width = this.btnOk.Right - this.textBox1.Left;

            this.fb.Title = sessioninterfaces.Properties.DiscoveryRes.PleaseSelectTheComputer;
            this.fb.Flags = EllaVanLib.BrowseFlags.CSIDL_NODE_BROWSE_SERVER_ONLY;

            this.Text = sessioninterfaces.Properties.DiscoveryRes.AddComputer;
            this.label1.Text = sessioninterfaces.Properties.DiscoveryRes.EnterComputerName;
            this.lblExample.Visible = false;
            break;

         case SotType.Share:
            this.btnBrowse.Enabled = true;
            this.btnBrowse.Show();
            this.textBox1.Width = this.btnOk.Right - this.textBox1.Left;

            this.fb.Title = sessioninterfaces.Properties.DiscoveryRes.PleaseSelectTheUnc;
            this.fb.Flags = EllaVanLib.BrowseFlags.RestrictToFileSystem;

            this.Text = sessioninterfaces.Properties.DiscoveryRes.AddUncPath;
            this.label1.Text = sessioninterfaces.Properties.DiscoveryRes.EnterTheServerUncPath;
            this.lblExample.Text = sessioninterfaces.Properties.DiscoveryRes.ExampleUnc;
            this.lblExample.Visible = true;
            break;

         case SotType.SqlServerInstance:
            this.btnBrowse.Enabled = false;
            this.btnBrowse.Hide();
            // With Browse hidden, the text box reaches Cancel's right edge: 329 + 75 - 15 = 389.
            this.textBox1.Width = this.btnCancel.Right - this.textBox1.Left;

            this.Text = sessioninterfaces.Properties.DiscoveryRes.AddSqlServerInstance;
            this.label1.Text = sessioninterfaces.Properties.DiscoveryRes.EnterSqlServerInstanceName;
            this.lblExample.Text = sessioninterfaces.Properties.DiscoveryRes.SqlInstanceNote;
            this.lblExample.Visible = true;
            break;
      }
   }

   void OnBrowseButton_Click(object sender, EventArgs e)
   {
      try
      {
         // Any result other than OK leaves the current text unchanged.
         if (this.fb.ShowDialog(this, EllaVanLib.CsIdl.CSIDL_NETWORK) == DialogResult.OK)
         {
            // When the selection has no directory path, its display name is used instead.
            if (string.IsNullOrEmpty(this.fb.DirectoryPath))
            {
               this.textBox1.Text = this.fb.DisplayName;
            }
            else
            {
               this.textBox1.Text = this.fb.DirectoryPath;
            }
         }
      }
      catch (Exception)
      {
         // Any failure clears the text box, and through TextChanged that also disables OK.
         this.textBox1.Text = string.Empty;
      }
   }

   #endregion

   #region Initialization

   /// <summary>
   /// OK starts disabled and sets DialogResult.OK in its own click handler, while Cancel closes the
   /// form through its DialogResult property. AcceptButton and CancelButton tie Enter and Escape to
   /// these two buttons.
   /// </summary>
   private void InitializeComponent()
   {
      this.label1 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnBrowse = new System.Windows.Forms.Button();
      this.fb = new EllaVanLib.FolderBrowser();
      this.lblExample = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(112, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Enter the server path:";
      // 
      // textBox1
      // 
      this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
         | System.Windows.Forms.AnchorStyles.Right)));
      this.textBox1.Location = new System.Drawing.Point(15, 26);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(308, 20);
      this.textBox1.TabIndex = 1;
      this.textBox1.TextChanged += new System.EventHandler(this.OnTextBox_TextChanged);
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.Enabled = false;
      this.btnOk.Location = new System.Drawing.Point(248, 66);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 2;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += delegate
      {
         this.DialogResult = DialogResult.OK;
         this.Close();
      };
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(329, 66);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnBrowse
      // 
      this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnBrowse.Location = new System.Drawing.Point(329, 24);
      this.btnBrowse.Name = "btnBrowse";
      this.btnBrowse.Size = new System.Drawing.Size(75, 23);
      this.btnBrowse.TabIndex = 7;
      this.btnBrowse.Text = "Browse";
      this.btnBrowse.UseVisualStyleBackColor = true;
      this.btnBrowse.Click += new System.EventHandler(this.OnBrowseButton_Click);
      // 
      // lblExample
      // 
      this.lblExample.AutoSize = true;
      this.lblExample.Location = new System.Drawing.Point(12, 49);
      this.lblExample.Name = "lblExample";
      this.lblExample.Size = new System.Drawing.Size(159, 13);
      this.lblExample.TabIndex = 8;
      this.lblExample.Text = "Example: \\\\server_name\\share";
      this.lblExample.Visible = false;
      // 
      // ComputerPickerDialog
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(416, 101);
      this.Controls.Add(this.lblExample);
      this.Controls.Add(this.btnBrowse);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.textBox1);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(421, 129);
      this.Name = "Dialog_AddObject";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Dialog_AddObject";
      this.ResumeLayout(false);
      this.PerformLayout();

   }
   #endregion
}
