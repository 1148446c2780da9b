/*
 * View model holding one plug-in's grid layout data: a column weight that raises change
 * notification through SetProperty, a plain row, and a column whose setter also marks the
 * container as layouted.
 */
using System.Windows;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// ViewModel of an plugin container.
    /// </summary>
    public class PluginContainerViewModel : ViewModelBase, IModuleLayout
    {
        #region fields

        private int m_columnWeight;
        private int mCol;
        private bool mIsLayouted;

        #endregion

        public int ColumnWeight
        {
            get
            {
                return this.m_columnWeight;
            }
            set
            {
                this.SetProperty(ref this.m_columnWeight, value, "ColumnWeight");
            }
        }

        /// <summary/>
        public int Row { get; set; }

        /// <summary/>
        public int Col
        {
            get
            {
                return mCol;
            }
            set
            {
                // Any Col assignment, even of the current value, sets IsLayouted to true for good,
                // because nothing resets it; writes to Row do not affect it.
                mIsLayouted = true;
                mCol = value;
            }
        }

        public bool IsLayouted
        {
            get { return mIsLayouted; }
        }

    }

}
