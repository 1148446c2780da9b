/*
 * Exposes the add-multiple-samples dialog to COM callers. Init builds a fresh AddMultipleSamples
 * dialog, passes it the batch flag, the caller's settings object, the edit flag and the part of
 * the method to run, and sets its title. ShowAddMultipleSamplesDialog then shows that dialog
 * modally over the process's main window, and the other members read results back from the same
 * dialog instance. Init must run first: until then the dialog field is null, and every member
 * except AddMultipleSampleInfo fails. Each method traces entry and exit, logs any exception with
 * its full text and rethrows it unchanged.
 */
using System;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;

using Agilent.MassSpectrometry.LCMSAcquisition.TorroVo.Properties;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TorroVo
{
    [System.Runtime.InteropServices.ComVisible (true)]
    [System.Runtime.InteropServices.Guid ("28496895-0486-4ed2-B58A-8FDE04D22DB5")]
    public class TallalorAddMultipleSamples : ITallalorAddMultipleSamples
    {
        #region Private Member Variables

        private ITallalorVoyMultipleSamplesInfo m_multipleSamplesInfo;
        private AddMultipleSamples m_addMultipleSamples;
        private bool m_batchContext;

        #endregion

        /// <summary>
        /// Sets the trace module name before the Entry/Exit pair and does nothing else, so the
        /// object cannot be used until Init is called.
        /// </summary>
        public TallalorAddMultipleSamples ()
        {
            TraceMe.TR_SET_MODULE ("AddMultipleSamples");

            TraceMe.Entry (1, "TallalorAddMultipleSamples::TallalorAddMultipleSamples");
            TraceMe.Exit (1, "TallalorAddMultipleSamples::TallalorAddMultipleSamples");
        }

        #region ITallalorAddMultipleSamples Members

        public void Init (string dialogTitle, bool batchContext,
                      ITallalorVoyMultipleSamplesInfo multipleSampleInfo, bool editSamples, 
                      string partOfMethodToRun)
        {
            string methodName = "TallalorAddMultipleSamples::Init";
            TraceMe.Entry (1, methodName);

            try
            {
                // Each call replaces any earlier dialog with a new one, so results held by a
                // previous dialog are lost once Init runs again.
                m_batchContext = batchContext;
                // The caller's settings object is kept by reference and returned as is by
                // AddMultipleSampleInfo.
                m_multipleSamplesInfo = multipleSampleInfo;
                m_addMultipleSamples = new AddMultipleSamples ();
                m_addMultipleSamples.Init (m_batchContext, m_multipleSamplesInfo, editSamples, partOfMethodToRun);
                // The title is applied after the dialog's own Init, so dialogTitle replaces
                // anything that Init set for Text.
                m_addMultipleSamples.Text = dialogTitle;
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (1, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (1, methodName);
            }
        }

        public void ShowAddMultipleSamplesDialog (out int bOK)
        {
            string methodName = "TallalorAddMultipleSamples::ShowAddMultipleSamplesDialog";

            TraceMe.Entry (1, methodName);

            try
            {
                // Stays 0 for Cancel or any result other than OK.
                bOK = 0;
                DialogResult res = DialogResult.Cancel;

                // Retrieve the window handle of the current process and wrap it up in an IWin32Window.
                IntPtr hWnd = System.Diagnostics.Process.GetCurrentProcess ().MainWindowHandle;
                // If the process has no main window, MainWindowHandle is IntPtr.Zero, and that
                // zero handle is what the wrapper passes as owner.
                IWin32Window iWin32Window = new WindowWrapper (hWnd);

                // Blocks until the user closes the dialog. A form shown with ShowDialog is hidden
                // rather than disposed on close, so the members below can still read its state.
                res = m_addMultipleSamples.ShowDialog (iWin32Window);

                if (DialogResult.OK == res)
                {
                    // -1 follows the COM VARIANT_TRUE convention for true.
                    bOK = -1;
                }
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (1, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (1, methodName);
            }
        }

        public string GetPlateTrayPrefix ()
        {
            string methodName = "TallalorAddMultipleSamples::GetPlateTrayPrefix";
            TraceMe.Entry (1, methodName);

            try
            {
                // Passes the dialog's PlatePrefix through with no conversion.
                return m_addMultipleSamples.PlatePrefix;
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (1, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (1, methodName);
            }
        }

        public void EnableSpecificControls (ControlSet controlSet, out int specificControl)
        {
            string methodName = "TallalorAddMultipleSamples::EnableSpecificControls";
            TraceMe.Entry (1, methodName);

            try
            {
                // Preset to -1, then overwritten by the dialog's own out assignment.
                specificControl = -1;
                m_addMultipleSamples.EnableSpecificControls (controlSet, out specificControl);
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (1, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (1, methodName);
            }
        }

        public string GetSamplePositon (int index)
        {
            string methodName = "TallalorAddMultipleSamples::GetSamplePositon";
            TraceMe.Entry (1, methodName);

            try
            {
                if (m_addMultipleSamples.SelectedSamplePositions == null)
                {
                    // A null list becomes an error carrying a resource message. That exception
                    // goes through the catch below, where it is logged and rethrown.
                    ExceptionHandler.ThrowTallalorVoyException (Resources.IDS_SELECTED_SAMPLE_POS_LIST_EMPTY);
                }

                // index goes straight to the indexer with no range check here, so an out-of-range
                // value fails there.
                return m_addMultipleSamples.SelectedSamplePositions[index];
            }
            catch (System.Exception e)
            {
                TraceMe.TracePrint (1, methodName, "Exception:- " + e.ToString ());
                throw;
            }
            finally
            {
                TraceMe.Exit (1, methodName);
            }
        }

        /// <summary>
        /// Returns the object passed to Init, or null before Init has been called.
        /// </summary>
        public ITallalorVoyMultipleSamplesInfo AddMultipleSampleInfo
        {
            get { return m_multipleSamplesInfo; }
        }

        /// <summary>
        /// Get and set pass straight through to the dialog, so both fail before Init.
        /// </summary>
        public int SampleRowNumber
        {
            get
            {
                return m_addMultipleSamples.SampleRowNumber;
            }
            set
            {
                m_addMultipleSamples.SampleRowNumber = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Adapts a raw window handle to IWin32Window so that it can be passed as the owner to
    /// ShowDialog. It only stores and returns the handle.
    /// </summary>
    class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        IntPtr _hWnd;

        public WindowWrapper (IntPtr handle)
        {
            _hWnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hWnd; }
        }
    }
}
