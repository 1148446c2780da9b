/*
 * Exposes a COM-creatable entry point that turns a data folder, a quant report or an MRM method
 * into a DMRM method, and that runs calibration steps. Each public call builds a job object,
 * copies into it the options chosen in the update dialog and the progress-event subscribers held
 * by the instance, and hands it to the shared SingleWorker. Results come back through the job's
 * MethodPathOrXML, where an empty string counts as failure. Options stay null until the
 * dialog-driven UpdateMethod is confirmed, and later calls reuse whatever options were last
 * stored.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.IO;
using System.Windows.Forms;
using Agilent.MassSpectrometry.Workflow.Utility;

namespace Agilent.MassSpectrometry.Workflow.Interface
{
    public interface IData2DMRM
    {
        void SetCurrentMethod(string methodPath);
        bool UpdateMethod(IntPtr hParentWindow, ref string methodXml);
        bool UpdateMethod(IntPtr hParentWindow, string dataOrQuant, ref string methodXml);
        bool ConvertMRM2DMRM(IntPtr hParentWindow, ref string methodXml);
        bool UpdateCalibrationCurve(IntPtr hParentWindow, string methodPath, string dataOrQuant);
        bool CalibrateDMRMMethod(IntPtr hParentWindow, string methodPath, ref string methodXml);
        bool ManualCalibrateDMRMMethods(IntPtr hParentWindow, string methodPath);
    }

    /// <summary>
    /// This attribute specifies a progid name for the Workflow UI
    /// </summary>
    [System.Runtime.InteropServices.ProgId("Workflow.Utility.DMRM")]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(Agilent.MassSpectrometry.Workflow.Interface.UserEvents))]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class Data2DMRM : IData2DMRM
    {
        /// <summary>
        /// Holds the combined delegate of all subscribers. It is copied into each job when that job
        /// is built, so subscribers added afterwards do not reach jobs that already exist.
        /// </summary>
        private JobEvent _currentJobEvent;
        private Data2DMRMOptions _options;
        private string _methodPath;

        public event JobEvent CurrentJobEvent
        {
            // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
            // a subscriber while the delegate chain is rebuilt.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _currentJobEvent = (JobEvent)Delegate.Combine(_currentJobEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _currentJobEvent = (JobEvent)Delegate.Remove(_currentJobEvent, value);
            }
        }

        /// <summary>
        /// Only stores the path; no method shown here reads _methodPath.
        /// </summary>
        public void SetCurrentMethod(string methodPath)
        {
            _methodPath = methodPath;
        }

        /// <summary>
        /// Picks the job type from what the folder contains. The checks run in order and a later
        /// match replaces an earlier one. For example, a folder with both AcqData and
        /// report.results.xml ends up with a QuantReport2DMRMJob. A folder with none of the three
        /// entries returns null without queuing anything.
        /// </summary>
        private DMRMJobBase UpdateMethod(IntPtr hParentWindow, string dataOrQuant, string methodXml, bool bLog, bool bStatusWindowShow)
        {
            DMRMJobBase job = null;
            if (Directory.Exists(dataOrQuant + "\\AcqData"))
            {
                job = new Data2DMRMJob(dataOrQuant, methodXml);
            }
            if (File.Exists(dataOrQuant + "\\report.results.xml"))
            {
                job = new QuantReport2DMRMJob(dataOrQuant, methodXml);
            }
            if (File.Exists(dataOrQuant + "\\updatedmrm.quantmethod.xml"))
            {
                job = new QuantReport2DMRMJob(dataOrQuant, methodXml);
            }
            if (job != null)
            {
                new WindowWrapper(hParentWindow);
                job.Options = _options;
                job.CurrentJobEvent += _currentJobEvent;
                job.ParentWindow = hParentWindow;
                job.LogChanges = bLog;
                job.StatusWindowShow = bStatusWindowShow;
                // A job the worker refuses is turned into null, so callers treat it the same as an
                // unrecognised folder.
                if (!SingleWorker.Instance.AddJob(job))
                {
                    job = null;
                }
            }
            return job;
        }

        /// <summary>
        /// Runs without change logging and with the status window shown. On success, methodXml is
        /// replaced by the job's output.
        /// </summary>
        public bool UpdateMethod(IntPtr hParentWindow, string dataOrQuant, ref string methodXml)
        {
            DMRMJobBase job = UpdateMethod(hParentWindow, dataOrQuant, methodXml, false, true);
            if (job != null)
            {
                methodXml = job.MethodPathOrXML;
                if (methodXml.Length <= 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancelling the dialog leaves both methodXml and the stored options untouched. Confirming
        /// it replaces the stored options before the folder-based overload runs, so later
        /// conversions reuse them.
        /// </summary>
        public bool UpdateMethod(IntPtr hParentWindow, ref string methodXml)
        {
            DMRMUpdateOptions updateDialog = new DMRMUpdateOptions();
            if (updateDialog.ShowDialog(new WindowWrapper(hParentWindow)) == DialogResult.OK)
            {
                _options = null;
                _options = new Data2DMRMOptions(updateDialog.Options);
                return UpdateMethod(hParentWindow, updateDialog.DataFileOrQuantReport, ref methodXml);
            }
            return false;
        }

        /// <summary>
        /// Uses the options from the last confirmed update dialog, which are null if that dialog
        /// was never confirmed.
        /// </summary>
        public bool ConvertMRM2DMRM(IntPtr hParentWindow, ref string methodXml)
        {
            MRM2DMRMJob job = new MRM2DMRMJob(methodXml);
            job.Options = _options;
            job.CurrentJobEvent += _currentJobEvent;
            job.ParentWindow = hParentWindow;
            job.StatusWindowShow = true;
            if (!SingleWorker.Instance.AddJob(job))
            {
                return false;
            }
            // The output is read right after AddJob returns true. This differs from the
            // calibration curve, which is queued with AddJobNoWait.
            methodXml = job.MethodPathOrXML;
            if (methodXml.Length <= 0)
            {
                return false;
            }
            return true;
        }

        public bool UpdateCalibrationCurve(IntPtr hParentWindow, string methodPath, string dataOrQuant)
        {
            // Passes the method path where the overload expects method XML. It turns logging on so
            // the job collects CompoundChanges and hides the status window.
            DMRMJobBase job = UpdateMethod(hParentWindow, dataOrQuant, methodPath, true, false);
            if (job != null)
            {
                CalibrationCurveJob calibrationCurveJob = new CalibrationCurveJob();
                calibrationCurveJob.CompoundChanges = job.CompoundChanges;
                calibrationCurveJob.MethodName = Path.GetFileName(methodPath);
                if (!SingleWorker.Instance.AddJobNoWait(calibrationCurveJob))
                {
                    return false;
                }
                // The browser opens without the caller's window as owner, and true is returned
                // whatever the user does in it.
                new DMRMCalibrationCurveBrowser().ShowDialog();
                return true;
            }
            // False is returned when no job could be built for the given folder or the worker
            // refused it.
            return false;
        }

        /// <summary>
        /// hParentWindow is not used. The calibration job gets the caller's XML and the bare file
        /// name of the method path.
        /// </summary>
        public bool CalibrateDMRMMethod(IntPtr hParentWindow, string methodPath, ref string methodXml)
        {
            CalibrateMethodJob calibrateMethodJob = new CalibrateMethodJob();
            calibrateMethodJob.MethodPathOrXML = methodXml;
            calibrateMethodJob.MethodName = Path.GetFileName(methodPath);
            if (!SingleWorker.Instance.AddJob(calibrateMethodJob))
            {
                return false;
            }
            methodXml = calibrateMethodJob.MethodPathOrXML;
            if (methodXml.Length <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Always returns true, since the dialog's result is ignored.
        /// </summary>
        public bool ManualCalibrateDMRMMethods(IntPtr hParentWindow, string methodPath)
        {
            DMRMCalibration calibrationDialog = new DMRMCalibration();
            calibrationDialog.CalibrationMethod = methodPath;
            calibrationDialog.ShowDialog(new WindowWrapper(hParentWindow));
            return true;
        }
    }
}
