/*
 * Hosts a Windows Forms control that compares two acquisition methods, or two versions of one
 * method, and shows the differences as formatted rich text. A comparison starts in one of two
 * ways: the compare toolbar button, which asks for two method folders through a file selection
 * dialog, or the IMethodDiffViewer calls. Both routes write a header and start a background
 * thread. That thread runs an AcqMethodComparator, which returns a difference flag and an XML
 * string, and hands them back to the UI thread through BeginInvoke, where the XML is parsed per
 * device and appended through DiffDisplayManager. A one-second timer animates the status-bar
 * progress bar while the thread runs, and the remaining handlers select, copy, save or wrap the
 * shown text and open help on F1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog;
using Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog;
using IAgtFileSelectionDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.IBrilaVia;
using AgtDialog = Agilent.MassSpectrometry.CommonControls.TallalorFolderSelectionDialog.TallalorDialog;
using Agilent.MassSpectrometry.LCMSAcquisition.ObdeVex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using AGTPICSYSSERVICESLib;
using Agilent.MSAcquisition.AgtMethodCompViewer.Properties;
using Agilent.MSAcquisition.MethodComparator;

namespace Agilent.MSAcquisition.AgtMethodCompViewer
{
    /// <summary>
    /// Class represents Method Comparitor User Control
    /// </summary>
    public class MethodCompViewer : UserControl, IMethodDiffViewer, IDisposable
    {
        /// <summary>
        /// String which takes the Intaller Home (Picardhome)
        /// </summary>
        private string m_InstallHome = string.Empty;

        /// <summary>
        /// String which takes the path of the help file
        /// </summary>
        private string m_HelpFilePath = string.Empty;

        /// <summary>
        /// String which takes the Customer home path
        /// </summary>
        private string m_CustomerHome = string.Empty;

        /// <summary>
        /// DiffDisplayManager is the class used to format and show the xml document
        /// </summary>
        private DiffDisplayManager m_DiffDispMgr;

        /// <summary>
        /// Timer to control the progress bar.
        /// </summary>
        private System.Windows.Forms.Timer m_Timer;

        /// <summary>
        /// Bool which returns the status of the comparison.
        /// </summary>
        private bool m_IsComparing;

        /// <summary>
        /// Enables the compare button when true.
        /// </summary>
        private bool m_AllowMethodComparision;

        #region methodComp generated area
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer-created controls: a toolbar with compare, select-all, copy, save and print
        /// buttons, a status strip holding the progress bar and a status label, and a read-only
        /// RichTextBox inside a padded panel that shows the results and carries the select, copy
        /// and wrap context menu.
        /// </summary>
        private System.Windows.Forms.ToolStrip methodCompToolStrip;
        private System.Windows.Forms.ToolStripButton compareToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.StatusStrip methodCompStatusStrip;
        /// <summary>
        /// The progress bar starts hidden. StartProgressBar shows it and StopProgressBar hides it
        /// again, so it is visible only while a comparison thread is running.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar methodCompPrograssBar;
        private System.Windows.Forms.ToolStripStatusLabel lblStatusLabel;
        private System.Windows.Forms.ToolStripButton copyToolStripButton;
        private System.Windows.Forms.ToolStripButton selectAllToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// All comparison output goes into this box. DiffDisplayManager is constructed over it, and
        /// select-all, copy, save and word wrap all act on it.
        /// </summary>
        private System.Windows.Forms.RichTextBox txtComparisonDisplay;
        /// <summary>
        /// Starts checked, which matches the RichTextBox default of WordWrap being true; its Click
        /// handler flips both together.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem wrapTextToolStripMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only components owned by the designer container are disposed here; the base call
            // then handles the control itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodCompViewer));
            this.methodCompToolStrip = new System.Windows.Forms.ToolStrip();
            this.compareToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.methodCompStatusStrip = new System.Windows.Forms.StatusStrip();
            this.methodCompPrograssBar = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wrapTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtComparisonDisplay = new System.Windows.Forms.RichTextBox();
            this.methodCompToolStrip.SuspendLayout();
            this.methodCompStatusStrip.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // methodCompToolStrip
            // 
            this.methodCompToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.compareToolStripButton,
            this.toolStripSeparator1,
            this.selectAllToolStripButton,
            this.copyToolStripButton,
            this.toolStripSeparator2,
            this.saveToolStripButton,
            this.toolStripSeparator3,
            this.printToolStripButton});
            this.methodCompToolStrip.Location = new System.Drawing.Point(0, 0);
            this.methodCompToolStrip.Name = "methodCompToolStrip";
            this.methodCompToolStrip.Size = new System.Drawing.Size(824, 25);
            this.methodCompToolStrip.TabIndex = 0;
            this.methodCompToolStrip.Text = "toolStrip1";
            // 
            // compareToolStripButton
            // 
            this.compareToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.compareToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("compareToolStripButton.Image")));
            this.compareToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.compareToolStripButton.Name = "compareToolStripButton";
            this.compareToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.compareToolStripButton.Text = "Compare Methods";
            this.compareToolStripButton.Click += new System.EventHandler(this.compareToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // selectAllToolStripButton
            // 
            this.selectAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selectAllToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("selectAllToolStripButton.Image")));
            this.selectAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectAllToolStripButton.Name = "selectAllToolStripButton";
            this.selectAllToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.selectAllToolStripButton.Text = "Select All";
            this.selectAllToolStripButton.Click += new System.EventHandler(this.selectAllToolStripButton_Click);
            // 
            // copyToolStripButton
            // 
            this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripButton.Image")));
            this.copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripButton.Name = "copyToolStripButton";
            this.copyToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.copyToolStripButton.Text = "Copy to Clipbaord";
            this.copyToolStripButton.Click += new System.EventHandler(this.copyToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "Save";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator3.Visible = false;
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
            this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.printToolStripButton.Text = "Print";
            this.printToolStripButton.Visible = false;
            // 
            // methodCompStatusStrip
            // 
            this.methodCompStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.methodCompPrograssBar,
            this.lblStatusLabel});
            this.methodCompStatusStrip.Location = new System.Drawing.Point(0, 294);
            this.methodCompStatusStrip.Name = "methodCompStatusStrip";
            this.methodCompStatusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.methodCompStatusStrip.Size = new System.Drawing.Size(824, 22);
            this.methodCompStatusStrip.SizingGrip = false;
            this.methodCompStatusStrip.TabIndex = 3;
            this.methodCompStatusStrip.Text = "statusStrip1";
            // 
            // methodCompPrograssBar
            // 
            this.methodCompPrograssBar.Name = "methodCompPrograssBar";
            this.methodCompPrograssBar.Size = new System.Drawing.Size(251, 16);
            this.methodCompPrograssBar.Visible = false;
            // 
            // lblStatusLabel
            // 
            this.lblStatusLabel.Name = "lblStatusLabel";
            this.lblStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.copyToClipboardToolStripMenuItem,
            this.wrapTextToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(172, 70);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripButton_Click);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.copyToClipboardToolStripMenuItem.Text = "Copy to Clipboard";
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripButton_Click);
            // 
            // wrapTextToolStripMenuItem
            // 
            this.wrapTextToolStripMenuItem.Checked = true;
            this.wrapTextToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.wrapTextToolStripMenuItem.Name = "wrapTextToolStripMenuItem";
            this.wrapTextToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.wrapTextToolStripMenuItem.Text = "&Wrap Text";
            this.wrapTextToolStripMenuItem.Click += new System.EventHandler(this.wrapTextToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtComparisonDisplay);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.panel1.Size = new System.Drawing.Size(824, 269);
            this.panel1.TabIndex = 5;
            // 
            // txtComparisonDisplay
            // 
            this.txtComparisonDisplay.BackColor = System.Drawing.SystemColors.Window;
            this.txtComparisonDisplay.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtComparisonDisplay.ContextMenuStrip = this.contextMenuStrip1;
            this.txtComparisonDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComparisonDisplay.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtComparisonDisplay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtComparisonDisplay.HideSelection = false;
            this.txtComparisonDisplay.Location = new System.Drawing.Point(20, 3);
            this.txtComparisonDisplay.Name = "txtComparisonDisplay";
            this.txtComparisonDisplay.ReadOnly = true;
            this.txtComparisonDisplay.Size = new System.Drawing.Size(801, 263);
            this.txtComparisonDisplay.TabIndex = 6;
            this.txtComparisonDisplay.Text = "";
            // 
            // MethodCompViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.methodCompStatusStrip);
            this.Controls.Add(this.methodCompToolStrip);
            this.Name = "MethodCompViewer";
            this.Size = new System.Drawing.Size(824, 316);
            this.Load += new System.EventHandler(this.MethodCompViewer_Load);
            this.methodCompToolStrip.ResumeLayout(false);
            this.methodCompToolStrip.PerformLayout();
            this.methodCompStatusStrip.ResumeLayout(false);
            this.methodCompStatusStrip.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Properties

        /// <summary>
        /// Boolean value to set Compare Methods.
        /// Enables the compare Toolstrip button when compare is allowed
        /// </summary>
        public bool AllowMethodComparision
        {
            set
            {
                TraceMe.Entry(1, "MethodCompViewer::set_AllowMethodComparision");

                // The value is read only in MethodCompViewer_Load, so it has to be set before the
                // control first loads to decide whether the compare button starts enabled.
                m_AllowMethodComparision = value;

                TraceMe.Exit(1, "MethodCompViewer::set_AllowMethodComparision");

            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Constructor of Method Comparator
        /// Instantiate Helper variables and DiffDisplayManager
        /// For Call DiffdisplayManger and Format Dispaly
        /// </summary>
        public MethodCompViewer()
        {
            try
            {
                TraceMe.TR_SET_MODULE("MethodCompViewer");
                TraceMe.Entry(1, "MethodCompViewer::MethodCompViewer");
                // InitializeComponent must run first, because DiffDisplayManager is bound to
                // txtComparisonDisplay, which exists only after the designer code creates it.
                InitializeComponent();
                m_DiffDispMgr = new DiffDisplayManager(txtComparisonDisplay);
                // Three Calibri fonts are handed to the manager: regular 11 pt for body text, bold
                // 11 pt for titles and bold 12 pt for the header, while the text box's own
                // designer font is Times New Roman.
                m_DiffDispMgr.BodyFont = new Font("Calibri", 11, FontStyle.Regular, GraphicsUnit.Point, 0);
                m_DiffDispMgr.TitleFont = new Font("Calibri", 11, FontStyle.Bold, GraphicsUnit.Point, 0);
                m_DiffDispMgr.HeaderFont = new Font("Calibri", 12, FontStyle.Bold, GraphicsUnit.Point, 0);
                // This is a Windows Forms timer, so Tick runs on the UI thread and may touch the
                // progress bar directly; with a 1000 ms interval the bar moves one step per
                // second.
                m_Timer = new System.Windows.Forms.Timer();
                m_Timer.Interval = 1000;
                m_Timer.Tick += new EventHandler(m_Timer_Tick);
                m_IsComparing = false;
                // The utility object supplies the install home and the customer home. Once both
                // paths are read, it is released through Marshal.ReleaseComObject when it is a COM
                // object.
                IUtility My_Picutil = new UtilityClass();
                m_InstallHome = My_Picutil.GetPicardHome();
                m_CustomerHome = My_Picutil.GetPicardCustomerHome();
                // The help path is built from the install home, then "help", then the installed UI
                // culture name, then acq.chm; with culture name "en-US" that gives <install
                // home>\help\en-US\acq.chm. The culture comes from the operating system install,
                // not from the current thread's UI culture.
                m_HelpFilePath = Path.Combine(m_InstallHome, "help\\");
                string lngcode = string.Empty;
                lngcode = CultureInfo.InstalledUICulture.Name;
                m_HelpFilePath = Path.Combine(m_HelpFilePath, lngcode);
                m_HelpFilePath = Path.Combine(m_HelpFilePath, "acq.chm");

                if (My_Picutil != null && Marshal.IsComObject(My_Picutil))
                {
                    Marshal.ReleaseComObject(My_Picutil);
                    My_Picutil = null;
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including a failure to read the home paths, is traced and
                // shown in a message box instead of thrown, so the control is still constructed.
                // The path fields then keep whatever values were assigned before the failure,
                // starting from empty strings.
                TraceMe.TracePrint(1, "MethodCompViewer::MethodCompViewer", "Error: " + ex.Message);
                MessageBox.Show(this, ex.Message, Resources.IDS_APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "MethodCompViewer::MethodCompViewer");
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MethodCompViewer()
        {
            TraceMe.Entry(1, "MethodCompViewer::~MethodCompViewer");
            Dispose();
            TraceMe.Exit(1, "MethodCompViewer::~MethodCompViewer");
        }
        #endregion
        #region Event Handlers

        /// <summary>
        ///This method pump is ticking due to the progress bar
        /// </summary>
        /// <param name="sender">this is a Progress bar</param>
        /// <param name="e">It passes 1000ms over this method</param>
        void m_Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(9, "MethodCompViewer::m_Timer_Tick");
                // Wraps the bar: when Value has reached Maximum (100 after StartProgressBar) it
                // restarts at 1, otherwise it grows by one. For example, after 100 ticks the value
                // is 100 and the next tick sets it to 1, so a long comparison cycles instead of
                // stopping at full.
                if (this.methodCompPrograssBar.Maximum == this.methodCompPrograssBar.Value)
                {
                    this.methodCompPrograssBar.Value = 1;
                }
                else
                {
                    this.methodCompPrograssBar.Value = this.methodCompPrograssBar.Value + 1;
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are only traced and swallowed, so a bad progress value never
                // interrupts the timer.
                TraceMe.TracePrint(9, "MethodCompViewer::m_Timer_Tick", "Error: " + ex.Message);
                // Do nothing. Ignore any exception thrown by Progress bar
            }
            finally
            {
                TraceMe.Exit(9, "MethodCompViewer::m_Timer_Tick");
            }
        }

        /// <summary>
        /// Compare Tool Strip button
        /// This compares two methods and display the status
        /// </summary>
        /// <param name="sender">this parameter passes object</param>
        /// <param name="e">this parameter passes Event</param>
        private void compareToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(1, "MethodCompViewer::compareToolStripButton_Click");
                // Resets the bar before the dialogs; StartProgressBar on the worker thread resets
                // it to 0 again once the comparison begins.
                methodCompPrograssBar.Value = 0;
                string firstMethod = string.Empty;
                string secondMethod = string.Empty;
                bool bOK = false;

                // One dialog instance serves both picks. It is set up once with the method filter,
                // the customer methods folder, the help file and topic, and single selection, then
                // initialized again with a new title for the second pick.
                IAgtFileSelectionDialog fileSelectionDialog = new AgtDialog();
                IFileFilter appPlugIn = new DAMethodFilter();

                fileSelectionDialog.AppPlugIn = appPlugIn;
                // The starting folder is <customer home>\methods\, and the trailing backslash is
                // kept in the combined path.
                string strFilePathInBackslash = Path.Combine(m_CustomerHome, "methods\\");
                fileSelectionDialog.InitialDirectory = strFilePathInBackslash;
                fileSelectionDialog.ShowSampleInformation = false;  //we don't need this portion.
                fileSelectionDialog.HelpFile = m_HelpFilePath;
                fileSelectionDialog.HelpId = "57123";
                fileSelectionDialog.DialogTitle = Resources.Select_First_Method_Title;
                fileSelectionDialog.AllowMultiSelect = false;

                fileSelectionDialog.Initialize(DialogMode.Open);
                bOK = fileSelectionDialog.ShowDialog();
                // Cancelling either dialog returns before anything is cleared or started, so the
                // previous result stays on screen; the finally block still runs and re-enables the
                // button.
                if (bOK == false)
                {
                    TraceMe.TraceInfo(1, "MethodCompViewer.compareToolStripButton_Click", "User Cancels Selection of 1st Method");
                    return;
                }
                // With AllowMultiSelect false, only the first selected path is taken and passed on
                // as the method path string.
                firstMethod = fileSelectionDialog.SelectedFilePaths[0];

                //Call for Second  Method selection
                fileSelectionDialog.DialogTitle = Resources.Select_Second_Method_Title;


                // Initialize is called again before the second ShowDialog, in the same
                // Initialize-then-ShowDialog order as the first pick, and the second pick replaces
                // the first selection.
                fileSelectionDialog.Initialize(DialogMode.Open);
                bOK = fileSelectionDialog.ShowDialog();
                if (bOK == false)
                {
                    TraceMe.TraceInfo(1, "MethodCompViewer.compareToolStripButton_Click", "User Cancels Selection of 2nd Method");
                    return;
                }
                secondMethod = fileSelectionDialog.SelectedFilePaths[0];

                methodCompPrograssBar.Value += 10;
                // The button is disabled only while CompareAcqMethods writes the header and starts
                // the thread. The comparison itself runs in the background, so finally re-enables
                // the button as soon as this handler returns. This path does not set
                // m_IsComparing, unlike the IMethodDiffViewer entry points.
                compareToolStripButton.Enabled = false;
                CompareAcqMethods(false, firstMethod, secondMethod);
            }
            catch (Exception ex)
            {
                // Failures from the dialogs or from starting the thread are traced with the full
                // exception text and shown in a message box; exceptions raised on the worker
                // thread are handled there instead.
                TraceMe.TraceException(1, "MethodCompViewer::compareToolStripButton_Click", ex.ToString());
                MessageBox.Show(this, ex.Message, Resources.IDS_APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                compareToolStripButton.Enabled = true;
                TraceMe.Exit(1, "MethodCompViewer::compareToolStripButton_Click");
            }
        }

        /// <summary>
        /// Wrap Text tree view is Word Wrap property of the .Net Toolbox. WordWrap property to and 
        /// TRUE and FALSE thru context Menu
        /// When Default set it says TRUE.
        /// When click does not wrap the texts and scroll bar appears
        /// When again click it wreaps the text
        /// </summary>
        /// <param name="sender">this parameter passes object</param>
        /// <param name="e">this parameter passes Event</param>
        private void wrapTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(1, "MethodCompViewer::wrapTextToolStripMenuItem_Click");
                // Keeps the menu check mark and the RichTextBox WordWrap in step: checked means
                // long lines wrap, and unchecked means they are not wrapped.
                if (wrapTextToolStripMenuItem.Checked)
                {
                    wrapTextToolStripMenuItem.Checked = false;
                    txtComparisonDisplay.WordWrap = false;
                }
                else
                {
                    wrapTextToolStripMenuItem.Checked = true;
                    txtComparisonDisplay.WordWrap = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodCompViewer::wrapTextToolStripMenuItem_Click", "Error: " + ex.Message);
                // Unlike the toolbar handlers, this handler rethrows an exception after tracing
                // instead of showing it in a message box.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "MethodCompViewer::wrapTextToolStripMenuItem_Click");
            }
        }

        /// <summary>
        ///  Select All  text from control
        /// </summary>
        /// <param name="sender">this parameter passes object</param>
        /// <param name="e">this parameter passes Event</param>
        private void selectAllToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(1, "MethodCompViewer::selectAllToolStripButton_Click");
                // Both the toolbar button and the context menu item are wired to this handler.
                // HideSelection is false on the box, so the selection stays visible after focus
                // moves to the toolbar.
                txtComparisonDisplay.SelectAll();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodCompViewer::selectAllToolStripButton_Click", "Error: " + ex.Message);
                MessageBox.Show(this, ex.Message, Resources.IDS_APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "MethodCompViewer::selectAllToolStripButton_Click");
            }
        }

        /// <summary>
        /// Copy text from control to clipboard
        /// </summary>
        /// <param name="sender">this parametre passes Object</param>
        /// <param name="e">this parameter passes Event</param>
        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(1, "MethodCompViewer::copyToolStripButton_Click");
                // Only the current selection is copied, so nothing happens until the user selects
                // text; Select All is the way to copy everything.
                if (!string.IsNullOrEmpty(txtComparisonDisplay.SelectedText))
                {
                    // The RichTextBox reports line breaks as bare "\n". Replacing them with
                    // Environment.NewLine gives "\r\n" on Windows, so "a\nb" is copied as "a\r\nb"
                    // and pastes as two lines elsewhere. Clipboard.SetText copies plain text only,
                    // without fonts.
                    string copyText = txtComparisonDisplay.SelectedText.Replace("\n", Environment.NewLine);
                    Clipboard.SetText(copyText);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodCompViewer::copyToolStripButton_Click", "Error: " + ex.Message);
                MessageBox.Show(this, ex.Message, Resources.IDS_APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "MethodCompViewer::copyToolStripButton_Click");
            }
        }

        /// <summary>
        /// Save text into workspace
        /// </summary>
        /// <param name="sender">this parameter passes Object</param>
        /// <param name="e">this parameter passes Event</param>
        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                TraceMe.Entry(1, "MethodCompViewer::saveToolStripButton_Click");
                // The dialog opens in <customer home>\Temp\MethodComparison, which is created
                // first if absent; the user can still choose another folder.
                string tempFolder = Path.Combine(m_CustomerHome, "Temp");
                string savePath = Path.Combine(tempFolder, "MethodComparison");

                //Create the folder if it doesnt exit
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = ".txt";
                saveFileDialog.Title = Resources.Save_Method_Comparison_Log_Title;
                saveFileDialog.Filter = Resources.Save_Method_Comparison_Log_Filter;
                saveFileDialog.InitialDirectory = savePath;

                // Nothing is written unless the user confirms with OK.
                if (DialogResult.OK == saveFileDialog.ShowDialog())
                {
                    string filePath = saveFileDialog.FileName;
                    FileInfo fileInfo = new FileInfo(filePath);
                    string fileExt = fileInfo.Extension;
                    // The format follows the chosen extension, compared in upper case. "log.rtf"
                    // or "LOG.RTF" is saved as rich text with fonts kept. "log.txt", any other
                    // extension, or a name with no extension (Extension is then empty) is saved as
                    // plain text.
                    if (string.Equals(".RTF", fileExt.ToUpper()))
                    {
                        txtComparisonDisplay.SaveFile(filePath, RichTextBoxStreamType.RichText);
                    }
                    else
                    {
                        txtComparisonDisplay.SaveFile(filePath, RichTextBoxStreamType.PlainText);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodCompViewer::saveToolStripButton_Click", "Error: " + ex.Message);
                MessageBox.Show(this, ex.Message, Resources.IDS_APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(1, "MethodCompViewer::saveToolStripButton_Click");
            }

        }

        /// <summary>
        /// Method which Load compare tool Strip events
        /// </summary>
        /// <param name="sender">this parameter pass on the object</param>
        /// <param name="e">This parameter passes on the Event</param>
        private void MethodCompViewer_Load(object sender, EventArgs e)
        {
            TraceMe.Entry(1, "MethodCompViewer::MethodCompViewer_Load");
            // Reads the flag set through AllowMethodComparision; this is its only use, so changing
            // the property after Load does not change the button.
            if (m_AllowMethodComparision)
            {
                compareToolStripButton.Enabled = true;
            }
            else
            {
                compareToolStripButton.Enabled = false;
            }
            TraceMe.Exit(1, "MethodCompViewer::MethodCompViewer_Load");
        }
        #endregion
        #region IMethodDiffViewer/IDisposable

        //Method Comparison 
        void IMethodDiffViewer.CompareMethods(bool onLine, string firstMethod, string secondMethod)
        {
            try
            {
                TraceMe.Entry(1, "IMethodDiffViewer.CompareMethods");
                // Entry point for IMethodDiffViewer callers, which marks the viewer busy before
                // starting. The worker thread clears m_IsComparing when it finishes, so
                // IsComparing stays true from this call until the thread's finally block.
                // Exceptions raised while writing the header or starting the thread are rethrown
                // to the caller.
                m_IsComparing = true;
                CompareAcqMethods(onLine, firstMethod, secondMethod);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "IMethodDiffViewer.CompareMethods", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "IMethodDiffViewer.CompareMethods");
            }
        }
        //Method Version Comparison
        void IMethodDiffViewer.CompareMethodVersions(bool onLine, string methodPath, string version1, string version2)
        {
            try
            {
                TraceMe.Entry(1, "IMethodDiffViewer.CompareMethodVersions");
                // Works like CompareMethods but for two versions of one method.
                // GetVersionDisplayString runs on this calling thread inside
                // CompareAcqMethodVersions, so a missing audit trail file or unknown version is
                // thrown here before any thread starts.
                m_IsComparing = true;
                CompareAcqMethodVersions(onLine, methodPath, version1, version2);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "IMethodDiffViewer.CompareMethodVersions", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "IMethodDiffViewer.CompareMethodVersions");
            }
        }

        /// <summary>
        /// Disposes the MethodComparator
        /// </summary>
        void IDisposable.Dispose()
        {
            TraceMe.Entry(1, "MethodCompViewer::Dispose");
            TraceMe.Exit(1, "MethodCompViewer::Dispose");
        }
        #endregion
        #region IMethodDiffViewer/IDisposable

        /// <summary>
        /// IsComparing method to find out the status
        /// </summary>
        public bool IsComparing
        {
            // True from an IMethodDiffViewer compare call until the worker thread's finally block
            // resets it; comparisons started from the toolbar button leave it false.
            get { return m_IsComparing; }
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// This returns a Formated date from XML.
        /// </summary>
        /// <param name="dateTime">String containing the date and time from XML</param>
        /// <returns>The Date in Displayable Form</returns>
        private string GetDateFromString(string dateTime)
        {
            try
            {
                TraceMe.Entry(1, "AuditTrailViewer::GetDateFrom");

                // The text must match the "yyyy-MM-ddTHH:mm:ssZ" pattern exactly, with a 24-hour
                // clock. Any other form throws FormatException, which is traced and rethrown. The
                // provider is null, so the current culture supplies format information.
                DateTime myDate = DateTime.ParseExact(dateTime,
                                                      "yyyy-MM-ddTHH:mm:ssZ", null);

                // Only the date part is returned, in the current culture's short date pattern "d";
                // the time of day is dropped.
                return myDate.ToString("d", System.Globalization.CultureInfo.CurrentCulture);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "AuditTrailViewer::GetDateFrom", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "AuditTrailViewer::GetDateFrom");
            }
        }

        #region Thread Procedures

        /// <summary>
        /// This method is part of the thread procedure used to compare the two versions of the
        /// passed method in a separate thread so that this does not block the UI
        /// </summary>
        /// <param name="parameters">parameters Consisting the information of ONLINE
        /// The method path and versions to be compared
        /// </param>
        private void MethodVersionCompThreadProc(object parameters)
        {
            // Declared outside the try so the finally block can dispose the comparator even when
            // the comparison throws.
            IAcqMethodComparator methodComparator = null;

            try
            {
                TraceMe.Entry(1, "MethodCompViewer::MethodVersionCompThreadProc");
                // StartProgressBar moves itself onto the UI thread with Invoke, so the bar is
                // visible and the timer running before the comparator is created.
                StartProgressBar();
                // The parameter is the MethodVersionThreadParam built by CompareAcqMethodVersions.
                // The "as" cast gives null for any other type, and the member access below would
                // then throw and be reported through the catch.
                MethodVersionThreadParam threadParameters = parameters as MethodVersionThreadParam;
                methodComparator = new AcqMethodComparator();
                string strDiffXml = null;
                // The returned bool says whether the versions differ; when it is true, strDiffXml
                // carries the difference XML that ParseDiffXmlAndDisplay reads.
                bool bmethodsDiff = methodComparator.CompareMethodVersions(threadParameters.Online, threadParameters.MethodPath,
                                                                            threadParameters.Version1, threadParameters.Version2,
                                                                            out strDiffXml);

                // Hands the results to the UI thread. DisplayMethVerCompResults posts itself with
                // BeginInvoke, so this worker does not wait for the text to be written.
                DisplayMethVerCompResults(strDiffXml, threadParameters.MethodPath,
                                          threadParameters.Version1, threadParameters.Version2, bmethodsDiff);
                StopProgressBar();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodCompViewer::MethodVersionCompThreadProc", "Error: " + ex.Message);
                // Comparator failures are traced and reported in a message box here, because an
                // unhandled exception on a background thread would end the process.
                MessageBox.Show(this, ex.Message, Resources.IDS_APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The comparator is disposed when it implements IDisposable. The bar is then
                // stopped and m_IsComparing cleared whether the comparison succeeded or threw, so
                // a failure never leaves the bar running or the viewer marked busy.
                IDisposable disposal = methodComparator as IDisposable;
                if (null != disposal)
                {
                    //The thread will release all the COM object references
                    disposal.Dispose();
                }
                StopProgressBar();
                m_IsComparing = false;
                TraceMe.Exit(1, "MethodCompViewer::MethodVersionCompThreadProc");
            }

        }

        // This is the callback delegate declaration used in to sync between the Main Thread and the background thread
        private delegate void DisplayMethVerCompResults_CallBack(string diffXml,
                                    string MethodPath, string ver1, string ver2, bool bdiff);
        /// <summary>
        /// This method invokes some its own methods if not creates the call back obj using the method
        /// and does finding out the version differences result
        /// </summary>
        /// <param name="diffXml">This variable obj contains to versions of differences results</param>
        /// <param name="methodPath">Path of method from Onlinetree</param>
        /// <param name="version1">first version of methosd</param>
        /// <param name="version2">second version of method</param>
        /// <param name="bdiff"> this is diff result set of rows</param>
        private void DisplayMethVerCompResults(string diffXml,
                                    string methodPath, string version1, string version2, bool bdiff)
        {
            try
            {
                TraceMe.Entry(3, "MethodCompViewer::DisplayMethVerCompResults");

                // When called from the worker thread, this posts itself onto the UI thread with
                // the same five arguments through BeginInvoke and returns; that UI-thread call
                // then takes the else branch.
                if (this.InvokeRequired == true)
                {
                    // Create a call back
                    DisplayMethVerCompResults_CallBack del =
                        this.DisplayMethVerCompResults;
                    object[] objArray = { diffXml, methodPath, version1, version2, bdiff };
                    this.BeginInvoke(del, objArray);

                }
                else
                {
                    // Unlike DisplayMethCompResults, this does not clear the text box.
                    // CompareAcqMethodVersions already wrote the header with both version labels,
                    // and the results are appended beneath it.
                    if (bdiff)
                    {
                        // The bar values 90 and 100 bracket the parsing step. They are set on the
                        // UI thread, so they take effect between timer ticks.
                        methodCompPrograssBar.Value = 90;
                        ParseDiffXmlAndDisplay(diffXml);
                        methodCompPrograssBar.Value = 100;
                    }
                    else
                    {
                        // When the comparator reports no difference, the XML is not parsed at all
                        // and a single body line is appended.
                        m_DiffDispMgr.AppendBodyText(Resources.Method_Version_Identical);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "MethodCompViewer::DisplayMethVerCompResults", "Error: " + ex.Message);
                // A failure while invoking or displaying is traced and rethrown to whichever
                // thread ran this call.
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MethodCompViewer::DisplayMethVerCompResults");
            }
        }

        /// <summary>
        /// This method is part of the thread procedure used to compare the two passed methods in a separate thread so that
        /// this does not block the UI.
        /// </summary>
        /// <param name="parameters">This variable obj contains to versions of differences results</param>
        private void MethodComparisonThreadProc(object parameters)
        {
            IAcqMethodComparator methodComparator = null;

            try
            {
                TraceMe.Entry(1, "MethodCompViewer::MethodComparisonThreadProc");
                StartProgressBar();
                // Mirrors MethodVersionCompThreadProc, but uses the MethodThreadParam built by
                // CompareAcqMethods and calls CompareMethods instead of CompareMethodVersions.
                MethodThreadParam threadParameters = parameters as MethodThreadParam;
                methodComparator = new AcqMethodComparator();

                string strDiffXml = null;
                bool bmethodsDiff = methodComparator.CompareMethods(threadParameters.Online,
                                                                    threadParameters.FirstMethod,
                                                                    threadParameters.SecondMethod,
                                                                    out strDiffXml);
                DisplayMethCompResults(strDiffXml, threadParameters.FirstMethod, threadParameters.SecondMethod, bmethodsDiff);

                StopProgressBar();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "MethodCompViewer::MethodComparisonThreadProc", "Error: " + ex.Message);
                MessageBox.Show(this, ex.Message, Resources.IDS_APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                IDisposable disposal = methodComparator as IDisposable;
                if (null != disposal)
                {
                    disposal.Dispose();
                }
                StopProgressBar();
                m_IsComparing = false;
                TraceMe.Exit(1, "MethodCompViewer::MethodComparisonThreadProc");
            }
        }
        #endregion
        //This is the call back delegate decleration used in to sync between the Main Thread and the background thread
        private delegate void DisplayMethCompResults_CallBack(string diffXml, string firstMethod, string secondMethod, bool bdiff);

        /// <summary>
        /// This method invokes some its own methods if not creates the call back obj using the method
        /// and does finding out the version differences result
        /// </summary>
        /// <param name="diffXml">This variable obj contains to versions of differences results</param>
        /// <param name="firstMethod">First method selected to Compare</param>
        /// <param name="secondMethod">Two Method to compare</param>
        /// <param name="bdiff">this is diff result set of rows</param>
        private void DisplayMethCompResults(string diffXml, string firstMethod, string secondMethod, bool bdiff)
        {
            try
            {
                TraceMe.Entry(3, "MethodCompViewer::DisplayMethCompResults");
                if (this.InvokeRequired == true)
                {
                    // Create a call back
                    DisplayMethCompResults_CallBack del =
                        this.DisplayMethCompResults;

                    object[] objArray = { diffXml, firstMethod, secondMethod, bdiff };
                    this.BeginInvoke(del, objArray);

                }
                else
                {
                    // The UI-thread pass clears the box and writes the header again with the same
                    // two paths. The result therefore starts with one header, replacing the one
                    // CompareAcqMethods wrote before the thread started.
                    txtComparisonDisplay.Clear();

                    m_DiffDispMgr.AppendHeader(string.Format(Resources.Method_Comparison_Header, firstMethod, secondMethod));

                    if (bdiff)
                    {
                        methodCompPrograssBar.Value = 90;
                        ParseDiffXmlAndDisplay(diffXml);
                        methodCompPrograssBar.Value = 100;
                    }
                    else
                    {
                        m_DiffDispMgr.AppendBodyText(Resources.Identical_Methods);
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "MethodCompViewer::DisplayMethCompResults", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MethodCompViewer::DisplayMethCompResults");
            }
        }

        //Method Initialize Parameters and Call CompareAcqMethodVersions Thread
        /// <summary>
        ///  Method sets the initial parameters and initializes the Compare of Method Version
        /// </summary>
        /// <param name="onLine">If true method is from Typed Project</param>
        /// <param name="methodPath">Typed method Name</param>
        /// <param name="version1">First version of method</param>
        /// <param name="version2">This version of method</param>
        private void CompareAcqMethodVersions(bool onLine, string methodPath,
                                                        string version1, string version2)
        {
            try
            {
                TraceMe.Entry(3, "MethodCompViewer::CompareAcqMethodVersions");
                // Clears earlier output on the UI thread before the header, so each version
                // comparison starts on an empty box.
                txtComparisonDisplay.Clear(); //This clears of version track after clik the on header Text Bod
                // Both version labels are looked up before the thread starts. Each lookup reads
                // the method's audit trail file, so a missing file or unknown version throws here
                // and no thread is started.
                string display1 = GetVersionDisplayString(methodPath, version1);
                string display2 = GetVersionDisplayString(methodPath, version2);
                m_DiffDispMgr.AppendHeader(string.Format(Resources.Method_Versions_Comparison_Header,
                                                            methodPath, display1, display2));

                //Prepare Parameters for the Thread
                MethodVersionThreadParam threadParams = new MethodVersionThreadParam();
                threadParams.Online = onLine;
                threadParams.MethodPath = methodPath;
                threadParams.Version1 = version1;
                threadParams.Version2 = version2;

                //Initialize the Thread
                Thread methodVerCompThread = new Thread(MethodVersionCompThreadProc);
                //Make it a Background App. because we do not want to wait for this
                methodVerCompThread.IsBackground = true;
                // The thread is a background thread, so it does not keep the process alive, and it
                // is not joined: this method returns while the comparison is still running. A
                // single parameter object carries all four values because the thread start
                // delegate accepts one object.
                methodVerCompThread.Start(threadParams);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "MethodCompViewer::CompareAcqMethodVersions", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MethodCompViewer::CompareAcqMethodVersions");
            }
        }

        /// <summary>
        /// Method Gets  version display string 
        /// </summary>
        /// <param name="methodPath">Method path of Acqture Method</param>
        /// <param name="version">Selected Version</param>
        /// <returns>display string  Version number from Header, Date and Time of version</returns>
        private string GetVersionDisplayString(string methodPath, string version)
        {
            try
            {
                TraceMe.Entry(5, "MethodCompViewer::GetVersionDisplayString");
                // Build the full path of the audit trail file path
                string versionsFolder = Path.Combine(methodPath, "Versions");
                // The audit trail is read from <methodPath>\Versions\AuditTrail.xml.
                string versionsFile = Path.Combine(versionsFolder, "AuditTrail.xml");

                XmlDocument xmlDoc = new XmlDocument();
                // XmlResolver is null, so no external DTDs or entities are fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(versionsFile);
                XmlNode node = null;

                // Each Version element under MethodAuditTrail/AuditTrail is compared with the
                // requested version ignoring case, so "v2" matches "V2". The parent AuditTrail
                // element of the first match is kept and the search stops, so later duplicates are
                // ignored.
                XmlNodeList nodeList = xmlDoc.SelectNodes("MethodAuditTrail/AuditTrail/Version");
                foreach (XmlNode versionNode in nodeList)
                {
                    if (version.Equals(versionNode.InnerText, StringComparison.OrdinalIgnoreCase))
                    {
                        node = versionNode.ParentNode;
                        break;
                    }
                }

                if (null == node)
                {
                    // An unknown version raises a plain Exception with the resource message, which
                    // the callers trace and rethrow.
                    throw new Exception(Resources.No_Version_Found);
                }

                // The label combines the version text with the date from the DateTime child of the
                // same AuditTrail element. A missing DateTime child makes SelectSingleNode return
                // null, and the InnerText access then throws.
                return string.Format(Resources.Version_Display_String, version,
                                     GetDateFromString(node.SelectSingleNode("DateTime").InnerText));
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "MethodCompViewer::GetVersionDisplayString", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodCompViewer::GetVersionDisplayString");
            }
        }

        //Method Initialize Parameters and Call Thread
        /// <summary>
        /// Method sets the intitial parameters and also initializes the Compare of Method
        /// </summary>
        /// <param name="onLine">This valiable obj Selection of Method Is one of ONLINE</param>
        /// <param name="firstMethod">first selected Method to compare</param>
        /// <param name="secondMethod">Second Selected Method to compare</param>
        private void CompareAcqMethods(bool onLine, string firstMethod, string secondMethod)
        {
            try
            {
                TraceMe.Entry(3, "MethodCompViewer::CompareAcqMethods");
                // Uses the same clear-then-header order as CompareAcqMethodVersions;
                // DisplayMethCompResults later clears and rewrites this header on the UI thread.
                txtComparisonDisplay.Clear();
                // Display the header
                m_DiffDispMgr.AppendHeader(string.Format(Resources.Method_Comparison_Header,
                                                            firstMethod, secondMethod));
                //Prepare Parameters for the Thread
                MethodThreadParam threadParams = new MethodThreadParam();
                threadParams.Online = onLine;
                threadParams.FirstMethod = firstMethod;
                threadParams.SecondMethod = secondMethod;

                //Initialize the Thread
                Thread methodCompThread = new Thread(MethodComparisonThreadProc);
                //Make it a Background App. because we do not want to wait for this
                methodCompThread.IsBackground = true;
                // As in CompareAcqMethodVersions, the thread is not joined; results come back
                // through DisplayMethCompResults.
                methodCompThread.Start(threadParams);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "MethodCompViewer::CompareAcqMethods", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MethodCompViewer::CompareAcqMethods");
            }
        }

        // This is the call back delegate declaration used in to sync between the Main Thread and the background thread
        private delegate void StatusChageCallback();

        /// <summary>
        /// This method starts the progress bar
        /// </summary>
        private void StartProgressBar()
        {
            try
            {
                TraceMe.Entry(3, "MethodCompViewer::StartProgressBar");
                // From the worker thread this uses Invoke, not BeginInvoke, so the worker waits
                // until the bar is reset and shown and the timer is started before it creates the
                // comparator.
                if (this.InvokeRequired == true)
                {
                    //Create a call back to invoke the same in the UI pump
                    StatusChageCallback del = this.StartProgressBar;
                    this.Invoke(del);
                }
                else
                {
                    //Start the progress bar
                    methodCompPrograssBar.Value = 0;
                    // A range of 0 to 100 with step 1 matches the timer's increment of one per
                    // tick and its wrap at 100.
                    methodCompPrograssBar.Maximum = 100;
                    methodCompPrograssBar.Step = 1;
                    methodCompPrograssBar.Visible = true;
                    // The interval is set to 1000 ms on every start, the same value the
                    // constructor sets.
                    m_Timer.Interval = 1000;
                    m_Timer.Start();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "MethodCompViewer::StartProgressBar", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MethodCompViewer::StartProgressBar");
            }
        }

        /// <summary>
        /// This method stops the progress bar
        /// </summary>
        private void StopProgressBar()
        {
            try
            {
                TraceMe.Entry(3, "MethodCompViewer::StopProgressBar");
                if (this.InvokeRequired == true)
                {
                    //Create a call back to invoke the same in the UI pump
                    StatusChageCallback del = this.StopProgressBar;
                    // Also uses Invoke, so the worker blocks until the UI thread has stopped the
                    // timer; since ticks run on the UI thread, no tick follows once this returns.
                    this.Invoke(del);
                }
                else
                {
                    //Stop the progress bar
                    methodCompPrograssBar.Value = 100;
                    // On success the thread procedures call this twice, in try and in finally, and
                    // the second call repeats the same settings: value 100, timer stopped, bar
                    // hidden.
                    m_Timer.Stop();
                    methodCompPrograssBar.Visible = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "MethodCompViewer::StopProgressBar", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "MethodCompViewer::StopProgressBar");
            }
        }

        /// <summary>
        /// Display the Xml string in proper format
        /// </summary>
        /// <param name="diffXml">The xml holding the differences of the methods</param>
        private void ParseDiffXmlAndDisplay(string diffXml)
        {
            try
            {
                TraceMe.Entry(5, "MethodCompViewer::ParseDiffXmlAndDisplay");
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;

                // Malformed difference XML makes LoadXml throw XmlException, which is traced and
                // rethrown.
                doc.LoadXml(diffXml);

                // The expected shape is a root ArrayOfAuditTrailEntryType holding a DeviceList
                // with OnlyInFirstMethod, OnlyInSecondMethod and DevicesWithDiff, plus one child
                // element per differing device. If any of these lookup nodes is missing,
                // SelectSingleNode returns null and the next access throws NullReferenceException.
                XmlNode diffNode = doc.SelectSingleNode("ArrayOfAuditTrailEntryType");
                XmlNode devListNode = diffNode.SelectSingleNode("DeviceList");

                XmlNode onlyInFirstMethodNode = devListNode.SelectSingleNode("OnlyInFirstMethod");
                string onlyInFirstMethod = onlyInFirstMethodNode.InnerText;

                XmlNode onlyInSecondMethodNode = devListNode.SelectSingleNode("OnlyInSecondMethod");
                string onlyInSecondMethod = onlyInSecondMethodNode.InnerText;

                XmlNode devicsWithDiffNode = devListNode.SelectSingleNode("DevicesWithDiff");
                string devicesWithDiff = devicsWithDiffNode.InnerText;

                // Each section is written only when its text is non-empty, so when no device is
                // unique to a method, no "only in" title is added.
                if (!string.IsNullOrEmpty(onlyInFirstMethod))
                {
                    // Display the Device List
                    m_DiffDispMgr.AppendTitle(Resources.Device_Available_In_First_Method);
                    m_DiffDispMgr.AppendBodyText(onlyInFirstMethod);
                }

                if (!string.IsNullOrEmpty(onlyInSecondMethod))
                {
                    // Display the Device List
                    m_DiffDispMgr.AppendTitle(Resources.Device_Available_In_Second_Method);
                    m_DiffDispMgr.AppendBodyText(onlyInSecondMethod);
                }

                if (!string.IsNullOrEmpty(devicesWithDiff))
                {
                    // DevicesWithDiff is a comma-separated list. "Pump, Column" splits into "Pump"
                    // and " Column", Trim turns the second into "Column", and each name is used as
                    // a child element name under the root.
                    string[] devicesWithDiffList = devicesWithDiff.Split(',');
                    foreach (string deviceName in devicesWithDiffList)
                    {
                        string tempDevName = deviceName.Trim();
                        XmlNode deviceNode = null;
                        try
                        {
                            // The device name is used as an XPath expression relative to the root.
                            // A name that is not valid XPath makes SelectSingleNode throw; the
                            // node then stays null and the loop moves to the next device.
                            deviceNode = diffNode.SelectSingleNode(tempDevName);
                        }
                        catch
                        {
                            if (null == deviceNode)
                            {
                                continue;
                            }
                        }
                        AppendDeviceDifference(tempDevName, deviceNode);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "MethodCompViewer::ParseDiffXmlAndDisplay", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "MethodCompViewer::ParseDiffXmlAndDisplay");
            }
        }

        /// <summary>
        /// Append the difference of each device
        /// Each difference is formated as an ordered list
        /// </summary>
        /// <param name="devName">The name of the device for which this difference belongs to</param>
        /// <param name="devNode">The deviceNode whose differences are to be listed</param>
        private void AppendDeviceDifference(string devName, XmlNode devNode)
        {
            try
            {
                TraceMe.Entry(7, "MethodCompViewer::AppendDeviceDifference");
                // Writes the device name as a title, then one body line per AuditTrailEntryType
                // child, taken from its AuditTrailText element.
                m_DiffDispMgr.AppendTitle(devName);

                XmlNodeList entryNodeList = devNode.SelectNodes("AuditTrailEntryType");
                int index = 1;
                foreach (XmlNode auditEntryNode in entryNodeList)
                {
                    XmlNode entryNode = auditEntryNode.SelectSingleNode("AuditTrailText");
                    // This will be the Entry string to be displayed, with the index prepended
                    string tempEntry = entryNode.InnerText;
                    // Entries are numbered from 1 in document order, so three entries give "1)
                    // ...", "2) ...", "3) ...". index advances for every entry, so the numbering
                    // has no gaps.
                    tempEntry = index.ToString() + ") " + tempEntry;
                    if (!string.IsNullOrEmpty(tempEntry))
                    {
                        m_DiffDispMgr.AppendBodyText(tempEntry);
                    }
                    index++;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "MethodCompViewer::AppendDeviceDifference", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "MethodCompViewer::AppendDeviceDifference");
            }
        }

        /// <summary>
        /// Overrides Windows Message Processing with msg and key data to launch a help file.
        /// </summary>
        /// <param name="msg">WIndow Message</param>
        /// <param name="keyData">Key pressed</param>
        /// <returns>Base msg</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                TraceMe.Entry(1, "MethodCompViewer::ProcessCmdKey");
                // Only F1 is handled here; every other key falls through to base.ProcessCmdKey.
                if (keyData == Keys.F1)
                {
                    string strHelpTopicID = string.Empty;

                    // If the culture-specific acq.chm built in the constructor is absent, a
                    // message is shown and F1 is still reported as handled, so it goes no further.
                    if (!System.IO.File.Exists(m_HelpFilePath))
                    {
                        MessageBox.Show(Resources.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return true;
                    }
                    // F1 opens this topic ID, while the method selection dialog is given topic
                    // 57123; both topics are in the same help file.
                    strHelpTopicID = "57122";
                    Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, strHelpTopicID);

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Errors while showing help are only traced, and the key then goes on to the base
                // call below.
                TraceMe.TracePrint(1, "MethodCompViewer::ProcessCmdKey", "Error: " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(1, "MethodCompViewer::ProcessCmdKey");
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

    }
}
