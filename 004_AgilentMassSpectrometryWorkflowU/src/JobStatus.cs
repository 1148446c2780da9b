using System;
using System.Windows.Forms;
using System.Reflection;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// Status window for a running job, with a description, a progress bar from 0 to 100 and an
    /// appended log. It has no control box, so the user can close it only through the Close button,
    /// which must be enabled.
    /// </summary>
    public class JobStatus : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox_CurrentJob;
        private System.Windows.Forms.ProgressBar progressBar_Job;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.TextBox LogInfo;

        public JobStatus()
        {
            InitializeComponent();
            progressBar_Job.Minimum = 0;
            progressBar_Job.Maximum = 100;
            this.Icon = Resource.JobStatus;
        }

        /// <summary>
        /// Sets a property by name. Off the UI thread it re-runs itself there through BeginInvoke,
        /// in the order of the calls, without waiting (the window's thread may have left its
        /// dialog loop). Any failure is swallowed, such as an unknown property name or a progress
        /// value outside 0 to 100.
        /// </summary>
        private void SetValue(System.Windows.Forms.Control ctrl, string property, object value)
        {
            // The window's handle is made on the job's creating thread; its controls get theirs only
            // when it is shown, so the window (not the control) tells whether this is another thread.
            if (this.InvokeRequired)
            {
                SetValueCallback callback = new SetValueCallback(SetValue);
                this.BeginInvoke(callback, new object[] { ctrl, property, value });
            }
            else
            {
                try
                {
                    Type type = ctrl.GetType();
                    PropertyInfo prop = type.GetProperty(property);
                    prop.SetValue((object)ctrl, value, null);

                    // Moving the caret to the end and scrolling keeps the newest text visible.
                    if (type == typeof(System.Windows.Forms.TextBox) && property == "Text")
                    {
                        System.Windows.Forms.TextBox textBox = (System.Windows.Forms.TextBox)ctrl;
                        textBox.SelectionStart = textBox.Text.Length;
                        textBox.ScrollToCaret();
                    }
                }
                catch
                {
                }

            }
        }

        private delegate void SetValueCallback(System.Windows.Forms.Control ctrl, string property, object value);

        public void SetJobDescription(string name)
        {
            name += Resource.Status_Wait;
            SetValue(textBox_CurrentJob, "Text", name);
        }

        public void SetJobDescription1(string name)
        {
            // The current text is read on the calling thread. Only the write goes through
            // SetValue.
            name = textBox_CurrentJob.Text + name;
            SetValue(textBox_CurrentJob, "Text", name);
        }

        public void SetProgress(int nPos)
        {
            SetValue(progressBar_Job, "Value", nPos);
        }

        public void JobEvent(string message, int jobPercentage)
        {
            // Only the percentage is shown. A value outside 0 to 100 is silently dropped.
            SetValue(progressBar_Job, "Value", jobPercentage);
        }

        public void SetLogText(string text)
        {
            // Jobs log from their worker thread: the text is read and written on the window's thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string>(SetLogText), text);
                return;
            }
            SetValue(LogInfo, "Text", LogInfo.Text + text);
        }

        /// <summary>Closes the dialog with the result, on the window's thread.</summary>
        public void SetDialogResult(DialogResult result)
        {
            SetValue(this, "DialogResult", result);
        }

        public void EnableOkButton(bool enable)
        {
            SetValue(button_OK, "Enabled", enable);
        }

        public bool IsOkButtonEnabled()
        {
            return button_OK.Enabled;
        }

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox_CurrentJob = new System.Windows.Forms.TextBox();
            this.progressBar_Job = new System.Windows.Forms.ProgressBar();
            this.button_OK = new System.Windows.Forms.Button();
            this.LogInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox_CurrentJob
            // 
            this.textBox_CurrentJob.Location = new System.Drawing.Point(13, 12);
            this.textBox_CurrentJob.Name = "textBox_CurrentJob";
            this.textBox_CurrentJob.ReadOnly = true;
            this.textBox_CurrentJob.Size = new System.Drawing.Size(685, 20);
            this.textBox_CurrentJob.TabIndex = 1;
            // 
            // progressBar_Job
            // 
            this.progressBar_Job.Location = new System.Drawing.Point(13, 38);
            this.progressBar_Job.Name = "progressBar_Job";
            this.progressBar_Job.Size = new System.Drawing.Size(685, 25);
            this.progressBar_Job.Step = 1;
            this.progressBar_Job.TabIndex = 4;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(623, 668);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 26;
            this.button_OK.Text = "Close";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // LogInfo
            // 
            this.LogInfo.Location = new System.Drawing.Point(12, 69);
            this.LogInfo.Multiline = true;
            this.LogInfo.Name = "LogInfo";
            this.LogInfo.ReadOnly = true;
            this.LogInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LogInfo.Size = new System.Drawing.Size(686, 593);
            this.LogInfo.TabIndex = 27;
            // 
            // JobStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 697);
            this.ControlBox = false;
            this.Controls.Add(this.LogInfo);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_CurrentJob);
            this.Controls.Add(this.progressBar_Job);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "JobStatus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Job Status";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
