/*
 * Copies a chosen trace file into a backup directory at a fixed interval, giving each copy a
 * timestamp in its name, and can empty the trace after each copy. The user picks the trace file
 * (which also sets the backup directory to that file's folder), can change the directory, and
 * picks an interval in minutes. Start checks both paths and starts the timer while locking the
 * settings. Stop unlocks them. Each timer tick does one copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TraceBackupUtility
{
	public class frmTraceBackupUtility : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set while a tick is copying, so that a tick arriving before the previous one finishes
		/// returns at once.
		/// </summary>
		private bool bInExecution = false;
		#region Form Events
		public frmTraceBackupUtility()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void frmTraceBackupUtility_Load(object sender, EventArgs e)
		{
			// Matches the combo's default of "5", which is 5 × 60 × 1000 = 300000 ms;
			// btnStart_Click recomputes the interval from the combo anyway.
			timer.Interval = 5 * 60 * 1000;
			cboInterval.Text = "5";
		}

		private void btnBrowseBackupDir_Click(object sender, EventArgs e)
		{
			folderBrowserDialog.Description = "Select direcoty for trace backup:";
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				txtBackupDir.Text = folderBrowserDialog.SelectedPath;
            }
		}
		#endregion

		#region Buttons
		private void btnStop_Click(object sender, System.EventArgs e)
		{
			timer.Stop();
			gbBackupInformation.Enabled = true;
			btnStart.Enabled = true;
			btnClose.Enabled = true;
			btnStop.Enabled = false;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			if (string.IsNullOrEmpty(txtTraceFile.Text))
			{
				System.Windows.Forms.MessageBox.Show("Trace file is not specified", this.Text);
				return;
			}

			if (string.IsNullOrEmpty(txtBackupDir.Text))
			{
				System.Windows.Forms.MessageBox.Show("Backup directory is not specified", this.Text);
				return;
			}

			// The combo is a drop-down list of whole numbers, so int.Parse gets minutes; for
			// example, "30" gives 60 × 1000 × 30 = 1800000 ms.
			timer.Interval = 60 * 1000 * int.Parse(cboInterval.Text);
			timer.Start();
			gbBackupInformation.Enabled = false;
			btnClose.Enabled = false;
			btnStop.Enabled = true;
			btnStart.Enabled = false;
		}
		#endregion
		#region Timer
		private void timer_Tick(object sender, EventArgs e)
		{
			if (bInExecution) return;

			bInExecution = true;
			try
			{
				string sFileName = txtTraceFile.Text;
				string sBackupFile = System.IO.Path.GetFileNameWithoutExtension(txtTraceFile.Text);
				string sExt = System.IO.Path.GetExtension(txtTraceFile.Text);

				// For trace "app.trc" the copy is named "app_MM-dd-yyyy HH-mm-ss.trc" in the
				// backup directory; the hyphens keep colons out of the file name, and the seconds
				// make names from separate ticks differ.
				sBackupFile = System.IO.Path.Combine(txtBackupDir.Text, sBackupFile + "_" + DateTime.Now.ToString("MM-dd-yyyy HH-mm-ss") + sExt);

				System.IO.File.Copy(sFileName, sBackupFile, true);

				if (chkClearTrace.Checked)
				{
					// Clears the trace by copying an empty "0.txt" over it; the file is created
					// once in the backup directory and then reused.
					string sDummyFile = System.IO.Path.Combine(txtBackupDir.Text, "0.txt");
					if (!System.IO.File.Exists(sDummyFile))
						System.IO.File.Create(sDummyFile).Close();

					System.IO.File.Copy(sDummyFile, txtTraceFile.Text, true);
				}
			}
			catch
			{
			}
			finally
			{
				bInExecution = false;
			}
		}
		#endregion

		private void btnReadTraceFile_Click(object sender, EventArgs e)
		{
			openFileDialog.Title = "Select trace file:";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
				txtTraceFile.Text = openFileDialog.FileName;
				// Defaults the backup directory to the trace file's own folder.
				txtBackupDir.Text = System.IO.Path.GetDirectoryName(txtTraceFile.Text);
            }
		}


		#region Windows Form Designer

		protected override void Dispose(bool disposing)
		{
			// components owns the timer, so disposing it also stops ticks.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbBackupInformation = new System.Windows.Forms.GroupBox();
			this.btnReadTraceFile = new System.Windows.Forms.Button();
			this.lblMinutes = new System.Windows.Forms.Label();
			this.cboInterval = new System.Windows.Forms.ComboBox();
			this.lblBackupInterval = new System.Windows.Forms.Label();
			this.btnBrowseBackupDir = new System.Windows.Forms.Button();
			this.txtBackupDir = new System.Windows.Forms.TextBox();
			this.lblBackupDir = new System.Windows.Forms.Label();
			this.chkClearTrace = new System.Windows.Forms.CheckBox();
			this.txtTraceFile = new System.Windows.Forms.TextBox();
			this.lblTraceFile = new System.Windows.Forms.Label();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.gbBackupInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbBackupInformation
			// 
			this.gbBackupInformation.Controls.Add(this.btnReadTraceFile);
			this.gbBackupInformation.Controls.Add(this.lblMinutes);
			this.gbBackupInformation.Controls.Add(this.cboInterval);
			this.gbBackupInformation.Controls.Add(this.lblBackupInterval);
			this.gbBackupInformation.Controls.Add(this.btnBrowseBackupDir);
			this.gbBackupInformation.Controls.Add(this.txtBackupDir);
			this.gbBackupInformation.Controls.Add(this.lblBackupDir);
			this.gbBackupInformation.Controls.Add(this.chkClearTrace);
			this.gbBackupInformation.Controls.Add(this.txtTraceFile);
			this.gbBackupInformation.Controls.Add(this.lblTraceFile);
			this.gbBackupInformation.Location = new System.Drawing.Point(12, 12);
			this.gbBackupInformation.Name = "gbBackupInformation";
			this.gbBackupInformation.Size = new System.Drawing.Size(468, 147);
			this.gbBackupInformation.TabIndex = 0;
			this.gbBackupInformation.TabStop = false;
			this.gbBackupInformation.Text = "Trace Information";
			// 
			// btnReadTraceFile
			// 
			this.btnReadTraceFile.Location = new System.Drawing.Point(405, 22);
			this.btnReadTraceFile.Name = "btnReadTraceFile";
			this.btnReadTraceFile.Size = new System.Drawing.Size(57, 20);
			this.btnReadTraceFile.TabIndex = 4;
			this.btnReadTraceFile.Text = "...";
			this.btnReadTraceFile.UseVisualStyleBackColor = true;
			this.btnReadTraceFile.Click += new System.EventHandler(this.btnReadTraceFile_Click);
			// 
			// lblMinutes
			// 
			this.lblMinutes.AutoSize = true;
			this.lblMinutes.Location = new System.Drawing.Point(188, 120);
			this.lblMinutes.Name = "lblMinutes";
			this.lblMinutes.Size = new System.Drawing.Size(44, 13);
			this.lblMinutes.TabIndex = 4;
			this.lblMinutes.Text = "Minutes";
			// 
			// cboInterval
			// 
			this.cboInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInterval.FormattingEnabled = true;
			this.cboInterval.Items.AddRange(new object[] {
            "1",
            "5",
            "10",
            "30",
            "60",
            "120"});
			this.cboInterval.Location = new System.Drawing.Point(114, 117);
			this.cboInterval.Name = "cboInterval";
			this.cboInterval.Size = new System.Drawing.Size(68, 21);
			this.cboInterval.TabIndex = 4;
			// 
			// lblBackupInterval
			// 
			this.lblBackupInterval.AutoSize = true;
			this.lblBackupInterval.Location = new System.Drawing.Point(16, 120);
			this.lblBackupInterval.Name = "lblBackupInterval";
			this.lblBackupInterval.Size = new System.Drawing.Size(85, 13);
			this.lblBackupInterval.TabIndex = 4;
			this.lblBackupInterval.Text = "Backup Interval:";
			// 
			// btnBrowseBackupDir
			// 
			this.btnBrowseBackupDir.Location = new System.Drawing.Point(405, 86);
			this.btnBrowseBackupDir.Name = "btnBrowseBackupDir";
			this.btnBrowseBackupDir.Size = new System.Drawing.Size(57, 21);
			this.btnBrowseBackupDir.TabIndex = 1;
			this.btnBrowseBackupDir.Text = "...";
			this.btnBrowseBackupDir.UseVisualStyleBackColor = true;
			this.btnBrowseBackupDir.Click += new System.EventHandler(this.btnBrowseBackupDir_Click);
			// 
			// txtBackupDir
			// 
			this.txtBackupDir.Location = new System.Drawing.Point(114, 86);
			this.txtBackupDir.Name = "txtBackupDir";
			this.txtBackupDir.ReadOnly = true;
			this.txtBackupDir.Size = new System.Drawing.Size(285, 20);
			this.txtBackupDir.TabIndex = 1;
			// 
			// lblBackupDir
			// 
			this.lblBackupDir.AutoSize = true;
			this.lblBackupDir.Location = new System.Drawing.Point(16, 89);
			this.lblBackupDir.Name = "lblBackupDir";
			this.lblBackupDir.Size = new System.Drawing.Size(92, 13);
			this.lblBackupDir.TabIndex = 1;
			this.lblBackupDir.Text = "Backup Directory:";
			// 
			// chkClearTrace
			// 
			this.chkClearTrace.AutoSize = true;
			this.chkClearTrace.Checked = true;
			this.chkClearTrace.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkClearTrace.Location = new System.Drawing.Point(114, 56);
			this.chkClearTrace.Name = "chkClearTrace";
			this.chkClearTrace.Size = new System.Drawing.Size(156, 17);
			this.chkClearTrace.TabIndex = 1;
			this.chkClearTrace.Text = "Clear trace file after backup";
			this.chkClearTrace.UseVisualStyleBackColor = true;
			// 
			// txtTraceFile
			// 
			this.txtTraceFile.Location = new System.Drawing.Point(114, 22);
			this.txtTraceFile.Name = "txtTraceFile";
			this.txtTraceFile.ReadOnly = true;
			this.txtTraceFile.Size = new System.Drawing.Size(285, 20);
			this.txtTraceFile.TabIndex = 2;
			// 
			// lblTraceFile
			// 
			this.lblTraceFile.AutoSize = true;
			this.lblTraceFile.Location = new System.Drawing.Point(16, 25);
			this.lblTraceFile.Name = "lblTraceFile";
			this.lblTraceFile.Size = new System.Drawing.Size(57, 13);
			this.lblTraceFile.TabIndex = 1;
			this.lblTraceFile.Text = "Trace File:";
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(180, 165);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(75, 23);
			this.btnStart.TabIndex = 1;
			this.btnStart.Text = "Start";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			this.btnStop.Enabled = false;
			this.btnStop.Location = new System.Drawing.Point(278, 165);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(75, 23);
			this.btnStop.TabIndex = 2;
			this.btnStop.Text = "Stop";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(373, 165);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// frmTraceBackupUtility
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 200);
			this.ControlBox = false;
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.gbBackupInformation);
			this.Name = "frmTraceBackupUtility";
			this.Text = "Trace Backup Utility";
			this.Load += new System.EventHandler(this.frmTraceBackupUtility_Load);
			this.gbBackupInformation.ResumeLayout(false);
			this.gbBackupInformation.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Controls

		private System.Windows.Forms.GroupBox gbBackupInformation;
		private System.Windows.Forms.TextBox txtTraceFile;
		private System.Windows.Forms.Label lblTraceFile;
		private System.Windows.Forms.TextBox txtBackupDir;
		private System.Windows.Forms.Label lblBackupDir;
		private System.Windows.Forms.CheckBox chkClearTrace;
		private System.Windows.Forms.Button btnBrowseBackupDir;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.ComboBox cboInterval;
		private System.Windows.Forms.Label lblBackupInterval;
		private System.Windows.Forms.Label lblMinutes;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.Button btnReadTraceFile;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		#endregion

	}
}
