using System;
using System.Windows.Forms;
using System.IO;
using WindowWrapper = Agilent.MassSpectrometry.Workflow.Utility.WindowWrapper;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    // The JobEvent delegate is declared in Enums.cs (a repeat of it stood here).
    

    /// <summary>
    /// This class defines a Job object.  The Job object consists
    /// of three methods the developer needs to overload:
    ///     1. Validate
    ///     2. Execute
    ///     3. Finished
    /// </summary>
    class Job
    {
        public event JobEvent CurrentJobEvent;

        /// <summary>
        /// The status dialog is created in the constructor and subscribed to progress events, so
        /// each Job owns exactly one dialog.
        /// </summary>
        public Job()
        {
            _jobPercentage = 0;
            // The log path is fixed from CustomerHome at construction; set LogFilePath afterwards
            // to change it.
            _logFilePath = MSEnvironment.CustomerHome + "temp\\mstools.log";
            _parentWindow = IntPtr.Zero;
            _statusWindow = new JobStatus();

            CurrentJobEvent += new JobEvent(_statusWindow.JobEvent);
                
        }


        public String JobDescription
        {
            set
            {
                _jobDescription = value;
                // Updates the dialog directly on the calling thread, so this is set before the job
                // is queued.
                _statusWindow.SetJobDescription(value);
            }
            get
            {
                return _jobDescription;
            }
        }

        public int JobPercentage
        {
            set
            {
                _jobPercentage = value;
                if (CurrentJobEvent != null)
                {
                    // An empty message tells the status window to update progress only.
                    CurrentJobEvent(String.Empty, _jobPercentage);
                }
            }
            get
            {
                return _jobPercentage;
            }
        }

        public string LogFilePath
        {
            get { return _logFilePath; }
            set { _logFilePath = value; }
        }

        public IntPtr ParentWindow
        {
            get { return _parentWindow; }
            set { _parentWindow = value; }
        }

        public bool Wait()
        {
            WindowWrapper parent = new WindowWrapper(_parentWindow);

            // Blocks the caller until Finished sets DialogResult; OK means Execute returned true.
            if (_statusWindow.ShowDialog(parent) == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        private void _logging(String str)
        {
            if (CurrentJobEvent != null)
            {
                CurrentJobEvent(str, JobPercentage);
            }
            // The whole log is kept in memory and written only in Finished.
            _logString += str;
        }


        protected void Logging(String str)
        {
            str = str + Environment.NewLine;
            _logging(str);
        }

        /// <summary>
        /// Writes a timestamp line, preceded by a blank line, to separate log entries.
        /// </summary>
        protected void Logging()
        {
            String strLine = Environment.NewLine;
            strLine = strLine + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
            strLine = strLine + Environment.NewLine;
            _logging(strLine);
        }

        
        /// <summary>
        /// This will valid the work that is done by the Execute method that is 
        /// called by a worker thread.
        /// </summary>
        /// <returns>
        ///     Will return true if validation has passed,
        ///     otherwise, false.
        ///     
        ///  Always check the return value to make sure it returns with value TRUE.
        ///  If it return with value FALSE, it means something does not work well in
        ///  the Validate.
        /// </returns>
        public virtual bool Validate()
        {
            return true;
        }

        /// <summary>
        /// This is the method that does the majority of the work here on the
        /// worker thread.
        /// </summary>
        /// <returns>
        ///   Will return true is succesful, otherwise, return false.
        ///   
        /// 
        /// Always check the return value to make sure it returns with value TRUE.
        ///  If it return with value FALSE, it means something does not work well in
        ///  the Execute.
        /// 
        /// </returns>
        public virtual bool Execute()
        {
            // The base class has no work to do; a subclass that does not override this throws on
            // the worker thread.
            throw new Exception("Execute() has to be overridden.");
        }

        /// <summary>
        /// Once the Execute method is completed, this method is called on the
        /// worker thread.  This is an opportunity to perform any post work
        /// that needs to be done once the Execute method is done.
        /// 
        /// </summary>
        public virtual void Finished(bool bResult)
        {
            // Runs on the worker thread; setting DialogResult closes the modal dialog that Wait is
            // blocking on.
            if (_statusWindow != null)
            {
                if (bResult)
                {
                    _statusWindow.DialogResult = DialogResult.OK;
                }
                else
                {
                    _statusWindow.DialogResult = DialogResult.Cancel;
                }
            }

            try
            {
                // Overwrites the log file on every run; a write failure is swallowed and the final
                // 100% event is then skipped.
                using (System.IO.StreamWriter sw = new StreamWriter(LogFilePath))
                {
                    sw.Write(_logString);
                }

                if (CurrentJobEvent != null)
                {
                    CurrentJobEvent(String.Empty, 100);
                }
            }
            catch { }       

        }

        protected int jobPercentMax = 100;
        protected int jobPercentMin = 0;
        private int _jobPercentage;
        private String _jobDescription;
        private String _logString = "";
        private String _logFilePath;
        private IntPtr _parentWindow;
        private JobStatus _statusWindow;      
    }
}
