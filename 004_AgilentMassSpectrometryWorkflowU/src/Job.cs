using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// Job class. Any process that takes more than 1 sec and 
    /// want to be shown in the progress bar has to use this class.
    /// </summary>
    public class Job
    {
        // Event maintenance
        private JobEvent d;
        /// <summary>
        /// Occurred when the Logging is called or JobPercentage property is changed.
        /// </summary>
        public event JobEvent CurrentJobEvent
        {
            // The accessors lock on the instance so concurrent subscribe and unsubscribe calls do
            // not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { d += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { d -= value; }
        }

        // Current percentage of completion
        private int _jobPercentage;
        /// <summary>
        /// Current percentage of job progress.  0 (0%) to 100 (100%).
        /// </summary>
        public int JobPercentage
        {
            get { return _jobPercentage; }
            set 
            { 
                // Every set raises the event with an empty message, even when the value has not
                // changed. The value is not clamped to 0..100.
                _jobPercentage = value;
                if (d != null)
                {
                    d(string.Empty, _jobPercentage);
                }
            }
        }

        // description of a job
        private string _jobDescription;	
        /// <summary>
        /// Description can be shown when statause window is opend.
        /// </summary>
        public string JobDescription
        {
            get { return _jobDescription; }
            set 
            { 
                _jobDescription = value;
                // Forwarded to the dialog whether or not it is shown.
                _statusWindow.SetJobDescription(value);
            }
        }

        // full text of log messages.
        private string _logString;

        // path of a log message file
        private string _logFilePath = MSEnvironment.CustomerHome + @"temp\mstools.log";
        /// <summary>
        /// Log file path. Default is MassHunter\Temp\mstools.log.
        /// </summary>
        public string LogFilePath
        {
            get { return _logFilePath; }
            set { _logFilePath = value; }
        }
        
        // parent window
        private IntPtr _parentWindow = IntPtr.Zero;
        /// <summary>
        /// Set parent window handle to this property.
        /// </summary>
        public IntPtr ParentWindow
        {
            get { return _parentWindow; }
            set { _parentWindow = value; }
        }
        /// <summary>
        /// progress percentage interval. the range from min to max should be 100% in the job.
        /// </summary>
        protected int jobPercentMin = 0;
        protected int jobPercentMax = 100;

        // status window
        private JobStatus _statusWindow;
        
        // bool whether show the stauts window or not
        bool statusWindowShow = false;
        public bool StatusWindowShow
        {
            get { return statusWindowShow; }
            set { statusWindowShow = value; }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public Job()
        {
            _jobPercentage = 0;
            // The dialog is created here and subscribed to the event, so every Logging call and
            // percentage change reaches it. OK stays disabled until Finished runs.
            _statusWindow = new JobStatus();
            // The window's handle is made on the creating thread, so that the job's thread
            // reaches its controls through Invoke.
            IntPtr statusHandle = _statusWindow.Handle;
            d += new JobEvent(_statusWindow.JobEvent);
            _statusWindow.EnableOkButton(false);
        }

        /// <summary>
        /// Wait until the job is done.
        /// </summary>
        public bool Wait()
        {
            // Blocks in a modal loop until Finished sets DialogResult. It returns true only for
            // OK, so Execute has to run on another thread or from within the dialog.
            return (_statusWindow.ShowDialog((IWin32Window)(new WindowWrapper(_parentWindow))) == DialogResult.OK);
        }

        /// <summary>
        /// Internal function for the overloaded Logging functions.
        /// Displaying a log text to the status window and append it to _logString.
        /// </summary>
        /// <param name="str">String to be appended to the log.</param>
        private void _logging(string str)
        {
            if (d != null)
            {
                d(str, JobPercentage);
            }
            // The whole log is kept in memory and written to disk only in Finished.
            _logString += str;
            _statusWindow.SetLogText(str);
        }

        /// <summary>
        /// Displaying a log text to the status window with a ending new character.
        /// </summary>
        /// <param name="str">Text to log with a new line ending.</param>
        protected void Logging(string str)
        {
            str = str + System.Environment.NewLine; // Append newline character to string.
            _logging(str);
        }

        /// <summary>
        /// Displaying date time to the status window.
        /// </summary>
        protected void Logging()
        {
            string strTemp = System.Environment.NewLine; // Append newline character to string.
            // Logs a blank line, then a timestamp line in the current culture's short date and
            // long time format.
            strTemp = strTemp + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString();
            strTemp = strTemp + System.Environment.NewLine; // Append newline character to string.
            _logging(strTemp);
        }

        /// <summary>
        /// Validate a job.
        /// </summary>
        /// <returns>true if it can be executed.</returns>
        public virtual bool Validate()
        {
            return true; // true is returned by default because simple job does not need validation.
        }

        /// <summary>
        /// The main part of the job.
        /// </summary>
        /// <returns>true if it succeded.</returns>
        /// <remarks>
        /// This function has to be overridden.
        /// </remarks>
        public virtual bool Execute()
        {
            // The base Execute throws, so every job subclass must override it.
            throw new Exception("Execute() has to be overridden.");
        }

        /// <summary>
        /// Terminate the job.
        /// </summary>
        /// <param name="job">Job object that has been done.</param>
        /// <param name="bResult">bool indicates the job succeeded or not.</param>
        public virtual void Finished(Job job, bool bResult)
        {
            if (_statusWindow != null)
            {
                // When the dialog is meant to stay visible, only OK is enabled and the user closes
                // it. Otherwise setting DialogResult closes the modal dialog right away.
                if (job.statusWindowShow)
                {
                    _statusWindow.EnableOkButton(true);
                }
                else
                {
                    if (bResult)
                    {
                        _statusWindow.SetDialogResult(DialogResult.OK);
                    }
                    else
                    {
                        _statusWindow.SetDialogResult(DialogResult.Cancel);
                    }
                }
            }

            // write a log file
            try
            {
                // Overwrites the previous log file each time. A write failure is swallowed, and
                // then the 100% event and the "Completed" text are skipped.
                using (StreamWriter sw = new StreamWriter(LogFilePath))
                {
                    sw.Write(_logString);
                }
                if (d != null)
                {
                    // Forces the event to 100 without updating JobPercentage.
                    d(string.Empty, 100);
                }
                _statusWindow.SetJobDescription1("Completed");
            }
            catch { }
            return;
        }
    }
}
