using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

using System.Windows.Forms;

namespace Agilent.MSAcquisition.AgtMethodCompViewer
{
    /// <summary>
    /// Trace levels of the display manager's calls (the trace calls take the level as a number).
    /// </summary>
    enum TRACE_LEVEL
    {
        TRACE_1 = 1
    }

    /// <summary>
    /// Carries the online flag and both method paths for one method-to-method comparison, as a
    /// single object handed to a worker thread.
    /// </summary>
    class MethodThreadParam
    {
        public bool Online;
        public string FirstMethod;
        public string SecondMethod;
    }

    /// <summary>
    /// Carries the online flag, one method path and the two versions to compare within that method.
    /// </summary>
    class MethodVersionThreadParam
    {
        public bool Online;
        public string MethodPath;
        public string Version1;
        public string Version2;
    }
}
