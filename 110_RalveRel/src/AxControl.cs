using System.Windows.Forms;

// Following classes are used to provide the OCX control a container: AxHost
internal class AxControl : AgtPicWorklistUIOcx.AxHost
{
    /// <summary>
    /// The string is handed unchanged to AxHost, which uses it as the CLSID of the ActiveX control
    /// to host.
    /// </summary>
    public AxControl(string strCLSID)
        : base(strCLSID)
    {

    }
}
