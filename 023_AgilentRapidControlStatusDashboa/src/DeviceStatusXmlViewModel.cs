/*
 * Backs a separate window that shows a device plug-in's status XML and, in test runs, sends an
 * edited status back to the device. Creating an instance opens the window: the constructor copies
 * the plug-in's status text and module display name, wires the close and update commands, then
 * creates the window, binds it to itself and shows it. Closing goes through a private event whose
 * handler closes that window. Updating looks up the plug-in's provider and passes it the current
 * StatusXml with the device number.
 */
namespace Agilent.RapidControl.StatusDashboard
{
    using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
    using Agilent.RapidControl.UI.PlugInProviderInterfaces;
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Xml;

    public class DeviceStatusXmlViewModel : ViewModelBase
    {
        #region Fields (5) 

        /// <summary>
        /// Static, so every instance registers its handlers against the same two routed command
        /// objects; whether the update command is enabled is likewise decided by one static check.
        /// </summary>
        public static RoutedCommand UpdateStatusCommand = new RoutedCommand();
        public static RoutedCommand CloseShowStatusCommand = new RoutedCommand();
        private string m_deviceName;
        private IRCStatusDashboardPlugInShowStatus m_plugIn;
        private string m_statusXml;

        #endregion Fields 

        #region Constructors (1) 

        public DeviceStatusXmlViewModel(IRCStatusDashboardPlugInShowStatus showStatusPlugin)
        {
            this.PlugIn = showStatusPlugin;

            RegisterCommand(CloseShowStatusCommand,
                            param => this.CanCloseShowStatusCommand,
                            param => this.CloseShowStatus(param));

            RegisterCommand(DeviceStatusXmlViewModel.UpdateStatusCommand,
                            param => DeviceStatusXmlViewModel.CanUpdateStatusCommand,
                            param => this.UpdateStatus(param));

            // Set through the property so that change notifications fire for StatusXml and
            // WellFormedStatusXml; the text is read once here, and nothing in this class reads it
            // from the plug-in again.
            StatusXml = showStatusPlugin.StatusXml;

            // The plug-in must also implement IRCStatusDashboardPlugIn, otherwise the as-cast
            // yields null and this line throws.
            DeviceName = (showStatusPlugin as IRCStatusDashboardPlugIn).DeviceHeaderInformation.ModuleDescription.ModuleDisplayName;

            DeviceStatusXmlWindow _deviceStatusXmlWindow = new DeviceStatusXmlWindow();

            this.m_closeStatusXmlWindowEvent += new EventHandler<EventArgs>((object sender, EventArgs e) =>
                                                                                    {
                                                                                        _deviceStatusXmlWindow.Close();
                                                                                    });

            // DataContext is set before Show so the window's bindings resolve against this view
            // model from the start.
            _deviceStatusXmlWindow.DataContext = this;
            _deviceStatusXmlWindow.Show();
        }

        #endregion Constructors 

        #region Properties (5) 

        public string StatusXml
        {
            get { return m_statusXml; }
            set
            {
                // Assigning an equal string, or null when the field is already null, raises
                // nothing; a real change notifies both StatusXml and WellFormedStatusXml, because
                // the latter is derived from it.
                if (string.Compare(m_statusXml, value, false) != 0)
                {
                    m_statusXml = value;
                    OnPropertyChanged("StatusXml");
                    OnPropertyChanged("WellFormedStatusXml");
                }
            }
        }

        public string WellFormedStatusXml
        {
            get
            {
                // Re-parses the raw text on each read and writes it back out indented; no
                // formatted copy is cached.
                return FormatXml(StatusXml, false);
            }

            set
            {
                // Edits arriving through this property are stored unformatted; the getter
                // reformats them on the next read.
                StatusXml = value;
            }
        }

        public string DeviceName
        {
            get { return m_deviceName; }
            set
            {
                if (string.Compare(m_deviceName, value, false) != 0)
                {
                    m_deviceName = value;
                    OnPropertyChanged("DeviceName");
                }
            }
        }

        public IRCStatusDashboardPlugInShowStatus PlugIn
        {
            get { return m_plugIn; }
            set
            {
                if (m_plugIn != value)
                {
                    m_plugIn = value;
                    OnPropertyChanged("PlugIn");
                }
            }
        }

        /// <summary>
        /// Applies to every instance at once: the update command is enabled only while the
        /// application is flagged as a test application.
        /// </summary>
        internal static bool CanUpdateStatusCommand
        {
            get { return IsTestApplication(); }
        }

        #endregion Properties 

        #region Events (1) 

        private event EventHandler<EventArgs> m_closeStatusXmlWindowEvent;

        #endregion Events 

        #region Methods (5) 

        // Private Methods (2) 

        private static string FormatXml(string xml, bool withoutWhiteSpace)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities that the
            // status text refers to.
            doc.XmlResolver = null;
            // The only caller passes false, so whitespace is kept on load and the output is
            // indented.
            doc.PreserveWhitespace = !withoutWhiteSpace;
            doc.LoadXml(xml);
            StringWriter sw = new StringWriter();
            string result = null;
            using (sw)
            {
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Indent = !withoutWhiteSpace;
                xmlWriterSettings.Encoding = Encoding.Unicode;
                using (XmlWriter writer = XmlWriter.Create(sw, xmlWriterSettings))
                {
                    doc.Save(writer);
                    result = sw.ToString();
                }
            }

            return result;
        }

        private static bool IsTestApplication()
        {
            // True only when an application exists and its Properties hold the key
            // IsTestApplication with the value true; a missing application, an empty bag, a
            // missing key or false all give false.
            if (Application.Current != null && Application.Current.Properties.Count > 0 && Application.Current.Properties.Contains("IsTestApplication"))
            {
                bool isTestApplication = (bool)Application.Current.Properties["IsTestApplication"];
                if (isTestApplication)
                {
                    return true;
                }
            }

            return false;
        }

        // Protected Properties (1) 

        protected bool CanCloseShowStatusCommand
        {
            get
            {
                return true;
            }
        }

        // Internal Methods (2) 

        internal static DeviceStatusXmlViewModel Create(IRCStatusDashboardPlugInShowStatus showStatusPlugin)
        {
            return new DeviceStatusXmlViewModel(showStatusPlugin);
        }

        internal void UpdateStatus(object param)
        {
            // If the lookup gives nothing, or an object that is not an
            // IRCStatusDashboardPlugInProviderBase, the command does nothing and reports no error.
            IRCStatusDashboardPlugInProviderBase pIPlugInDevice = MainViewModelCollection.GetPlugInProvider(this.PlugIn) as IRCStatusDashboardPlugInProviderBase;
            if (pIPlugInDevice == null)
            {
                return;
            }

            // Sends the current StatusXml, including any edits made through WellFormedStatusXml,
            // with the plug-in's device number; this cast also requires the plug-in to implement
            // IRCStatusDashboardPlugIn.
            pIPlugInDevice.SetDeviceStatus(((IRCStatusDashboardPlugIn)this.PlugIn).DeviceNumber, this.StatusXml);
        }

        // Protected Methods (1) 

        protected void CloseShowStatus(object param)
        {
            if (this.m_closeStatusXmlWindowEvent != null)
            {
                this.m_closeStatusXmlWindowEvent.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion 
    }
}
