/*
 * Dialog that lets the user pick a local, ready drive and a free-space threshold in gigabytes,
 * then hands both back through Threshold and SelectedDriveName. A caller sets those two properties
 * before showing the form. On Load, GetDrivesDetails fills the drive list and reselects the stored
 * drive and threshold, and each selection change recomputes the drive's free space into
 * m_freeDiskSpace. ValidateFields compares that free space with the threshold and, only when free
 * space is larger, copies the control values into the backing fields; OK closes the dialog only
 * after that check passes. F1 help is routed through a control-to-topic map built from the Console
 * help XML resource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using AgtVoyErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaErrorProvider;
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
    /// <summary>
    /// This form allows the user to set the disk threshold
    /// </summary>
    public class DiskSettings : Form
    {
        #region Private/public Members

        /// <summary>
        /// Bytes per gigabyte as 1024^3 (2^30); dividing a byte count by it gives binary gigabytes,
        /// so 53687091200 bytes becomes 50.0.
        /// </summary>
        private const double GBCONVERSIONCONST = 1073741824;
        private string m_SelectedDriveName = String.Empty;
        /// <summary>
        /// Free space of the currently selected drive in gigabytes, refreshed by
        /// cbDrivesList_SelectedIndexChanged and read by ValidateFields; it stays 0 until a
        /// selection is made.
        /// </summary>
        private double m_freeDiskSpace;
        /// <summary>
        /// Threshold in whole gigabytes; seeded by the caller through Threshold, pushed into
        /// numThreshold on load, and overwritten only when ValidateFields passes.
        /// </summary>
        private int m_selectedThreshold;
        private string m_selectedDriveInfo = string.Empty;
        private AgtVoyErrorProvider m_ErrorProvider;
        private AgtVoySystemHelper m_SystemHelper;
        /// <summary>
        /// Control-to-help-topic map shared by every instance because it is static; each
        /// constructor run that finds the help node replaces it wholesale, and
        /// HelpRequestedEventHandler reads it.
        /// </summary>
        private static Dictionary<Control, string> helpIDMappings = new Dictionary<Control, string>();
        #endregion

        #region Designer Members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbDrivesList;
        /// <summary>
        /// Assigning m_selectedThreshold to this control throws ArgumentOutOfRangeException when
        /// the value lies outside its Minimum..Maximum, which Load then reports in a message box.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numThreshold;
        private System.Windows.Forms.TextBox txtFreeDiskSpace;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;

        #endregion


        #region Properties

        /// <summary>
        /// Set it before the form loads so GetDrivesDetails can show it; after the dialog closes it
        /// holds the last value that passed ValidateFields, which can be the one validated during
        /// Load even when the user cancels.
        /// </summary>
        public int Threshold
        {
            get { return m_selectedThreshold; }
            set { m_selectedThreshold = value; }
        }

        /// <summary>
        /// Drive root string in the form returned by Directory.GetLogicalDrives, for example C:\; a
        /// caller-supplied name is reselected on load only if that exact string is in the list.
        /// </summary>
        public string SelectedDriveName
        {
            get { return m_SelectedDriveName; }
            set { m_SelectedDriveName = value; }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// Help wiring happens in the constructor, so F1 works as soon as the controls exist; a
        /// missing help node leaves the previous static map untouched, while any exception is
        /// traced and rethrown to the creator.
        /// </summary>
        public DiskSettings()
        {
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, "DiskSettings.DiskSettings");
            try
            {
                InitializeComponent();
                m_ErrorProvider = new AgtVoyErrorProvider();
                m_SystemHelper = new AgtVoySystemHelper();
                HelpEventHandler m_HelpHandler = new HelpEventHandler(HelpRequestedEventHandler);
                // Console is passed as XML text, not a file path, and the dialog-specific XPath
                // selects this form's help section; GetXMLElement returns null instead of throwing
                // when parsing or lookup fails.
                XmlElement consoleXMLNode = GetXMLElement(Properties.Resources.Console, Properties.Resources.IDS_STR_DIALOG_DISK_SETTING_NODE);
                if (consoleXMLNode != null)
                {
                    // assign the help IDs
                    helpIDMappings = m_SystemHelper.AssignHelpIds(this, consoleXMLNode, m_HelpHandler);
                }




            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(1, "DiskSettings.DiskSettings", ex.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, "DiskSettings.DiskSettings");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Get available local and removable disk details
        /// </summary>
        private void GetDrivesDetails()
        {
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "DiskSettings.GetDrivesDetails");
            try
            {
                // Gets a string array with the logical drives on this computer.
                string[] drives = Directory.GetLogicalDrives();
                DriveInfo di;
                foreach (string drive in drives)
                {
                    di = new DriveInfo(drive);
                    // Only drives that report ready and are not network shares are offered, so
                    // empty removable drives and mapped shares are left out; a not-ready drive
                    // would throw when its free space is read later.
                    if (di.IsReady && (di.DriveType != DriveType.Network))
                    {
                        cbDrivesList.Items.Add(drive);
                    }

                }
                //By default select 1st drive in the list
                cbDrivesList.SelectedIndex = 0;
                //If previously user has configured disk, bind the control with this info
                if (m_SelectedDriveName != String.Empty && cbDrivesList.Items.Contains(m_SelectedDriveName))
                {
                    // Selecting the stored drive raises SelectedIndexChanged again, so
                    // m_freeDiskSpace follows it; the earlier SelectedIndex = 0 already raised it
                    // once for the first drive, and throws ArgumentOutOfRangeException when no
                    // drive qualified, which Load reports.
                    cbDrivesList.SelectedItem = m_SelectedDriveName;
                    // The stored threshold is restored only together with a recognised drive;
                    // otherwise numThreshold keeps its designer default.
                    numThreshold.Value = Convert.ToDecimal(m_selectedThreshold);
                }

            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(3, "DiskSettings.GetDrivesDetails", ex.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "DiskSettings.GetDrivesDetails");
            }
        }



        /// <summary>
        ///Perform the following checks
        ///1. free space of the selected drive should be greater than the threshold
        ///2. a drive should be selected
        /// </summary>
        private bool ValidateFields()
        {
            // Changes state as well as checking: on success it commits the control values into the
            // backing fields that the public properties return.
            const string methodName = "DiskSettings.ValidateFields";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, methodName);
            try
            {
                // Passing requires free space strictly above the threshold; Convert.ToInt32 rounds
                // the decimal to nearest even and the result is compared with fractional
                // gigabytes, so 12.4 GB free passes a threshold of 12 but 10.0 GB free fails a
                // threshold of 10.
                bool status = false;
                // Passed checks

                if (m_freeDiskSpace > Convert.ToInt32(numThreshold.Value))
                {
                    m_ErrorProvider.ClearIcons(numThreshold);
                    m_ErrorProvider.ClearIcons(cbDrivesList);
                    m_selectedThreshold = Convert.ToInt32(numThreshold.Value);
                    // With the DropDownList style, Text is the selected item's text, i.e. the
                    // drive root string.
                    m_SelectedDriveName = cbDrivesList.Text;
                    status = true;
                }
                // Failed check 2
                else if (m_SelectedDriveName == String.Empty)
                {
                    // This branch tests the name stored from an earlier pass or from the caller,
                    // not the combo's current selection, so with no stored name a failing
                    // threshold is flagged on the drive list rather than on numThreshold.
                    status = false;
                    m_ErrorProvider.SetErrorIcon(NotificationType.Error, cbDrivesList, Properties.Resources.IDS_STR_SELECT_DRIVE);
                }
                // Failed check 1
                else
                {
                    status = false;
                    // Reached when a drive name is already stored but free space does not exceed
                    // the threshold; only numThreshold gets the icon, and any icon left on
                    // cbDrivesList stays until a later pass succeeds.
                    m_ErrorProvider.SetErrorIcon(NotificationType.Error, numThreshold, Properties.Resources.IDS_STR_THRESHOLD_GREATER_THAN_FREE_SPACE);
                }
                return status;
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(3, methodName, ex.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, methodName);
            }
        }


        #endregion

        #region Event Handlers


        /// <summary>
        /// Update fields with selected drive information
        /// </summary>
        private void cbDrivesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including the programmatic ones made by
            // GetDrivesDetails, and is the only place m_freeDiskSpace is set.
            const string methodName = "DiskSettings.cbDrivesList_SelectedIndexChanged";

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                DriveInfo di = new DriveInfo(cbDrivesList.SelectedItem.ToString());
                // AvailableFreeSpace is the space usable by the current user, which can be less
                // than the drive's total free space when quotas apply.
                long freeSpace = di.AvailableFreeSpace;

                // A long divided by a double is floating-point division, so fractions survive:
                // 1610612736 bytes divided by 1073741824 gives 1.5.
                double freeSpaceInGB = freeSpace / GBCONVERSIONCONST;
                // The resource string is a composite format that receives the gigabyte value;
                // without a format provider it is formatted in the current culture.
                string freeSpaceMsg = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources.IDS_DISK_SPACE_IN_GB, freeSpaceInGB);
                m_freeDiskSpace = freeSpaceInGB;
                txtFreeDiskSpace.Text = freeSpaceMsg;

            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, methodName);
            }
        }


        /// <summary>
        /// Validate fields and save SelectedDriveName and Threshold 
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(5, "DiskSettings.btnOK_Click");
            try
            {
                // btnOK has no DialogResult of its own, so the dialog closes only when this sets
                // OK; on a failed check it stays open showing the error icon, and exceptions are
                // shown to the user instead of rethrown.
                if (ValidateFields())
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(5, "DiskSettings.btnOK_Click", ex.ToString());
                MessageBox.Show(this, string.Format(System.Globalization.CultureInfo.InvariantCulture, Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources.Disk_Settings_Failed, ex.Message), Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(5, "DiskSettings.btnOK_Click");
            }
        }


        /// <summary>
        /// Close current form without saving
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            const string methodName = "DiskSettings.btnCancel_Click";

            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // btnCancel already carries DialogResult.Cancel, so a modal dialog closes anyway;
                // Close also ends a modelessly shown form, where DialogResult alone would not.
                // Exceptions here are traced only.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, methodName);
            }
        }


        /// <summary>
        /// Get all information at form load 
        /// </summary>
        private void DiskSettings_Load(object sender, EventArgs e)
        {
            const string methodName = "DiskSettings.DiskSettings_Load";
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(1, methodName);
            try
            {
                // Order matters: the drive list and free space must be filled before
                // ValidateFields runs, otherwise the check compares against 0. Validating here
                // also shows error icons at once and, on success, stores the initial drive and
                // threshold.
                GetDrivesDetails();
                ValidateFields();
            }
            catch (Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(1, methodName, ex.ToString());
                // Failures from either step, such as an empty drive list or an out-of-range stored
                // threshold, are shown here and the form still opens.
                MessageBox.Show(this, string.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.Disk_Settings_Error, ex.Message), Properties.Resources.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(1, methodName);
            }
        }
        #endregion

        #region Help Handlers
        /// <summary>
        /// Shows control specific help when control mapped with HelpID control
        /// is in focus and user hits F1.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpRequestedEventHandler(object sender, HelpEventArgs e)
        {
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(4, "DiskSettings.HelpRequestedEventHandler");
            try
            {
                string helpID;
                // sender is the control that had focus; a control absent from the map, an empty
                // topic ID or a missing help file all lead to the unavailable message, while a
                // sender that is not a Control makes the lookup throw into the catch below.
                if (helpIDMappings.TryGetValue(sender as Control, out helpID)
                && (false == string.IsNullOrEmpty(helpID))
                && File.Exists(m_SystemHelper.GetAcqHelpFile()))
                {
                    Help.ShowHelp(sender as Control, m_SystemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, helpID);
                }
                else
                {
                    MessageBox.Show(this, Properties.Resources.IDS_STR_HELP_UNAVAILABLE, Properties.Resources.IDS_STR_DISKSETTINGS_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // Marking the event handled stops it bubbling to parent controls, so one F1 press
                // gives one help action.
                e.Handled = true;
            }
            catch (Exception ee)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(1, "DiskSettings.HelpRequestedEventHandler", ee.Message);
                MessageBox.Show(this, Properties.Resources.CONSOLE_HELP_UNAVAILABLE, Properties.Resources.IDS_STR_DISKSETTINGS_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(4, "DiskSettings.HelpRequestedEventHandler");
            }

        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Get the element at xPath from the given help XML
        /// </summary>
        /// <param name="HelpXMLPath">help XML content</param>
        /// <param name="xPath">XPath of the node</param>
        /// <returns>XMLElement of the node, or null</returns>
        private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
        {
            Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(4, "DiskSettings.GetXMLElement");
            // Starts as null so every failure path (parse error, invalid XPath, no matching node,
            // or a match that is not an element) returns null; exceptions are traced and
            // swallowed.
            XmlElement nodeElement = null;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // LoadXml parses its argument as XML text, so HelpXMLPath must hold document
                // content, not a file name.
                xmlDoc.LoadXml(HelpXMLPath);
                if (xmlDoc != null)
                {
                    nodeElement = xmlDoc.SelectSingleNode(xPath) as XmlElement;
                }
            }
            catch (Exception ee)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TraceException(1, "DiskSettings.GetXMLElement", ee.Message);
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(4, "DiskSettings.GetXMLElement");
            }
            return nodeElement;
        }

        #endregion

        #region Designer Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds non-control components; the controls themselves are disposed by
            // base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls, applies localized text and geometry from the form's
        /// resources, and wires Load, SelectedIndexChanged and both Click handlers; AcceptButton
        /// and CancelButton map Enter and Esc to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskSettings));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbDrivesList = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numThreshold = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFreeDiskSpace = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbDrivesList);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numThreshold);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtFreeDiskSpace);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbDrivesList
            // 
            this.cbDrivesList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbDrivesList, "cbDrivesList");
            this.cbDrivesList.FormattingEnabled = true;
            this.cbDrivesList.Name = "cbDrivesList";
            this.cbDrivesList.SelectedIndexChanged += new System.EventHandler(this.cbDrivesList_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // numThreshold
            // 
            resources.ApplyResources(this.numThreshold, "numThreshold");
            this.numThreshold.Name = "numThreshold";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Name = "label4";
            // 
            // txtFreeDiskSpace
            // 
            resources.ApplyResources(this.txtFreeDiskSpace, "txtFreeDiskSpace");
            this.txtFreeDiskSpace.Name = "txtFreeDiskSpace";
            this.txtFreeDiskSpace.ReadOnly = true;
            this.txtFreeDiskSpace.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Name = "label1";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DiskSettings
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiskSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DiskSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
