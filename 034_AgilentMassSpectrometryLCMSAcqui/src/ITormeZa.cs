namespace Agilent.MassSpectrometry.LCMSAcquisition.TormeZa
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.DataInterfaces;

    #endregion

    /// <summary>
    /// The drivers' data storage: a driver's data item is read (and locked for writing), stored with its lock cookie
    /// and unlocked by key.
    /// </summary>
    [ComVisible(true)]
    public interface ITormeZa
    {
        void RequestDriverData(String sKey, IRCDriverDataOptions options, ref IRCDriverData drvData, ref Int32 nCookie);

        void StoreDriverData(String KeyID, IRCDriverDataOptions options, IRCDriverData indata, Int32 incookie);

        void UnlockDriverData(String sKey, IRCDriverDataOptions options, Int32 cookie);
    }
}
