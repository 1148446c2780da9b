/*
 * Hosts WCF services behind a Windows form that stays hidden unless the process command line
 * contains the word ShowWindow. On Load, the form reads ShowWindow once and sets its visibility
 * and taskbar presence to match. It then creates a DynamicWCFServiceManager and starts its
 * services. When hidden, it hides itself and starts a timer that repeats the hide half a second
 * later. On FormClosed the manager's services are stopped. The handlers bracket their work with
 * TraceMe Entry and Exit calls, catch failures and trace them, and all but the timer tick also
 * show them in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ServiceModel;


namespace Agilent.DataStoreServer
{
    public partial class FrmStoreHost : Form
    {
        #region Members

        /// <summary>
        /// Caches the ShowWindow result; null means the command line has not been parsed yet. It is
        /// set on the first read and never reset.
        /// </summary>
        Nullable<bool> _isVisible = null;

        #region Account Manager Services

        private List<ServiceHost> _hosts = new System.Collections.Generic.List<ServiceHost>();

        #endregion

        #region Dynamic Manager Services

        /// <summary>
        /// Created at most once, by the first Load that finds it null, and stopped in FormClosed.
        /// </summary>
        private Communication.DynamicWCFServiceManager _mgr;

        #endregion Dynamic Manager Services

        #endregion

        #region Constructor

        public FrmStoreHost()
        {
            // Must run before any Entry or Exit call, because those calls do nothing while the
            // trace module id is still int.MinValue.
            MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TR_SET_MODULE("DataStoreServer");
            MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "FrmStoreHost..ctor");
            try
            {
            InitializeComponent();
            }
            catch (Exception exception)
            {
                // A designer failure is shown but not rethrown, so construction still completes
                // and the form can load.
                MessageBox.Show(exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            finally
            {
                MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "FrmStoreHost..ctor");
            }
        }
        #endregion

        #region Methods

        #region Events Handler

        private void FrmStoreHost_Load(object sender, EventArgs e)
        {
            MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "FrmStoreHost.FrmStoreHost_Load");
            try
            {
                // Read once into a local; the property parses the command line only on its first
                // read.
                bool showWindow = ShowWindow;

                this.Visible = showWindow;
                this.ShowInTaskbar = showWindow;

                if (!showWindow)
                {
                    this.WindowState = FormWindowState.Minimized;
                }

                //Start Services
                try
                {
                    // This inner try keeps a startup failure from skipping the hide-and-timer step
                    // below, so a hidden host stays hidden even when the services fail.
                    // Started once: Mono's WinForms raises Load again when ShowInTaskbar, set above,
                    // re-creates the window's handle.
                    if (this._mgr == null)
                    {
                        this._mgr = new Communication.DynamicWCFServiceManager();
                        this._mgr.StartServices();
                    }
                }
                catch (Exception ex)
                {
                    MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "FrmStoreHost.FrmStoreHost_Load", "Exception: " + ex.Message);
                    MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }

                if (!showWindow)
                {
                    this.Hide();
                    // The tick handler repeats the hide 500 ms later and then unsubscribes itself,
                    // so later ticks of this timer run no code.
                    Timer t = new Timer();
                    t.Interval = 500;
                    t.Tick += new EventHandler(tmrVisibility_Tick);
                    t.Start();
                }
            }
            catch (Exception ex)
            {
                MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "FrmStoreHost.FrmStoreHost_Load", "Exception: " + ex.Message);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            finally
            {
                MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "FrmStoreHost.FrmStoreHost_Load");
            }
        }

        private void tmrVisibility_Tick(object sender, EventArgs e)
        {
            MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "FrmStoreHost.tmrVisibility_Tick");
            try
            {
                // ShowWindow is cached, so this check always agrees with the decision made in
                // Load.
                if (!ShowWindow)
                {
                    this.Visible = false;
                }

                ((Timer)sender).Tick -= new EventHandler(this.tmrVisibility_Tick);
            }
            catch (Exception ex)
            {
                MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "FrmStoreHost.FrmStoreHost_FormClosed", "Exception: " + ex.Message);
            }
            finally
            {
                MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "FrmStoreHost.tmrVisibility_Tick");
            }
        }

        private void FrmStoreHost_FormClosed(object sender, FormClosedEventArgs e)
        {
            MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "FrmStoreHost.FrmStoreHost_FormClosed");
            try
            {
                // Stops the services started in Load. A failure is traced and shown, and the form
                // still closes, since FormClosed runs after the close has happened.
                this._mgr.StopServices();
            }
            catch (Exception ex)
            {
                MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "FrmStoreHost.FrmStoreHost_FormClosed", "Exception: " + ex.Message);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            finally
            {
                MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "FrmStoreHost.FrmStoreHost_FormClosed");
            }
        }

        #endregion Events Handler

        #region Private Methods

        /// <summary>
        /// True only if some space- or slash-separated token of the full command line equals
        /// ShowWindow, ignoring case. For example, "DataStoreServer.exe /showwindow" splits into
        /// "DataStoreServer.exe" and "showwindow" and gives true. "-ShowWindow" gives false,
        /// because '-' is not a separator. The executable path is part of the command line and
        /// quotes are not honoured, so a path containing spaces is split as well.
        /// </summary>
        private bool ShowWindow
        {
            get
            {
                MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(5, "FrmStoreHost.ShowWindow");
                try
                {
                    if (_isVisible.HasValue)
                        return _isVisible.Value;


                    // Set before parsing, so an empty or null command line yields false and is
                    // cached as such.
                    _isVisible = false;

                    string[] args = (Environment.CommandLine ?? string.Empty).Split(new char[] { ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);

                    if (args != null && args.Length > 0)
                    {
                        _isVisible = args.Where(s => string.Equals(s, "ShowWindow", StringComparison.OrdinalIgnoreCase)).FirstOrDefault() != null;
                    }

                    return _isVisible.Value;
                }
                catch (Exception ex)
                {
                    MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(1, "FrmStoreHost.ShowWindow", "Exception: " + ex.Message);
                    // Rethrown after tracing, so a failure here reaches the outer catch in Load
                    // and is shown there.
                    throw;
                }
                finally
                {
                    MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(5, "FrmStoreHost.ShowWindow");
                }
            }
        }

        #endregion

        #endregion
    }
}
