// Stand-in for the Windows Forms wrapper of the real-time plot ActiveX control (the type library's AxImp wrapper, which
// the first commit lacks): it hosts the control registered under the plot's CLSID and hands it out through GetOcx.
namespace AxREALTIMEPLOTLib
{
    [System.Windows.Forms.AxHost.ClsidAttribute("{2effc0d6-c21a-11d1-be61-0080ad109687}")]
    public class AxRealtimePlot : AxHost
    {
        public AxRealtimePlot() : base("2effc0d6-c21a-11d1-be61-0080ad109687")
        {
        }
    }
}
