/*
 * Loads a Dynamic MRM acquisition method into a grid with one row per scan segment, schedules it,
 * and lets the user review or split it. PopulateTable parses the XML into the DynamicMRMMethod
 * table. RescheduleMRMs feeds the rows of one method ID to a DMRMScheduler and, when splitting is
 * on, moves rows to new method IDs. ScheduleDynamicMRMs then filters the grid to the current part
 * and redraws the plot, statistics and average dwell. Most option controls update dmrmOptions and
 * rerun PopulateTable on the stored _qqqMethod text, which rebuilds everything. SaveMethods and
 * btnAddCompounds build method XML through CombineXML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Globalization;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using Agilent.MassSpectrometry.DataAnalysis.AcqDataReader;

using System.Runtime.InteropServices;
using Filesystem = Agilent.MassSpectrometry.Workflow.Utility.Filesystem;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    internal partial class DMRMEditorForm : Form
    {
        /// <summary>
        /// Every transition is added to and looked up in the scheduler under this single time
        /// segment ID. PopulateTable already folds the time segment number into each row ID, so IDs
        /// stay distinct across time segments without a second key.
        /// </summary>
        const int FIXED_TIMESEGMENTID = 1;
        /// <summary>
        /// Section name under which window size, per-column layout, extra compound tags and the
        /// DMRMOptions values are read from and written to XmlSetting.
        /// </summary>
        const string settingSection = "DMRMEditor";

        /// <summary>
        /// Recreated by every PopulateTable call. It holds the transitions of only one method ID at
        /// a time, because RescheduleMRMs empties it before adding rows. Handlers that read it
        /// (charts, statistics, dwell) assume a method has been loaded.
        /// </summary>
        DMRMScheduler dmrmScheduler;
        /// <summary>
        /// Created in the constructor. FormClosing writes to it only when it is non-null, so a
        /// failed construction skips saving.
        /// </summary>
        XmlSetting _settings;

        /// <summary>
        /// OuterXml of the last loaded method. Option handlers pass it back into
        /// PopulateTable(string), which loads it as XML text because it is not a folder holding
        /// 192_1.xml. It is set to empty when loading fails.
        /// </summary>
        string _qqqMethod;
        bool _faimsSupported;
        /// <summary>
        /// One-based split part being shown. PopulateTable resets it to 1, and the split selector
        /// sets it to its index plus one.
        /// </summary>
        int _currentMethodID; // only used when split method is enabled
        /// <summary>
        /// Taken from the first scan segment only. It decides whether trigger columns can be shown,
        /// how the Sort menu orders rows, and whether secondary rows get disabled.
        /// </summary>
        bool isTriggered;
        /// <summary>
        /// Maps the display name from SplitMethodInfo.StringID(n) to method ID n. Its Count is the
        /// number of split parts, so a count above 1 turns on the move-to-part context menu and
        /// SaveMethods. Each PopulateTable call restarts it with a single entry for part 1.
        /// </summary>
        private Dictionary<string, int> _splitMethodMap;
        /// <summary>
        /// The ISTD and group tags, plus any tags from the "Tag" setting. moveCompoundsWithSameTag
        /// groups rows that share a key under any of these tags, so they land in the same split
        /// part.
        /// </summary>
        private List<string> tags;

        // the two options below shares same statistics and chart    
        // 1) split equally where maxConcurrent = Total number of MRMs / number of methods
        // 2) split by minimum dwell time where maxConcurrentMRMs = total cycle time / (maxConcurrents * minDwellTime)

        DMRMOptions dmrmOptions = new DMRMOptions();
        /// <summary>
        /// Column keys that are hidden and left out of the header menu when the loaded method is
        /// not triggered.
        /// </summary>
        List<string> triggerColumns = new List<string>() { "IsTrigger", "IsPrimary", "TriggerEntrance", "TriggerDelay", "TriggerWindow", "Threshold" };
        /// <summary>
        /// Column keys left out of the header menu when FAIMS is not supported.
        /// </summary>
        List<string> faimsColumns = new List<string>() { "FaimsCF", "FaimsDF" };

        /// <summary>
        /// Folder of the loaded method. SaveMethods copies it once for each split part and builds
        /// the part names from its file name.
        /// </summary>
        string _methodPath;

        #region Properties

        /// <summary>
        /// Set by the caller before saving split methods. An empty file name makes SaveMethods fall
        /// back to "Unknown.m".
        /// </summary>
        public string MethodPath
        {
            get { return _methodPath; }
            set { _methodPath = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Opens the editor with FAIMS columns and values turned off.
        /// </summary>
        public DMRMEditorForm()
            : this(false)
        {
        }
        /// <summary>
        /// Builds the controls and then copies saved options into them. Several of these
        /// assignments raise change handlers wired in InitializeComponent, and those handlers call
        /// PopulateTable before any method is loaded. PopulateTable(string) returns false when it
        /// cannot load its text, so those calls leave the grid empty. txtCycleTime is left blank on
        /// purpose, so the first real load takes the cycle time from the method file.
        /// </summary>
        public DMRMEditorForm(bool faimsSupported)
        {
            InitializeComponent();

            try
            {
                // Settings must exist before any value below is read from them.
                _settings = new XmlSetting();

                ultraGridScanSegments.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
                // The grid is bound to the table's DefaultView because ScheduleDynamicMRMs limits
                // the visible rows by setting RowFilter on that same view.
                ultraGridScanSegments.DataSource = dataSet.DynamicMRMMethod.DefaultView;

                dmrmOptions.Load(_settings);

                Size newSize = Size;
                // -1 is the "not stored" default. Only positive stored widths and heights replace
                // the designer size, so a first run keeps 1179 x 866.
                int value = _settings.GetIntValue(settingSection, "Width", -1);
                if (value > 0)
                {
                    newSize.Width = value;
                }
                value = _settings.GetIntValue(settingSection, "Height", -1);
                if (value > 0)
                {
                    newSize.Height = value;
                }
                Size = newSize;

                // retention times window
                rbPrimariesOnly.Checked = dmrmOptions.PrimariesOnly;
                // Both radio buttons sit in the same group box. Setting them this way keeps
                // exactly one checked, and only rbPrimariesOnly has a handler that pushes the
                // choice back into the options.
                rbAllTransitions.Checked = !dmrmOptions.PrimariesOnly;

                // tags used when collapsing similar compound names
                tags = new List<string>();
                tags.Add(CompoundNamingConventions.COMPOUNDNAME_TAG_ISTD);
                tags.Add(CompoundNamingConventions.COMPOUNDNAME_TAG_GROUP);

                string tag = _settings.GetStringValue(settingSection, "Tag", string.Empty);
                if (tag.Length > 0)
                {
                    // Extra tags may be separated by comma, semicolon or slash. For example
                    // "A,B;;C" splits into "A", "B", "", "C". The empty piece is skipped, so three
                    // tags are added after the two built-in ones.
                    string[] newTags = tag.Split(',', ';', '/');
                    foreach (string eachTag in newTags)
                    {
                        if (eachTag.Length > 0)
                            tags.Add(eachTag);
                    }
                }

                //retention time override
                chkOverrideRT.Checked = false;
                // The override starts unchecked on every open, even though the window value itself
                // is restored.
                txtOverrideRT.Text = dmrmOptions.RetentionTimeWindow.ToString();

                // minimum data points option
                if (dmrmOptions.CheckMinimumDataPoint)
                    chkMinPts.Checked = true;
                txtMinPts.Text = dmrmOptions.MinimumDataPoint.ToString();

                //chart plot type
                cmbPlotType.Items.Add(Resource.plotType_Concurrent.ToString());
                cmbPlotType.Items.Add(Resource.plotType_DwellTime.ToString());
                cmbPlotType.Items.Add(Resource.plotType_MRMDwellTime.ToString());
                // Item order matters: Reset Default selects Items[0] expecting the concurrent-MRM
                // plot. Selecting an item here raises cmbPlotType_SelectedIndexChanged, which
                // stores the type back into the options and redraws.
                switch (dmrmOptions.PlotType)
                {
                    case DMRMOptions.PLOTTYPE.plotType_DwellTime:
                        cmbPlotType.SelectedItem = Resource.plotType_DwellTime;
                        break;
                    case DMRMOptions.PLOTTYPE.plotType_MRMDwellTime:
                        cmbPlotType.Text = Resource.plotType_MRMDwellTime.ToString();
                        break;
                    default:
                        cmbPlotType.SelectedItem = Resource.plotType_Concurrent;
                        break;

                }

                //chart selection based on click
                if (dmrmOptions.PlotClickSelectType == DMRMOptions.PLOTCLICKSELECT.plotClickSelect_Scheduled)
                    chkClickSelect.Checked = true;

                // split method
                chkSplitMethod.Checked = false;
                // The equal split must stay at index 0, because Reset Default selects Items[0] for
                // it.
                cmbSplitBy.Items.Add(Resource.splitType_EquallyTo.ToString());
                cmbSplitBy.Items.Add(Resource.splitType_MaxConcurrentMRM.ToString());
                cmbSplitBy.Items.Add(Resource.splitType_MinDwellTime.ToString());
                switch (dmrmOptions.SplitType)
                {
                    case DMRMOptions.SPLITTYPE.splitType_MaxConcurrentMRM:
                        cmbSplitBy.Text = Resource.splitType_MaxConcurrentMRM.ToString();
                        break;
                    case DMRMOptions.SPLITTYPE.splitType_MinDwellTime:
                        cmbSplitBy.Text = Resource.splitType_MinDwellTime.ToString();
                        break;
                    default:
                        cmbSplitBy.Text = Resource.splitType_EquallyTo.ToString();
                        break;
                }
                // Each Tag records the last accepted text. The matching Validating handlers return
                // at once when Text still equals Tag, so leaving the box without an edit does not
                // reload the method.
                txtNumMethods.Text = dmrmOptions.NumberofNewMethods.ToString();
                txtNumMethods.Tag = txtNumMethods.Text;
                txtMinDwell.Text = dmrmOptions.MinimumDwellTime.ToString();
                txtMinDwell.Tag = txtMinDwell.Text;
                txtMaxMRMs.Text = dmrmOptions.MaximumConcurrentMRMs.ToString();
                txtMaxMRMs.Tag = txtMaxMRMs.Text;

                // Read by PopulateTable to decide whether faimsCV and faimsDV are parsed, and by
                // the header menu and Reset Default to decide whether FAIMS columns are offered.
                FAIMSSupported = faimsSupported;
            }
            catch (Exception ex)
            {
                // Any failure above is reported but not rethrown, so the form still opens with
                // whatever settings were applied before the exception.
                MessageBox.Show("Exception = " + ex.Message);
            }
        }

        #endregion

        #region Data Population for Viewer

        /// <summary>
        /// Accepts either a method folder that contains 192_1.xml or the XML text itself. The
        /// folder test comes first, so a stored XML string falls through to LoadXml. Any load
        /// failure clears _qqqMethod and returns false without touching the current table.
        /// </summary>
        public bool PopulateTable(string qqqMethod)
        {
            XmlDocument methodXml;
            try
            {
                methodXml = new XmlDocument();
                // A null resolver stops the XML loader from fetching external DTDs or entities
                // while it parses the method.
                methodXml.XmlResolver = null;
                if (File.Exists(qqqMethod + "\\192_1.xml"))
                {
                    methodXml.Load(qqqMethod + "\\192_1.xml");
                }
                else
                {
                    methodXml.LoadXml(qqqMethod);
                }
            }
            catch
            {
                _qqqMethod = string.Empty;
                return false;
            }

            return PopulateTable(methodXml);
        }

        /// <summary>
        /// Rebuilds everything from a parsed method. It returns false when no scan type is present,
        /// and returns false with a message when the first scan segment is not DynamicMRM.
        /// Otherwise it refills the table, works out the cycle time, resets the split map,
        /// schedules (possibly splitting), refreshes views and checks, and returns true. Parse
        /// errors in any scan segment propagate to the caller.
        /// </summary>
        public bool PopulateTable(XmlDocument methodXml)
        {
            XmlNode scanTypeNode = methodXml.SelectSingleNode("//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scanType");
            if (scanTypeNode == null)
                return false;
            if (scanTypeNode.InnerText != "DynamicMRM")
            {
                MessageBox.Show(this, Resource.Error_OnlyDMRM, Resource.Error_Title); 
                return false;
            }

            try
            {
                // A fresh scheduler picks up the current cycle time and minimum dwell, so edits to
                // either take effect on reload.
                dmrmScheduler = null;
                dmrmScheduler = new DMRMScheduler();
                dmrmScheduler.CycleTime = dmrmOptions.CycleTime;
                dmrmScheduler.MinAllowsDwellTime = dmrmOptions.MinimumDwellTime;

                // Every reload returns the view to part 1, whichever part was selected before.
                _currentMethodID = 1;
                // The serialized text lets later option changes reload the same content through
                // PopulateTable(string), including after compounds have been merged in.
                _qqqMethod = methodXml.OuterXml;

                // Clearing drops all MethodID reassignments from a previous split, so splitting
                // always starts with every row in part 1.
                dataSet.DynamicMRMMethod.Clear();
                XmlNodeList scanSegmentList = methodXml.SelectNodes("//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment");

                XmlNode firstScanSeg = scanSegmentList.Item(0);
                isTriggered = Convert.ToBoolean(firstScanSeg.SelectSingleNode("isTriggeredMRM").InnerText);
                // This must follow the isTriggered assignment, because loadHeaderConfiguration
                // hides or forces trigger columns based on it.
                loadHeaderConfiguration();

                Convert.ToInt16(firstScanSeg.SelectSingleNode("numtMRMRepeats").InnerText);
                // Only the first scan segment that has a scheduledSetting supplies the
                // MinCycleTime parsed after the loop.
                string scheduledSetting = string.Empty;

                // used for filter and error checking
                cmbCompoundGroup.Items.Clear();
                // "(All)" sits at index 0 in both filter lists. The filter handlers treat it as
                // "no filter", and Reset Default selects index 0.
                cmbCompoundGroup.Items.Add("(All)");
                cmbCompound.Items.Clear();
                cmbCompound.Items.Add("(All)");
                foreach (XmlNode scanSegmentNode in scanSegmentList)
                {
                    // Segments with a negative index are skipped and get no row.
                    int scanSegmentIndex = XmlHelper.GetNodeInt(scanSegmentNode, "index");
                    if (scanSegmentIndex < 0)
                        continue;
                    // The time segment index is read two levels up, from the timeSegment that owns
                    // this scan segment.
                    int timeSegmentIndex = XmlHelper.GetNodeInt(scanSegmentNode, "../../index");
                    if (scanSegmentIndex < 0)
                        continue;

                    // Makes IDs unique across time segments. With N as
                    // SCANSEGMENTS_PER_TIMESEGMENT, scan segment 3 of time segment 2 becomes N +
                    // 3. CombineXML numbers segments in blocks of the same size, so saved and
                    // merged methods map back to the same IDs.
                    scanSegmentIndex += MSEnvironment.SCANSEGMENTS_PER_TIMESEGMENT * (timeSegmentIndex - 1);

                    string polarity = scanSegmentNode.SelectSingleNode("ionPolarity").InnerText;
                    double scheduledTime = Convert.ToDouble(scanSegmentNode.SelectSingleNode("scheduledTime").InnerText);
                    double timeWindow = Convert.ToDouble(scanSegmentNode.SelectSingleNode("timeWindow").InnerText);
                    if (scheduledSetting.Length <= 0)
                        scheduledSetting = scanSegmentNode.SelectSingleNode("scheduledSetting").InnerText;

                    // Only the first scanElement of each scan segment is read. Each segment
                    // therefore yields exactly one transition row.
                    XmlNode scanElementNode = scanSegmentNode.SelectSingleNode("scanElements/scanElement");
                    // Trigger values are read even for methods that are not triggered, so every
                    // scan element must carry a triggerMRMInfo node with these children or the
                    // load throws.
                    XmlNode triggerMRMInfoNode = scanElementNode.SelectSingleNode("triggerMRMInfo");

                    bool isISTD = Convert.ToBoolean(scanElementNode.SelectSingleNode("isISTD").InnerText);

                    string compoundGroup = scanElementNode.SelectSingleNode("compoundGroup").InnerText;
                    // Builds the distinct group and compound lists that drive the filter combo
                    // boxes.
                    if (!cmbCompoundGroup.Items.Contains(compoundGroup))
                        cmbCompoundGroup.Items.Add(compoundGroup);

                    string compoundName = scanElementNode.SelectSingleNode("compoundName").InnerText;
                    if (!cmbCompound.Items.Contains(compoundName))
                        cmbCompound.Items.Add(compoundName);

                    // Resetting both filters to "(All)" clears any column filter left from a
                    // previous load, so the whole new table is visible.
                    cmbCompoundGroup.SelectedIndex = 0;
                    cmbCompound.SelectedIndex = 0;

                    string ms1Res = scanElementNode.SelectSingleNode("ms1Res").InnerText;
                    string ms2Res = scanElementNode.SelectSingleNode("ms2Res").InnerText;
                    double precursorIon = Convert.ToDouble(scanElementNode.SelectSingleNode("ms1LowMz").InnerText);
                    double productIon = Convert.ToDouble(scanElementNode.SelectSingleNode("ms2LowMz").InnerText);

                    bool isPrimaryMRM = Convert.ToBoolean(scanElementNode.SelectSingleNode("isPrimaryMRM").InnerText);
                    bool isTriggerMRM = Convert.ToBoolean(scanElementNode.SelectSingleNode("isTriggerMRM").InnerText);
                    double triggerThreahold = Convert.ToDouble(triggerMRMInfoNode.SelectSingleNode("triggerMRMThreshold").InnerText);
                    int entranceDelay = Convert.ToInt32(triggerMRMInfoNode.SelectSingleNode("triggerEntranceDelayTime").InnerText);
                    int triggerDelay = Convert.ToInt32(triggerMRMInfoNode.SelectSingleNode("triggerDelayTime").InnerText);
                    double triggerWindow = Convert.ToDouble(triggerMRMInfoNode.SelectSingleNode("triggerWindow").InnerText);

                    double cellAcceleratorVoltage = Convert.ToDouble(scanElementNode.SelectSingleNode("cellAccVoltage").InnerText);
                    double fragmentorVoltage = Convert.ToDouble(scanElementNode.SelectSingleNode("fragmentor").InnerText);
                    double collisionEnergy = Convert.ToDouble(scanElementNode.SelectSingleNode("collisionEnergy").InnerText);

                    // FAIMS voltages stay 0 when FAIMS is unsupported, so those nodes are not
                    // required.
                    double compensationVoltage = 0.0;
                    double dispersionVoltage = 0.0;

                    if (FAIMSSupported)
                    {
                        compensationVoltage = Convert.ToDouble(scanElementNode.SelectSingleNode("faimsCV").InnerText);
                        dispersionVoltage = Convert.ToDouble(scanElementNode.SelectSingleNode("faimsDV").InnerText);
                    }

                    // The override replaces the stored window in the table itself. The grid, the
                    // data-point check and plot-click selection all see the overridden value, not
                    // only the scheduler.
                    if (dmrmOptions.RetentionTimeWindowOverride)
                    {
                        timeWindow = dmrmOptions.RetentionTimeWindow;
                    }

                    // The new row gets the computed ID, an average dwell of 0 (filled by
                    // UpdateDwellTime) and method ID 1. FindByID later looks rows up by this ID.
                    dataSet.DynamicMRMMethod.AddDynamicMRMMethodRow(scanSegmentIndex, compoundGroup, compoundName, isISTD,
                        precursorIon, ms1Res, productIon, ms2Res, scheduledTime,
                        timeWindow, isPrimaryMRM, isTriggerMRM, entranceDelay, triggerDelay, triggerWindow, triggerThreahold, fragmentorVoltage, collisionEnergy, cellAcceleratorVoltage,
                        compensationVoltage, dispersionVoltage, polarity, 0.0, _currentMethodID);
                }
                // Marks the freshly loaded rows as unchanged, so later MethodID edits are the only
                // pending changes.
                dataSet.AcceptChanges();

                double cycleTime = dmrmScheduler.CycleTime;

                // For example "MinCycleTime=500" splits into "MinCycleTime" and "500", giving 500.
                // The loop stops one before the end, so a key in the last position with no value
                // after it is ignored. CombineXML writes exactly this form into every segment.
                string[] keysValue = scheduledSetting.Split('=', ',', ';', '|');
                for (int i = 0; i < keysValue.Length - 1; i++)
                {
                    if (keysValue[i] == "MinCycleTime")
                    {
                        cycleTime = Convert.ToDouble(keysValue[i + 1]);
                        break;
                    }
                }

                // Only while the cycle-time box is still empty, which is the first load, does the
                // file's MinCycleTime win. After that the value typed by the user and held in
                // dmrmOptions is kept.
                if (txtCycleTime.Text == "")
                {
                    dmrmOptions.CycleTime = cycleTime;
                    dmrmScheduler.CycleTime = cycleTime;
                    txtCycleTime.Text = cycleTime.ToString();
                }

                if (_splitMethodMap != null)
                    _splitMethodMap.Clear();
                // The map restarts with one part, and the option's selection count is set to
                // match.
                _splitMethodMap = new Dictionary<string, int>();
                _splitMethodMap.Add(SplitMethodInfo.StringID(_currentMethodID), 1);
                dmrmOptions.SetSplitMethodsSelections(1);

                // A stored cycle time of 2.0 or less is replaced by the file's value for both the
                // options and the scheduler.
                if (dmrmOptions.CycleTime <= 2.0)
                {
                    dmrmOptions.CycleTime = cycleTime;
                    dmrmScheduler.CycleTime = cycleTime;
                }

                // This first pass may split rows into new method IDs. DisplaySplitMethods then
                // lists the parts, and selecting part 1 there raises the selector handler, which
                // schedules again. ScheduleDynamicMRMs then reschedules part 1 after all moves and
                // refreshes every view.
                RescheduleMRMs(_currentMethodID);

                DisplaySplitMethods(_currentMethodID);
                ScheduleDynamicMRMs();
                // The grid now holds only part 1, so only those rows are checked and coloured.
                CheckScanSegment();

                // Triggered methods only hide trigger cells that do not apply to a row. Other
                // methods also disable non-primary rows.
                if (isTriggered)
                    HideSecondaryCells();
                else
                    DisableSecondaryRows();
            }
            catch (Exception)
            {
                throw;
            }

            return true;

        }

        /// <summary>
        /// Shows or hides the six trigger-related columns together. Reset Default calls it with
        /// false for methods that are not triggered.
        /// </summary>
        void DisplayTriggerColumns(bool bDisplay)
        {
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["isPrimary"].Hidden = !bDisplay;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["isTrigger"].Hidden = !bDisplay;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["Threshold"].Hidden = !bDisplay;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["TriggerWindow"].Hidden = !bDisplay;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["TriggerDelay"].Hidden = !bDisplay;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["TriggerEntrance"].Hidden = !bDisplay;
        }

        /// <summary>
        /// Refreshes everything for _currentMethodID. If the first reschedule adds split parts,
        /// rows have moved and the scheduler holds the last new part, so a second call reloads the
        /// current part. The grid filter, plot, statistics, options and average dwell are then all
        /// updated from that state.
        /// </summary>
        void ScheduleDynamicMRMs()
        {
            int nSplitMthCount = _splitMethodMap.Count;

            RescheduleMRMs(_currentMethodID);
            if (nSplitMthCount != _splitMethodMap.Count)
                RescheduleMRMs(_currentMethodID);  // one more re-schedule if more than one method is created

            // For example, part 2 gives the filter "MethodID = '2'", which limits the bound grid
            // to that part's rows.
            dataSet.DynamicMRMMethod.DefaultView.RowFilter = "MethodID = '" + _currentMethodID.ToString() + "'";
            PopulateCharts();
            PopulateStatistics();
            PopulateOptions();

            UpdateDwellTime();
        }

        /// <summary>
        /// Colours and annotates each row in the grid's current view. It flags a missing retention
        /// time or window, and, when the check is on, a window that yields too few cycles. The
        /// window is in minutes and the cycle time in ms, so points = window * 60000 / cycle. For
        /// example, 1.0 min at 500 ms gives 120 points, which passes a minimum of 64, while 0.5 min
        /// at 500 ms gives 60 and is flagged.
        /// </summary>
        void CheckScanSegment()
        {
            double retentionTime, retentionTimeWindow;
            string qualityMessage;

            foreach (UltraGridRow gridRow in ultraGridScanSegments.Rows)
            {
                qualityMessage = string.Empty;
                // Each row first returns to the grid's normal colour, so flags from an earlier
                // check disappear once their cause is fixed.
                gridRow.Appearance.BackColor = ultraGridScanSegments.DisplayLayout.Appearance.BackColor;
                retentionTime = Convert.ToDouble(gridRow.Cells["RetentionTime"].Value);
                retentionTimeWindow = Convert.ToDouble(gridRow.Cells["RetentionTimeWindow"].Value);

                // Comparing against double.Epsilon catches zero and negative values.
                if (retentionTime < double.Epsilon || retentionTimeWindow < double.Epsilon)
                {
                    gridRow.Appearance.BackColor = System.Drawing.Color.MistyRose;
                    qualityMessage += Resource.Error_NoRetTime;
                }

                if (dmrmOptions.CheckMinimumDataPoint)
                {
                    retentionTimeWindow = Convert.ToDouble(gridRow.Cells["RetentionTimeWindow"].Value);
                    int minPoints = (int)(retentionTimeWindow * 60000.0 / dmrmOptions.CycleTime);
                    if (minPoints < dmrmOptions.MinimumDataPoint)
                    {
                        gridRow.Appearance.BackColor = System.Drawing.Color.MistyRose;
                        qualityMessage += string.Format(Resource.Error_LessDataPoints, dmrmOptions.MinimumDataPoint);
                    }
                }
                // Every message that applies is appended to the tooltip, so one row can show both
                // problems.
                gridRow.ToolTipText = qualityMessage;
            }
        }
    
        /// <summary>
        /// Sets each row's AverageDwell to the mean dwell over all the scheduled pieces of that
        /// transition. For example, pieces of 10 and 20 ms give 15. Rows the scheduler does not
        /// hold, such as other split parts or secondaries when only primaries are scheduled, get no
        /// pieces and keep their previous value.
        /// </summary>
        void UpdateDwellTime()
        {

            int numOfMRMs;
            double totalDwellTime;
            List<DMRMTransition> dmrmTransitions;

            foreach (DataSet.DynamicMRMMethodRow row in dataSet.DynamicMRMMethod.Rows)
            {
                numOfMRMs = 0;
                totalDwellTime = 0.0;

                dmrmTransitions = dmrmScheduler.GetScheduledMRMs(FIXED_TIMESEGMENTID, row.ID);

                foreach (DMRMTransition dt in dmrmTransitions)
                {
                    totalDwellTime += dt.dwell;
                    numOfMRMs++;
                }

                if (numOfMRMs > 0)
                {
                    if (totalDwellTime > 0.0)
                    {
                        row.AverageDwell = totalDwellTime / (double)numOfMRMs;
                    }
                    else
                    {
                        row.AverageDwell = 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the scheduler's values back into the options, so they are saved on closing and
        /// used by the next split calculation.
        /// </summary>
        void PopulateOptions()
        {
            dmrmOptions.CycleTime = dmrmScheduler.CycleTime;
            dmrmOptions.MinimumDwellTime = dmrmScheduler.MinAllowsDwellTime;
        }

        /// <summary>
        /// Rebuilds the statistics table from the scheduler. The third argument becomes the hidden
        /// _error text, which InitializeRow turns into a pink row with a tooltip.
        /// </summary>
        void PopulateStatistics()
        {
            dataSet.DynamicMRMStatistics.Clear();
            dataSet.DynamicMRMStatistics.AddDynamicMRMStatisticsRow(Resource.DMRM_Stat_TotalMRMs, dmrmScheduler.TotalMRMs.ToString(), string.Empty);
            dataSet.DynamicMRMStatistics.AddDynamicMRMStatisticsRow(Resource.DMRM_Stat_MinConcurMRMs, dmrmScheduler.MinConcurrentMRMs.ToString(), string.Empty);

            dataSet.DynamicMRMStatistics.AddDynamicMRMStatisticsRow(Resource.DMRM_Stat_MaxConcurMRMs, dmrmScheduler.MaxConcurrentMRMs.ToString(),
                dmrmScheduler.MaxConcurrentMRMs > dmrmOptions.MaximumConcurrentMRMs ? string.Format(Resource.Error_MinconcurrMRMs, dmrmOptions.MaximumConcurrentMRMs) : string.Empty);
            dataSet.DynamicMRMStatistics.AddDynamicMRMStatisticsRow(Resource.DMRM_Stat_MinDwell, dmrmScheduler.MinDwell.ToString(Resource.DMRM_Format_MS),
                 dmrmScheduler.MinDwell < dmrmScheduler.MinAllowsDwellTime ? string.Format(Resource.Error_Dwell, dmrmScheduler.MinAllowsDwellTime, dmrmScheduler.MaxAllowsDwellTime) : string.Empty);

            dataSet.DynamicMRMStatistics.AddDynamicMRMStatisticsRow(Resource.DMRM_Stat_MaxDwell, dmrmScheduler.MaxDwell.ToString(Resource.DMRM_Format_MS),
                 dmrmScheduler.MaxDwell > dmrmScheduler.MaxAllowsDwellTime ? string.Format(Resource.Error_Dwell, dmrmScheduler.MinAllowsDwellTime, dmrmScheduler.MaxAllowsDwellTime) : string.Empty);

            // The minimum workable cycle time is cycle − (minDwell − allowed minimum) × max
            // concurrent. For example, 500 − (8 − 5) × 40 = 380 ms. When the minimum dwell falls
            // below the allowed value, the result exceeds the cycle time, for example 500 + 2 × 40
            // = 580, and the row is flagged.
            double minCycleTime = dmrmScheduler.CycleTime - (dmrmScheduler.MinDwell - dmrmScheduler.MinAllowsDwellTime) * dmrmScheduler.MaxConcurrentMRMs;
            dataSet.DynamicMRMStatistics.AddDynamicMRMStatisticsRow(Resource.DMRM_Stat_MinCycleTime, minCycleTime.ToString(Resource.DMRM_Format_MS),
                 minCycleTime > dmrmScheduler.CycleTime ? Resource.Error_ShortCycleTime : string.Empty);
        }

        /// <summary>
        /// Redraws the step plot for the chosen type. Scheduler times are divided by 60 so they
        /// plot on the minute scale of the retention time columns. Concurrent and dwell plots draw
        /// one flat step per lookup table, using its first transition's span, so each table is
        /// expected to be non-empty. The per-MRM dwell plot needs an active grid row.
        /// </summary>
        void PopulateCharts()
        {
            stepPlotControl.Clear();
            stepPlotControl.ChangeType(dmrmOptions.PlotType);

            // The plot is still cleared and retyped before this check, so selecting a plot type
            // before any load leaves an empty chart.
            if (dmrmScheduler == null)
                return;

            switch (dmrmOptions.PlotType)
            {
                case DMRMOptions.PLOTTYPE.plotType_Concurrent:
                    List<List<DMRMTransition>> dTables = dmrmScheduler.DMRMLookupTables;
                    foreach (List<DMRMTransition> dt in dTables)
                    {
                        //Note: multiple time ranges
                        stepPlotControl.AddPoint(dt[0].timeStart / 60.0, (double)dt.Count);
                        stepPlotControl.AddPoint(dt[0].timeStop / 60.0, (double)dt.Count);
                    }
                    // The active row's scheduled span is marked on top of the concurrent steps.
                    AddHighlightMRMPeak();
                    break;
                case DMRMOptions.PLOTTYPE.plotType_MRMDwellTime:
                    if (ultraGridScanSegments.ActiveRow != null)
                    {
                        int scansegID = (int)ultraGridScanSegments.ActiveRow.Cells["ID"].Value;

                        List<DMRMTransition> dmrmTransitions = dmrmScheduler.GetScheduledMRMs(FIXED_TIMESEGMENTID, scansegID);
                        foreach (DMRMTransition dt in dmrmTransitions)
                        {
                            stepPlotControl.AddPoint(dt.timeStart / 60.0, dt.dwell);
                            stepPlotControl.AddPoint(dt.timeStop / 60.0, dt.dwell);
                        }
                    }
                    break;
                case DMRMOptions.PLOTTYPE.plotType_DwellTime:
                    List<List<DMRMTransition>> dwTables = dmrmScheduler.DMRMLookupTables;
                    foreach (List<DMRMTransition> dt in dwTables)
                    {
                        //Note: multiple time ranges
                        stepPlotControl.AddPoint(dt[0].timeStart / 60.0, dt[0].dwell);
                        stepPlotControl.AddPoint(dt[0].timeStop / 60.0, dt[0].dwell);
                    }
                    break;
            }

            stepPlotControl.UpdatePlot();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Saves window size, options and column layout into the settings object, then writes it
        /// out. The Save call must come last, or the values set above would not be persisted.
        /// </summary>
        private void DMRMEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_settings != null)
            {
                _settings.SetValue(settingSection, "Width", this.Size.Width);
                _settings.SetValue(settingSection, "Height", this.Size.Height);

                dmrmOptions.Save(_settings);
                saveHeaderConfiguration();//need save all 
                _settings.Save();
            }
        }

        //http://community.infragistics.com/forums/t/24545.aspx
        int HasScrollBarsVisible(UltraGrid ug)
        {
            // Returns bit flags: 1 when a horizontal (column) scrollbar is present and 2 when a
            // vertical (row) scrollbar is present. For example, both present gives 3.
            int ret = 0;

            RowColRegionIntersectionUIElement rcrIntersectionEl = ug.DisplayLayout.ColScrollRegions[0].GetUIElement(ug.DisplayLayout.RowScrollRegions[0]);
            Object el;

            el = rcrIntersectionEl.Parent.GetDescendant(typeof(ColScrollbarUIElement));
            ColScrollbarUIElement colScrollUIEl = el as ColScrollbarUIElement;
            if (colScrollUIEl != null)
            {
                ret = ret + 1;
            }

            el = rcrIntersectionEl.Parent.GetDescendant(typeof(RowScrollbarUIElement));
            RowScrollbarUIElement rowScrollUIEl = el as RowScrollbarUIElement;
            if (rowScrollUIEl != null)
            {
                ret = ret + 2;
            }

            return ret;
        }

        private void ultraGrid_Statistics_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            //'_error' column is hidden; its text is shown as the row tooltip
            if (e.Row.Cells["_error"].Text.Length > 0)
            {
                // Rows with no error text keep the default appearance.
                e.Row.Appearance.BackColor = System.Drawing.Color.LightPink;
                e.Row.ToolTipText = e.Row.Cells["_error"].Text;
            }
        }

        private void ultraGrid_Statistics_Resize(object sender, EventArgs e)
        {
            int ColWidth = ultraGridStatistics.Width - SystemInformation.BorderSize.Width * 2;
            // A result above 1 means the vertical scrollbar flag (2) is set, so its width is taken
            // off.
            if (HasScrollBarsVisible(ultraGridStatistics) > 1)
            {
                ColWidth -= SystemInformation.VerticalScrollBarWidth;
            }
        }

        private void ultraGrid_ScanSegments_AfterRowActivate(object sender, EventArgs e)
        {
            // The per-MRM dwell plot depends on the active row, so it is redrawn. The concurrent
            // plot only needs its highlight moved.
            if (dmrmOptions.PlotType == DMRMOptions.PLOTTYPE.plotType_MRMDwellTime)
                PopulateCharts();

            if (dmrmOptions.PlotType == DMRMOptions.PLOTTYPE.plotType_Concurrent)
                AddHighlightMRMPeak(); //each time active row changes (due to a click) the marker's gone in unzoomed and zoomed plots
        }

        /// <summary>
        /// Picks which context menu the grid will open, before the right-click shows it. A header
        /// gets the column show/hide menu. Selected rows with more than one split part get a
        /// freshly built menu listing the other parts, each with its row count. Everything else
        /// gets the default Layout/Sort menu.
        /// </summary>
        private void ultraGrid_ScanSegments_MouseDown(object sender, MouseEventArgs e)
        {
            UIElement mouseDownElement = ultraGridScanSegments.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            if (mouseDownElement == null || mouseDownElement.Parent == null)
                return;

            // Check to see if the type of the element is the type we are looking for.
            if (mouseDownElement.Parent.GetType() == typeof(HeaderUIElement))
            {
                buildHeaderMenu();
                ultraGridScanSegments.ContextMenuStrip = contextMenuStrip_Header;
            }
            else
            {
                int selected = ultraGridScanSegments.Selected.Rows.Count;
                // we cannot split selecteds because the methodID may be different
                if (_splitMethodMap.Count > 1 && selected > 0)
                {
                    ultraGridScanSegments.ContextMenuStrip = new ContextMenuStrip(components);
                    foreach (KeyValuePair<string, int> kvp in _splitMethodMap)
                    {
                        if (kvp.Value != _currentMethodID)
                        {
                            // Counts the rows already assigned to that part. For example, the
                            // filter "MethodID = 2" counts part 2's rows.
                            object mrmCount = dataSet.DynamicMRMMethod.Compute("Count(MethodID)", "MethodID = " + kvp.Value.ToString());

                            ToolStripMenuItem menuItem = new ToolStripMenuItem(kvp.Key + " (MRMs = " + mrmCount.ToString() + ")");
                            // The item's Name carries the target method ID, and
                            // menuItem_MoveToSplitMethod_Click parses it back.
                            menuItem.Name = kvp.Value.ToString();
                            menuItem.Click += new EventHandler(menuItem_MoveToSplitMethod_Click);
                            ultraGridScanSegments.ContextMenuStrip.Items.Add(menuItem);
                        }
                    }
                }
                else
                {
                    ultraGridScanSegments.ContextMenuStrip = contextMenuStrip_ScanSegment;
                }
            }
        }

        private void btnSplitMethod_Click(object sender, EventArgs e)
        {
            // Saving is refused unless splitting is turned on.
            if (!chkSplitMethod.Checked)
            {
                MessageBox.Show("The method is not currently split.");
                return;
            }

            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = MSEnvironment.CustomerHome + "methods";
            dlg.ShowNewFolderButton = false;
            dlg.Description = Resource.Message_SelectMethod;

            DialogResult result = dlg.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                // The chosen folder is stored in the options, so it is remembered and used as the
                // target by SaveMethods.
                dmrmOptions.SplitMethodPath = dlg.SelectedPath;
                SaveMethods();
            }
        }

        /// <summary>
        /// Merges the 192_1.xml of another method folder into the current method. An empty
        /// hashtable makes CombineXML keep the first copy of each compound, precursor, product and
        /// retention time combination across both documents. The merged result is then loaded like
        /// a fresh method. Errors during merging are swallowed, and the current table stays as it
        /// was.
        /// </summary>
        private void btnAddCompounds_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = MSEnvironment.CustomerHome + "methods";
            dlg.ShowNewFolderButton = false;
            dlg.Description = Resource.Message_SelectMethod;

            DialogResult result = dlg.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                if (File.Exists(dlg.SelectedPath + "\\192_1.xml"))
                {
                    XmlDocument newMethodXML = new XmlDocument();
                    newMethodXML.XmlResolver = null;
                    newMethodXML.Load(dlg.SelectedPath + "\\192_1.xml");

                    try
                    {
                        XmlDocument combinedXmlDoc = CombineXML(_qqqMethod, newMethodXML, new Hashtable());

                        if (combinedXmlDoc != null) // null = same
                        {
                            PopulateTable(combinedXmlDoc);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    MessageBox.Show(this, Resource.Error_NoQQQ192XML, Resource.Error_Title);
                }
            }
        }

        /// <summary>
        /// Restores default options, column visibility, sorting, filters and control values, then
        /// reloads the method. Many of the assignments raise handlers that store the value and
        /// reload on their own. The Validating handlers are then called directly, with null
        /// arguments, to push each box's text into the new options.
        /// </summary>
        private void btnResetDefault_Click(object sender, EventArgs e)
        {
            dmrmOptions = new DMRMOptions();

            foreach (UltraGridColumn column in ultraGridScanSegments.DisplayLayout.Bands[0].Columns)
            {
                column.Hidden = false; // show all columns
            }

            // Columns were all shown just above, so trigger and FAIMS columns are hidden again
            // when they do not apply.
            if (!isTriggered)
                DisplayTriggerColumns(false);

            if (!FAIMSSupported)
            {
                // by default, we don't show FAIMS columns if FAIMS is not supported
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["FaimsCF"].Hidden = true;
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["FaimsDF"].Hidden = true;
            }

            // application defined hidden
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["ID"].Hidden = true;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["ISTD?"].Hidden = true;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["MS1Res"].Hidden = true;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["MS2Res"].Hidden = true;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["Polarity"].Hidden = true;
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["MethodID"].Hidden = true;

            // Reset default sorting
            ultraGridScanSegments.DisplayLayout.Bands[0].Columns["ID"].SortIndicator = SortIndicator.Ascending; //sort by transition ID

            // filters
            cmbCompound.SelectedIndex = 0; //(All)
            cmbCompoundGroup.SelectedIndex = 0; //(All)

            txtCycleTime.Text = "500"; //ms
            rbPrimariesOnly.Checked = true; //Calculations only include Primaries

            //retention time override
            chkOverrideRT.Checked = false; //Check override RT
            txtOverrideRT.Text = "1"; //override min

            chkMinPts.Checked = false;
            txtMinPts.Text = "64"; //pts, minimum 64

            chkSplitMethod.Checked = false; //Check split method
            cmbSplitBy.SelectedItem = cmbSplitBy.Items[0]; //Select equally applied to other options
            txtNumMethods.Text = "2"; //methods
            txtMaxMRMs.Text = "200"; //200 transitions
            txtMinDwell.Text = "5"; //5ms

            cmbSelectedSplit.SelectedItem = null;

            cmbPlotType.SelectedItem = cmbPlotType.Items[0]; // Concurrent MRM
            chkClickSelect.Checked = false;

            // Update with new dmrmOptions
            txtCycleTime_Validating(null, null);
            txtOverrideRT_Validating(null, null);
            txtMinPts_Validating(null, null);
            // These three return early when their text equals the last accepted text in Tag, so
            // they only update options whose text actually changed.
            txtNumMethods_Validating(null, null);
            txtMaxMRMs_Validating(null, null);
            txtMinDwell_Validating(null, null);

            // The final reload runs with every default in place.
            PopulateTable(_qqqMethod);
        }

        public string GetCurrentMethod()
        {
            return "";
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Writes each split part as its own method folder next to the chosen path. It returns true
        /// without writing when there is only one part. Parts are written in order of method ID,
        /// starting at 1, and writing stops at the first part with no rows. It returns false when
        /// the user declines to overwrite or when a part cannot be saved.
        /// </summary>
        bool SaveMethods()
        {
            int methodIdx = 1;
            XmlDocument methodXml = null;

            if (_splitMethodMap.Count <= 1)
                return true;

            string methodName = Path.GetFileName(MethodPath);
            if (methodName.Length == 0)
                methodName = "Unknown.m";
            // For example, "Test.m" gives "Test_Split_Method_???.m". Each ? matches one character,
            // so existing parts 001 to 999 from an earlier save are listed.
            string wildcard = methodName.Replace(".m", "_Split_Method_???.m");

            string[] methodFiles = Directory.GetDirectories(dmrmOptions.SplitMethodPath, wildcard);

            int duplicatedCount = 0;
            string duplicatedList = "The following method file(s) will be deleted:\r\n";
            foreach (string eachFile in methodFiles)
            {
                duplicatedList += eachFile;
                duplicatedList += "\r\n";
                duplicatedCount++;
            }

            duplicatedList += "\r\nDid you want to continue?";
            // let's us ask for permission to overwrite those with the same split method filename
            if (duplicatedCount > 0 && MessageBox.Show(duplicatedList, Resource.Warning_Continue, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return false;
            }

            // save split methods
            string save_to_path;
            string saveSummary = "Split method was saved to new method file(s):\r\n";
            // Each pass builds a hashtable of the transitions that do not belong to part
            // methodIdx. CombineXML treats those as already seen and skips them, leaving only this
            // part's segments.
            while (true)
            {
                Hashtable ht = new Hashtable();
                foreach (DataSet.DynamicMRMMethodRow row in dataSet.DynamicMRMMethod.Rows)
                {
                    if (row.MethodID != methodIdx)
                    {
                        // The key combines name, precursor, product and retention time, the same
                        // key IsDuplicate builds from the XML. This lets table rows and scan
                        // segments be matched.
                        string stringRow = Compound.HashString(row.CompoundName, row.PrecursorIon, row.ProductIon, row.RetentionTime);
                        if (!ht.ContainsKey(stringRow))
                            ht.Add(stringRow, methodIdx);
                    }
                }

                // When every row is excluded, the part is empty and the loop ends. For example,
                // after three parts, methodIdx 4 has no rows.
                if (ht.Count >= dataSet.DynamicMRMMethod.Count)
                    break;

                methodXml = CombineXML(_qqqMethod, null, ht);

                if (methodXml == null)
                    break;


                // "0##" pads to three digits, so part 1 becomes "_Split_Method_001.m", which
                // matches the ??? wildcard above.
                string newMethDir = methodName.Replace(".m", "_Split_Method_" + methodIdx.ToString("0##") + ".m");
                save_to_path = dmrmOptions.SplitMethodPath + "\\" + newMethDir;

                try
                {
                    // The target is deleted and the whole original method folder is copied, so
                    // every other method file is kept. Only 192_1.xml is then overwritten with the
                    // part's XML.
                    Filesystem.DeleteDirectory(save_to_path);
                    Filesystem.CopyDirectory(MethodPath, save_to_path);
                    if (methodXml != null)
                    {
                        methodXml.Save(save_to_path + "\\192_1.xml");
                        saveSummary += save_to_path;
                        saveSummary += "\r\n";
                    }
                }
                catch (Exception ex)
                {
                    // A failure stops the loop; parts written before it stay on disk.
                    MessageBox.Show(this, Resource.Error_CannotSave + " " + save_to_path + "\r\n\r\n" + ex.Message, Resource.Error_Title);
                    return false;
                }

                methodIdx++;
            }

            MessageBox.Show(saveSummary, Resource.Warning_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        /// <summary>
        /// Appends a copy of the empty template time segment to the result, numbers it, and returns
        /// its scanSegments node so scan segments can be appended to it.
        /// </summary>
        private XmlNode AddTimeSegmentNode(XmlDocument xmlResult, XmlNode timeSegmentsNode, XmlNode timeSegmentNode, int timeSegmentIndex)
        {
            XmlNode node = timeSegmentsNode.AppendChild(xmlResult.ImportNode(timeSegmentNode, true));
            node.SelectSingleNode("index").InnerText = timeSegmentIndex.ToString();
            return node.SelectSingleNode("scanSegments"); 
        }

        /// <summary>
        /// Builds the compound, precursor, product and retention time key for a scan segment. It
        /// returns true when the key is already in the hashtable. Otherwise it records the key and
        /// returns false, so a second occurrence of the same transition is reported as a duplicate.
        /// </summary>
        private bool IsDuplicate(Hashtable ht, XmlNode ScanSegmentNode)
        {
            string compoundName = XmlHelper.GetNodeString(ScanSegmentNode, "scanElements/scanElement/compoundName");
            double precursorIon = XmlHelper.GetNodeDouble(ScanSegmentNode, "scanElements/scanElement/ms1LowMz");
            double productIon = XmlHelper.GetNodeDouble(ScanSegmentNode, "scanElements/scanElement/ms2LowMz");
            double rt = XmlHelper.GetNodeDouble(ScanSegmentNode, "scheduledTime");
            string hashCompoundName = Compound.HashString(compoundName, precursorIon, productIon, rt);

            if (ht.Contains(hashCompoundName))
                return true; //same RT time, same transitions for same compounds

            ht.Add(hashCompoundName, 1);
            return false;
        }

        /// <summary>
        /// Parses the stored method text into a fresh document and then merges as below.
        /// </summary>
        private XmlDocument CombineXML(string stringXML1, XmlDocument xmlDoc2, Hashtable ht)
        {
            XmlDocument xmlDoc1 = new XmlDocument();
            xmlDoc1.XmlResolver = null;
            xmlDoc1.LoadXml(stringXML1);

            return CombineXML(xmlDoc1, xmlDoc2, ht);
        }

        /// <summary>
        /// Builds a new method from the first document with its time segments rebuilt.
        /// Non-duplicate scan segments from the first document, then the second, are appended and
        /// renumbered from 1, and each gets "MinCycleTime=" plus the current cycle time. A new time
        /// segment starts after every SCANSEGMENTS_PER_TIMESEGMENT segments. It returns null when
        /// either document is not DynamicMRM, or when the last time segment received nothing, for
        /// example when every scan segment was a duplicate.
        /// </summary>
        private XmlDocument CombineXML(XmlDocument xmlDoc1, XmlDocument xmlDoc2, Hashtable ht)
        {
            // verify same instrument type
            XmlNode scanType1 = xmlDoc1.SelectSingleNode("//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scanType");
            if (scanType1 == null)
                return null;
            if (scanType1.InnerText != "DynamicMRM")
            {
                MessageBox.Show(this, Resource.Error_CombineDMRM, Resource.Error_Title);
                return null;
            }

            // The first time segment serves as the template for every output time segment, with
            // its scan segments stripped.
            XmlNode timeSegmentTemplateNode = xmlDoc1.SelectSingleNode("//MSAcqMethod/timeSegments/timeSegment");
            XmlNode timeSegmentCloneNode = timeSegmentTemplateNode.Clone();
            timeSegmentCloneNode.SelectSingleNode("scanSegments").RemoveAll();

            // create result xmlDoc
            XmlDocument xmlResult = (XmlDocument)xmlDoc1.Clone();
            XmlNode timeSegmentsResultNode = xmlResult.SelectSingleNode("//MSAcqMethod/timeSegments");

            // clear result xmlDoc for new time segments and scan segments
            timeSegmentsResultNode.RemoveAll();

            XmlNodeList scanSegmentList1 = xmlDoc1.SelectNodes("//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment");
            int timeSegmentIndex = 1;
            int scanSegmentIndex = 1;

            // start with 1st scan seg
            XmlNode scanSegmentResultNode = AddTimeSegmentNode(xmlResult, timeSegmentsResultNode, timeSegmentCloneNode, timeSegmentIndex);

            foreach (XmlNode scanSegmentNode1 in scanSegmentList1)
            {
                if (IsDuplicate(ht, scanSegmentNode1))
                    continue;

                // The source node is edited in place before it is imported, so the source document
                // is changed as well.
                scanSegmentNode1.SelectSingleNode("index").InnerText = scanSegmentIndex.ToString();
                scanSegmentNode1.SelectSingleNode("scheduledSetting").InnerText = "MinCycleTime=" + dmrmOptions.CycleTime.ToString();

                //append the rest
                scanSegmentResultNode.AppendChild(xmlResult.ImportNode(scanSegmentNode1, true));

                scanSegmentIndex++;
                if (scanSegmentIndex > MSEnvironment.SCANSEGMENTS_PER_TIMESEGMENT)
                {
                    scanSegmentIndex = 1;
                    timeSegmentIndex++;
                    scanSegmentResultNode = AddTimeSegmentNode(xmlResult, timeSegmentsResultNode, timeSegmentCloneNode, timeSegmentIndex);
                }
            }

            if (xmlDoc2 != null)
            {
                // verify same instrument type
                scanType1 = xmlDoc2.SelectSingleNode("//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scanType");
                if (scanType1 == null)
                    return null;
                if (scanType1.InnerText != "DynamicMRM")
                {
                    MessageBox.Show(this, Resource.Error_CombineDMRM, Resource.Error_Title);
                    return null;
                }

                XmlNodeList scanSegmentList2 = xmlDoc2.SelectNodes("//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment");
                // append 2nd DMRM
                foreach (XmlNode scanSegmentNode2 in scanSegmentList2)
                {
                    if (IsDuplicate(ht, scanSegmentNode2))
                        continue;

                    scanSegmentNode2.SelectSingleNode("index").InnerText = scanSegmentIndex.ToString();
                    scanSegmentNode2.SelectSingleNode("scheduledSetting").InnerText = "MinCycleTime=" + dmrmOptions.CycleTime.ToString();

                    //append the rest
                    scanSegmentResultNode.AppendChild(xmlResult.ImportNode(scanSegmentNode2, true));

                    scanSegmentIndex++;
                    if (scanSegmentIndex > MSEnvironment.SCANSEGMENTS_PER_TIMESEGMENT)
                    {
                        scanSegmentIndex = 1;
                        timeSegmentIndex++;
                        scanSegmentResultNode = AddTimeSegmentNode(xmlResult, timeSegmentsResultNode, timeSegmentCloneNode, timeSegmentIndex);
                    }
                }
            }

            if (scanSegmentIndex <= 1)
                return null;

            return xmlResult;
        }

        /// <summary>
        /// Loads only the rows of methodID into a cleared scheduler, using the override window when
        /// it is on and only primaries when that option is set. It then generates the schedule.
        /// With splitting on, the chosen rule may move rows to the next method ID. SplitMethod then
        /// reschedules that new part, which can split again, so parts cascade until each one meets
        /// the limit.
        /// </summary>
        void RescheduleMRMs(int methodID)
        {
            dmrmScheduler.RemoveAll();

            double rtWindow;
            foreach (DataSet.DynamicMRMMethodRow row in dataSet.DynamicMRMMethod.Rows)
            {
                if (row.MethodID == methodID)
                {
                    rtWindow = row.RetentionTimeWindow;
                    if (dmrmOptions.RetentionTimeWindowOverride)
                    {
                        rtWindow = dmrmOptions.RetentionTimeWindow;
                    }

                    if (!dmrmOptions.PrimariesOnly || row.IsPrimary)
                        dmrmScheduler.AddMRM(FIXED_TIMESEGMENTID, row.ID, row.CompoundName, row.PrecursorIon, row.ProductIon, row.RetentionTime, rtWindow, row.Polarity);
                }
            }
            dmrmScheduler.GenerateDynamicMRM();

            // An empty schedule has nothing to split.
            if (dmrmScheduler.DMRMLookupTables.Count == 0)
                return;

            if (dmrmOptions.IsSplitMethod)
            {
                if (dmrmOptions.SplitType == DMRMOptions.SPLITTYPE.splitType_MaxConcurrentMRM && dmrmScheduler.MaxConcurrentMRMs > dmrmOptions.MaximumConcurrentMRMs)
                {
                    // Transitions past the allowed count in any crowded time range move to the
                    // next method ID.
                    SplitMethod(dmrmOptions.MaximumConcurrentMRMs, methodID + 1);
                }
                if (dmrmOptions.SplitType == DMRMOptions.SPLITTYPE.splitType_MinDwellTime && dmrmScheduler.MinDwell < dmrmOptions.MinimumDwellTime)
                {
                    // re-calc min concurrent MRMs to meet minimum dwell time
                    double totalSwellTime = dmrmScheduler.CycleTime - dmrmScheduler.MaxConcurrentMRMs * dmrmScheduler.MinDwell;
                    double swellPerMethod = totalSwellTime / (double)dmrmScheduler.MaxConcurrentMRMs;

                    int concurrentPerMethod = (int)(dmrmOptions.CycleTime / (dmrmOptions.MinimumDwellTime + swellPerMethod));
                    SplitMethod(concurrentPerMethod, methodID + 1);
                }
                // The equal split runs only from part 1, only when there are more transitions than
                // parts, and only for two or more parts.
                if (dmrmOptions.SplitType == DMRMOptions.SPLITTYPE.splitType_EquallyTo && dmrmScheduler.TotalMRMs > dmrmOptions.NumberofNewMethods && dmrmOptions.NumberofNewMethods > 1 && methodID == 1)
                {
                    SplitMethodEqually(dmrmOptions.NumberofNewMethods);
                }
            }
        }

        /// <summary>
        /// Moves one row, identified by scan segment ID, to methodID, together with every row
        /// pulled in by moveSamePrecursorIon. It returns the number of rows moved. A missing row,
        /// or one already in methodID, gives 0.
        /// </summary>
        int moveCompoundsByID(int ScanSegID, int methodID)
        {
            int count = 0;

            DataSet.DynamicMRMMethodRow rowSegment = dataSet.DynamicMRMMethod.FindByID(ScanSegID);
            if (rowSegment == null)
                return 0;

            if (rowSegment.MethodID == methodID)
                return 0;

            count = 1;
            rowSegment.MethodID = methodID;

            // The row is reassigned first, so moveSamePrecursorIon finds it already in place and
            // does not count it a second time.
            count += moveSamePrecursorIon(rowSegment.PrecursorIon, methodID);

            return count;
        }

        int moveCompoundsWithSimilarName(string compoundName, int methodID)
        {
            int count = 0;
            // "TAG" does not qualify
            string key = CompoundNamingConventions.HeavyLight.Get(compoundName);

            foreach (DataSet.DynamicMRMMethodRow row in dataSet.DynamicMRMMethod.Rows)
            {
                string each_key = CompoundNamingConventions.HeavyLight.Get(row.CompoundName);
                if (each_key == key && row.MethodID != methodID)
                {
                    row.MethodID = methodID;
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// For each tag in tags, finds this compound's key under that tag and moves every row with
        /// the same non-empty key to methodID. It returns the number of rows moved.
        /// </summary>
        int moveCompoundsWithSameTag(string compoundName, int methodID)
        {
            int count = 0;

            // "LIGHT" / "HEAVY" do not qualify
            foreach (string each_tag in tags)
            {
                string key = CompoundNamingConventions.Tag.Get(compoundName, each_tag);

                // An empty key means the compound has no value for this tag, so the tag is
                // skipped.
                if (key.Length != 0)
                {
                    foreach (DataSet.DynamicMRMMethodRow row in dataSet.DynamicMRMMethod.Rows)
                    {
                        string each_key = CompoundNamingConventions.Tag.Get(row.CompoundName, each_tag);
                        if (each_key == key && row.MethodID != methodID)
                        {
                            row.MethodID = methodID;
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Moves every row whose InternalStandard matches the given name to methodID. An empty name
        /// moves nothing.
        /// </summary>
        int moveSameInternalStandard(string InternalStandard, int methodID)
        {
            int count = 0;

            if (InternalStandard.Length > 0)
            {
                // Quotes are doubled for the DataTable filter syntax. For example, O'Brien becomes
                // 'O''Brien'.
                DataSet.DynamicMRMMethodRow[] istdRows = (DataSet.DynamicMRMMethodRow[])dataSet.DynamicMRMMethod.Select("InternalStandard = '" + InternalStandard.Replace("'", "''") + "'");
                foreach (DataSet.DynamicMRMMethodRow row in istdRows)
                {
                    if (row.MethodID != methodID)
                    {
                        count++;
                        row.MethodID = methodID;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Moves every row whose precursor lies strictly within ±0.05 of the given value. Each
        /// newly moved row also pulls its same-tag and similar-name relatives. Rows already in
        /// methodID are left uncounted.
        /// </summary>
        int moveSamePrecursorIon(double precursorIon, int methodID)
        {
            int count = 0;

            // Invariant culture keeps a decimal point in the filter expression under any locale.
            // For example, 301.14 gives "precursorIon > 301.09 AND precursorIon < 301.19".
            DataSet.DynamicMRMMethodRow[] preIonRows = (DataSet.DynamicMRMMethodRow[])dataSet.DynamicMRMMethod.Select("precursorIon > " + (precursorIon - 0.05).ToString(CultureInfo.InvariantCulture) + " AND precursorIon < " + (precursorIon + 0.05).ToString(CultureInfo.InvariantCulture));
            foreach (DataSet.DynamicMRMMethodRow row in preIonRows)
            {
                if (row.MethodID != methodID)
                {
                    count++;
                    row.MethodID = methodID;

                    count += moveCompoundsWithSameTag(row.CompoundName, methodID);
                    count += moveCompoundsWithSimilarName(row.CompoundName, methodID);
                }
            }

            return count;
        }

        /// <summary>
        /// Moves the overflow of each crowded time range to methodID. A range holding more than
        /// nConcurMRMs transitions keeps its first nConcurMRMs, and the rest move together with
        /// their relatives. A new part is registered when anything moved, and the new part is then
        /// scheduled, which may split it further.
        /// </summary>
        void SplitMethod(int nConcurMRMs, int methodID)
        {
            int count = 0;
            bool addMethod = false;

            if (dmrmScheduler.MaxConcurrentMRMs > nConcurMRMs)
            {
                // move selected mrm to new method
                List<List<DMRMTransition>> dTables = dmrmScheduler.DMRMLookupTables;
                foreach (List<DMRMTransition> dt in dTables)
                {
                    if (dt.Count <= nConcurMRMs)
                        continue;

                    //Note: multiple time ranges
                    for (int i = nConcurMRMs; i < dt.Count; )
                    {
                        int ret = moveCompoundsByID((int)dt[i].scansegID, methodID);
                        if (ret > 0) // not exist, will add new method
                        {
                            addMethod = true;
                            count += ret;
                            i += ret;
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
            }

            // A moved count reaching the total number of scheduled MRMs means the limit could not
            // be met, so the user is warned and the new part is not scheduled.
            if (count >= dmrmScheduler.TotalMRMs)
            {
                MessageBox.Show("Some transitions did not fit in a split method part with the constraints entered.\r\nPlease adjust the split method parameters to avoid losing transitions.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // remove this last un-populated method id (above, 'i' starts at nConcurMRMs => not populated if > than nConcurMRMs)
                int calledMethodID;
                if (_splitMethodMap.TryGetValue(SplitMethodInfo.StringID(methodID - 1), out calledMethodID))
                    _splitMethodMap.Remove(SplitMethodInfo.StringID(calledMethodID));
                return;
            }

            ultraGridScanSegments.Refresh();
            // A part that received rows is registered under its ID, replacing any entry with the
            // same key, and the option's selection count follows the map.
            if (addMethod)
            {
                int calledMethodID;
                if (_splitMethodMap.TryGetValue(SplitMethodInfo.StringID(methodID), out calledMethodID))
                    _splitMethodMap.Remove(SplitMethodInfo.StringID(methodID));
                _splitMethodMap.Add(SplitMethodInfo.StringID(methodID), methodID);

                // update split selections for options
                dmrmOptions.SetSplitMethodsSelections(_splitMethodMap.Count);
            }

            // remove all and add new MRMs
            RescheduleMRMs(methodID);
        }

        void SplitMethodEqually(int nMethods)
        {
            // new split
            if (_splitMethodMap.Count == nMethods)
                return; // skip if split equally to the same split methods does not changed

            // The map is rebuilt with IDs 1 to nMethods, and every row is marked unassigned with
            // MethodID 0.
            _splitMethodMap.Clear();
            for (int i = 0; i < nMethods; i++) // 1, 2, ..., nMethods
                _splitMethodMap.Add(SplitMethodInfo.StringID(i + 1), i + 1);
            dmrmOptions.SetSplitMethodsSelections(_splitMethodMap.Count);

            // mark all methodID reset to 0
            foreach (DataSet.DynamicMRMMethodRow row in dataSet.DynamicMRMMethod.Rows)
            {
                row.MethodID = 0;
            }

            // assign method id evely.  skip another MRMs with same precursors
            int loc = 0;
            int methodIdx = 1;
            int mrmCount = dataSet.DynamicMRMMethod.Rows.Count;
            // Round-robin over the table order: the next unassigned row takes the next part ID,
            // and rows with the same precursor join it in that part. For example, rows A (301.10),
            // B (301.12) and C (400.0) with two parts give A and B to part 1 and C to part 2.
            while (loc < mrmCount)
            {
                DataSet.DynamicMRMMethodRow row = (DataSet.DynamicMRMMethodRow)dataSet.DynamicMRMMethod.Rows[loc];
                while (loc < mrmCount - 1 && row.MethodID != 0)
                {
                    loc++;
                    row = (DataSet.DynamicMRMMethodRow)dataSet.DynamicMRMMethod.Rows[loc];
                }

                // Every row is placed once the skipping has run to the last row and found it placed.
                if (row.MethodID != 0)
                    break;

                int count = 1;
                row.MethodID = methodIdx;
                count += moveSamePrecursorIon(row.PrecursorIon, methodIdx);
                loc++;
                methodIdx++;
                if (methodIdx > nMethods)
                    methodIdx = 1;
            }
        }

        #endregion

        #region Tools

        /// <summary>
        /// Applies the saved hidden flag, position and width to each scan-segment column, with the
        /// current values as defaults. Non-triggered methods always hide the trigger columns.
        /// Triggered methods always show IsTrigger, IsPrimary and Threshold, whatever was saved.
        /// </summary>
        void loadHeaderConfiguration()
        {
            try
            {
                foreach (UltraGridColumn column in ultraGridScanSegments.DisplayLayout.Bands[0].Columns)
                {
                    string key = column.Key;

                    // "?" becomes "_" in the setting key, so the "ISTD?" column is stored as
                    // "ISTD_Hidden" and so on. saveHeaderConfiguration uses the same mapping.
                    key = key.Replace('?', '_');
                    if (!isTriggered && triggerColumns.Contains(column.Key))
                    {
                        column.Hidden = true;
                    }
                    else
                    {
                        if (isTriggered && (column.Key == "IsTrigger" || column.Key == "IsPrimary" || column.Key == "Threshold"))
                        {
                            column.Hidden = false;
                        }
                        else
                        {
                            column.Hidden = _settings.GetBoolValue(settingSection, key + "Hidden", column.Hidden);
                        }
                    }
                    column.Header.VisiblePosition = _settings.GetIntValue(settingSection, key + "VPosition", column.Header.VisiblePosition);
                    column.Width = _settings.GetIntValue(settingSection, key + "Width", column.Width);
                }
            }
            catch
            {
                // no configuration
            }
        }

        /// <summary>
        /// Records each column's hidden flag, position and width under the same keys
        /// loadHeaderConfiguration reads. Nothing is written to disk here; FormClosing saves the
        /// settings afterwards.
        /// </summary>
        void saveHeaderConfiguration()
        {
            try
            {
                foreach (UltraGridColumn column in ultraGridScanSegments.DisplayLayout.Bands[0].Columns)
                {
                    string key = column.Key;

                    key = key.Replace('?', '_');
                    _settings.SetValue(settingSection, key + "Hidden", column.Hidden);
                    _settings.SetValue(settingSection, key + "VPosition", column.Header.VisiblePosition);
                    _settings.SetValue(settingSection, key + "Width", column.Width);
                }
            }
            catch
            {
                // no configuration
            }
        }

        /// <summary>
        /// Rebuilds the header menu on every header click with one item per offerable column.
        /// MethodID is always left out, as are FAIMS columns without FAIMS support and trigger
        /// columns for methods that are not triggered. Each item's Name is the column key, and it
        /// is checked when the column is visible.
        /// </summary>
        void buildHeaderMenu()
        {
            contextMenuStrip_Header.Items.Clear();
            ToolStripMenuItem menuItem;

            foreach (UltraGridColumn column in ultraGridScanSegments.DisplayLayout.Bands[0].Columns)
            {
                if (column.Key == "MethodID")
                    continue;

                if (!FAIMSSupported)
                {
                    if (faimsColumns.Contains(column.Key))
                        continue;
                }

                if (!isTriggered)
                {
                    if (triggerColumns.Contains(column.Key))
                        continue;
                }
                
                menuItem = new ToolStripMenuItem();
                menuItem.Name = column.Key;
                menuItem.Text = column.Header.Caption;
                menuItem.Click += new EventHandler(menuItem_ShowHideHeader);
                menuItem.Checked = !column.Hidden;
                contextMenuStrip_Header.Items.Add(menuItem);
            }
        }

        private void menuItem_ShowHideHeader(object sender, EventArgs e)
        {
            // show and hide columns
            if (sender.GetType() != typeof(ToolStripMenuItem))
                return;

            // Items are not set to toggle on click, so Checked still holds the state from when the
            // menu was built. Assigning it to Hidden flips the column: a checked (visible) column
            // becomes hidden, and an unchecked one becomes visible.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            int index = ultraGridScanSegments.DisplayLayout.Bands[0].Columns.IndexOf(menuItem.Name);
            if (index >= 0)
            {
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns[index].Hidden = menuItem.Checked;
            }
        }

        /// <summary>
        /// Moves every selected row, with its precursor and name relatives, to the part whose ID is
        /// stored in the item's Name, then reschedules the current part. Parse or move errors are
        /// swallowed.
        /// </summary>
        private void menuItem_MoveToSplitMethod_Click(object sender, EventArgs e)
        {
            if (sender.GetType() != typeof(ToolStripMenuItem))
                return;

            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            try
            {
                int methodidx = Convert.ToInt32(menuItem.Name);
                foreach (UltraGridRow gridRow in ultraGridScanSegments.Selected.Rows)
                {
                    moveCompoundsByID((int)gridRow.Cells["ID"].Value, methodidx);
                }
                ScheduleDynamicMRMs();
            }
            catch
            {
            }
        }

        #endregion

        private void DMRMEditorForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens the acquisition help file under AcqHome at the fixed topic ID given.
            string qqqHelpFile = MSEnvironment.AcqHome + @"Help\EN-US\acq.chm";
            Help.ShowHelp(this, qqqHelpFile, HelpNavigator.TopicId, "56737"); //DMRM editor topic
        }

        #region Properties

        bool FAIMSSupported
        {
            get { return _faimsSupported; }
            set { _faimsSupported = value; }
        }

        #endregion

        #region update viewer options

        private void mnuDefault_Click(object sender, EventArgs e)
        {
            // Uses the same full reset as the Reset Default button.
            btnResetDefault_Click(null, null);
        }

        /// <summary>
        /// Replaces any sort with compound group and name ascending, then precursor and product
        /// descending. Triggered methods also sort IsPrimary descending, so primaries come before
        /// secondaries within a compound.
        /// </summary>
        private void mnuSort_Click(object sender, EventArgs e)
        {
            ultraGridScanSegments.DisplayLayout.Bands[0].SortedColumns.Clear();
            if (isTriggered)
            {
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["CompoundGroup"].SortIndicator = SortIndicator.Ascending;
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["CompoundName"].SortIndicator = SortIndicator.Ascending;
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["IsPrimary"].SortIndicator = SortIndicator.Descending;//primary > secondary
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["PrecursorIon"].SortIndicator = SortIndicator.Descending;
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["ProductIon"].SortIndicator = SortIndicator.Descending;
            }
            else
            {
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["CompoundGroup"].SortIndicator = SortIndicator.Ascending;
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["CompoundName"].SortIndicator = SortIndicator.Ascending;
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["PrecursorIon"].SortIndicator = SortIndicator.Descending;
                ultraGridScanSegments.DisplayLayout.Bands[0].Columns["ProductIon"].SortIndicator = SortIndicator.Descending;
            }
        }

        /// <summary>
        /// Accepts only a positive number. It stores the cycle time and reloads the method, which
        /// reschedules and rechecks everything. Anything else turns the box pink and leaves the
        /// options unchanged. There is no Tag check, so every validation reloads.
        /// </summary>
        private void txtCycleTime_Validating(object sender, CancelEventArgs e)
        {
            double dValue;
            if (double.TryParse(txtCycleTime.Text, out dValue))
            {
                if (Convert.ToDouble(txtCycleTime.Text) > 0)
                {
                    dmrmOptions.CycleTime = Convert.ToDouble(txtCycleTime.Text);
                    PopulateTable(_qqqMethod);
                    txtCycleTime.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    txtCycleTime.BackColor = System.Drawing.Color.LightPink;
                }
            }
            else
            {
                txtCycleTime.BackColor = System.Drawing.Color.LightPink;
            }
        }

        /// <summary>
        /// Only this radio button has a handler. Choosing "All transitions" unchecks it, so that
        /// choice arrives here too.
        /// </summary>
        private void rbPrimariesOnly_CheckedChanged(object sender, EventArgs e)
        {
            dmrmOptions.PrimariesOnly = rbPrimariesOnly.Checked;
            PopulateTable(_qqqMethod);
        }

        private void chkOverrideRT_CheckedChanged(object sender, EventArgs e)
        {
            dmrmOptions.RetentionTimeWindowOverride = chkOverrideRT.Checked;
            PopulateTable(_qqqMethod);
        }

        private void txtOverrideRT_Validating(object sender, CancelEventArgs e)
        {
            double dValue;
            if (double.TryParse(txtOverrideRT.Text, out dValue))
            {
                if (Convert.ToDouble(txtOverrideRT.Text) > 0)
                {
                    dmrmOptions.RetentionTimeWindow = Convert.ToDouble(txtOverrideRT.Text);
                    PopulateTable(_qqqMethod);
                    txtOverrideRT.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    txtOverrideRT.BackColor = System.Drawing.Color.LightPink;
                }
            }
            else
            {
                txtOverrideRT.BackColor = System.Drawing.Color.LightPink;
            }

        }

        /// <summary>
        /// Only the row checks are redone, because the minimum-points check does not affect the
        /// schedule.
        /// </summary>
        private void chkMinPts_CheckedChanged(object sender, EventArgs e)
        {
            dmrmOptions.CheckMinimumDataPoint = chkMinPts.Checked;
            CheckScanSegment();
        }

        /// <summary>
        /// Accepts only a positive integer, then rechecks rows without reloading.
        /// </summary>
        private void txtMinPts_Validating(object sender, CancelEventArgs e)
        {
            int iValue;
            if (int.TryParse(txtMinPts.Text, out iValue))
            {
                if (Convert.ToInt32(txtMinPts.Text) > 0)
                {
                    dmrmOptions.MinimumDataPoint = Convert.ToInt32(txtMinPts.Text);
                    txtMinPts.BackColor = System.Drawing.SystemColors.Window;
                    CheckScanSegment();
                }
                else
                {
                    txtMinPts.BackColor = System.Drawing.Color.LightPink;
                }
            }
            else
            {
                txtMinPts.BackColor = System.Drawing.Color.LightPink;
            }

        }

        /// <summary>
        /// Applies the chosen compound as an equality filter on the grid, or clears the filter for
        /// "(All)". It then enables the arrows by position: with four items, index 0 disables
        /// Previous, and index 3 disables Next.
        /// </summary>
        private void cmbCompound_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbCompound.SelectedItem == null)
            {
                cmbCompound.Text = "";
                btnNextCompound.Enabled = false;
                btnPreviousCompound.Enabled = false;
            }
            else
            {
                ultraGridScanSegments.DisplayLayout.Bands[0].ColumnFilters["CompoundName"].FilterConditions.Clear();
                if (cmbCompound.SelectedItem.ToString() != "(All)")
                    ultraGridScanSegments.DisplayLayout.Bands[0].ColumnFilters["CompoundName"].FilterConditions.Add(FilterComparisionOperator.Equals, cmbCompound.SelectedItem.ToString());

                if (cmbCompound.SelectedIndex == cmbCompound.Items.Count - 1)
                {
                    btnNextCompound.Enabled = false;
                    btnPreviousCompound.Enabled = true;
                }
                else if (cmbCompound.SelectedIndex == 0)
                {
                    btnNextCompound.Enabled = true;
                    btnPreviousCompound.Enabled = false;
                }
                else
                {
                    btnNextCompound.Enabled = true;
                    btnPreviousCompound.Enabled = true;
                }
            }

        }

        /// <summary>
        /// Next moves down the list by one, and the handler above updates the filter and buttons.
        /// </summary>
        private void btnNextCompound_Click(object sender, EventArgs e)
        {
            cmbCompound.SelectedIndex = cmbCompound.SelectedIndex + 1;
        }

        private void btnPreviousCompound_Click(object sender, EventArgs e)
        {
            cmbCompound.SelectedIndex = cmbCompound.SelectedIndex - 1;
        }

        /// <summary>
        /// Same rules as the compound filter, applied to the CompoundGroup column.
        /// </summary>
        private void cmbCompoundGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbCompoundGroup.SelectedItem == null)
            {
                cmbCompoundGroup.Text = "";
                btnNextGroup.Enabled = false;
                btnPreviousGroup.Enabled = false;
            }
            else
            {
                ultraGridScanSegments.DisplayLayout.Bands[0].ColumnFilters["CompoundGroup"].FilterConditions.Clear();
                if (cmbCompoundGroup.SelectedItem.ToString() != "(All)")
                    ultraGridScanSegments.DisplayLayout.Bands[0].ColumnFilters["CompoundGroup"].FilterConditions.Add(FilterComparisionOperator.Equals, cmbCompoundGroup.SelectedItem.ToString());

                if (cmbCompoundGroup.SelectedIndex == cmbCompoundGroup.Items.Count - 1)
                {
                    btnNextGroup.Enabled = false;
                    btnPreviousGroup.Enabled = true;
                }
                else if (cmbCompoundGroup.SelectedIndex == 0)
                {
                    btnNextGroup.Enabled = true;
                    btnPreviousGroup.Enabled = false;
                }
                else
                {
                    btnNextGroup.Enabled = true;
                    btnPreviousGroup.Enabled = true;
                }
            }
        }

        private void btnNextGroup_Click(object sender, EventArgs e)
        {
            cmbCompoundGroup.SelectedIndex = cmbCompoundGroup.SelectedIndex + 1;
        }

        private void btnPreviousGroup_Click(object sender, EventArgs e)
        {
            cmbCompoundGroup.SelectedIndex = cmbCompoundGroup.SelectedIndex - 1;
        }

        /// <summary>
        /// Keeps the combo boxes in step when the user filters through the grid itself. An empty
        /// compare value clears the selection. A value found in the list is selected. No filter
        /// conditions selects "(All)".
        /// </summary>
        private void ultraGridScanSegments_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
        {
            switch (e.Column.Key)
            {
                case "CompoundName":
                    if (e.NewColumnFilter.FilterConditions.Count > 0)
                    {
                        if (e.NewColumnFilter.FilterConditions[0].CompareValue.ToString().Length == 0)
                        {
                            cmbCompound.SelectedItem = null;
                        }
                        else if (cmbCompound.Items.Contains(e.NewColumnFilter.FilterConditions[0].CompareValue))
                        {
                            cmbCompound.Text = e.NewColumnFilter.FilterConditions[0].CompareValue.ToString();
                        }
                    }
                    else
                    {
                        cmbCompound.SelectedItem = cmbCompound.Items[0];
                    }

                    break;
                case "CompoundGroup":
                    if (e.NewColumnFilter.FilterConditions.Count > 0)
                    {
                        if (e.NewColumnFilter.FilterConditions[0].CompareValue.ToString().Length == 0)
                        {
                            cmbCompoundGroup.SelectedItem = null;
                        }
                        else if (cmbCompoundGroup.Items.Contains(e.NewColumnFilter.FilterConditions[0].CompareValue))
                        {
                            cmbCompoundGroup.Text = e.NewColumnFilter.FilterConditions[0].CompareValue.ToString();
                        }
                    }
                    else
                    {
                        cmbCompoundGroup.SelectedItem = cmbCompoundGroup.Items[0];
                    }

                    break;
            }

        }

        /// <summary>
        /// Only the chart changes with the plot type, so no reschedule is needed.
        /// </summary>
        private void cmbPlotType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPlotType.SelectedItem.ToString() == Resource.plotType_DwellTime.ToString())
                dmrmOptions.PlotType = DMRMOptions.PLOTTYPE.plotType_DwellTime;
            else if (cmbPlotType.SelectedItem.ToString() == Resource.plotType_MRMDwellTime.ToString())
                dmrmOptions.PlotType = DMRMOptions.PLOTTYPE.plotType_MRMDwellTime;
            else
                dmrmOptions.PlotType = DMRMOptions.PLOTTYPE.plotType_Concurrent;

            PopulateCharts();
        }

        /// <summary>
        /// Read by the plot-click handler below to decide whether a click selects rows.
        /// </summary>
        private void chkClickSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (chkClickSelect.Checked)
                dmrmOptions.PlotClickSelectType = DMRMOptions.PLOTCLICKSELECT.plotClickSelect_Scheduled;
            else
                dmrmOptions.PlotClickSelectType = DMRMOptions.PLOTCLICKSELECT.plotClickSelect_None;
        }

        /// <summary>
        /// x is the clicked time on the plot's minute axis.
        /// </summary>
        private void stepPlotControl_OnPlotClicked(Object sender, double x, double y)
        {
            if (dmrmOptions.PlotClickSelectType == DMRMOptions.PLOTCLICKSELECT.plotClickSelect_Scheduled)
                selectAllTransitions(x, y);
        }

        /// <summary>
        /// Selects every grid row whose retention window contains x, that is rt − rtw/2 &lt; x &lt;
        /// rt + rtw/2. For example, RT 5.0 with a 1.0 min window is selected for x between 4.5 and
        /// 5.5. The last selected row is scrolled into view and activated, which in turn updates
        /// the plot through AfterRowActivate.
        /// </summary>
        private void selectAllTransitions(double x, double y)
        {
            ultraGridScanSegments.Selected.Rows.Clear();

            int selectedRowCount = 0;
            RowScrollRegion ultraRow = ultraGridScanSegments.DisplayLayout.RowScrollRegions[0];

            foreach (UltraGridRow row in ultraGridScanSegments.Rows)
            {
                double rt = Convert.ToDouble(row.Cells["RetentionTime"].Value);
                double rtw = Convert.ToDouble(row.Cells["RetentionTimeWindow"].Value);

                if (x > (rt - rtw / 2.0) && x < (rt + rtw / 2.0))
                {
                    row.Selected = true;
                    selectedRowCount++;
                }

                if (selectedRowCount > 0)
                {
                    ultraRow.ScrollRowIntoView(ultraGridScanSegments.Selected.Rows[ultraGridScanSegments.Selected.Rows.Count - 1]);
                    ultraGridScanSegments.ActiveRow = ultraGridScanSegments.Selected.Rows[ultraGridScanSegments.Selected.Rows.Count - 1];
                }
            }
        }

        /// <summary>
        /// Marks the active row's scheduled span on the plot. Nothing is drawn when no row is
        /// active or the scheduler does not hold that transition, for example when it is in another
        /// part or is a secondary left out of the schedule.
        /// </summary>
        private void AddHighlightMRMPeak()
        {
            if (ultraGridScanSegments.ActiveRow != null)
            {
                int scansegID = (int)ultraGridScanSegments.ActiveRow.Cells["ID"].Value;
                DMRMTransition mrm = dmrmScheduler.GetScheduledMRM(FIXED_TIMESEGMENTID, scansegID);
                if (mrm != null)
                    stepPlotControl.UpdatePeaks(mrm.timeStart / 60.0, mrm.timeStop / 60.0);
            }
        }

        /// <summary>
        /// Lists the split parts in map order and selects part methodID, assuming part n is the nth
        /// entry. Selecting raises cmbSelectedSplit_SelectedIndexChanged, which sets the current
        /// part and schedules it. With splitting off or a single part, the list stays empty.
        /// </summary>
        void DisplaySplitMethods(int methodID)
        {
            cmbSelectedSplit.Items.Clear();
            cmbSelectedSplit.Text = "";

            if (dmrmOptions.IsSplitMethod && _splitMethodMap.Count > 1)
            {
                foreach (string key in _splitMethodMap.Keys)
                {
                    cmbSelectedSplit.Items.Add(key.ToString());
                }

                cmbSelectedSplit.SelectedIndex = methodID - 1; // index start with zero
            }
        }

        #endregion

        // split by
        private void chkSplitMethod_CheckedChanged(object sender, EventArgs e)
        {
            // Both states store the flag and reload, so turning splitting off also returns every
            // row to part 1.
            if (chkSplitMethod.Checked)
            {
                dmrmOptions.IsSplitMethod = true;
                PopulateTable(_qqqMethod);
            }
            else
            {
                dmrmOptions.IsSplitMethod = false;
                PopulateTable(_qqqMethod);
            }

        }

        /// <summary>
        /// A new rule only matters while splitting is on, so the reload is skipped otherwise.
        /// </summary>
        private void cmbSplitBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbSplitBy.SelectedItem.ToString() == Resource.splitType_MaxConcurrentMRM.ToString())
                dmrmOptions.SplitType = DMRMOptions.SPLITTYPE.splitType_MaxConcurrentMRM;
            else if (cmbSplitBy.SelectedItem.ToString() == Resource.splitType_MinDwellTime.ToString())
                dmrmOptions.SplitType = DMRMOptions.SPLITTYPE.splitType_MinDwellTime;
            else
                dmrmOptions.SplitType = DMRMOptions.SPLITTYPE.splitType_EquallyTo;

            if (chkSplitMethod.Checked)
                PopulateTable(_qqqMethod);
        }

        /// <summary>
        /// Tag holds the last text seen. Unchanged text returns at once, so leaving the box without
        /// an edit does not reload. A positive count is stored and triggers a reload, which
        /// re-splits with the new number of parts.
        /// </summary>
        private void txtNumMethods_Validating(object sender, CancelEventArgs e)
        {
            if (txtNumMethods.Text == txtNumMethods.Tag.ToString())
                return;
            txtNumMethods.Tag = txtNumMethods.Text;

            int iValue;
            if (int.TryParse(txtNumMethods.Text, out iValue))
            {
                if (Convert.ToInt32(txtNumMethods.Text) > 0)
                {
                    dmrmOptions.NumberofNewMethods = Convert.ToInt32(txtNumMethods.Text);
                    PopulateTable(_qqqMethod);
                    txtNumMethods.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    txtNumMethods.BackColor = System.Drawing.Color.LightPink;
                }
            }
            else
            {
                txtNumMethods.BackColor = System.Drawing.Color.LightPink;
            }
        }

        /// <summary>
        /// Same Tag check as above. A positive limit is stored and the method reloaded, so a
        /// max-concurrent split uses the new limit.
        /// </summary>
        private void txtMaxMRMs_Validating(object sender, CancelEventArgs e)
        {
            if (txtMaxMRMs.Text == txtMaxMRMs.Tag.ToString())
                return;
            txtMaxMRMs.Tag = txtMaxMRMs.Text;

            int iValue;
            if (int.TryParse(txtMaxMRMs.Text, out iValue))
            {
                if (Convert.ToInt32(txtMaxMRMs.Text) > 0)
                {
                    dmrmOptions.MaximumConcurrentMRMs = Convert.ToInt32(txtMaxMRMs.Text);
                    PopulateTable(_qqqMethod);
                    txtMaxMRMs.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    txtMaxMRMs.BackColor = System.Drawing.Color.LightPink;
                }
            }
            else
            {
                txtMaxMRMs.BackColor = System.Drawing.Color.LightPink;
            }

        }

        /// <summary>
        /// With splitting on, the new minimum dwell can change the split, so the method is
        /// reloaded. Otherwise only the scheduler's allowed minimum and the statistics warnings are
        /// refreshed, and the schedule itself is untouched.
        /// </summary>
        private void txtMinDwell_Validating(object sender, CancelEventArgs e)
        {
            if (txtMinDwell.Text == txtMinDwell.Tag.ToString())
                return;
            txtMinDwell.Tag = txtMinDwell.Text;

            int iValue;
            if (int.TryParse(txtMinDwell.Text, out iValue))
            {
                if (Convert.ToInt32(txtMinDwell.Text) > 0)
                {
                    dmrmOptions.MinimumDwellTime = Convert.ToInt32(txtMinDwell.Text);
                    if (dmrmOptions.IsSplitMethod)
                    {
                        PopulateTable(_qqqMethod);
                    }
                    else
                    {
                        dmrmScheduler.MinAllowsDwellTime = dmrmOptions.MinimumDwellTime;
                        PopulateStatistics();
                    }
                    txtMinDwell.BackColor = System.Drawing.SystemColors.Window;
                }
                else
                {
                    txtMinDwell.BackColor = System.Drawing.Color.LightPink;
                }
            }
            else
            {
                txtMinDwell.BackColor = System.Drawing.Color.LightPink;
            }
        }

        /// <summary>
        /// Switching parts makes the selected part current and reschedules it, filtering the grid
        /// to its rows.
        /// </summary>
        private void cmbSelectedSplit_SelectedIndexChanged(object sender, EventArgs e)
        {
            _currentMethodID = cmbSelectedSplit.SelectedIndex + 1;
            ScheduleDynamicMRMs();
        }

        /// <summary>
        /// Hides trigger settings on rows that are not trigger transitions, and the IsTrigger cell
        /// on non-primary rows, so each row shows only the trigger fields that apply to it.
        /// </summary>
        void HideSecondaryCells()
        {
            foreach (UltraGridRow gridRow in ultraGridScanSegments.DisplayLayout.Rows)
            {
                if (!Convert.ToBoolean(gridRow.Cells["IsTrigger"].Value))
                {
                    gridRow.Cells["Threshold"].Hidden = true;
                    gridRow.Cells["TriggerWindow"].Hidden = true;
                    gridRow.Cells["TriggerDelay"].Hidden = true;
                    gridRow.Cells["TriggerEntrance"].Hidden = true;
                }
                if (!Convert.ToBoolean(gridRow.Cells["IsPrimary"].Value))
                {
                    gridRow.Cells["IsTrigger"].Hidden = true;
                }
            }
        }
        /// <summary>
        /// Used for methods that are not triggered. After hiding the trigger cells, it greys out
        /// non-primary rows so they cannot be edited or activated.
        /// </summary>
        void DisableSecondaryRows()
        {
            HideSecondaryCells();
            foreach (UltraGridRow gridRow in ultraGridScanSegments.DisplayLayout.Rows)
            {
                if (!Convert.ToBoolean(gridRow.Cells["IsPrimary"].Value))
                {
                    gridRow.Activation = Activation.Disabled;
                }
            }
        }
    }
}
