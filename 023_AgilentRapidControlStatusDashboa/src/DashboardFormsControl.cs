using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Agilent.RapidControl.StatusDashboard
{
    /// <summary>
    /// This class exposes the UI interface
    /// </summary>
    public class DashboardFormsControl : System.Windows.Forms.UserControl, UI.StatusDashboardInterfaces.IRCStatusDashboard, IRCIFBase
    {
        /// <summary>
        /// Element Host for Winforms integration
        /// </summary>
        System.Windows.Forms.Integration.ElementHost mEHost;

        /// <summary>
        /// Interface to the Underlying DashBoard Software
        /// </summary>
        UI.StatusDashboardInterfaces.IRCStatusDashboard m_statusDashboard = null;

        /// <summary>
        /// gets the local user control
        /// </summary>
        RCStatusDashboardControl m_controlForWinForms = null;

        /// <summary>
        /// Used to differentiate that language has been set.
        /// </summary>
        private static bool mLanguageAlreadySet = false;

        /// <summary>
        /// Controls UI display for decimals assocated to culture.
        /// </summary>
        private string cDummy;

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardFormsControl"/> class.
        /// </summary>
        public DashboardFormsControl() : base()
        {
            System.Globalization.CultureInfo.GetCultureInfo("en-us").ClearCachedData();
            cDummy = System.Globalization.CultureInfo.GetCultureInfo("en-us").NumberFormat.NumberDecimalSeparator;

            // WPF allows metadata for LanguageProperty on FrameworkElement to be overridden only
            // once per AppDomain, so the static flag prevents an exception on the second instance.
            if (!mLanguageAlreadySet)
            {
                System.Windows.Markup.XmlLanguage windowsLanguage = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
                // Without this override WPF formats bound numbers and dates as en-US whatever the
                // current culture is.
                System.Windows.FrameworkElement.LanguageProperty.OverrideMetadata(typeof(System.Windows.FrameworkElement), new System.Windows.FrameworkPropertyMetadata(windowsLanguage));
                mLanguageAlreadySet = true;
            }

            InitializeComponent();

            // Attach the WPF control to integration host
            mEHost = new System.Windows.Forms.Integration.ElementHost();
            // The ElementHost is added before its child is assigned so the WPF control is created
            // inside a parented, docked host.
            mEHost.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(mEHost);
            m_controlForWinForms = new RCStatusDashboardControl();
            m_statusDashboard = new RCStatusDashboard();

            // The DataContext is set before hosting, so bindings resolve against the dashboard on
            // first layout.
            m_controlForWinForms.DataContext = m_statusDashboard;

            mEHost.Child = m_controlForWinForms;
        }

        #region Dispose Logic

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (mEHost != null)
            {
                System.Windows.FrameworkElement childFrameworkElement = mEHost.Child as System.Windows.FrameworkElement;
                if (disposing && childFrameworkElement != null)
                {
                    // The delegate is bound by method name on the ElementHost instance and throws
                    // if no such method exists. Removal works because delegates compare equal by
                    // target and method. This step runs only when disposing.
                    System.Windows.SizeChangedEventHandler handler = (System.Windows.SizeChangedEventHandler)
                        Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), mEHost, "childFrameworkElement_SizeChanged");
                    childFrameworkElement.SizeChanged -= handler;
                }
                if (disposing)
                {
                    if (mEHost.Child != null)
                    {
                        // Detaching the child before disposing the host separates the WPF tree
                        // from the host.
                        mEHost.Child = null;
                    }
                    if (mEHost.Parent != null)
                    {
                        mEHost.Parent = null;
                    }
                    mEHost.Dispose();
                    mEHost = null;
                }
            }

            // After this point the forwarding members below throw NullReferenceException, because
            // m_statusDashboard is null.
            if (disposing && m_statusDashboard is IDisposable)
            {
                ((IDisposable)m_statusDashboard).Dispose();
            }
            m_statusDashboard = null;

            if (disposing && m_controlForWinForms is IDisposable)
            {
                ((IDisposable)m_controlForWinForms).Dispose();
            }
            m_controlForWinForms = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The Base Control Dispose Method will dispose of this control and all child controls
            base.Dispose(disposing);
        }

        #endregion

        #region IRCStatusDashboard Members
        /// <summary>
        /// Add the DashBoard configuration code "between"
        /// Begin and End CallBack calls but within
        /// the same function
        /// </summary>
        public void BeginConfiguration()
        {
            // Pure forwarding. Calls must follow the same Begin and End pairing as the underlying
            // dashboard.
            m_statusDashboard.BeginConfiguration();
        }

        /// <summary>
        /// Don't wrap this in finally block to avoid nesting
        /// </summary>
        public void EndConfiguration()
        {
            m_statusDashboard.EndConfiguration();
        }

        /// <summary>
        /// Manages relationship between positions and devices.
        /// </summary>
        /// <param name="deviceId">Unique Id for a given Plug-In.</param>
        /// <param name="row">Represents the row to display the the device within the dashboard.</param>
        /// <param name="col">Represents the column to display the device within the dashboard.</param>
        public void SetPlugInPosition(int deviceId, int row, int col)
        {
            m_statusDashboard.SetPlugInPosition(deviceId, row, col);
        }

        /// <summary>
        /// Informs the dashboard of the available status plug-ins.
        /// </summary>
        /// <param name="plugInProviders">List of status dashboard plug-in providers.</param>
        public void SetPlugInProviders(UI.PlugInProviderInterfaces.IRCStatusDashboardPlugInProviderBase[] plugInProviders)
        {
            m_statusDashboard.SetPlugInProviders(plugInProviders);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DashboardFormsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "DashboardFormsControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
