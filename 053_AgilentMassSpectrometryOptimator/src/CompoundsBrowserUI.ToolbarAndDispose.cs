/*
 * Routes toolbar tool clicks to context-menu actions by matching each tool key, passes the
 * primaries-and-trigger button click to its routine, and releases the form's designer components
 * when disposed.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
    internal partial class CompoundsBrowserUI : Form
    {
        private void ultraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // While this flag is set, tool clicks are ignored and no action runs.
            if (m_bBlockEvent_ultraToolbarsManagerToolClick)
            {
                return;
            }

            CONTEXT_MENU_ITEMS tagToolAction = CONTEXT_MENU_ITEMS.NONE;
            try
            {
                // The tool key is matched to a CONTEXT_MENU_ITEMS name without regard to case. A
                // key that matches no name makes Enum.Parse throw, so PerformAction is skipped.
                tagToolAction = (CONTEXT_MENU_ITEMS) Enum.Parse(typeof(CONTEXT_MENU_ITEMS), e.Tool.Key, true);
                PerformAction(tagToolAction);
            }
            catch (Exception)
            {
            }


        }



        #region Private Event Handlers

        private void btnSetPrimariesAndTrigger_Click(object sender, EventArgs e)
        {
            setTopNAsPrimaryAndTrigger();
        }

        #endregion


        #region IDisposable Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }

}
