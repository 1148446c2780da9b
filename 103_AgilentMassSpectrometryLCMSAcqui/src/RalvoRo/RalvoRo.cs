/*
 * A COM-visible browser that shows a modal dialog seeded with the caller's script info. It writes
 * the dialog's info back into the caller's ref parameter only when the user closes the dialog with
 * OK. The constructor registers the trace module and creates the single dialog that every
 * GetScriptInfo call reuses. Dispose only drops that reference. Each method wraps its work in
 * trace Entry and Exit calls. Exceptions are traced and then rethrown, except in Dispose, where
 * they are traced and swallowed.
 */
#region

using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;


#endregion



namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
{
    /// <summary>
    /// TallalorVoyScript Browser interface [D0D2CAB0-EEBF-4c0b-AA3C-F16FA3BD1852]  
    /// </summary>
    [ComVisible(true), Guid("D0D2CAB0-EEBF-4c0b-AA3C-F16FA3BD1852")]
    public class RalvoRo : IDisposable, IRalvoRo
    {
        #region "Data Memebers"

        /// <summary>
        /// Created once in the constructor and reused by each GetScriptInfo call. Dispose sets it
        /// back to null.
        /// </summary>
        private TallalorVoyScriptDialog m_ScriptDlg = null;

        #endregion
        #region "Constructor/Destructor"
        /// <summary>
        /// Constructor
        /// </summary>
        public RalvoRo()
        {
            try
            {
                // The module must be registered before the first Entry call. If registration
                // fails, TraceMe keeps its sentinel id and every later trace call returns at once.
                TraceMe.TR_SET_MODULE(Globals.TRACEKEY);
                TraceMe.Entry(1, "RalvoRo::RalvoRo()");

                m_ScriptDlg = new TallalorVoyScriptDialog();
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                // A bare throw keeps the original stack trace, and the finally block still logs
                // Exit.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "RalvoRo::RalvoRo()");
            }
        }
        #endregion

        #region "IRalvoRo Interface methods"

        /// <summary>
        /// Open Script Browse method
        /// </summary>
        /// <param name="ScriptInfo">Script info</param>
        void IRalvoRo.GetScriptInfo(
            ref ITallalorVoyScriptInfo ScriptInfo)
        {
            try
            {
                TraceMe.Entry(1, "RalvoRo::IRalvoRo.GetScriptInfo()");
                // The caller's object goes to the dialog before it is shown, so the dialog opens
                // on the caller's current values.
                m_ScriptDlg.ScriptInformation = ScriptInfo;
                System.Windows.Forms.DialogResult res = m_ScriptDlg.ShowDialog();
                // On Cancel or any other result the ref parameter is left untouched, so the caller
                // keeps the object it passed in.
                if (System.Windows.Forms.DialogResult.OK == res)
                {
                    ScriptInfo = m_ScriptDlg.ScriptInformation;
                }
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "RalvoRo::IRalvoRo.GetScriptInfo()");
            }
        }
        #endregion                  

        #region "Dispose"
        /// <summary>
        /// Dispose the data members
        /// </summary>
        public void Dispose()
        {
            try
            {
                TraceMe.Entry(1, "RalvoRo::Dispose()");
                // Only the reference is released; no Dispose call is made on the dialog.
                m_ScriptDlg = null;
            }
            catch (Exception exp)
            {
                // Unlike the other methods, exceptions here are traced and not rethrown.
                TraceMe.TracePrint(1, "", "Exception:-" + exp.Message);
            }
            finally
            {
                TraceMe.Exit(1, "RalvoRo::Dispose()");
            }
        }
        #endregion
    }// End of Class
}// End of namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
