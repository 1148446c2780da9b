/*
 * A migration window that hosts a method-migrator control and drives it through string commands
 * sent by its ribbon buttons. Each button click maps to one command on the control's pane
 * interface, and errors are traced and shown in a message box. The control's completion event
 * flips the Start and Cancel buttons back to their idle state, moving onto the UI thread first if
 * needed. Before the form closes, the control is asked to run its closing operations.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Agilent.MassSpectrometry.LCMSAcquisition.CybeVo; 
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalriVik
{
    public partial class TallalorVoyMigrateOffline : Form
    {
        /// <summary>
        /// Has the same signature as the completion handler, so the handler can pass itself to
        /// Invoke.
        /// </summary>
        private delegate void ProcessCommandCompleted(object sender, bool bSuccessful, string statusDetails);

        /// <summary>
        /// The concrete control is kept for event wiring and layout. The interface field below
        /// refers to the same object and is used for commands and shutdown.
        /// </summary>
        private TallalorVoyMethodMigratorControl m_MMControl ;
        private ITallalorVoyConsolePane m_iMigratorControlPane;

        public TallalorVoyMigrateOffline()
        {
            InitializeComponent();

            m_MMControl = new TallalorVoyMethodMigratorControl();
            m_MMControl.CommandCompleted += new TallalorVoyMethodMigratorControl.CommandExecutionEventHandler(m_MMControl_CommandCompleted);
            m_iMigratorControlPane = m_MMControl;
            m_iMigratorControlPane.Init(null);
            // The control is added to the group box, which fills the form's client panel, so with
            // Dock Fill it takes the whole area below the ribbon.
            this.ultraGroupBox1.Controls.Add(m_MMControl);

            this.Text = Properties.Resources.APP_TITLE;
            m_MMControl.BackColor = SystemColors.Control;
            m_MMControl.Anchor = AnchorStyles.Top;
            m_MMControl.Dock = DockStyle.Fill;

            // At first only Start is enabled. The log buttons stay off until a Start click returns
            // without error.
            this.ultraToolbarsManager1.Tools["btnCancel"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["btnSaveLog"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["btnCopyLog"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["btnPrintLog"].SharedProps.Enabled = false;            
        }

        void m_MMControl_CommandCompleted(object sender, bool bSuccessful, string statusDetails)
        {
            // The event may arrive on a non-UI thread. Invoke re-runs this handler on the UI
            // thread and waits for it, and the return keeps the toolbar from being touched off
            // that thread.
            if (this.InvokeRequired)
            {
                ProcessCommandCompleted m = new ProcessCommandCompleted(m_MMControl_CommandCompleted);
                this.Invoke(m, new object[] { sender, bSuccessful, statusDetails });
                return;
            }

            this.ultraToolbarsManager1.Tools["btnCancel"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["btnStartMigration"].SharedProps.Enabled = true;  
        }

        #region Event Handlers
        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            object return_value = null;
            string message = string.Empty;

            TraceMe.TraceInfo(1, "ultraToolbarsManager1_ToolClick", "====================================\nultraToolbarsManager1::ToolClick() called from form ==========");
            try
            {
                // The keys must match the ButtonTool keys set in the designer. Any other key falls
                // through to default and does nothing.
                switch (e.Tool.Key)
                {
                    case "btnStartMigration":
                        // Start stays disabled until CommandCompleted re-enables it.
                        this.ultraToolbarsManager1.Tools["btnStartMigration"].SharedProps.Enabled = false;
                        this.ultraToolbarsManager1.Tools["btnCancel"].SharedProps.Enabled = true;                        
                        
                        m_iMigratorControlPane.ExecuteCommand("StartMigration", null, out return_value, out message);

                        // This is reached only if ExecuteCommand returns normally. If it throws,
                        // the catch skips these lines, leaving Start off and Cancel on until a
                        // completion event arrives.
                        this.ultraToolbarsManager1.Tools["btnSaveLog"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["btnCopyLog"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["btnPrintLog"].SharedProps.Enabled = true;                        

                        break;
                    case "btnCancel":
                        // Cancel only sends the command. The buttons change when CommandCompleted
                        // fires.
                        m_iMigratorControlPane.ExecuteCommand("CancelMigration", null, out return_value, out message);

                        break;
                    case "btnSaveLog":
                        m_iMigratorControlPane.ExecuteCommand("SaveMigrationLog", null, out return_value, out message);

                        break;
                    case "btnCopyLog":
                        m_iMigratorControlPane.ExecuteCommand("CopyMigrationLog", null, out return_value, out message);
                        
                        break;
                    case "btnPrintLog":
                        m_iMigratorControlPane.ExecuteCommand("PrintMigrationLog", null, out return_value, out message);                        
                        
                        break;                    
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is handled here, so it never leaves the event handler. The
                // command's return value and message are not read on any path.
                TraceMe.TracePrint(1, "ultraToolbarsManager1_ToolClick", ex.Message);
                MessageBox.Show(Properties.Resources.IDS_EXCEPTION + ex.Message);
            }
            finally
            {
                TraceMe.TraceInfo(1, "ultraToolbarsManager1_ToolClick", "ultraToolbarsManager1::ToolClick() END---------------------------");
            }
        }

        private void TallalorVoyMigrateOffline_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((m_iMigratorControlPane != null))
            {
                // e.Cancel is never set, so the pane's cleanup cannot stop the form from closing.
                m_iMigratorControlPane.PerformClosingOperations();
            }
        }

        #endregion Event Handlers		
    }
}
