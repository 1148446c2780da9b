using System.Windows.Controls;

namespace Agilent.MassSpectrometry.LCMSAcquisition.QQQDevImg
{
    /// <summary>
    /// Class to construct correct device icon
    /// </summary>
    class QQQDeviceIcon
    {
        #region -- Constructor --
        public QQQDeviceIcon()
        {
        }
        #endregion
    }
}
