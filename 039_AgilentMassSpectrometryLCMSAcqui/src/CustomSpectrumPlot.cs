using System.Windows.Forms;
using AxevvaNia;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySpectrumPane
{
    /// <summary>
    /// Custom spectrum plot contorl to wrap the ActiveX spectrum plot and add ability to allow
    /// multiple instance of this plot control can hold a unique ID to identify itself.
    /// </summary>
    internal class CustomSpectrumPlot : AxSpectrumPlot
    {
        #region Data Members

        /// <summary>
        /// Member to access plot control.
        /// </summary>
        private AxSpectrumPlot axSpectrumPlot;

        /// <summary>
        /// Control Identifier.
        /// </summary>
        private int controlID;

        #endregion //Data Members

        /// <summary>
        /// Creates the inner plot control.
        /// </summary>
        public CustomSpectrumPlot()
        {
            // This second plot is created but never added to Controls or read anywhere here; the
            // plot shown on screen is this instance itself.
            axSpectrumPlot = new AxSpectrumPlot();
        }

        #region public Properties

        /// <summary>
        /// Control ID.
        /// </summary>
        public int ControlIndex
        {
            get
            {
                // Stays zero until a caller sets it, and nothing here checks that two plots get
                // different numbers.
                return controlID;
            }
            set
            {
                controlID = value;
            }
        }

        #endregion //public Properties
    }
}
