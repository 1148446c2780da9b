/*
 * Edits and runs a source-parameter sweep for a mass spectrometer method. The form's fields and
 * grid are filled from a saved setting when the form loads, and Save writes them back to the same
 * file. Run reads the checked grid rows and validates them. It turns each row into a list of
 * values, has MethodGenerator write one method per value, builds a worklist of waits and replicate
 * runs, and hands it to the study manager. CommonItems is the singleton shared by these steps: it
 * carries the customer home from load to save, and the project folder into the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;

namespace WinFormGrid
{
    /// <summary>
    /// The optimizer's main window: the template method, the project (study) folder, the sample, and a
    /// grid of parameter settings, one row a parameter (columns in the order MainFormAccessor reads them).
    /// Run makes one method per value of each checked row, a worklist of them, and submits it as a study.
    /// </summary>
    public class MainForm : Form
    {
        // The grid's rows name the parameters as the user sees them; the methods name them by these IDs.
        static readonly Dictionary<string, string> ParameterIds = new Dictionary<string, string>
        {
            { "High Pressure RF", "RF" }, { "Low Pressure RF", "RF" }, { "Sheath Gas Temp", "SheathGasHeater" },
            { "Sheath Gas Flow", "SheathGasFlow" }, { "Gas Temp", "DGasHeater" }, { "Gas Flow", "DGasFlow" },
            { "Nebulizer", "NebulizerPressure" }, { "Capillary", "VCap" }, { "Nozzle Voltage", "VCharging" }
        };

        public readonly DataGridView gridParams = new DataGridView();
        public readonly TextBox txtTemplateMethod = new TextBox();
        public readonly TextBox txtProjectDir = new TextBox();
        public readonly TextBox txtSampleName = new TextBox();
        public readonly TextBox txtSamplePosition = new TextBox();
        readonly Label lblMethodInfo = new Label();
        /// <summary>
        /// Set by LoadSetting and reused by SaveSetting, so a save writes back to the file that was
        /// last loaded.
        /// </summary>
        string settingFileName = string.Empty;

        public MainForm()
        {
            Text = "Source Optimizer";
            Width = 900;
            Height = 520;

            TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddField(fields, "Template method", txtTemplateMethod);
            AddField(fields, "Project folder", txtProjectDir);
            AddField(fields, "Sample name", txtSampleName);
            AddField(fields, "Sample position", txtSamplePosition);
            lblMethodInfo.AutoSize = true;
            fields.Controls.Add(lblMethodInfo, 1, 4);
            // The method summary is refreshed whenever the template box loses focus, as well as
            // after a load.
            txtTemplateMethod.Leave += delegate { ShowMethodInfo(); };

            gridParams.Dock = DockStyle.Fill;
            gridParams.AllowUserToAddRows = false;
            gridParams.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Use" });
            foreach (string header in new[] { "Parameter", "Pre-wait (min)", "Replicates", "Wait (min)", "Start", "End", "Step size" })
                gridParams.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header });
            // Column 0 is the Use checkbox; the parameter name in column 1 comes from the setting
            // and is not editable.
            gridParams.Columns[1].ReadOnly = true;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            Button btnSave = new Button { Text = "Save Setting", AutoSize = true };
            btnSave.Click += delegate { Report(SaveSetting); };
            Button btnRun = new Button { Text = "Run", AutoSize = true };
            // RunOptimization's summary is shown only when it returns; any exception goes to
            // Report's error box instead.
            btnRun.Click += delegate { Report(() => MessageBox.Show(RunOptimization(), Text)); };
            buttons.Controls.Add(btnSave);
            buttons.Controls.Add(btnRun);

            Controls.Add(gridParams);
            Controls.Add(fields);
            Controls.Add(buttons);
            // Loading happens on the form's Load event, so a bad setting file shows an error but
            // still opens an empty form.
            Load += delegate { Report(LoadSetting); };
        }

        static void AddField(TableLayoutPanel panel, string label, TextBox box)
        {
            box.Dock = DockStyle.Fill;
            panel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(box);
        }

        /// <summary>
        /// Shared by every button and the Load handler, so a failing step shows its exception
        /// message instead of ending the application.
        /// </summary>
        static void Report(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Source Optimizer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void ShowMethodInfo()
        {
            string method = txtTemplateMethod.Text.Trim();
            // A template method is a folder, so the scan type and version are shown only for an
            // existing directory; otherwise the label is cleared.
            lblMethodInfo.Text = Directory.Exists(method) ? string.Format("Scan type: {0}, method version: {1}",
                MainFormAccessor.GetMethodScanType(method), MainFormAccessor.GetMethodVersion(method)) : string.Empty;
        }

        /// <summary>Reads the last setting (or the default one) under the customer home into the fields and the grid.</summary>
        public void LoadSetting()
        {
            // The customer home must be stored in CommonItems before the last-setting lookup, and
            // SaveSetting reads it again later.
            CommonItems.GetInstance().customerHome = new PelriBex().GetCustomerHome();
            settingFileName = MainFormAccessor.GetLastSettingFileName(CommonItems.GetInstance().customerHome);
            SourceOptimizerSetting setting = MainFormAccessor.GetConfigObjFromFile(settingFileName);
            // The file name is kept even when no setting object comes back, so a later save still
            // targets it.
            if (setting == null)
                return;
            SourceOptSetupInfo setup = setting.SetupInfo ?? new SourceOptSetupInfo();
            // Missing parts are replaced by empty strings because Path.Combine throws on null;
            // SaveSetting splits these paths back apart.
            txtTemplateMethod.Text = Path.Combine(setup.MathodDirectory ?? string.Empty, setup.MethodName ?? string.Empty);
            txtProjectDir.Text = Path.Combine(setup.ProjectDirectory ?? string.Empty, setup.ProjectName ?? string.Empty);
            txtSampleName.Text = setup.SampleName;
            txtSamplePosition.Text = setup.SamplePosition;
            List<ParamSettingInfo> rows = new List<ParamSettingInfo>();
            // A setting without a table or row list loads as an empty grid.
            foreach (SourceOptRow row in (setting.Table != null ? setting.Table.RowList : null) ?? new List<SourceOptRow>())
                rows.Add(new ParamSettingInfo { bChecked = row.IsChecked, sType = row.Type, dPreWait = row.PreWaitTime, sRepeats = row.Replicate.ToString(),
                    dWait = row.WaitTime, bPumpOff = row.PupmpOff, sStartVal = row.StartValue.ToString(), sEndVal = row.EndValue.ToString(), sSteps = row.StepSize.ToString() });
            // The grid is cleared first so that reloading replaces the rows instead of appending
            // to them.
            gridParams.Rows.Clear();
            // A readonly field cannot be passed by ref outside the constructor, so a local copy is
            // passed instead.
            DataGridView grid = gridParams;
            MainFormAccessor.ParameterListToGridView(rows, ref grid);
            ShowMethodInfo();
        }

        /// <summary>Writes the fields and the grid to the current setting file and records it as the last setting.</summary>
        public void SaveSetting()
        {
            List<ParamSettingInfo> rows;
            MainFormAccessor.GridViewToParameterList(out rows, gridParams);
            SourceOptimizerSetting setting = new SourceOptimizerSetting
            {
                Table = new SourceOptimizerSettingTable { RowList = new List<SourceOptRow>() },
                SetupInfo = new SourceOptSetupInfo
                {
                    MethodName = Path.GetFileName(txtTemplateMethod.Text.Trim()), MathodDirectory = Path.GetDirectoryName(txtTemplateMethod.Text.Trim()),
                    ProjectName = Path.GetFileName(txtProjectDir.Text.Trim()), ProjectDirectory = Path.GetDirectoryName(txtProjectDir.Text.Trim()),
                    SampleName = txtSampleName.Text, SamplePosition = txtSamplePosition.Text
                }
            };
            foreach (ParamSettingInfo row in rows)
                setting.Table.RowList.Add(new SourceOptRow { IsChecked = row.bChecked, Type = row.sType, PreWaitTime = row.dPreWait, Replicate = ToInt(row.sRepeats),
                    WaitTime = row.dWait, PupmpOff = row.bPumpOff, StartValue = ToInt(row.sStartVal), EndValue = ToInt(row.sEndVal), StepSize = ToInt(row.sSteps) });
            // The setting is written before it is recorded as the last one, so the record only
            // points at a file that was just saved.
            MainFormAccessor.SaveConfigObjToFile(setting, settingFileName);
            MainFormAccessor.SetSettingToFile(CommonItems.GetInstance().customerHome, settingFileName);
        }

        /// <summary>
        /// Text that does not parse becomes 0, and decimals are truncated toward zero, so "2.7"
        /// gives 2 and "-1.5" gives -1.
        /// </summary>
        static int ToInt(string value)
        {
            decimal result;
            decimal.TryParse(value, out result);
            return (int)result;
        }

        /// <summary>
        /// Checks the input, makes the methods of each checked row in the project's methods folder, the worklist
        /// in its system folder, and submits and starts the study; returns what was submitted.
        /// </summary>
        public string RunOptimization()
        {
            string template = txtTemplateMethod.Text.Trim();
            string project = txtProjectDir.Text.Trim();
            string position = txtSamplePosition.Text.Trim();
            string error;
            // The instrument model is read first because the validator is set to it, and the model
            // also decides the generator's mode below.
            string model = VoyEngineManager.GetEngineManager().GetInstrumentModel();
            Validator.SetSystemType(model);
            List<ParamSettingInfo> settings;
            MainFormAccessor.GridViewToParameterList(out settings, gridParams);
            settings = settings.FindAll(s => s.bChecked);
            // The checks short-circuit, so the exception carries the first failing check's
            // message; an empty sample position skips its check.
            if (!Validator.ValidateItem(eValidateType.eTemplateMethod, template, out error) ||
                !Validator.ValidateItem(eValidateType.eSameProjectNmae, project, out error) ||
                (position.Length > 0 && !Validator.ValidateItem(eValidateType.eSamplePosition, position, out error)))
                throw new Exception(error);
            if (settings.Count == 0)
                throw new Exception("Please check at least one parameter.");
            // Every row is validated before ParameterValues, whose double.Parse calls would
            // otherwise throw on bad grid text.
            foreach (ParamSettingInfo setting in settings)
                if (!Validator.ValidateItem(eValidateType.eParameterSetting, setting, out error))
                    throw new Exception(setting.sType + ": " + error);

            // values[i] belongs to settings[i]; the loops below depend on that index pairing.
            List<List<ParamInfo>> values = settings.ConvertAll(s => ParameterValues(s, template));
            List<string> sheathGasFlows = new List<string>();
            // Sheath gas flow values from every such row are validated together against the
            // template.
            for (int i = 0; i < settings.Count; i++)
                if (settings[i].sType == "Sheath Gas Flow")
                    values[i].ForEach(p => sheathGasFlows.Add(p.PosValue.ToString()));
            if (sheathGasFlows.Count > 0 && !Validator.ValidateSGF(template, sheathGasFlows, out error))
                throw new Exception(error);

            CommonItems common = CommonItems.GetInstance();
            common.projectDir = project;
            // CreateDirectory does nothing when a folder already exists, so rerunning into the
            // same project is not an error.
            string methodsDir = Path.Combine(project, common.studyMETHODS);
            Directory.CreateDirectory(methodsDir);
            Directory.CreateDirectory(Path.Combine(project, common.studySYSTEM));
            MethodGenerator generator = new MethodGenerator(model == "6490");
            string baseName = Path.GetFileNameWithoutExtension(template);
            List<WkSampleInfo> samples = new List<WkSampleInfo>();
            for (int i = 0; i < settings.Count; i++)
            {
                // The method path built below must match the name the generator gives each value,
                // which is the template name plus the value's suffix.
                generator.CreateMethodsFromTemplateMethod(template, methodsDir, values[i]);
                // For each value of each row, an optional wait entry is followed by the replicate
                // runs. For example, values 10 and 20 with 2 replicates and a 1-minute wait give
                // wait, run, run, wait, run, run, plus one pre-wait first if the first row has
                // one.
                int repeats = int.Parse(settings[i].sRepeats);
                foreach (ParamInfo value in values[i])
                {
                    string method = Path.Combine(methodsDir, baseName + value.sPofix + ".m");
                    // The worklist's one pre-wait comes first: the first method is loaded and waited on before any sample.
                    if (samples.Count == 0 && settings[i].dPreWait > 0)
                        samples.Add(new WkSampleInfo { sMethod = method, dPreWaitTime = settings[i].dPreWait });
                    if (settings[i].dWait > 0)
                        samples.Add(new WkSampleInfo { sMethod = method, dWaitTime = settings[i].dWait });
                    // Replicates are numbered from 1, so the data files of value 10 for gas flow
                    // are named template_DGasFlow_10-1.d, template_DGasFlow_10-2.d and so on.
                    for (int r = 1; r <= repeats; r++)
                        samples.Add(new WkSampleInfo { sMethod = method, sSampleName = txtSampleName.Text, sSamplePos = position, sSampleType = "Sample",
                            bPumpOff = settings[i].bPumpOff, sDataFile = Path.Combine(project, baseName + value.sPofix + "-" + r + ".d") });
                }
            }

            WorklistGenerator worklist = new WorklistGenerator();
            // The worklist must be created first, because its saved name, sample count and wait
            // times are read in the calls that follow.
            worklist.CreateWorklistFromWkInfoList(common.customerHome, project, samples);
            VoyStudyManagerAccessor study = new VoyStudyManagerAccessor();
            study.SetSamplePlateLocation(position);
            study.SetWaitTineInWorklist(worklist.GetTotalScriptWaitTimeinWorklist());
            study.SubmitWorklistToStudyManager(project, worklist.savedWorklistName, worklist.numSamplesInWorklist);
            // The study is submitted before the study manager is launched and the run is started.
            study.LaunchStudyManager();
            study.StartStudyRun();
            return string.Format("The study {0} was submitted: {1} jobs, estimated run time {2} min.", project,
                worklist.numSamplesInWorklist, worklist.GetWorklistSampleRunEstimatedTime());
        }

        /// <summary>
        /// One value from start to end by the step size (one value when the step is 0); each names its method by a
        /// suffix of the parameter and the value. An RF row keeps the template's other RF voltage.
        /// </summary>
        static List<ParamInfo> ParameterValues(ParamSettingInfo setting, string template)
        {
            // The grid text is parsed with the current culture. The suffix is written with the
            // invariant culture, so the file names always use a dot as the decimal point.
            double start = double.Parse(setting.sStartVal), end = double.Parse(setting.sEndVal), step = double.Parse(setting.sSteps);
            string id = ParameterIds[setting.sType];
            bool highRF = setting.sType == "High Pressure RF";
            // For an RF row the other funnel voltage is read from the template: a high-pressure
            // row reads the low-pressure value, and a low-pressure row reads the high-pressure
            // value.
            double otherRF = id == "RF" ? FunnelVoltage(template, highRF ? "funnelRFVoltageLP" : "funnelRFVoltageHP") : 0;
            List<ParamInfo> values = new List<ParamInfo>();
            // Start 10, end 30 and step 10 give 10, 20 and 30. When start is greater than end, the
            // result is empty.
            for (double value = start; value <= end; value += step)
            {
                ParamInfo info = new ParamInfo { sName = id, PosValue = value, NegValue = value, updateParity = ParamInfo.EParity.BOTH };
                // Suffixes look like "_DGasFlow_5" or, for the high-pressure RF row, "_HPRF_100";
                // the HP and LP prefixes keep the two RF sweeps' method names apart.
                info.sPofix = "_" + (id == "RF" ? (highRF ? "HP" : "LP") : string.Empty) + id + "_" + value.ToString(CultureInfo.InvariantCulture);
                if (id == "RF")
                {
                    // PosValue always carries the high-pressure voltage and Pos1Value the
                    // low-pressure one, so only the swept voltage changes between methods.
                    info.PosValue = highRF ? value : otherRF;
                    info.Pos1Value = highRF ? otherRF : value;
                }
                values.Add(info);
                // A zero or negative step stops after the first value, since the loop would
                // otherwise never reach the end.
                if (step <= 0)
                    break;
            }
            return values;
        }

        static double FunnelVoltage(string method, string name)
        {
            // Setting XmlResolver to null stops the loader from fetching any external resources
            // the file refers to.
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.Load(Path.Combine(method, "192_1.xml"));
            // The search takes the first element with that name anywhere in the file; when none
            // exists the voltage is taken as 0.
            XmlNode node = doc.SelectSingleNode("//" + name);
            return node == null ? 0 : double.Parse(node.InnerText, CultureInfo.InvariantCulture);
        }
    }
}
