// Stand-in for the worklist editor ActiveX control: the context switch steps of its context interface.
using AGTPICAPPPLUGINIFCLib;

namespace AgtPicWorklistUIOcx
{
    public partial class WorklistUIControl
    {
        /// <summary>The worklist control holds no unsaved state of its own: it is always ready for another context.</summary>
        public void IsReadyToSwitch(IApplicationContextInfo pNextContextInfo, ref bool pbReady, ref string pbstrReason)
        {
            pbReady = true;
            pbstrReason = string.Empty;
        }

        /// <summary>Nothing to prepare: the new context is applied in SetContext.</summary>
        public void PreSetContext(IApplicationContextInfo pNextContextInfo)
        {
        }
    }
}
