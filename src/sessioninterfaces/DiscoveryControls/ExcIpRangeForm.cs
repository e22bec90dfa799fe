/*
 * Dialog that edits a list of IP ranges. The constructor fills both the list view and the ranges
 * list from its argument. Add builds a range from the two address boxes, and OK rebuilds the
 * ranges list from the list view before closing. AddRangeItem and the Remove handler keep the two
 * in step, and each list item carries its IPRange in Tag.
 */
namespace sessioninterfaces.DiscoveryControls {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using sessioninterfaces.ComputerCollectionTypes;
	
	
	public class ExcIpRangeForm : Form {
		
		private IContainer components = null;
		
		private ListView listView;
		
		private Button btnAddRange;
		
		private Button btnCancel;
		
		private Button btnRemoveRange;
		
		private Button btnSelectPath;
		
		private IPAddressControl txtEndIP;
		
		private Label label3;
		
		private IPAddressControl txtStartIP;
		
		private Label label2;
		
		private ColumnHeader StartAddress;
		
		private ColumnHeader EndAddress;
		
		private Label label1;
		
		/// <summary>
		/// Holds the ranges shown in the list view; the IPRanges property hands out this same list
		/// object, which OK clears and refills.
		/// </summary>
		private List<IPRange> ranges = new List<IPRange>();
		
		public ExcIpRangeForm(List<IPRange> initialRanges) {
			this.InitializeComponent();
			if ((initialRanges != null)) {
				foreach (IPRange range in initialRanges) {
					this.AddRangeItem(range);
				}
			}
			// Nothing is selected right after loading, so Remove starts disabled.
			this.btnRemoveRange.Enabled = (this.listView.SelectedItems.Count != 0);
		}
		
		private void InitializeComponent() {
			this.listView = new ListView();
			this.StartAddress = new ColumnHeader();
			this.EndAddress = new ColumnHeader();
			this.btnAddRange = new Button();
			this.btnCancel = new Button();
			this.btnRemoveRange = new Button();
			this.btnSelectPath = new Button();
			this.label3 = new Label();
			this.label1 = new Label();
			this.label2 = new Label();
			this.txtEndIP = new IPAddressControl();
			this.txtStartIP = new IPAddressControl();
			this.SuspendLayout();
			this.listView.Columns.AddRange(new ColumnHeader[] {
						this.StartAddress,
						this.EndAddress});
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.listView.HideSelection = false;
			this.listView.Location = new Point(15, 59);
			this.listView.Name = "listView";
			this.listView.ShowGroups = false;
			this.listView.Size = new Size(313, 188);
			this.listView.TabIndex = 5;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = View.Details;
			this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
			this.StartAddress.Text = "Start Address";
			this.StartAddress.Width = 145;
			this.EndAddress.Text = "End Address";
			this.EndAddress.Width = 145;
			this.btnAddRange.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnAddRange.Location = new Point(253, 255);
			this.btnAddRange.Name = "btnAddRange";
			this.btnAddRange.Size = new Size(75, 23);
			this.btnAddRange.TabIndex = 7;
			this.btnAddRange.Text = "OK";
			this.btnAddRange.UseVisualStyleBackColor = true;
			this.btnAddRange.Click += new EventHandler(this.btnAddRange_Click);
			this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(334, 255);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnRemoveRange.Location = new Point(334, 59);
			this.btnRemoveRange.Name = "btnRemoveRange";
			this.btnRemoveRange.Size = new Size(75, 23);
			this.btnRemoveRange.TabIndex = 6;
			this.btnRemoveRange.Text = "Remove";
			this.btnRemoveRange.UseVisualStyleBackColor = true;
			this.btnRemoveRange.Click += new EventHandler(this.btnRemoveRange_Click);
			this.btnSelectPath.Location = new Point(334, 30);
			this.btnSelectPath.Name = "btnSelectPath";
			this.btnSelectPath.Size = new Size(75, 23);
			this.btnSelectPath.TabIndex = 4;
			this.btnSelectPath.Text = "Add";
			this.btnSelectPath.UseVisualStyleBackColor = true;
			this.btnSelectPath.Click += new EventHandler(this.btnSelectPath_Click);
			this.label3.AutoSize = true;
			this.label3.Location = new Point(173, 35);
			this.label3.Name = "label3";
			this.label3.Size = new Size(42, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "To: ";
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 35);
			this.label1.Name = "label1";
			this.label1.Size = new Size(45, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "From: ";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 9);
			this.label2.Name = "label2";
			this.label2.Size = new Size(243, 13);
			this.label2.TabIndex = 9;
			this.label2.Text = "Use the controls below to specify IP address ranges";
			this.txtEndIP.AllowInternalTab = false;
			this.txtEndIP.AutoHeight = true;
			this.txtEndIP.BackColor = SystemColors.Window;
			this.txtEndIP.BorderStyle = BorderStyle.Fixed3D;
			this.txtEndIP.Cursor = Cursors.IBeam;
			this.txtEndIP.Location = new Point(217, 32);
			this.txtEndIP.Name = "txtEndIP";
			this.txtEndIP.ReadOnly = false;
			this.txtEndIP.Size = new Size(111, 20);
			this.txtEndIP.TabIndex = 3;
			this.txtEndIP.Text = "...";
			this.txtEndIP.KeyUp += new KeyEventHandler(this.txtEndIP_KeyUp);
			this.txtStartIP.AllowInternalTab = false;
			this.txtStartIP.AutoHeight = true;
			this.txtStartIP.BackColor = SystemColors.Window;
			this.txtStartIP.BorderStyle = BorderStyle.Fixed3D;
			this.txtStartIP.Cursor = Cursors.IBeam;
			this.txtStartIP.Location = new Point(59, 32);
			this.txtStartIP.Name = "txtStartIP";
			this.txtStartIP.ReadOnly = false;
			this.txtStartIP.Size = new Size(108, 20);
			this.txtStartIP.TabIndex = 1;
			this.txtStartIP.Text = "...";
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(421, 290);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtEndIP);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtStartIP);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnSelectPath);
			this.Controls.Add(this.btnRemoveRange);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnAddRange);
			this.Controls.Add(this.listView);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExcIpRangeForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Specify IP address ranges";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		public List<IPRange> IPRanges {
			get {
				return this.ranges;
			}
			set {
				this.ranges = value;
			}
		}
		
		private void btnSelectPath_Click(object sender, EventArgs e) {
			// An invalid range shows an error and adds nothing; both address boxes are cleared
			// either way.
			IPRange range = new IPRange(this.txtStartIP.GetAddressBytes(), this.txtEndIP.GetAddressBytes());
			if (range.Validate()) {
				this.AddRangeItem(range);
			}
			else {
				string Message = TextResources.Text14();
				MessageBox.Show(Message, ResourceAssets.Text24(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			this.txtEndIP.Text = string.Empty;
			this.txtStartIP.Text = string.Empty;
		}
		
		private void AddRangeItem(IPRange range) {
			ListViewItem item = new ListViewItem();
			item.Text = range.StartIP.ToString();
			item.Tag = range;
			ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
			subItem.Text = range.EndIP.ToString();
			item.SubItems.Add(subItem);
			// List.Contains uses IPRange's Equals, so a range equal to a stored one shows a
			// message and is neither listed nor stored.
			if (this.ranges.Contains(range)) {
				MessageBox.Show(TextResources.Text15(), ResourceAssets.Text24(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			this.listView.Items.Add(item);
			this.ranges.Add(range);
		}
		
		private void btnRemoveRange_Click(object sender, EventArgs e) {
			foreach (ListViewItem item in this.listView.SelectedItems) {
				this.listView.Items.Remove(item);
				IPRange range = item.Tag as IPRange;
				if (((range != null) 
							&& this.ranges.Contains(range))) {
					this.ranges.Remove(range);
				}
			}
		}
		
		private void btnAddRange_Click(object sender, EventArgs e) {
			// Refilling from each item's Tag makes the returned list follow the list view's order,
			// after any removals.
			this.ranges.Clear();
			foreach (ListViewItem item in this.listView.Items) {
				this.ranges.Add(((IPRange)(item.Tag)));
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		private void listView_SelectedIndexChanged(object sender, EventArgs e) {
			this.btnRemoveRange.Enabled = (this.listView.SelectedItems.Count != 0);
		}
		
		private void txtEndIP_KeyUp(object sender, KeyEventArgs e) {
			// Enter in the end box acts like Add, then moves focus back to the start box for the
			// next range.
			if ((e.KeyCode == Keys.Return)) {
				this.btnSelectPath_Click(null, null);
				this.txtStartIP.Select();
			}
		}
	}
}
