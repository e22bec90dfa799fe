/*
 * A settings panel that edits one NetAppFileServerSource held in m_Source: each text box and the
 * connection-type combo writes its value into m_Source as it changes, and the Source setter does
 * the reverse by loading a source into the controls. Assigning control text in the setter fires
 * those same change handlers, so m_Source is rewritten from the controls as it is loaded. Verify
 * runs on the worker m_thread, which starts a second thread for m_verifier.VerifyNetApp, joins it,
 * and then marshals result rows and the UI reset back through Invoke. The button text doubles as
 * state: "Stop" means a verification is running, and clicking it aborts m_thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.Properties;


namespace sessioninterfaces.DiscoveryControls
{
    public class NetAppSettingsUserControl : UserControl,
                                             ISharedObjectSourceUserControl
    {
        string m_ErrorMessageCaption = ResourceAssets.Text24();
        /// <summary>
        /// Used by Verify and assigned only by the two-argument Initialize.
        /// </summary>
        INetAppVerifier m_verifier;
        /// <summary>
        /// Worker running Verify; the Stop click and Dispose abort it while it is alive.
        /// </summary>
        Thread m_thread;

        public string ErrorMessageCaption
        {
            get { return m_ErrorMessageCaption; }
            set { m_ErrorMessageCaption = value; }
        }

        #region Fields

        private ImageList m_ImageList = new ImageList();
        /// <summary>
        /// Starts as a fresh source so the change handlers always have an object to write into,
        /// even before Source is assigned.
        /// </summary>
        private NetAppFileServerSource m_Source = new NetAppFileServerSource();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_lblSharePath;
        private System.Windows.Forms.Label m_lblLocalIndexPath;
        private System.Windows.Forms.TextBox m_txtLocalIndexPath;
        private System.Windows.Forms.Button m_btnVerify;
        private System.Windows.Forms.TextBox m_txtSharePath;
        private System.Windows.Forms.Label m_lblCredentials;
        private System.Windows.Forms.TextBox m_txtPassword;
        private System.Windows.Forms.Label m_lblCredentials2;
        private System.Windows.Forms.Label m_lblAccountName;
        private System.Windows.Forms.Label m_lblFolderPath;
        private System.Windows.Forms.TextBox m_txtLogin;
        private System.Windows.Forms.Label m_lblExportLocationhelp;
        private System.Windows.Forms.TextBox m_txtServerName;
        private System.Windows.Forms.Label m_lblServerName;
        private System.Windows.Forms.DataGridView m_dgv_VerificationMessages;
        private ProgressIndicator progressIndicator1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_cbConnectionType;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

        #endregion

        #region Constructor

        public NetAppSettingsUserControl()
        {
            InitializeComponent();

            // Each option pairs a ConnectionType with its display text; the first option is the
            // one binding selects by default.
            var preferredConnectionTypes = new List<ServerSourceOption>
            {
                new ServerSourceOption(
                    NetAppFileServerSource.ConnectionType.Auto,
                    EncodedStrings.GetString(-1509041953)),
                new ServerSourceOption(
                    NetAppFileServerSource.ConnectionType.Https,
                    EncodedStrings.GetString(-1509041968)),
                new ServerSourceOption(
                    NetAppFileServerSource.ConnectionType.Http,
                    EncodedStrings.GetString(-1509042012))
            };

            m_cbConnectionType.DisplayMember = "ConnectionTypeName";
            m_cbConnectionType.ValueMember = "Id";
            // With ValueMember set to "Id", SelectedValue yields the option's Id, which
            // m_cbConnectionType_SelectedIndexChanged casts to ConnectionType.
            m_cbConnectionType.DataSource = preferredConnectionTypes;

            m_dgv_VerificationMessages.Rows.Clear();
        }

        /// <summary>
        /// Overloaded
        /// Passes the verifier to be used when the verify button
        /// is pressed.
        /// </summary>
        public void Initialize(
            NetAppFileServerSource src,
            INetAppVerifier verifier)
        {
            m_verifier = verifier;
            Initialize(src);
        }

        public void Initialize(NetAppFileServerSource src)
        {
            if (src != null)
            {
                m_cbConnectionType.SelectedValue = src.ConType;
                Source = src;
            }
            else
            {
                // A null source keeps the default m_Source and only resets the combo to Auto.
                m_cbConnectionType.SelectedValue = NetAppFileServerSource.ConnectionType.Auto;
            }
        }


        #endregion

        #region ISharedObjectSourceUserControl Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SharedObjectSource Source
        {
            get { return m_Source; }
            set
            {
                // A non-null value of another source type throws below; null is ignored and leaves
                // the current source in place.
                var netAppSource = value as NetAppFileServerSource;
                if (netAppSource != null)
                {
                    m_Source = netAppSource;

                    // Joins the filer list with commas and trims the trailing one, e.g. {"a","b"}
                    // gives "a,b," and then "a,b"; an empty list gives "".
                    var strAppliances = string.Empty;
                    foreach (var s in m_Source.NetAppFilerList)
                    {
                        strAppliances += s;
                        strAppliances += ",";
                    }
                    strAppliances = strAppliances.Trim(new[] { ' ', ',' });
                    // Assigning the text fires m_txtServerName_TextChanged, which rebuilds
                    // NetAppFilerList from this string.
                    m_txtServerName.Text = strAppliances;

                    // With no filers, ServerName is shown instead, and the change handler then
                    // stores it as the only filer.
                    if (m_txtServerName.Text.Trim() == string.Empty)
                        m_txtServerName.Text = m_Source.ServerName;

                    m_cbConnectionType.SelectedValue = m_Source.ConType;
                    m_txtLogin.Text = m_Source.Login;
                    m_txtSharePath.Text = m_Source.ShareLogPath;
                    m_txtLocalIndexPath.Text = m_Source.LocalLogPath;

                    // The stored password is encrypted and is decrypted for display; assigning it
                    // fires m_txtPassword_TextChanged, which encrypts it back into m_Source. An
                    // empty stored password leaves the box unchanged.
                    if (!string.IsNullOrEmpty(m_Source.Password))
                        m_txtPassword.Text = EllaVanEncription.Decrypt(m_Source.Password);
                }
                else
                {
                    if (value == null) return;
                    throw new ArgumentException(EncodedStrings.GetString(-1509042045));
                }
            }
        }

        public bool ValidateSource()
        {
            return true;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Aborts a verification still running when the control is disposed.
                if (m_thread != null && m_thread.IsAlive)
                {
                    m_thread.Abort();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var dataGridViewCellStyle5 = new DataGridViewCellStyle();
            m_lblSharePath = new System.Windows.Forms.Label();
            m_lblLocalIndexPath = new System.Windows.Forms.Label();
            m_txtLocalIndexPath = new System.Windows.Forms.TextBox();
            m_btnVerify = new System.Windows.Forms.Button();
            m_txtSharePath = new System.Windows.Forms.TextBox();
            m_lblCredentials = new System.Windows.Forms.Label();
            m_txtPassword = new System.Windows.Forms.TextBox();
            m_lblCredentials2 = new System.Windows.Forms.Label();
            m_lblAccountName = new System.Windows.Forms.Label();
            m_lblFolderPath = new System.Windows.Forms.Label();
            m_txtLogin = new System.Windows.Forms.TextBox();
            m_lblExportLocationhelp = new System.Windows.Forms.Label();
            m_txtServerName = new System.Windows.Forms.TextBox();
            m_lblServerName = new System.Windows.Forms.Label();
            m_dgv_VerificationMessages = new System.Windows.Forms.DataGridView();
            dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            label1 = new System.Windows.Forms.Label();
            m_cbConnectionType = new System.Windows.Forms.ComboBox();
            progressIndicator1 = new ProgressIndicator();
            ((System.ComponentModel.ISupportInitialize)(m_dgv_VerificationMessages)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblSharePath
            // 
            m_lblSharePath.AutoSize = true;
            m_lblSharePath.Location = new System.Drawing.Point(173, 228);
            m_lblSharePath.Name = "m_lblSharePath";
            m_lblSharePath.Size = new System.Drawing.Size(178, 13);
            m_lblSharePath.TabIndex = 13;
            m_lblSharePath.Text = "Enter Path (including share name)";
            // 
            // m_lblLocalIndexPath
            // 
            m_lblLocalIndexPath.AutoSize = true;
            m_lblLocalIndexPath.Location = new System.Drawing.Point(21, 63);
            m_lblLocalIndexPath.Name = "m_lblLocalIndexPath";
            m_lblLocalIndexPath.Size = new System.Drawing.Size(61, 13);
            m_lblLocalIndexPath.TabIndex = 3;
            m_lblLocalIndexPath.Text = "Directory";
            // 
            // m_txtLocalIndexPath
            // 
            m_txtLocalIndexPath.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            m_txtLocalIndexPath.Location = new System.Drawing.Point(113, 170);
            m_txtLocalIndexPath.Name = "m_txtLocalIndexPath";
            m_txtLocalIndexPath.Size = new System.Drawing.Size(319, 20);
            m_txtLocalIndexPath.TabIndex = 30;
            m_txtLocalIndexPath.Text = "D:\\FsMonitorData\\InventoryData";
            m_txtLocalIndexPath.TextChanged += new System.EventHandler(m_txtLocalIndexPath_TextChanged);
            // 
            // m_btnVerify
            // 
            m_btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            m_btnVerify.Location = new System.Drawing.Point(357, 223);
            m_btnVerify.Name = "m_btnVerify";
            m_btnVerify.Size = new System.Drawing.Size(75, 23);
            m_btnVerify.TabIndex = 40;
            m_btnVerify.Text = "Verify";
            m_btnVerify.UseVisualStyleBackColor = true;
            m_btnVerify.Click += new System.EventHandler(m_btnVerify_Click);
            // 
            // m_txtSharePath
            // 
            m_txtSharePath.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            m_txtSharePath.Location = new System.Drawing.Point(113, 196);
            m_txtSharePath.Name = "m_txtSharePath";
            m_txtSharePath.Size = new System.Drawing.Size(319, 20);
            m_txtSharePath.TabIndex = 31;
            m_txtSharePath.Text = "folder (ex. /vol/volume1/folder)";
            m_txtSharePath.TextChanged += new System.EventHandler(
                (s, e) => { m_Source.ShareLogPath = m_txtSharePath.Text; });
            // 
            // m_lblCredentials
            // 
            m_lblCredentials.AutoSize = true;
            m_lblCredentials.Location = new System.Drawing.Point(21, 90);
            m_lblCredentials.Name = "m_lblCredentials";
            m_lblCredentials.Size = new System.Drawing.Size(56, 13);
            m_lblCredentials.TabIndex = 5;
            m_lblCredentials.Text = "Password";
            // 
            // m_txtPassword
            // 
            m_txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            m_txtPassword.Location = new System.Drawing.Point(113, 87);
            m_txtPassword.Name = "m_txtPassword";
            m_txtPassword.PasswordChar = '*';
            m_txtPassword.Size = new System.Drawing.Size(319, 20);
            m_txtPassword.TabIndex = 11;
            m_txtPassword.UseSystemPasswordChar = true;
            m_txtPassword.TextChanged += new System.EventHandler(m_txtPassword_TextChanged);
            // 
            // m_lblCredentials2
            // 
            m_lblCredentials2.AutoSize = true;
            m_lblCredentials2.Location = new System.Drawing.Point(3, 44);
            m_lblCredentials2.Name = "m_lblCredentials2";
            m_lblCredentials2.Size = new System.Drawing.Size(143, 13);
            m_lblCredentials2.TabIndex = 2;
            m_lblCredentials2.Text = "Login ( e.g. root or domain\\\\root)";
            // 
            // m_lblAccountName
            // 
            m_lblAccountName.AutoSize = true;
            m_lblAccountName.Location = new System.Drawing.Point(21, 173);
            m_lblAccountName.Name = "m_lblAccountName";
            m_lblAccountName.Size = new System.Drawing.Size(78, 13);
            m_lblAccountName.TabIndex = 9;
            m_lblAccountName.Text = "Local Directory";
            // 
            // m_lblFolderPath
            // 
            m_lblFolderPath.AutoSize = true;
            m_lblFolderPath.Location = new System.Drawing.Point(3, 154);
            m_lblFolderPath.Name = "m_lblFolderPath";
            m_lblFolderPath.Size = new System.Drawing.Size(247, 13);
            m_lblFolderPath.TabIndex = 8;
            m_lblFolderPath.Text = "Monitored Directory (config files, volume shadow copy)";
            // 
            // m_txtLogin
            // 
            m_txtLogin.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            m_txtLogin.BackColor = System.Drawing.SystemColors.Window;
            m_txtLogin.Location = new System.Drawing.Point(113, 60);
            m_txtLogin.Name = "m_txtLogin";
            m_txtLogin.Size = new System.Drawing.Size(319, 20);
            m_txtLogin.TabIndex = 10;
            m_txtLogin.Text = "root";
            m_txtLogin.TextChanged += new System.EventHandler((s, e) => { m_Source.Login = m_txtLogin.Text; });
            // 
            // m_lblExportLocationhelp
            // 
            m_lblExportLocationhelp.AutoSize = true;
            m_lblExportLocationhelp.Location = new System.Drawing.Point(21, 199);
            m_lblExportLocationhelp.Name = "m_lblExportLocationhelp";
            m_lblExportLocationhelp.Size = new System.Drawing.Size(95, 13);
            m_lblExportLocationhelp.TabIndex = 11;
            m_lblExportLocationhelp.Text = "Directory to Export";
            // 
            // m_txtServerName
            // 
            m_txtServerName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            m_txtServerName.Location = new System.Drawing.Point(6, 16);
            m_txtServerName.Name = "m_txtServerName";
            m_txtServerName.Size = new System.Drawing.Size(426, 20);
            m_txtServerName.TabIndex = 1;
            m_txtServerName.TextChanged += new System.EventHandler(m_txtServerName_TextChanged);
            // 
            // m_lblServerName
            // 
            m_lblServerName.AutoSize = true;
            m_lblServerName.Location = new System.Drawing.Point(3, 0);
            m_lblServerName.Name = "m_lblServerName";
            m_lblServerName.Size = new System.Drawing.Size(249, 13);
            m_lblServerName.TabIndex = 0;
            m_lblServerName.Text = "NetApp Address(es)(IP Address or hostname)";
            // 
            // m_dgv_VerificationMessages
            // 
            m_dgv_VerificationMessages.AllowUserToAddRows = false;
            m_dgv_VerificationMessages.AllowUserToDeleteRows = false;
            m_dgv_VerificationMessages.AllowUserToResizeColumns = false;
            m_dgv_VerificationMessages.AllowUserToResizeRows = false;
            m_dgv_VerificationMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            m_dgv_VerificationMessages.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            m_dgv_VerificationMessages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dgv_VerificationMessages.ColumnHeadersVisible = false;
            m_dgv_VerificationMessages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            dataGridViewImageColumn1,
            dataGridViewTextBoxColumn1});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            m_dgv_VerificationMessages.DefaultCellStyle = dataGridViewCellStyle5;
            m_dgv_VerificationMessages.Location = new System.Drawing.Point(4, 252);
            m_dgv_VerificationMessages.Name = "m_dgv_VerificationMessages";
            m_dgv_VerificationMessages.RowHeadersVisible = false;
            m_dgv_VerificationMessages.Size = new System.Drawing.Size(428, 129);
            m_dgv_VerificationMessages.TabIndex = 50;
            // 
            // dataGridViewImageColumn1
            // 
            dataGridViewImageColumn1.HeaderText = "";
            dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            dataGridViewImageColumn1.ReadOnly = true;
            dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            dataGridViewImageColumn1.Width = 25;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn1.HeaderText = "";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 123);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(87, 13);
            label1.TabIndex = 17;
            label1.Text = "Connection Type";
            // 
            // m_cbConnectionType
            // 
            m_cbConnectionType.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            m_cbConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_cbConnectionType.FormattingEnabled = true;
            m_cbConnectionType.Location = new System.Drawing.Point(113, 120);
            m_cbConnectionType.Name = "m_cbConnectionType";
            m_cbConnectionType.Size = new System.Drawing.Size(319, 21);
            m_cbConnectionType.TabIndex = 20;
            m_cbConnectionType.SelectedIndexChanged += new System.EventHandler(m_cbConnectionType_SelectedIndexChanged);
            // 
            // progressIndicator1
            // 
            progressIndicator1.AnimationSpeed = 50;
            progressIndicator1.AutoStart = true;
            progressIndicator1.BackColor = System.Drawing.SystemColors.ControlDark;
            progressIndicator1.CircleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            progressIndicator1.Location = new System.Drawing.Point(180, 264);
            progressIndicator1.Name = "progressIndicator1";
            progressIndicator1.Size = new System.Drawing.Size(76, 76);
            progressIndicator1.TabIndex = 16;
            progressIndicator1.TabStop = false;
            progressIndicator1.Text = "progressIndicator1";
            progressIndicator1.Visible = false;
            // 
            // NetAppSettingsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(m_cbConnectionType);
            this.Controls.Add(label1);
            this.Controls.Add(this.progressIndicator1);
            this.Controls.Add(this.m_lblServerName);
            this.Controls.Add(this.m_txtServerName);
            this.Controls.Add(m_lblSharePath);
            this.Controls.Add(m_lblLocalIndexPath);
            this.Controls.Add(m_txtLocalIndexPath);
            this.Controls.Add(this.m_btnVerify);
            this.Controls.Add(this.m_txtSharePath);
            this.Controls.Add(this.m_lblCredentials);
            this.Controls.Add(this.m_txtPassword);
            this.Controls.Add(this.m_lblCredentials2);
            this.Controls.Add(this.m_lblAccountName);
            this.Controls.Add(this.m_lblFolderPath);
            this.Controls.Add(this.m_txtLogin);
            this.Controls.Add(this.m_lblExportLocationhelp);
            this.Controls.Add(this.m_dgv_VerificationMessages);
            this.Name = "NetAppSettingsUserControl";
            this.Size = new System.Drawing.Size(437, 384);
            ((System.ComponentModel.ISupportInitialize)(m_dgv_VerificationMessages)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Runs on m_thread. The verifier call runs on an inner thread t whose result or exception
        /// is captured through the closure. When Stop aborts m_thread, the ThreadAbortException
        /// raised in Join also aborts t and is re-raised, so none of the code after it runs.
        /// </summary>
        private void Verify()
        {
            Thread t = null;
            NetAppReport result = null;
            Exception exception = null;

            t = new Thread(delegate()
            {
                try
                {
                    result = m_verifier.VerifyNetApp(m_Source);
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            });
            t.Start();
            try { t.Join(); }
            catch (ThreadAbortException) { t.Abort(); }

            // A null result, as when the verifier threw, adds no rows.
            if (result != null)
            {
                foreach (var issue in result.ProblemList)
                {
                    // create the data table cell
                    var cell = new DataGridViewTextBoxCell { Value = issue.Text };

                    // create the error image cell
                    var errImg = new DataGridViewImageCell(false);

                    // Icons other than these three leave the image cell without a value.
                    switch (issue.Icon)
                    {
                        case MessageBoxIcon.Hand:
                            errImg.Value = ResourceAssets.Bitmap03();
                            break;

                        case MessageBoxIcon.Exclamation:
                            errImg.Value = ResourceAssets.Bitmap09();
                            break;

                        case MessageBoxIcon.Asterisk:
                            errImg.Value = ResourceAssets.Bitmap08();
                            break;
                    }

                    // add the image cell to the row first
                    DataGridViewRow relatedRow = null;
                    relatedRow = new DataGridViewRow();
                    relatedRow.Cells.Add(errImg);

                    // then the data table cell at index 1, so that our cells are properly aligned
                    relatedRow.Cells.Add(cell);

                    // The grid belongs to the UI thread, so each row is added through Invoke.
                    Invoke((MethodInvoker)(() => m_dgv_VerificationMessages.Rows.Add(relatedRow)));
                }
            }

            // now change the button text back to Verify
            Invoke((MethodInvoker)(() =>
            {
                // Restores the idle UI only when the run finishes on its own; after an abort the
                // click handler does this instead.
                m_btnVerify.Text = DiscoveryRes.Verify;
                progressIndicator1.Hide();
                EnableComponents(true);
            }));

            // Shown from the worker thread after the UI has been restored.
            if (exception != null)
            {
                MessageBox.Show(exception.Message, EncodedStrings.GetString(-1509040284), MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        #region Methods

        void m_btnVerify_Click(object sender, EventArgs e)
        {
            // "Stop" is shown only while a run is in progress.
            if (m_btnVerify.Text == DiscoveryRes.Stop)
            {
                // Aborting stops Verify before its own reset, so the reset is done here.
                m_thread.Abort();

                // now change the button text back to Verify
                m_btnVerify.Text = DiscoveryRes.Verify;
                progressIndicator1.Hide();
                EnableComponents(true);
                return;
            }

            // The grid is cleared after the thread starts, but the worker's Invoke calls wait for
            // this handler to return, so the clear always comes before any added row.
            m_thread = new Thread(Verify);
            m_thread.Start();

            m_btnVerify.Text = DiscoveryRes.Stop;
            progressIndicator1.Show();
            m_dgv_VerificationMessages.Rows.Clear();

            EnableComponents(false);
        }

        private void m_txtPassword_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke re-encrypts the whole text into m_Source.Password.
            m_Source.Password = EllaVanEncription.Encrypt(m_txtPassword.Text);
        }

        private void m_txtLocalIndexPath_TextChanged(object sender, EventArgs e)
        {
            m_Source.LocalLogPath = m_txtLocalIndexPath.Text;
        }

        void m_txtServerName_TextChanged(object sender, EventArgs e)
        {
            // Empty entries are kept: "a, b,,c" gives "a", "b", "" and "c", and an empty box gives
            // a single "" entry.
            var addresses = m_txtServerName.Text.Split(new[] { ',' });
            m_Source.NetAppFilerList.Clear();
            foreach (var s in addresses)
            {
                m_Source.NetAppFilerList.Add(s.Trim());
            }
        }

        /// <summary>
        /// Goes through top-level controls by their designer Name. The excluded ones stay usable
        /// during a run so that Stop, the grid and the progress indicator keep working.
        /// </summary>
        void EnableComponents(bool enabled)
        {
            foreach (Control c in Controls)
            {
                if (c.Name != "m_btnVerify" &&
                    c.Name != "m_lblSharePath" &&
                    c.Name != "m_dgv_VerificationMessages" &&
                    c.Name != "progressIndicator1")
                    c.Enabled = enabled;
            }
        }

        private void m_cbConnectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the Id of the chosen option as the source's connection type.
            m_Source.ConType = (NetAppFileServerSource.ConnectionType)m_cbConnectionType.SelectedValue;
        }

        #endregion
    }
}
