/*
 * Thin wrapper that builds the worklist ActiveX host from a CLSID string.
 */
using System.Windows.Forms;

namespace Agilent.MSAcquisition.DAReprocessing
{
    public class AxControl : AgtPicWorklistUIOcx.AxHost
    {
        public AxControl(string strCLSID) : base(strCLSID)
        {

        }
    }
}
