using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
  // Wrapper class for AxHost that allows us to get at the underlying Com object directly.
  [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
  internal class AxControl : System.Windows.Forms.AxHost
  {
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="AxControl"/> class.
    /// </summary>
    /// <param name="strCLSID">The CLID.</param>
    public AxControl(string strCLSID)
      : base(strCLSID)
    {
    }
    #endregion
  }
}
