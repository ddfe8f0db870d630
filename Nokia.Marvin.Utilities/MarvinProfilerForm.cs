/*
 * A dialog where the user chooses which component groups to include and a .OflPro target file,
 * then compresses them from a config directory on a background thread. The create button stays
 * disabled until a valid save path is picked. The click handler builds a profiler for the config
 * path and starts its CompressProfile on a new thread, passing the form itself. The public methods
 * toggleUI, UpdateStatus and FormClose re-post themselves to the UI thread with BeginInvoke, so
 * that worker can call them. The form refuses to close while the worker thread is running.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;


namespace Nokia.Marvin.Utilities
{
    public class MarvinProfilerForm : Form
    {
        private Button SaveAsBrowseBtn;
        private Button CreatProfileBtn;
        private TextBox lblStatus;
        private GroupBox gbxSaveProfiler;
        private TextBox txtSaveTo;
        private Label lblSaveTo;
        private Label lblUpdate;
        private CheckBox TaReleasecheckBox;
        private CheckBox OflCheckBox;
        private CheckBox LCCheckBox;
        private CheckBox TestExecutivecheckBox;
        private CheckBox productApicheckBox;
        private CheckBox TestplancheckBox;
        private CheckBox DrivercheckBox;
        private GroupBox optiongrpBox;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private CheckBox EepCfgFilescheckBox;
        private CheckBox chkBoxFlashFiles;
        private MarvinProfiler profile;
        private string FilePath;
        /// <summary>
        /// Incremented once per UpdateStatus on the UI thread and shown by FormClose as the number
        /// of compressed files.
        /// </summary>
        private int fileCount = 0;
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private string marvinConfigPath = @"C:\Users\Marvin";
        /// <summary>
        /// Cursor saved before the wait cursor is shown, restored in FormClose.
        /// </summary>
        private Cursor current;
        /// <summary>
        /// Inspected by FormClosing to decide whether a close must be refused.
        /// </summary>
        private Thread compressionThread;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarvinProfilerForm));
            this.CreatProfileBtn = new System.Windows.Forms.Button();
            this.SaveAsBrowseBtn = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.TextBox();
            this.gbxSaveProfiler = new System.Windows.Forms.GroupBox();
            this.lblUpdate = new System.Windows.Forms.Label();
            this.txtSaveTo = new System.Windows.Forms.TextBox();
            this.lblSaveTo = new System.Windows.Forms.Label();
            this.optiongrpBox = new System.Windows.Forms.GroupBox();
            this.EepCfgFilescheckBox = new System.Windows.Forms.CheckBox();
            this.TaReleasecheckBox = new System.Windows.Forms.CheckBox();
            this.OflCheckBox = new System.Windows.Forms.CheckBox();
            this.LCCheckBox = new System.Windows.Forms.CheckBox();
            this.TestExecutivecheckBox = new System.Windows.Forms.CheckBox();
            this.productApicheckBox = new System.Windows.Forms.CheckBox();
            this.TestplancheckBox = new System.Windows.Forms.CheckBox();
            this.DrivercheckBox = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.chkBoxFlashFiles = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbxSaveProfiler.SuspendLayout();
            this.optiongrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CreatProfileBtn
            // 
            this.CreatProfileBtn.Location = new System.Drawing.Point(314, 50);
            this.CreatProfileBtn.Name = "CreatProfileBtn";
            this.CreatProfileBtn.Size = new System.Drawing.Size(75, 23);
            this.CreatProfileBtn.TabIndex = 4;
            this.CreatProfileBtn.Text = "Create Profile";
            this.CreatProfileBtn.UseVisualStyleBackColor = true;
            this.CreatProfileBtn.Click += new System.EventHandler(this.CreatProfileBtn_Click);
            // 
            // SaveAsBrowseBtn
            // 
            this.SaveAsBrowseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SaveAsBrowseBtn.Location = new System.Drawing.Point(314, 16);
            this.SaveAsBrowseBtn.Name = "SaveAsBrowseBtn";
            this.SaveAsBrowseBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveAsBrowseBtn.TabIndex = 1;
            this.SaveAsBrowseBtn.Text = "Browse";
            this.SaveAsBrowseBtn.UseVisualStyleBackColor = true;
            this.SaveAsBrowseBtn.Click += new System.EventHandler(this.SaveAsBrowseBtn_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.Location = new System.Drawing.Point(0, 227);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ReadOnly = true;
            this.lblStatus.Size = new System.Drawing.Size(420, 20);
            this.lblStatus.TabIndex = 5;
            // 
            // gbxSaveProfiler
            // 
            this.gbxSaveProfiler.Controls.Add(this.lblUpdate);
            this.gbxSaveProfiler.Controls.Add(this.txtSaveTo);
            this.gbxSaveProfiler.Controls.Add(this.lblSaveTo);
            this.gbxSaveProfiler.Controls.Add(this.SaveAsBrowseBtn);
            this.gbxSaveProfiler.Controls.Add(this.CreatProfileBtn);
            this.gbxSaveProfiler.Location = new System.Drawing.Point(12, 146);
            this.gbxSaveProfiler.Name = "gbxSaveProfiler";
            this.gbxSaveProfiler.Size = new System.Drawing.Size(401, 79);
            this.gbxSaveProfiler.TabIndex = 6;
            this.gbxSaveProfiler.TabStop = false;
            this.gbxSaveProfiler.Text = "Save Compressed Folder";
            // 
            // lblUpdate
            // 
            this.lblUpdate.AutoSize = true;
            this.lblUpdate.Location = new System.Drawing.Point(54, 46);
            this.lblUpdate.Name = "lblUpdate";
            this.lblUpdate.Size = new System.Drawing.Size(0, 13);
            this.lblUpdate.TabIndex = 7;
            // 
            // txtSaveTo
            // 
            this.txtSaveTo.Location = new System.Drawing.Point(54, 19);
            this.txtSaveTo.Name = "txtSaveTo";
            this.txtSaveTo.ReadOnly = true;
            this.txtSaveTo.Size = new System.Drawing.Size(254, 20);
            this.txtSaveTo.TabIndex = 4;
            // 
            // lblSaveTo
            // 
            this.lblSaveTo.AutoSize = true;
            this.lblSaveTo.Location = new System.Drawing.Point(2, 22);
            this.lblSaveTo.Name = "lblSaveTo";
            this.lblSaveTo.Size = new System.Drawing.Size(51, 13);
            this.lblSaveTo.TabIndex = 3;
            this.lblSaveTo.Text = "Save To:";
            // 
            // optiongrpBox
            // 
            this.optiongrpBox.Controls.Add(this.label1);
            this.optiongrpBox.Controls.Add(this.chkBoxFlashFiles);
            this.optiongrpBox.Controls.Add(this.EepCfgFilescheckBox);
            this.optiongrpBox.Controls.Add(this.TaReleasecheckBox);
            this.optiongrpBox.Controls.Add(this.OflCheckBox);
            this.optiongrpBox.Controls.Add(this.LCCheckBox);
            this.optiongrpBox.Controls.Add(this.TestExecutivecheckBox);
            this.optiongrpBox.Controls.Add(this.productApicheckBox);
            this.optiongrpBox.Controls.Add(this.TestplancheckBox);
            this.optiongrpBox.Controls.Add(this.DrivercheckBox);
            this.optiongrpBox.Controls.Add(this.label8);
            this.optiongrpBox.Controls.Add(this.label9);
            this.optiongrpBox.Controls.Add(this.label10);
            this.optiongrpBox.Controls.Add(this.label11);
            this.optiongrpBox.Controls.Add(this.label12);
            this.optiongrpBox.Controls.Add(this.label13);
            this.optiongrpBox.Controls.Add(this.label14);
            this.optiongrpBox.Controls.Add(this.label15);
            this.optiongrpBox.Location = new System.Drawing.Point(12, 12);
            this.optiongrpBox.Name = "optiongrpBox";
            this.optiongrpBox.Size = new System.Drawing.Size(401, 122);
            this.optiongrpBox.TabIndex = 1;
            this.optiongrpBox.TabStop = false;
            this.optiongrpBox.Text = "Options";
            // 
            // EepCfgFilescheckBox
            // 
            this.EepCfgFilescheckBox.AutoSize = true;
            this.EepCfgFilescheckBox.Location = new System.Drawing.Point(288, 53);
            this.EepCfgFilescheckBox.Name = "EepCfgFilescheckBox";
            this.EepCfgFilescheckBox.Size = new System.Drawing.Size(15, 14);
            this.EepCfgFilescheckBox.TabIndex = 57;
            this.EepCfgFilescheckBox.UseVisualStyleBackColor = true;
            // 
            // TaReleasecheckBox
            // 
            this.TaReleasecheckBox.AutoSize = true;
            this.TaReleasecheckBox.Location = new System.Drawing.Point(288, 21);
            this.TaReleasecheckBox.Name = "TaReleasecheckBox";
            this.TaReleasecheckBox.Size = new System.Drawing.Size(15, 14);
            this.TaReleasecheckBox.TabIndex = 56;
            this.TaReleasecheckBox.UseVisualStyleBackColor = true;
            // 
            // OflCheckBox
            // 
            this.OflCheckBox.AutoSize = true;
            this.OflCheckBox.Checked = true;
            this.OflCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OflCheckBox.Location = new System.Drawing.Point(144, 89);
            this.OflCheckBox.Name = "OflCheckBox";
            this.OflCheckBox.Size = new System.Drawing.Size(15, 14);
            this.OflCheckBox.TabIndex = 55;
            this.OflCheckBox.UseVisualStyleBackColor = true;
            // 
            // LCCheckBox
            // 
            this.LCCheckBox.AutoSize = true;
            this.LCCheckBox.Checked = true;
            this.LCCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LCCheckBox.Location = new System.Drawing.Point(144, 54);
            this.LCCheckBox.Name = "LCCheckBox";
            this.LCCheckBox.Size = new System.Drawing.Size(15, 14);
            this.LCCheckBox.TabIndex = 54;
            this.LCCheckBox.UseVisualStyleBackColor = true;
            // 
            // TestExecutivecheckBox
            // 
            this.TestExecutivecheckBox.AutoSize = true;
            this.TestExecutivecheckBox.Checked = true;
            this.TestExecutivecheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TestExecutivecheckBox.Location = new System.Drawing.Point(144, 21);
            this.TestExecutivecheckBox.Name = "TestExecutivecheckBox";
            this.TestExecutivecheckBox.Size = new System.Drawing.Size(15, 14);
            this.TestExecutivecheckBox.TabIndex = 53;
            this.TestExecutivecheckBox.UseVisualStyleBackColor = true;
            // 
            // productApicheckBox
            // 
            this.productApicheckBox.AutoSize = true;
            this.productApicheckBox.Checked = true;
            this.productApicheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.productApicheckBox.Location = new System.Drawing.Point(29, 89);
            this.productApicheckBox.Name = "productApicheckBox";
            this.productApicheckBox.Size = new System.Drawing.Size(15, 14);
            this.productApicheckBox.TabIndex = 52;
            this.productApicheckBox.UseVisualStyleBackColor = true;
            this.productApicheckBox.CheckedChanged += new System.EventHandler(this.productApicheckBox_CheckedChanged);
            // 
            // TestplancheckBox
            // 
            this.TestplancheckBox.AutoSize = true;
            this.TestplancheckBox.Checked = true;
            this.TestplancheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TestplancheckBox.Location = new System.Drawing.Point(29, 52);
            this.TestplancheckBox.Name = "TestplancheckBox";
            this.TestplancheckBox.Size = new System.Drawing.Size(15, 14);
            this.TestplancheckBox.TabIndex = 51;
            this.TestplancheckBox.UseVisualStyleBackColor = true;
            // 
            // DrivercheckBox
            // 
            this.DrivercheckBox.AutoSize = true;
            this.DrivercheckBox.Checked = true;
            this.DrivercheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DrivercheckBox.Location = new System.Drawing.Point(29, 21);
            this.DrivercheckBox.Name = "DrivercheckBox";
            this.DrivercheckBox.Size = new System.Drawing.Size(15, 14);
            this.DrivercheckBox.TabIndex = 50;
            this.DrivercheckBox.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(309, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 13);
            this.label8.TabIndex = 49;
            this.label8.Text = "EepCfgFiles";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(309, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(60, 13);
            this.label9.TabIndex = 48;
            this.label9.Text = "Ta_release";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(50, 89);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 13);
            this.label10.TabIndex = 47;
            this.label10.Text = "ProductApi";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(50, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(40, 13);
            this.label11.TabIndex = 46;
            this.label11.Text = "Drivers";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(165, 89);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(89, 13);
            this.label12.TabIndex = 45;
            this.label12.Text = "Offline Config File";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(50, 52);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(49, 13);
            this.label13.TabIndex = 44;
            this.label13.Text = "TestPlan";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(165, 20);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(75, 13);
            this.label14.TabIndex = 43;
            this.label14.Text = "TestExecutive";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(165, 53);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(85, 13);
            this.label15.TabIndex = 42;
            this.label15.Text = "Local Config File";
            // 
            // chkBoxFlashFiles
            // 
            this.chkBoxFlashFiles.AutoSize = true;
            this.chkBoxFlashFiles.Checked = true;
            this.chkBoxFlashFiles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBoxFlashFiles.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkBoxFlashFiles.Location = new System.Drawing.Point(288, 88);
            this.chkBoxFlashFiles.Name = "chkBoxFlashFiles";
            this.chkBoxFlashFiles.Size = new System.Drawing.Size(15, 14);
            this.chkBoxFlashFiles.TabIndex = 58;
            this.chkBoxFlashFiles.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(309, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 59;
            this.label1.Text = "FlashFiles";
            // 
            // MarvinProfilerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 247);
            this.Controls.Add(this.gbxSaveProfiler);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.optiongrpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MarvinProfilerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Profiler";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MarvinProfilerForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MarvinProfilerForm_KeyDown);
            this.gbxSaveProfiler.ResumeLayout(false);
            this.gbxSaveProfiler.PerformLayout();
            this.optiongrpBox.ResumeLayout(false);
            this.optiongrpBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public string MarvinConfigPath
        {
            get { return marvinConfigPath; }
            // Only the constructor assigns it, replacing the default path.
            private set { marvinConfigPath = value; }
        }

        public MarvinProfilerForm(string configDir)
        {
            InitializeComponent();
            MarvinConfigPath = configDir;
            // A missing directory disables every input and shows the path in red. Otherwise only
            // the create button starts disabled, waiting for a save path.
            if (!Directory.Exists(MarvinConfigPath))
            {
                this.lblUpdate.Text = MarvinConfigPath + " "+"Directory not found";
                this.lblUpdate.ForeColor = Color.Red;
                this.CreatProfileBtn.Enabled = false;
                this.SaveAsBrowseBtn.Enabled = false;
                this.optiongrpBox.Enabled = false;
            }
            else
            {
                this.CreatProfileBtn.Enabled = false;
            }
        }


        private void SaveAsBrowseBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
            saveFileDialog.Filter = "Offline Profile extension (*.OflPro)|*.OflPro";
            saveFileDialog.Title = "Saving Marvin Offline Profile";
            saveFileDialog.FilterIndex = 1;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                
                
                // The check is case-sensitive, so a name ending in ".oflpro" is rejected and the
                // create button disabled.
                if (!saveFileDialog.FileName.EndsWith(".OflPro"))
                {
                    this.lblUpdate.Text = "Invalid Format, File extension should be .OflPro";
                    CreatProfileBtn.Enabled = false;
                }
                else
                {
                    this.lblUpdate.Text = string.Empty;
                    FilePath = saveFileDialog.FileName;
                    this.Text = Path.GetFileName(FilePath) + " - Profiler";
                    txtSaveTo.Text = FilePath;
                    CreatProfileBtn.Enabled = true;
                }
            }
        }

        private void CreatProfileBtn_Click(object sender, EventArgs e)
        {
            // Nothing is compressed unless at least one of the nine boxes is checked.
            if (!DrivercheckBox.Checked && !productApicheckBox.Checked && !TaReleasecheckBox.Checked && !EepCfgFilescheckBox.Checked && !OflCheckBox.Checked && !LCCheckBox.Checked && !TestExecutivecheckBox.Checked && !TestplancheckBox.Checked && !chkBoxFlashFiles.Checked)
            {
                MessageBox.Show("Please select atlease one component before creating the profile", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                current = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                profile = new MarvinProfiler(MarvinConfigPath);
                // The delegate reads the checkbox states when the worker runs it, not at click
                // time. The form is passed so the profiler can report back through the public
                // methods below.
                ThreadStart work = delegate { this.profile.CompressProfile(FilePath, DrivercheckBox.Checked, productApicheckBox.Checked, TaReleasecheckBox.Checked, EepCfgFilescheckBox.Checked, OflCheckBox.Checked, LCCheckBox.Checked, TestExecutivecheckBox.Checked, TestplancheckBox.Checked,chkBoxFlashFiles.Checked, this); };
                compressionThread = new Thread(work);
                compressionThread.Start();
            }
        }

        public void toggleUI(bool enable)
        {
            // The delegate calls this same method again, so after BeginInvoke the repeated call
            // finds InvokeRequired false and takes the else branch on the UI thread. BeginInvoke
            // does not wait, so the caller carries on at once.
            ThreadStart work = delegate { toggleUI(enable); };
            if (this.InvokeRequired)
            {
                this.BeginInvoke(work);
            }
            else
            {
                // True restores all inputs for another run; false locks them during compression.
                if (enable == true)
                {
                    lblUpdate.Text = "ReCreate profile again...";
                    CreatProfileBtn.Enabled = true;
                    optiongrpBox.Enabled = true;
                    SaveAsBrowseBtn.Enabled = true;
                }
                else
                {
                    lblUpdate.Text = "Zipping files, please wait ...";
                    CreatProfileBtn.Enabled = false;
                    optiongrpBox.Enabled = false;
                    SaveAsBrowseBtn.Enabled = false;
                }
            }
        }

        public void UpdateStatus(string label)
        {
            ThreadStart work = delegate { UpdateStatus(label); };
            if (this.InvokeRequired)
            {
                this.BeginInvoke(work);
            }
            else
            {
                // Strips the config path from the shown name, e.g. with config path "C:\cfg" the
                // file "C:\cfg\a.xml" shows as "Compressing : \a.xml".
                lblStatus.Text = "Compressing : " + label.Replace(MarvinConfigPath, "");
                fileCount++;
            }
        }

        public void FormClose(bool state)
        {
            ThreadStart work = delegate { FormClose(state); };
            if (this.InvokeRequired)
            {
                this.BeginInvoke(work);
            }
            else
            {
                CreatProfileBtn.Enabled = true;
                optiongrpBox.Enabled = true;
                SaveAsBrowseBtn.Enabled = true;
                Cursor.Current = current;

                // On success, Refresh paints both labels at once because Sleep then blocks the UI
                // thread for two seconds before closing. With false, the form closes at once.
                if (state)
                {
                    lblStatus.Text = "Completed";
                    lblUpdate.Text = "Zip Completed " + fileCount + " Files Compressed....";
                    lblStatus.Refresh();
                    lblUpdate.Refresh();
                    Thread.Sleep(2000);
                }

                this.Close();
            }
        }

        private void productApicheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // TaRelease and EepCfgFiles are offered only while ProductApi is checked; unchecking
            // it also clears them.
            if (productApicheckBox.Checked == false)
            {
                TaReleasecheckBox.Checked = false;
                EepCfgFilescheckBox.Checked = false;
                TaReleasecheckBox.Enabled = false;
                EepCfgFilescheckBox.Enabled = false;
            }
            else
            {
                TaReleasecheckBox.Enabled = true;
                EepCfgFilescheckBox.Enabled = true;
            }
        }

        private void MarvinProfilerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (compressionThread!=null)
            {
                // While the worker is in the Running state, the close is cancelled and a wait note
                // is appended to the title. Each refused attempt appends it again.
                if (compressionThread.ThreadState == System.Threading.ThreadState.Running)
                {
                    e.Cancel = true;
                    this.Text += @"  Please Wait...";
                }
            }
        }

        private void MarvinProfilerForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches the form even when a child control has focus.
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
