/*
 * Copies or moves a set of files and folders into one destination folder on a BackgroundWorker,
 * while a progress dialog is shown. Callers set Mode, SourceItems and Destination, then call a
 * Show or ShowDialog overload. Each overload first totals the source sizes and sets up the bar and
 * title, then starts the worker before showing the form. DoWork recurses through CopyDirectory or
 * MoveDirectory, which share a running byte count passed by ref and report a percentage and a
 * CopyProgressState for each file. ProgressChanged updates the bar and shortened path labels,
 * Cancel stops the recursion before its next item, and RunWorkerCompleted closes the form.
 */
namespace sessioninterfaces.Forms
{
    public class DirectoryCopier : sessioninterfaces.Forms.Progress
    {
        /// <summary>
        /// The bar runs from 0 to 100 because both workers report whole percentages of _totalSize.
        /// </summary>
        private int _minValue = 0;
        private int _maxValue = 100;
        /// <summary>
        /// Byte total of all source items. AssignValues sums it before the worker starts, and it is
        /// the divisor for every percentage; it is added to and never reset here.
        /// </summary>
        private long _totalSize = 0;
        private System.Windows.Forms.Label uiTitleLabel;
        private System.Windows.Forms.Label uiFromCaptionLabel;
        private System.Windows.Forms.Label uiToCaptionLabel;
        private System.Windows.Forms.Label uiFromLabel;
        private System.Windows.Forms.Label uiToLabel;

        private Mode _mode = Mode.Copy;
        private string[] _itemsToProcess;
        private string _fsItemDestination;
        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker uiBackgroundWorker;

        public DirectoryCopier()
        {
            this.InitializeComponent();
        }

        private int MinValue() { return this._minValue; }
        private int MaxValue() { return this._maxValue; }

        private System.Windows.Forms.ProgressBarStyle ProgressStyle()
        {
            return System.Windows.Forms.ProgressBarStyle.Blocks;
        }

        private int CurrentValue() { return base.ProgressBarValue; }

        private void SetCurrentValue(int value)
        {
            base.ProgressBarValue = value;
        }

        /// <summary>
        /// SourceItems must be set before any Show overload runs, because this loop reads the array
        /// directly. Entries that are neither an existing file nor an existing folder add nothing
        /// to the total.
        /// </summary>
        private void AssignValues()
        {
            foreach (string item in _itemsToProcess)
            {
                if (System.IO.File.Exists(item))
                {
                    this._totalSize += new System.IO.FileInfo(item).Length;
                }
                else if (System.IO.Directory.Exists(item))
                {
                    this._totalSize += Shared_Methods.FolderSize(item);
                }
            }
            this.Minimum = this.MinValue();
            this.Maximum = this.MaxValue();
            this.Style = this.ProgressStyle();
            this.uiTitleLabel.Text = ((this.Mode == Mode.Copy) ? "Copying..." : "Moving...");
        }

        /// <summary>
        /// These use new, so they hide rather than override the Form methods: calling Show through
        /// a Form or Progress reference shows the dialog without sizing or starting the work.
        /// AssignValues runs before RunWorkerAsync so that _totalSize is ready when DoWork first
        /// reports. Calling an overload while the worker is busy makes RunWorkerAsync throw
        /// InvalidOperationException.
        /// </summary>
        new public void Show()
        {
            this.AssignValues();
            this.uiBackgroundWorker.RunWorkerAsync();
            base.Show();
        }

        new public void Show(System.Windows.Forms.IWin32Window owner)
        {
            this.AssignValues();
            this.uiBackgroundWorker.RunWorkerAsync();
            base.Show(owner);
        }

        /// <summary>
        /// The modal overloads return once RunWorkerCompleted or the Cancel handler closes the
        /// form.
        /// </summary>
        new public System.Windows.Forms.DialogResult ShowDialog()
        {
            this.AssignValues();
            this.uiBackgroundWorker.RunWorkerAsync();
            return base.ShowDialog();
        }

        new public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
        {
            this.AssignValues();
            this.uiBackgroundWorker.RunWorkerAsync();
            return base.ShowDialog(owner);
        }


        /// <summary>
        /// DoWork reads this to choose CopyDirectory or MoveDirectory, and AssignValues reads it
        /// for the title; only Copy and Move start any work.
        /// </summary>
        public Mode Mode
        {
            get { return this._mode; }
            set { this._mode = value; }
        }

        public string[] SourceItems
        {
            get { return this._itemsToProcess; }
            set { this._itemsToProcess = value; }
        }

        public string Destination
        {
            get { return this._fsItemDestination; }
            set { this._fsItemDestination = value; }
        }

        /// <summary>
        /// Top-level entry for DoWork; it starts the shared byte counter at zero for one run.
        /// </summary>
        private void CopyDirectory(string[] itemsToCopy, string destination)
        {
            long copyProgress = default(long);
            CopyDirectory(itemsToCopy, destination, ref copyProgress);
        }

        /// <summary>
        /// Returns at once for a null or empty item list, an empty destination or a pending cancel.
        /// The destination folder is created if needed; if that fails, every item in this call is
        /// skipped with no trace message. A folder with nothing in it gives its recursive call an
        /// empty list, so empty source folders are not recreated under the destination.
        /// </summary>
        private void CopyDirectory(string[] itemsToCopy, string destination, ref long copyProgress)
        {
            if (itemsToCopy == null || itemsToCopy.Length == 0 != false || System.String.IsNullOrEmpty(destination) != false || this.uiBackgroundWorker.CancellationPending != false) { return; }
            bool destinationExists = true;
            try { if (System.IO.Directory.Exists(destination) == false) { System.IO.Directory.CreateDirectory(destination); } }
            catch (System.UnauthorizedAccessException) { destinationExists = false; }
            catch (System.ArgumentNullException) { destinationExists = false; }
            catch (System.IO.PathTooLongException) { destinationExists = false; }
            catch (System.IO.IOException) { destinationExists = false; };
            if (destinationExists == true)
            {
                foreach (string item in itemsToCopy)
                {
                    try
                    {
                        if (this.uiBackgroundWorker.CancellationPending == true) { break; }
                        else if (System.IO.File.Exists(item) == true)
                        {
                            System.IO.FileInfo file = new System.IO.FileInfo(item);
                            if (file.Exists == true)
                            {
                                // The file's size is counted before it is copied, so the reported
                                // percentage already includes it. Example: with a _totalSize of
                                // 400 and files of 100 and 300 bytes, the reports are 25 and then
                                // 100. A zero total reports 100.
                                copyProgress += file.Length;
                                string itemDestination = System.IO.Path.Combine(destination, file.Name);
                                int percentage = this._totalSize > 0 ? (int)((100 * copyProgress) / this._totalSize) : 100;
                                this.uiBackgroundWorker.ReportProgress(percentage, new CopyProgressState(file.FullName, itemDestination));
                                // File.Copy without overwrite throws IOException when the target
                                // exists; the catch below traces it and the loop goes on to the
                                // next item.
                                System.IO.File.Copy(item, itemDestination);
                            };
                        }
                        else if (System.IO.Directory.Exists(item) == true)
                        {
                            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(item);
                            System.Collections.Generic.List<string> collection = new System.Collections.Generic.List<string>();
                            // Only direct children are listed. Deeper levels are reached by
                            // recursing with the destination extended by this folder's name, and
                            // the same counter is passed by ref so the percentage keeps rising
                            // across levels.
                            collection.AddRange(System.IO.Directory.GetDirectories(item, "*", System.IO.SearchOption.TopDirectoryOnly));
                            collection.AddRange(System.IO.Directory.GetFiles(item));
                            CopyDirectory(collection.ToArray(), System.IO.Path.Combine(destination, directory.Name), ref copyProgress);
                        };
                    }
                    catch (System.UnauthorizedAccessException error)
                    {
                        string message = System.String.Format("Exception: {0}.", error.ToString());
                        System.Diagnostics.Trace.TraceError(message);
                    }
                    catch (System.Security.SecurityException error)
                    {
                        string message = System.String.Format("Exception: {0}.", error.ToString());
                        System.Diagnostics.Trace.TraceError(message);
                    }
                    catch (System.IO.IOException error)
                    {
                        string message = System.String.Format("Exception: {0}.", error.ToString());
                        System.Diagnostics.Trace.TraceError(message);
                    };
                };
            };
        }

        /// <summary>
        /// Top-level entry for DoWork in move mode, with its own counter starting at zero.
        /// </summary>
        private void MoveDirectory(string[] itemsToMove, string destination)
        {
            long moveProgress = default(long);
            MoveDirectory(itemsToMove, destination, ref moveProgress);
        }

        /// <summary>
        /// Uses the same guards, destination creation and progress accounting as CopyDirectory, but
        /// moves the files and then removes each source folder once it has no files left.
        /// </summary>
        private void MoveDirectory(string[] itemsToMove, string destination, ref long moveProgress)
        {
            if (itemsToMove == null || itemsToMove.Length == 0 != false || System.String.IsNullOrEmpty(destination) != false || this.uiBackgroundWorker.CancellationPending != false) { return; }
            bool destinationExists = true;
            try { if (System.IO.Directory.Exists(destination) == false) { System.IO.Directory.CreateDirectory(destination); } }
            catch (System.UnauthorizedAccessException) { destinationExists = false; }
            catch (System.ArgumentNullException) { destinationExists = false; }
            catch (System.IO.PathTooLongException) { destinationExists = false; }
            catch (System.IO.IOException) { destinationExists = false; };
            if (destinationExists == true)
            {
                foreach (string item in itemsToMove)
                {
                    try
                    {
                        if (this.uiBackgroundWorker.CancellationPending == true) { break; }
                        else if (System.IO.File.Exists(item) == true)
                        {
                            System.IO.FileInfo file = new System.IO.FileInfo(item);
                            if (file.Exists == true)
                            {
                                moveProgress += file.Length;
                                string itemDestination = System.IO.Path.Combine(destination, file.Name);
                                int percentage = this._totalSize > 0 ? (int)((100 * moveProgress) / this._totalSize) : 100;
                                // Values above 99 are reported as 100.
                                this.uiBackgroundWorker.ReportProgress(percentage > 99 ? 100 : percentage, new CopyProgressState(file.FullName, itemDestination));
                                System.IO.File.Move(item, itemDestination);
                            };
                        }
                        else if (System.IO.Directory.Exists(item) == true)
                        {
                            try
                            {
                                System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(item);
                                System.Collections.Generic.List<string> collection = new System.Collections.Generic.List<string>();
                                collection.AddRange(System.IO.Directory.GetDirectories(item, "*", System.IO.SearchOption.TopDirectoryOnly));
                                collection.AddRange(System.IO.Directory.GetFiles(item));
                                // An empty source folder skips this recursion, so the deletion
                                // below removes it without creating a matching folder at the
                                // destination.
                                if (collection.Count > 0) { MoveDirectory(collection.ToArray(), System.IO.Path.Combine(destination, directory.Name), ref moveProgress); }
                                try
                                {
                                    // NOTE: we wrapped the directory deletion into try catch because there might be files that failed to move from the source folder,
                                    // the folder won't be deleted until there are no files in it meaning that moving i.e. C:\tmp\*.* -> C:\tmp\test, will delete an existing folder C:\tmp\test
                                    // after files are moved unless deletion of C:\tmp\test is wrapped in try catch that lets the folder be deleted ONLY IF all files were moved.
                                    if(System.IO.Directory.GetFiles(item).Length == 0)
                                    {
                                        // Directory.Delete without recursion throws IOException
                                        // while the folder still holds a subfolder; that exception
                                        // is traced and the folder stays.
                                        try { System.IO.Directory.Delete(item); }
                                        catch (System.IO.IOException error)
                                        {
                                            string message = System.String.Format("Folder {0} move operation was not successful, because pre-delete check failed. Technical details: {1}.", item, error.ToString());
                                            System.Diagnostics.Trace.TraceError(message);
                                        }
                                        catch (System.UnauthorizedAccessException error)
                                        {
                                            string message = System.String.Format("Folder {0} move operation was not successful, because pre-delete check failed. Technical details: {1}.", item, error.ToString());
                                            System.Diagnostics.Trace.TraceError(message);
                                        }
                                    };
                                }
                                catch (System.Exception error) { System.Diagnostics.Trace.TraceError(System.String.Format("Exception: {0}.", error.ToString())); }
                            }
                            catch (System.Exception error) { System.Diagnostics.Trace.TraceError(System.String.Format("Exception: {0}.", error.ToString())); }
                        };
                    }
                    catch (System.UnauthorizedAccessException error)
                    {
                        string message = System.String.Format("Exception: {0}.", error.ToString());
                        System.Diagnostics.Trace.TraceError(message);
                    }
                    catch (System.Security.SecurityException error)
                    {
                        string message = System.String.Format("Exception: {0}.", error.ToString());
                        System.Diagnostics.Trace.TraceError(message);
                    }
                    catch (System.IO.IOException error)
                    {
                        string message = System.String.Format("Exception: {0}.", error.ToString());
                        System.Diagnostics.Trace.TraceError(message);
                    };
                };
            };
        }

        /// <summary>
        /// ReportProgress from the worker arrives here, where the controls can be updated. Both
        /// reporting calls in this class pass a CopyProgressState as user state.
        /// </summary>
        private void UiBackgroundWorkerProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs value)
        {
            // Instance casting saves time and prevents from calling "as" operator on each property.
            CopyProgressState instance = value.UserState as CopyProgressState;
            this.SetCurrentValue(value.ProgressPercentage);
            this.uiFromLabel.Text = this.ProcessStringLength(instance.Source());
            this.uiToLabel.Text = this.ProcessStringLength(instance.Destination());
        }

        /// <summary>
        /// Shortens a path for the fixed-width labels. The loop climbs from the file's folder until
        /// the next parent is the root, counting steps. More than 3 steps, or a full path over 100
        /// characters, gives the root, an ellipsis, the immediate folder and the file name.
        /// Example: C:\a\b\c\d\e\f.txt climbs from e to a in 4 steps and becomes C:\...\e\f.txt,
        /// while C:\a\b\c\d\f.txt takes 3 steps and stays whole.
        /// </summary>
        private string ProcessStringLength(string value)
        {
            string output = value;
            System.IO.FileInfo file = new System.IO.FileInfo(value);
            System.IO.DirectoryInfo directory = file.Directory;
            int directoryDistanceFromRoot = 0;
            while (directory.Parent != null && directory.Parent.Name != directory.Root.Name) { directory = directory.Parent; directoryDistanceFromRoot += 1; };
            if (directoryDistanceFromRoot > 3 == true || file.FullName.Length > 100)
            {
                output = System.IO.Path.Combine(directory.Root.Name, "...");
                // The loop moved directory upward, so file.Directory is read again to get the
                // immediate folder.
                output = System.IO.Path.Combine(output, file.Directory.Name);
                output = System.IO.Path.Combine(output, file.Name);
            };
            return output;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true && this.components != null) { this.components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the worker. DoWork picks the operation by Mode, and ProgressChanged updates the
        /// display. RunWorkerCompleted shows any exception that escaped the workers in a message
        /// box, then closes. The inherited Cancel event requests cancellation and closes the form
        /// at once; the worker stops only when it next checks CancellationPending.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.uiTitleLabel = new System.Windows.Forms.Label();
            this.uiFromCaptionLabel = new System.Windows.Forms.Label();
            this.uiToCaptionLabel = new System.Windows.Forms.Label();
            this.uiFromLabel = new System.Windows.Forms.Label();
            this.uiToLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // uiBackgroundWorker
            // 
            this.uiBackgroundWorker.WorkerReportsProgress = true;
            this.uiBackgroundWorker.WorkerSupportsCancellation = true;
            this.uiBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((sender, value) =>
            {
                if (this.Mode == Mode.Copy) { this.CopyDirectory(this._itemsToProcess, this._fsItemDestination); }
                else if (this.Mode == Mode.Move) { this.MoveDirectory(this._itemsToProcess, this._fsItemDestination); }
            });
            this.uiBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler((sender, value) =>
            {
                if (value.Error != null) { System.Windows.Forms.MessageBox.Show(this, value.Error.Message, this.uiTitleLabel.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error); }
                this.Close();
            });
            this.uiBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.UiBackgroundWorkerProgressChanged);
            // 
            // uiTitleLabel
            // 
            this.uiTitleLabel.AutoSize = true;
            this.uiTitleLabel.Location = new System.Drawing.Point(9, 9);
            this.uiTitleLabel.Name = "uiTitleLabel";
            this.uiTitleLabel.Size = new System.Drawing.Size(37, 13);
            this.uiTitleLabel.TabIndex = 2;
            this.uiTitleLabel.Text = "Title...";
            // 
            // uiFromCaptionLabel
            // 
            this.uiFromCaptionLabel.AutoSize = true;
            this.uiFromCaptionLabel.Location = new System.Drawing.Point(9, 33);
            this.uiFromCaptionLabel.Name = "uiFromCaptionLabel";
            this.uiFromCaptionLabel.Size = new System.Drawing.Size(33, 13);
            this.uiFromCaptionLabel.TabIndex = 3;
            this.uiFromCaptionLabel.Text = "From:";
            // 
            // uiToCaptionLabel
            // 
            this.uiToCaptionLabel.AutoSize = true;
            this.uiToCaptionLabel.Location = new System.Drawing.Point(9, 56);
            this.uiToCaptionLabel.Name = "uiToCaptionLabel";
            this.uiToCaptionLabel.Size = new System.Drawing.Size(23, 13);
            this.uiToCaptionLabel.TabIndex = 4;
            this.uiToCaptionLabel.Text = "To:";
            // 
            // uiFromLabel
            // 
            this.uiFromLabel.Location = new System.Drawing.Point(48, 33);
            this.uiFromLabel.Name = "uiFromLabel";
            this.uiFromLabel.Size = new System.Drawing.Size(256, 15);
            this.uiFromLabel.TabIndex = 5;
            this.uiFromLabel.Text = "Path: ...";
            // 
            // uiToLabel
            // 
            this.uiToLabel.Location = new System.Drawing.Point(48, 56);
            this.uiToLabel.Name = "uiToLabel";
            this.uiToLabel.Size = new System.Drawing.Size(256, 15);
            this.uiToLabel.TabIndex = 6;
            this.uiToLabel.Text = "Path: ...";
            // 
            // DirectoryCopier
            // 
            this.ClientSize = new System.Drawing.Size(330, 137);
            this.Controls.Add(this.uiFromLabel);
            this.Controls.Add(this.uiTitleLabel);
            this.Controls.Add(this.uiFromCaptionLabel);
            this.Controls.Add(this.uiToCaptionLabel);
            this.Controls.Add(this.uiToLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DirectoryCopier";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Cancel += new System.ComponentModel.CancelEventHandler((sender, value) =>
            {
                this.uiBackgroundWorker.CancelAsync();
                this.Close();
            });
            this.Controls.SetChildIndex(this.uiToLabel, 0);
            this.Controls.SetChildIndex(this.uiToCaptionLabel, 0);
            this.Controls.SetChildIndex(this.uiFromCaptionLabel, 0);
            this.Controls.SetChildIndex(this.uiTitleLabel, 0);
            this.Controls.SetChildIndex(this.uiFromLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
