/*
 * Dialog that edits a set of container paths to exclude. The ExcludeContainers setter copies a set
 * into the list view, and Browse adds a picked path unless one differing only in case is already
 * listed. The getter builds a fresh set from the item texts.
 */
namespace sessioninterfaces.DiscoveryControls {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using BrowseInterop;
	using EllaVanLib;
	using sessioninterfaces.Properties;
	
	
	public class ExcludeContainerForm : Form {
		
		private IContainer components = null;
		
		private ListView listView;
		
		private Button btnOK;
		
		private Button btnCancel;
		
		private ColumnHeader columnHeader1;
		
		private Button btnBrowse;
		
		private Button btnRemove;
		
		private Label label1;
		
		public ExcludeContainerForm() {
			this.InitializeComponent();
		}
		
		/// <summary>
		/// The getter returns a new set each time, so changing that set leaves the list view as it
		/// was.
		/// </summary>
		public EllaVanLib.HashSet<string> ExcludeContainers {
			get {
				EllaVanLib.HashSet<string> containers = CreateSet(null);
				foreach (ListViewItem item in this.listView.Items) {
					containers.Add(item.Text);
				}
				return containers;
			}
			set {
				EllaVanLib.HashSet<string> containers = CreateSet(value);
				this.listView.Items.Clear();
				foreach (string container in containers) {
					this.listView.Items.Add(container);
				}
				this.UpdateRemoveButton();
			}
		}
		
		/// <summary>
		/// A null input yields an empty set, so assigning null to ExcludeContainers clears the
		/// list.
		/// </summary>
		private static EllaVanLib.HashSet<string> CreateSet(IEnumerable<string> items) {
			if ((items == null)) {
				return new EllaVanLib.HashSet<string>();
			}
			return new EllaVanLib.HashSet<string>(items);
		}
		
		private static bool ContainsPath(ListView.ListViewItemCollection items, string path) {
			foreach (ListViewItem item in items) {
				if ((string.Compare(item.Text, path, StringComparison.OrdinalIgnoreCase) == 0)) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Remove is enabled only while the list view holds focus and has a selection.
		/// </summary>
		private void UpdateRemoveButton() {
			this.btnRemove.Enabled = ((this.ActiveControl == this.listView) 
						&& (this.listView.SelectedItems.Count > 0));
		}
		
		/// <summary>
		/// Fits the single column to the list's client width less 16, so a width of 228 gives a
		/// column of 212.
		/// </summary>
		private void ResizeColumn() {
			ColumnHeader column = this.listView.Columns[0];
			column.Width = (this.listView.ClientRectangle.Width - 16);
		}
		
		protected override void Dispose(bool disposing) {
			if ((disposing && (this.components != null))) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.listView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.btnBrowse = new Button();
			this.btnRemove = new Button();
			this.label1 = new Label();
			SuspendLayout();
			this.listView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
						| (AnchorStyles.Left | AnchorStyles.Right));
			this.listView.Columns.AddRange(new ColumnHeader[] {
						this.columnHeader1});
			this.listView.FullRowSelect = true;
			this.listView.Location = new Point(13, 32);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new Size(232, 245);
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = View.Details;
			this.listView.ItemSelectionChanged += delegate(object sender, ListViewItemSelectionChangedEventArgs e) {
				this.UpdateRemoveButton();
			};
			this.columnHeader1.Text = "Path";
			this.columnHeader1.Width = 196;
			this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(170, 288);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(251, 288);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnBrowse.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnBrowse.Location = new Point(251, 32);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new Size(75, 23);
			this.btnBrowse.TabIndex = 3;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += delegate(object sender, EventArgs e) {
				string path = String.Empty;
				BrowseResult result = ContainerBrowser.ToResult(ContainerBrowser.BrowseForContainer(this.Handle, DiscoveryRes.BrowseContainerTitle, DiscoveryRes.BrowseContainerText, ref path));
				if ((result == BrowseResult.Ok)) {
					if (!ContainsPath(this.listView.Items, path)) {
						this.listView.Items.Add(path);
					}
					else {
						MessageBox.Show(DiscoveryRes.STR_ERROR_CONTAINER_ALREADY_EXISTS, DiscoveryRes.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				this.UpdateRemoveButton();
			};
			this.btnRemove.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnRemove.Location = new Point(251, 61);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new Size(75, 23);
			this.btnRemove.TabIndex = 4;
			this.btnRemove.Text = "Remove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += delegate(object sender, EventArgs e) {
				ListView.SelectedListViewItemCollection selectedItems = this.listView.SelectedItems;
				foreach (ListViewItem item in selectedItems) {
					this.listView.Items.Remove(item);
				}
			};
			this.label1.AutoSize = true;
			this.label1.Location = new Point(10, 14);
			this.label1.Name = "label1";
			this.label1.Size = new Size(312, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Use the controls below to specify containers to exclude from discovery scope";
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(338, 318);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.listView);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(344, 346);
			this.Name = "ExcludeContainerForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Specify Containers to Exclude from Scope";
			this.Resize += delegate(object sender, EventArgs e) {
				this.ResizeColumn();
			};
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
