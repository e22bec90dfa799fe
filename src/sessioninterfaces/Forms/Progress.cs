/*
 * A fixed dialog holding a progress bar and a Cancel button. The bar's style, value and range are
 * exposed as properties that subclasses or callers drive. Pressing Cancel raises the Cancel event
 * instead of closing the form.
 */
namespace sessioninterfaces.Forms
{
    public class Progress : System.Windows.Forms.Form
    {
        /// <summary>
        /// Raised with Cancel set to true; a click does nothing when no handler is attached.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler Cancel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar uiProgressBar;
        private System.Windows.Forms.Button uiCancelButton;

        public Progress()
        {
            this.InitializeComponent();
        }

        public System.Windows.Forms.ProgressBarStyle Style
        {
            get { return this.uiProgressBar.Style; }
            set { this.uiProgressBar.Style = value; }
        }

        public int ProgressBarValue
        {
            get { return this.uiProgressBar.Value; }
            // ProgressBar rejects a value outside Minimum to Maximum with
            // ArgumentOutOfRangeException.
            set { this.uiProgressBar.Value = value; }
        }

        public int Minimum
        {
            get { return this.uiProgressBar.Minimum; }
            set { this.uiProgressBar.Minimum = value; }
        }

        public int Maximum
        {
            get { return this.uiProgressBar.Maximum; }
            set { this.uiProgressBar.Maximum = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true && this.components != null) { this.components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Progress));
            this.uiProgressBar = new System.Windows.Forms.ProgressBar();
            this.uiCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uiProgressBar
            // 
            this.uiProgressBar.Location = new System.Drawing.Point(16, 77);
            this.uiProgressBar.Name = "uiProgressBar";
            this.uiProgressBar.Size = new System.Drawing.Size(300, 23);
            this.uiProgressBar.TabIndex = 0;
            // 
            // uiCancelButton
            // 
            this.uiCancelButton.Location = new System.Drawing.Point(127, 106);
            this.uiCancelButton.Name = "uiCancelButton";
            this.uiCancelButton.Size = new System.Drawing.Size(75, 23);
            this.uiCancelButton.TabIndex = 1;
            this.uiCancelButton.Text = "Cancel";
            this.uiCancelButton.UseVisualStyleBackColor = true;
            this.uiCancelButton.Click += new System.EventHandler((sender, value) =>
            {
                if (this.Cancel != null) { this.Cancel(this, new System.ComponentModel.CancelEventArgs(true)); }
            });
            // 
            // Progress
            // 
            this.ClientSize = new System.Drawing.Size(331, 134);
            this.Controls.Add(this.uiProgressBar);
            this.Controls.Add(this.uiCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
