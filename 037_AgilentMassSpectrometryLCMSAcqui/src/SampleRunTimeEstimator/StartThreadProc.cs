using System.Threading;
using AgtVoyEngLauncherLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    public class StartThreadProc
    {
        public ManualResetEvent eventX;
        private object actionObj;

        public void SetActionObj(object oob)
        {
            actionObj = oob;
        }

        public void DoAction()
        {
            // Both the cast and the call below throw if SetActionObj was not given an
            // IAgtVoyEngLauncher first, and the event is then never set.
            IAgtVoyEngLauncher objELCon = actionObj as IAgtVoyEngLauncher;
            // blocks until cmonserv and other engines are ready to use.
            objELCon.StartupEngines();

            //set event if thread is successfully completed.
            if (eventX != null)
            {
                // Waiters are released only after StartupEngines returns without throwing.
                eventX.Set();
            }
        }
    }
}
