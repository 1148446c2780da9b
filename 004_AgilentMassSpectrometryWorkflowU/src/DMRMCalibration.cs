/*
 * Dialog that recalibrates Dynamic MRM methods from a calibration standard. The user picks a
 * standard method folder and a data file or quant report. calibrationCurve converts the standard
 * against that data and stores a curve under the standard folder's name. Process then queues a
 * CalibrateMethodJob for every listed method folder. The list lives in CalMethodList.xml inside
 * the standard's folder: it is reloaded whenever the method path changes and written back after
 * processing.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class DMRMCalibration : System.Windows.Forms.Form
    {
        #region fields

        /// <summary>
        /// These are the settings section and key names in CalMethodList.xml. NumOfMethods holds
        /// the count, and Method_0, Method_1 and so on hold one folder path each.
        /// </summary>
        private const string SECTION = "MethodList";
        private const string KEY_NUM = "NumOfMethods";
        private const string KEY_METHOD = "Method_";
        /// <summary>
        /// Starts with a backslash so it can be appended straight to a method folder path.
        /// </summary>
        private const string METHOD_LIST = "\\CalMethodList.xml";
        /// <summary>
        /// Name of the method XML inside a method folder, read by loadMethodXml and written by
        /// saveMethodXml.
        /// </summary>
        private const string METHOD_FILENAME = "192_1.xml";
        /// <summary>
        /// calibrationCurve treats the data path as an acquisition data file when this subfolder
        /// exists. Otherwise it treats it as a quant report when QUANTREPORT_FINAL exists in it.
        /// </summary>
        private const string DATAFILE_DATA = "AcqData";
        private const string QUANTREPORT_FINAL = "report.results.xml";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox_Methods;
        private System.Windows.Forms.Button button_RemoveAll;
        private System.Windows.Forms.Button button_Remove;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.ListBox listBox_Methods;
        private System.Windows.Forms.GroupBox groupBox_CS;
        private System.Windows.Forms.TextBox textBox_MethodFile;
        private System.Windows.Forms.Button button_Browse_Method;
        private System.Windows.Forms.Button button_Browse_Data;
        private System.Windows.Forms.TextBox textBox_DataFile;
        private System.Windows.Forms.Label label_DataFile;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Preview;
        private System.Windows.Forms.Button button_Process;
        private System.Windows.Forms.Label label1;
        private string _calibrationMethod = "";
        /// <summary>
        /// True only after calibrationCurve has run both of its jobs successfully for the current
        /// paths. Any change to either text box clears it, so the curve is rebuilt before the next
        /// Preview or Process.
        /// </summary>
        private bool _bCalibrated = false;
        /// <summary>
        /// Options returned by the data-file dialog. They are passed back into that dialog and to
        /// the conversion job in calibrationCurve.
        /// </summary>
        private Data2DMRMOptions _options;

        #endregion

        #region Dispose Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; it also wires the button, text-change, Load and HelpRequested handlers
        /// below.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_Methods = new System.Windows.Forms.GroupBox();
            this.button_RemoveAll = new System.Windows.Forms.Button();
            this.button_Remove = new System.Windows.Forms.Button();
            this.button_Add = new System.Windows.Forms.Button();
            this.listBox_Methods = new System.Windows.Forms.ListBox();
            this.groupBox_CS = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_MethodFile = new System.Windows.Forms.TextBox();
            this.button_Browse_Method = new System.Windows.Forms.Button();
            this.button_Browse_Data = new System.Windows.Forms.Button();
            this.textBox_DataFile = new System.Windows.Forms.TextBox();
            this.label_DataFile = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Preview = new System.Windows.Forms.Button();
            this.button_Process = new System.Windows.Forms.Button();
            this.groupBox_Methods.SuspendLayout();
            this.groupBox_CS.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_Methods
            // 
            this.groupBox_Methods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_Methods.Controls.Add(this.button_RemoveAll);
            this.groupBox_Methods.Controls.Add(this.button_Remove);
            this.groupBox_Methods.Controls.Add(this.button_Add);
            this.groupBox_Methods.Controls.Add(this.listBox_Methods);
            this.groupBox_Methods.Location = new System.Drawing.Point(12, 95);
            this.groupBox_Methods.Name = "groupBox_Methods";
            this.groupBox_Methods.Size = new System.Drawing.Size(476, 233);
            this.groupBox_Methods.TabIndex = 1;
            this.groupBox_Methods.TabStop = false;
            this.groupBox_Methods.Text = "Methods";
            // 
            // button_RemoveAll
            // 
            this.button_RemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_RemoveAll.Location = new System.Drawing.Point(382, 201);
            this.button_RemoveAll.Name = "button_RemoveAll";
            this.button_RemoveAll.Size = new System.Drawing.Size(88, 23);
            this.button_RemoveAll.TabIndex = 3;
            this.button_RemoveAll.Text = "Remove All";
            this.button_RemoveAll.UseVisualStyleBackColor = true;
            this.button_RemoveAll.Click += new System.EventHandler(this.button_RemoveAll_Click);
            // 
            // button_Remove
            // 
            this.button_Remove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Remove.Location = new System.Drawing.Point(288, 201);
            this.button_Remove.Name = "button_Remove";
            this.button_Remove.Size = new System.Drawing.Size(88, 23);
            this.button_Remove.TabIndex = 2;
            this.button_Remove.Text = "Remove";
            this.button_Remove.UseVisualStyleBackColor = true;
            this.button_Remove.Click += new System.EventHandler(this.button_Remove_Click);
            // 
            // button_Add
            // 
            this.button_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Add.Location = new System.Drawing.Point(194, 201);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(88, 23);
            this.button_Add.TabIndex = 1;
            this.button_Add.Text = "Add...";
            this.button_Add.UseVisualStyleBackColor = true;
            this.button_Add.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // listBox_Methods
            // 
            this.listBox_Methods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_Methods.FormattingEnabled = true;
            this.listBox_Methods.Location = new System.Drawing.Point(9, 19);
            this.listBox_Methods.Name = "listBox_Methods";
            this.listBox_Methods.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBox_Methods.Size = new System.Drawing.Size(461, 173);
            this.listBox_Methods.TabIndex = 0;
            // 
            // groupBox_CS
            // 
            this.groupBox_CS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_CS.Controls.Add(this.label1);
            this.groupBox_CS.Controls.Add(this.textBox_MethodFile);
            this.groupBox_CS.Controls.Add(this.button_Browse_Method);
            this.groupBox_CS.Controls.Add(this.button_Browse_Data);
            this.groupBox_CS.Controls.Add(this.textBox_DataFile);
            this.groupBox_CS.Controls.Add(this.label_DataFile);
            this.groupBox_CS.Location = new System.Drawing.Point(12, 12);
            this.groupBox_CS.Name = "groupBox_CS";
            this.groupBox_CS.Size = new System.Drawing.Size(476, 77);
            this.groupBox_CS.TabIndex = 0;
            this.groupBox_CS.TabStop = false;
            this.groupBox_CS.Text = "Calibration Standard";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Method File";
            // 
            // textBox_MethodFile
            // 
            this.textBox_MethodFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_MethodFile.Location = new System.Drawing.Point(80, 19);
            this.textBox_MethodFile.Name = "textBox_MethodFile";
            this.textBox_MethodFile.Size = new System.Drawing.Size(345, 20);
            this.textBox_MethodFile.TabIndex = 4;
            this.textBox_MethodFile.TextChanged += new System.EventHandler(this.textBox_MethodFile_TextChanged);
            // 
            // button_Browse_Method
            // 
            this.button_Browse_Method.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Browse_Method.Location = new System.Drawing.Point(431, 17);
            this.button_Browse_Method.Name = "button_Browse_Method";
            this.button_Browse_Method.Size = new System.Drawing.Size(39, 23);
            this.button_Browse_Method.TabIndex = 5;
            this.button_Browse_Method.Text = "...";
            this.button_Browse_Method.UseVisualStyleBackColor = true;
            this.button_Browse_Method.Click += new System.EventHandler(this.button_Browse_Method_Click);
            // 
            // button_Browse_Data
            // 
            this.button_Browse_Data.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Browse_Data.Location = new System.Drawing.Point(431, 43);
            this.button_Browse_Data.Name = "button_Browse_Data";
            this.button_Browse_Data.Size = new System.Drawing.Size(39, 23);
            this.button_Browse_Data.TabIndex = 2;
            this.button_Browse_Data.Text = "...";
            this.button_Browse_Data.UseVisualStyleBackColor = true;
            this.button_Browse_Data.Click += new System.EventHandler(this.button_Browse_Data_Click);
            // 
            // textBox_DataFile
            // 
            this.textBox_DataFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_DataFile.Location = new System.Drawing.Point(80, 45);
            this.textBox_DataFile.Name = "textBox_DataFile";
            this.textBox_DataFile.Size = new System.Drawing.Size(345, 20);
            this.textBox_DataFile.TabIndex = 1;
            this.textBox_DataFile.TextChanged += new System.EventHandler(this.textBox_DataFile_TextChanged);
            // 
            // label_DataFile
            // 
            this.label_DataFile.AutoSize = true;
            this.label_DataFile.Location = new System.Drawing.Point(6, 48);
            this.label_DataFile.Name = "label_DataFile";
            this.label_DataFile.Size = new System.Drawing.Size(49, 13);
            this.label_DataFile.TabIndex = 0;
            this.label_DataFile.Text = "Data File";
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(407, 346);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 25);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Close";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_Preview
            // 
            this.button_Preview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Preview.Location = new System.Drawing.Point(12, 346);
            this.button_Preview.Name = "button_Preview";
            this.button_Preview.Size = new System.Drawing.Size(223, 25);
            this.button_Preview.TabIndex = 2;
            this.button_Preview.Text = "Standard Calibration Curve Preview...";
            this.button_Preview.UseVisualStyleBackColor = true;
            this.button_Preview.Click += new System.EventHandler(this.button_Preview_Click);
            // 
            // button_Process
            // 
            this.button_Process.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Process.Location = new System.Drawing.Point(283, 346);
            this.button_Process.Name = "button_Process";
            this.button_Process.Size = new System.Drawing.Size(117, 25);
            this.button_Process.TabIndex = 3;
            this.button_Process.Text = "Calibrate Methods";
            this.button_Process.Click += new System.EventHandler(this.button_Process_Click);
            // 
            // DMRMCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 386);
            this.Controls.Add(this.button_Process);
            this.Controls.Add(this.button_Preview);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.groupBox_Methods);
            this.Controls.Add(this.groupBox_CS);
            this.MinimizeBox = false;
            this.Name = "DMRMCalibration";
            this.Text = "Dynamic MRM Calibration";
            this.Load += new System.EventHandler(this.DMRMCalibration_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DMRMCalibration_HelpRequested);
            this.groupBox_Methods.ResumeLayout(false);
            this.groupBox_CS.ResumeLayout(false);
            this.groupBox_CS.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region properties
        /// <summary>
        /// Standard method folder to show on load; an empty string leaves the box blank.
        /// </summary>
        public string CalibrationMethod
        {
            get
            {
                return _calibrationMethod;
            }
            set
            {
                _calibrationMethod = value;
            }
        }
        #endregion

        #region constructor
        public DMRMCalibration()
        {
            InitializeComponent();
            this.Icon = Resource.app_ui;
        }

        private void DMRMCalibration_Load(object sender, EventArgs e)
        {
            // Assigning the text fires textBox_MethodFile_TextChanged, which loads the method list
            // from that folder.
            if (CalibrationMethod.Length > 0)
            {
                textBox_MethodFile.Text = CalibrationMethod;
            }
        }   
        #endregion

        #region event handling

        /// <summary>
        /// Open data file dialog box and set the selected sample data path in the text box.
        /// </summary>
        private void button_Browse_Data_Click(object sender, EventArgs e)
        {
            // Opens the data-file dialog as a sub-form, seeded with the current path and options.
            DMRMUpdateOptions SampleOpt = new DMRMUpdateOptions();
            SampleOpt.DataFileOrQuantReport = this.textBox_DataFile.Text;
            SampleOpt.Options = _options;
            SampleOpt.IsSubForm = true;
            // Only OK takes the dialog's options and path. A different path fires
            // textBox_DataFile_TextChanged, which clears _bCalibrated; the same path leaves the
            // flag as it is.
            if (SampleOpt.ShowDialog(this) == DialogResult.OK)
            {
                _options = new Data2DMRMOptions(SampleOpt.Options);
                this.textBox_DataFile.Text = SampleOpt.DataFileOrQuantReport;
                _options = SampleOpt.Options;
            }
        }


        /// <summary>
        /// Open method dialog box and return the selected method path.
        /// </summary>
        private string selectMethod()
        {
            // Folder picker that starts in the customer methods folder. It returns the chosen
            // folder, or an empty string on cancel, which both callers treat as no choice.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = MSEnvironment.CustomerHome + "methods";
            dlg.ShowNewFolderButton = false;
            dlg.Description = Resource.Message_SelectMethod;
            DialogResult ret = dlg.ShowDialog(this);
            if (ret == DialogResult.OK) 
            {
                return dlg.SelectedPath;
            }
            return "";
        }

        private void button_Browse_Method_Click(object sender, EventArgs e)
        {
            string methodPath = selectMethod();
            if (methodPath.Length > 0)
            {
                textBox_MethodFile.Text = methodPath;
            }
        }

        private void button_Add_Click(object sender, EventArgs e)
        {
            string methodPath = selectMethod();
            // Skips a cancelled pick and any folder already listed, so each path appears once.
            if (methodPath.Length > 0 && !listBox_Methods.Items.Contains(methodPath))
            {
                listBox_Methods.Items.Add(methodPath);
            }
        }

        private void button_Remove_Click(object sender, EventArgs e)
        {
            // Items are gathered first and removed after the loop, because removing inside it
            // would change the SelectedItems collection being walked.
            List<object> itemsToRemove = new List<object>();
            DialogResult MsgResult;
            foreach (object item in listBox_Methods.SelectedItems)
            {
                if (listBox_Methods.Items.Contains(item))
                {
                    if ((String)item == textBox_MethodFile.Text)
                    {
                        // When an item is selected to be removed and the item is the Calibration Standard Method, ask the user for permission to remove the CS method.
                        MsgResult = MessageBox.Show(Resource.Warning_RemoveStandardMethod, Resource.Warning_Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // No keeps the standard and goes on with the other items. Cancel returns
                        // before anything has been removed, so the whole list stays as it was. Yes
                        // removes it.
                        if (MsgResult == DialogResult.No)
                        {
                            continue;
                        }
                        else if (MsgResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    itemsToRemove.Add(item);
                }
            }
            foreach (Object item in itemsToRemove)
            {
                listBox_Methods.Items.Remove(item);
            }
        }

        private void button_RemoveAll_Click(object sender, EventArgs e)
        {
            // Clears the list only after a Yes; nothing reaches CalMethodList.xml until
            // processing.
            DialogResult dlg = MessageBox.Show(Resource.Warning_RemoveAll, Resource.Warning_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlg == DialogResult.Yes)
            {
                listBox_Methods.Items.Clear();
            }
        }

        private void textBox_MethodFile_TextChanged(object sender, EventArgs e)
        {
            // This runs on every change, including each keystroke. The list is rebuilt from the
            // new folder's file, and any curve built for the old path no longer counts.
            listBox_Methods.Items.Clear();
            _loadMethodList(textBox_MethodFile.Text);
            _bCalibrated = false;
        }

        private void textBox_DataFile_TextChanged(object sender, EventArgs e)
        {
            _bCalibrated = false;
        }

        private void _loadMethodList(string methodPath)
        {
            // The standard method always comes first. Entries read from the file that are empty or
            // already listed are skipped, so a saved list that holds the standard does not repeat
            // it.
            listBox_Methods.Items.Add(methodPath);
            XmlSetting xs = new XmlSetting(methodPath + METHOD_LIST);
            // Number of saved entries, read with 0 given as the default; with 0, only the standard
            // is listed.
            int nNum = xs.GetIntValue(SECTION, KEY_NUM, 0);
            for (int i = 0; i < nNum; ++i)
            {
                string method = xs.GetStringValue(SECTION, KEY_METHOD + i.ToString(), "");
                if (method.Length > 0 && !listBox_Methods.Items.Contains(method))
                {
                    listBox_Methods.Items.Add(method);
                }
            }
        }

        private void _saveMethodList(string methodPath)
        {
            // An empty list writes nothing, leaving any earlier file as it was.
            if (listBox_Methods.Items.Count == 0)
            {
                return;
            }
            XmlSetting xs = new XmlSetting(methodPath + METHOD_LIST);
            // If the count cannot be stored, nothing else is written or saved. Otherwise the
            // entries go out in list order as Method_0 up to the count minus one.
            if (!xs.SetValue(SECTION, KEY_NUM, listBox_Methods.Items.Count)) return;
            for (int i = 0; i < listBox_Methods.Items.Count; ++i)
            {
                xs.SetValue(SECTION, KEY_METHOD + i.ToString(), (String)listBox_Methods.Items[i]);
            }
            xs.Save();
        }


        /// <summary>
        /// Apply changes to selected methods and close form when the OK button is clicked.
        /// </summary>

        private void button_Process_Click(object sender, EventArgs e)
        {
            DialogResult dlg = MessageBox.Show(Resource.Warning_Calibrating, Resource.Warning_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // A No to the confirmation leaves everything unchanged.
            if (dlg == DialogResult.No)
            {
                return;
            }

            // Builds the curve first if needed. If calibrationCurve did not set _bCalibrated, no
            // method is touched and the form stays open.
            if (!_bCalibrated)
            {
                calibrationCurve();
                if (!_bCalibrated)
                {
                    return;
                }
            }
            // Each listed folder, the standard included, gets its own CalibrateMethodJob. Its
            // MethodName is the folder's last path segment, so C:\methods\Std.m gives Std.m;
            // AddJob's result is not checked.
            for (int i = 0; i < listBox_Methods.Items.Count; ++i)
            {
                string methodPath = (String)listBox_Methods.Items[i];
                CalibrateMethodJob cJob = new CalibrateMethodJob();
                cJob.MethodPathOrXML = methodPath;
                cJob.MethodName = System.IO.Path.GetFileName(methodPath);
                SingleWorker.Instance.AddJob(cJob);
            }
            // The list is saved into the standard's folder, then setting DialogResult closes the
            // modal form with OK.
            _saveMethodList(textBox_MethodFile.Text);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Display DM-MRM Calibration Curve window
        /// </summary> 
        private void button_Preview_Click(object sender, EventArgs e)
        {
            // Builds the curve if needed, but the browser opens whether or not that succeeded.
            if (!_bCalibrated)
            {
                calibrationCurve();
            }
            DMRMCalibrationCurveBrowser browser = new DMRMCalibrationCurveBrowser();
            browser.ShowDialog();
        }

        private System.Xml.XmlDocument loadMethodXml(string methodPath)
        {
            // The argument is a folder and the method XML inside it is read. A missing file and a
            // parse failure both give null.
            string path = methodPath + "\\" + METHOD_FILENAME;
            if (!System.IO.File.Exists(path))
            {
                return null;
            }

            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(path))
                {
                    xmlDoc.Load(sr);
                    sr.Close();
                }
            }
            catch 
            {            
                return null;
            }
            return xmlDoc;
        }

        private bool saveMethodXml(string methodPath, string Xml)
        {
            string path = methodPath + "\\" + METHOD_FILENAME;
            // An empty string, malformed XML or a failed write returns false. The text is parsed
            // before saving, so malformed text never reaches the file.
            if (Xml.Length == 0)
            {
                return false;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(Xml);
                document.Save(path);
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        private bool calibrationCurve()
        {
            // A standard folder without a readable method XML stops here with false, leaving
            // _bCalibrated unchanged.
            XmlDocument methodDoc = loadMethodXml(textBox_MethodFile.Text);
            if (methodDoc == null)
            {
                return false;
            }
            DMRMJobBase job = null;
            string dataFileOrQuantReport = textBox_DataFile.Text;
            String methodXml = methodDoc.InnerXml;
            // The input kind is chosen from what the data path holds. An AcqData subfolder means a
            // data file, a report.results.xml file means a quant report, and anything else returns
            // false.
            if (Directory.Exists(dataFileOrQuantReport + "\\" + DATAFILE_DATA))
            {
                job = new Data2DMRMJob(dataFileOrQuantReport, methodXml);
            }
            else if (File.Exists(dataFileOrQuantReport + "\\" + QUANTREPORT_FINAL))
            {
                job = new QuantReport2DMRMJob(dataFileOrQuantReport, methodXml);
            }
            else
            {
                // invalid data or report file
                return false;
            }
            job.Options = _options;
            job.ParentWindow = this.Handle;
            job.LogChanges = true;
            // If the conversion is rejected or fails, an error is shown and _bCalibrated stays
            // false. Callers test that flag, not the return value.
            if (!SingleWorker.Instance.AddJob(job))
            {
                job = null;
                MessageBox.Show(Resource.Warning_QuantError, Resource.Warning_Title, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                CalibrationCurveJob cJob = new CalibrationCurveJob();
                // The curve job takes the compound changes held by the conversion job after AddJob
                // returns. It is named by the standard folder's last path segment.
                cJob.CompoundChanges = job.CompoundChanges;
                cJob.MethodName = System.IO.Path.GetFileName(textBox_MethodFile.Text);
                if (!SingleWorker.Instance.AddJob(cJob))
                {
                    return false;
                }
                // Set only when both jobs have succeeded.
                _bCalibrated = true;
            }
            return true;
        }
        #endregion

        #region Miscellaneous Functions

        private void DMRMCalibration_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens the acquisition help file under AcqHome at a fixed topic.
            string helpfile_path = MSEnvironment.AcqHome + @"Help\EN-US\acq.chm";
            System.Windows.Forms.Help.ShowHelp(this, helpfile_path, HelpNavigator.TopicId, "56738");
        }
        #endregion
    }
}
