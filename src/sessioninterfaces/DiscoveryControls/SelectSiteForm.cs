/*
 * A dialog that lists the sites of the local computer's domain in a tree and returns the site
 * chosen. The constructor fills the tree in one pass: AddImages sets the image list and calls
 * AddDomainAndSites, which adds a domain root node filled by AddSiteNodes from a directory search.
 * Image index 1 marks site nodes and index 2 marks server nodes; OK accepts only a node with index
 * 1. It copies that node's Tag, "domain\site", into SiteName and closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.DirectoryServices;
using System.Diagnostics;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using sessioninterfaces.Properties;

namespace sessioninterfaces.DiscoveryControls
{
    /// <summary>
    /// Summary description for SelectSiteForm.
    /// </summary>
    public class SelectSiteForm : Form
    {
        private IContainer components;
        private TreeView m_TreeViewSites;
        private Button m_OKButton;
        private Button m_CancelButton;
        private Label m_LabelInstructions;
        /// <summary>
        /// Set only when OK accepts a site; otherwise it holds whatever a caller assigned.
        /// </summary>
        private string m_SiteName;

        public SelectSiteForm()
        {
            InitializeComponent();
            // Runs the directory queries on the constructing thread, so the form is built only
            // after they finish or fail.
            AddImages();
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SelectSiteForm));
            m_TreeViewSites = new TreeView();
            m_OKButton = new Button();
            m_CancelButton = new Button();
            m_LabelInstructions = new Label();
            SuspendLayout();
            // 
            // ComponentSelectionTreeView
            // 
            m_TreeViewSites.Location = new Point(12, 39);
            m_TreeViewSites.Name = "ComponentSelectionTreeView";
            m_TreeViewSites.Size = new Size(293, 207);
            m_TreeViewSites.TabIndex = 0;
            // 
            // OKButton
            // 
            m_OKButton.Location = new Point(149, 261);
            m_OKButton.Name = "OKButton";
            m_OKButton.Size = new Size(75, 23);
            m_OKButton.TabIndex = 1;
            m_OKButton.Text = "OK";
            m_OKButton.UseVisualStyleBackColor = true;
            m_OKButton.Click += m_OKButton_Click;
            // 
            // CancelButton
            // 
            m_CancelButton.DialogResult = DialogResult.Cancel;
            m_CancelButton.Location = new Point(231, 261);
            m_CancelButton.Name = "CancelButton";
            m_CancelButton.Size = new Size(75, 23);
            m_CancelButton.TabIndex = 2;
            m_CancelButton.Text = "Cancel";
            m_CancelButton.UseVisualStyleBackColor = true;
            m_CancelButton.Click += m_CancelButton_Click;
            // 
            // LabelInstructions
            // 
            m_LabelInstructions.AutoSize = true;
            m_LabelInstructions.Location = new Point(13, 13);
            m_LabelInstructions.Name = "LabelInstructions";
            m_LabelInstructions.Size = new Size(182, 13);
            m_LabelInstructions.TabIndex = 3;
            m_LabelInstructions.Text = "Please select the site to be discovered:";
            // 
            // SelectSiteForm
            // 
            AcceptButton = m_OKButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_CancelButton;
            ClientSize = new Size(318, 296);
            Controls.Add(m_LabelInstructions);
            Controls.Add(m_CancelButton);
            Controls.Add(m_OKButton);
            Controls.Add(m_TreeViewSites);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectSiteForm";
            Text = "Choose Site";
            ResumeLayout(false);
            PerformLayout();
        }

        public string SiteName
        {
            get { return m_SiteName; }
            set { m_SiteName = value; }
        }

        private void AddImages()
        {
            var imageList = new ImageList();
            // The order fixes the indices the nodes use: 0 folder, 1 site, 2 DC.
            imageList.Images.Add(DiscoveryRes.folder);
            imageList.Images.Add(DiscoveryRes.site);
            imageList.Images.Add(DiscoveryRes.DC);
            m_TreeViewSites.ImageList = imageList;
            AddDomainAndSites();
        }

        private void AddDomainAndSites()
        {
            string strDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            // The root gets no explicit image index, so IsValidSelectionMade never accepts it.
            var rootNode = new TreeNode("Domain(" + strDomain + ")");
            AddSiteNodes(strDomain, rootNode);
            m_TreeViewSites.Nodes.Add(rootNode);
        }

        private void AddSiteNodes(string strDomain, TreeNode parentNode)
        {
            try
            {
                var strDomainDNS = string.Empty;
                DirectoryEntry de;
                DirectoryEntry configRoot;
                DirectorySearcher deSearcher;

                var dse = new DirectoryEntry("LDAP://rootDSE");
                // Loads only defaultNamingContext; the Count check below skips the search when it
                // is absent.
                dse.RefreshCache(new[] { "defaultNamingContext" });

                if (dse.Properties["defaultNamingContext"].Count >= 1)
                {
                    strDomainDNS = dse.Properties["defaultNamingContext"][0] as string;
                    de = new DirectoryEntry("LDAP://CN=Configuration," + strDomainDNS);
                    configRoot = new DirectoryEntry(de.Path);
                    deSearcher = new DirectorySearcher(configRoot);

                    deSearcher.Filter = "(&(name=*)(objectCategory=site))";
                    // A nonzero PageSize makes FindAll page through results instead of stopping at
                    // the server's size limit.
                    deSearcher.PageSize = 1000;

                    SearchResultCollection results = deSearcher.FindAll();

                    foreach (SearchResult result in results)
                    {
                        // Results without a string name are skipped.
                        if (result.Properties["name"].Count >= 1 &&
                            result.Properties["name"][0] is string)
                        {
                            string strSiteName = result.Properties["name"][0] as string;
                            var siteNode = new TreeNode(strSiteName);
                            // This "domain\site" string is what SiteName returns after OK.
                            siteNode.Tag = strDomain + "\\" + strSiteName;
                            siteNode.ImageIndex = 1;
                            siteNode.SelectedImageIndex = 1;
                            foreach (string serverName in ComputerDiscovery.ListComputerNames(result.Path))
                            {
                                var serverNode = new TreeNode(serverName);
                                serverNode.ImageIndex = 2;
                                serverNode.SelectedImageIndex = 2;
                                siteNode.Nodes.Add(serverNode);
                            }

                            // Each site is attached only after its server children are built.
                            parentNode.Nodes.Add(siteNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only traced; the root node is still added, holding the sites
                // attached before the failure.
                Trace.TraceError("Error retrieving sites from Domain: " + ex);
            }
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void m_OKButton_Click(object sender, EventArgs e)
        {
            if (IsValidSelectionMade())
            {
                SiteName = m_TreeViewSites.SelectedNode.Tag as string;
                DialogResult = DialogResult.OK;
            }
        }

        private bool IsValidSelectionMade()
        {
            bool isValid = false;
            // Anything other than a site node, including no selection, shows the error and keeps
            // the dialog open.
            if (m_TreeViewSites.SelectedNode != null && m_TreeViewSites.SelectedNode.ImageIndex == 1)
            {
                isValid = true;
            }
            else
            {
                MessageBox.Show("Please select the site to be discovered:", DiscoveryRes.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return isValid;
        }
    }
}
