/*
 * Wait dialog showing an animated indicator, a caption and a read-only description, with an
 * optional cancel button. It has no control box, and Alt+F4 closes are cancelled: the KeyDown
 * handler flags the keystroke, and OnClosingForm cancels the next user close and then clears the
 * flag. Callers subscribe through CancelClicked and ClosingForm, which forward to the button and
 * form events.
 */
using System;
using System.Windows.Forms;


namespace sessioninterfaces
{
    public class WaitingForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelCaption;
        private ProgressIndicator progressAnimatorNotification;
        private Button buttonCancel;
        private TextBox textBoxDescription;
        /// <summary>
        /// Set by the KeyDown handler on Alt+F4 and cleared by OnClosingForm; KeyPreview lets the
        /// form see the key before its child controls do.
        /// </summary>
        private bool altF4Pressed;

        public WaitingForm()
        {
            InitializeComponent();
        }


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitingForm));
            this.labelCaption = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressAnimatorNotification = new sessioninterfaces.ProgressIndicator();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.AutoSize = true;
            this.labelCaption.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCaption.Location = new System.Drawing.Point(84, 9);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(96, 21);
            this.labelCaption.TabIndex = 3;
            this.labelCaption.Text = "Please wait...";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(219, 72);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Visible = false;
            // 
            // progressAnimatorNotification
            // 
            this.progressAnimatorNotification.AnimationSpeed = 50;
            this.progressAnimatorNotification.AutoStart = true;
            this.progressAnimatorNotification.BackColor = System.Drawing.SystemColors.Control;
            this.progressAnimatorNotification.CircleColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.progressAnimatorNotification.Location = new System.Drawing.Point(3, 12);
            this.progressAnimatorNotification.Name = "progressAnimatorNotification";
            this.progressAnimatorNotification.Size = new System.Drawing.Size(76, 76);
            this.progressAnimatorNotification.TabIndex = 2;
            this.progressAnimatorNotification.Text = "progressAnimatorNotification";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(88, 33);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDescription.Size = new System.Drawing.Size(206, 33);
            this.textBoxDescription.TabIndex = 4;
            // 
            // WaitingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(299, 102);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressAnimatorNotification);
            this.Controls.Add(this.labelCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Reporter|Session Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosingForm);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnForm_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(delegate(object sender, KeyEventArgs args) 
            { 
                if (args.Alt && 
                    args.KeyCode==Keys.F4)
                altF4Pressed = true;

            });
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Stops the animation once the form has closed, since the indicator was set to start on
        /// its own.
        /// </summary>
        private void OnForm_Closed(object sender, FormClosedEventArgs e)
        {
            this.progressAnimatorNotification.Stop();
        }

        public string DescriptionText
        {
            get
            {
              return this.textBoxDescription.Text;
            }
            set
            {
                this.textBoxDescription.Text = value;
            }
        }

        public event EventHandler CancelClicked
        {
            add
            {
                this.buttonCancel.Click += value;
            }
            remove
            {
                this.buttonCancel.Click -= value;
            }
        }

        /// <summary>
        /// Handlers added here run after OnClosingForm, which was attached first in
        /// InitializeComponent, so they see e.Cancel already set for Alt+F4.
        /// </summary>
        public event FormClosingEventHandler ClosingForm
        {

            add
            {
                this.FormClosing += value;
            }
            remove
            {
                this.FormClosing -= value;
            }
        }

        /// <summary>
        /// Setting this also moves focus to the button.
        /// </summary>
        public bool ShowCancel
        {
            get
            {
                return this.buttonCancel.Visible;
            }
            set
            {
                this.buttonCancel.Visible = value;
                this.buttonCancel.Focus();
            }
        }

        private void OnClosingForm(object sender, FormClosingEventArgs e)
        {
            // Only a user-initiated close right after Alt+F4 is cancelled; other close reasons go
            // ahead but still clear the flag.
            if (altF4Pressed)
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    //suppress closing form by ALT+F4;
                    e.Cancel = true;
                }
            }
            else
                return;

            //reset Alt+F4 pressed flag
            altF4Pressed = false;
        }

    }
}
