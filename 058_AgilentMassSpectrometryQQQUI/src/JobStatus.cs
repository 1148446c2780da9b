using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	/// <summary>
	/// JobStatus is a modaless form to update job success.
	/// It shows the current job description and its progress.
	/// </summary>
	public class JobStatus : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		// Control
		private System.Windows.Forms.TextBox textBox_CurrentJob;
		private System.Windows.Forms.ProgressBar progressBar_Job;
		
		public JobStatus()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // just keep job and progress
            this.Height = 110;

            // The range is fixed at 0 to 100 so job percentages can be used directly; a value
            // outside it throws inside SetValue and is ignored.
            progressBar_Job.Minimum = 0; progressBar_Job.Maximum = 100;

            this.Icon = Resource.JobStatus;
		}

        private delegate void SetValueCallback(Control ctrl, string property, object value);
        /// <summary>
        /// Marshals to the UI thread when called from the job thread, then sets the property by
        /// name through reflection.
        /// </summary>
        private void SetValue(Control ctrl, string property, object value)
        {
            if(ctrl.InvokeRequired) {
                SetValueCallback cb = new SetValueCallback(this.SetValue);
                this.Invoke(cb, new object[] {ctrl,property,value});
            } else {
                try{
                    Type t = ctrl.GetType();
                    System.Reflection.PropertyInfo p = t.GetProperty(property);
                    // An unknown property name gives a null PropertyInfo; the exception is
                    // swallowed and nothing changes.
                    p.SetValue(ctrl,value,null);

                    // autoscroll for UIText
                    if(t==typeof(System.Windows.Forms.TextBox) && property=="Text") {
                        System.Windows.Forms.TextBox txt = (System.Windows.Forms.TextBox)ctrl;
                        txt.SelectionStart = txt.Text.Length;
                        txt.ScrollToCaret();
                    }
                } catch {
                }
            }
        }

        //////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  Set job description
        /// </summary>
        /// <param name="name">Name of the experiment when the job is ready</param>
        //////////////////////////////////////////////////////////////////////
        public void SetJobDescription(string name)
        {
            // A wait notice is appended to every description before it is shown.
            name += Resource.Status_Wait;
            SetValue(textBox_CurrentJob, "Text", name);
        }

        //////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  Set current progress in percentage
        /// </summary>
        /// <param name="nPos">Progress percentage</param>
        //////////////////////////////////////////////////////////////////////
        public void SetProgress(int nPos)
        {
            SetValue(progressBar_Job, "Value", nPos);
        }

        //////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  Receives feedback from the job and updates the progress.
        /// </summary>
        /// <param name="message">Text message; not displayed.</param>
        /// <param name="jobPercentage">Current progress in percentage.</param>
        //////////////////////////////////////////////////////////////////////
        public void JobEvent(string message, int jobPercentage)
        {
            // The message is ignored; only the percentage is shown.
            SetValue(progressBar_Job, "Value", jobPercentage);
        }
        //////////////////////////////////////////////////////////////////////
        /// <summary>
        /// release all resources
        /// </summary>
        /// <param name="disposing"></param>
        //////////////////////////////////////////////////////////////////////
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
            this.SuspendLayout();
            // 
            // textBox_CurrentJob
            // 
            this.textBox_CurrentJob.Location = new System.Drawing.Point(13, 12);
            this.textBox_CurrentJob.Name = "textBox_CurrentJob";
            this.textBox_CurrentJob.ReadOnly = true;
            this.textBox_CurrentJob.Size = new System.Drawing.Size(422, 20);
            this.textBox_CurrentJob.TabIndex = 1;
            // 
            // progressBar_Job
            // 
            this.progressBar_Job.Location = new System.Drawing.Point(13, 38);
            this.progressBar_Job.Name = "progressBar_Job";
            this.progressBar_Job.Size = new System.Drawing.Size(422, 25);
            this.progressBar_Job.Step = 1;
            this.progressBar_Job.TabIndex = 4;
            // 
            // JobStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 75);
            this.ControlBox = false;
            this.Controls.Add(this.textBox_CurrentJob);
            this.Controls.Add(this.progressBar_Job);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "JobStatus";
            this.Text = "Job Status";
            this.ResumeLayout(false);
            this.PerformLayout();
		}
        #endregion
    }
}
