/*
 * Holds the Dynamic MRM editor's options as properties whose initializers are the defaults, and
 * stores them in an XmlSetting under one section. Load reads each entry with the property's
 * current value as the fallback, so on a new instance a missing entry keeps its default. Save
 * writes the same keys back, with enums stored by member name so Load's Enum.Parse can read them.
 * SetSplitMethodsSelections builds the names offered for ShowSplitMethod from
 * SplitMethodInfo.StringID, hands them to OptionsConverter, and then keeps the current choice
 * within that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    /// <summary>
    /// The Dynamic MRM editor's options (cycle time, retention time window override, data point
    /// check, method split and plot), shown through a PropertyGrid and kept in the settings file.
    /// The enum values are the resource names of their display texts.
    /// </summary>
    [DefaultPropertyAttribute("DMRMOptions")]
    class DMRMOptions
    {
        /// <summary>
        /// Save stores these member names and Load parses them, so renaming a member makes an
        /// already stored value fail to parse.
        /// </summary>
        public enum PLOTTYPE { plotType_Concurrent, plotType_DwellTime, plotType_MRMDwellTime };
        public enum SPLITTYPE { splitType_EquallyTo, splitType_MaxConcurrentMRM, splitType_MinDwellTime };
        public enum PLOTCLICKSELECT { plotClickSelect_None, plotClickSelect_Scheduled };

        /// <summary>
        /// Every key below is read from and written to this section.
        /// </summary>
        string settingSection = "DMRMOptions";

        /// <summary>
        /// Each current value serves as the default for a missing entry.
        /// </summary>
        public void Load(XmlSetting setting)
        {
            CycleTime = setting.GetDoubleValue(settingSection, "CycleTime", CycleTime);
            PrimariesOnly = setting.GetBoolValue(settingSection, "PrimariesOnly", PrimariesOnly);
            RetentionTimeWindowOverride = setting.GetBoolValue(settingSection, "RetentionTimeWindowOverride", RetentionTimeWindowOverride);
            RetentionTimeWindow = setting.GetDoubleValue(settingSection, "RetentionTimeWindow", RetentionTimeWindow);
            CheckMinimumDataPoint = setting.GetBoolValue(settingSection, "CheckMinimumDataPoint", CheckMinimumDataPoint);
            MinimumDataPoint = setting.GetIntValue(settingSection, "MinimumDataPoint", MinimumDataPoint);
            NumberofNewMethods = setting.GetIntValue(settingSection, "NumberofNewMethods", NumberofNewMethods);
            MaximumConcurrentMRMs = setting.GetIntValue(settingSection, "MaximumConcurrentMRMs", MaximumConcurrentMRMs);
            MinimumDwellTime = setting.GetDoubleValue(settingSection, "MinimumDwellTime", MinimumDwellTime);
            SplitMethodPath = setting.GetStringValue(settingSection, "SplitMethodPath", SplitMethodPath);
            // All three parses share one try block. If the stored SplitType text is not a member
            // name, Parse throws, and PlotType and PlotClickSelectType also keep their current
            // values. A bad PlotType text still leaves the new SplitType in place. Enum.Parse also
            // accepts numeric text, so a stored "1" gives splitType_MaxConcurrentMRM.
            try
            {
                SplitType = (SPLITTYPE)Enum.Parse(typeof(SPLITTYPE), setting.GetStringValue(settingSection, "SplitType", SplitType.ToString()));
                PlotType = (PLOTTYPE)Enum.Parse(typeof(PLOTTYPE), setting.GetStringValue(settingSection, "PlotType", PlotType.ToString()));
                PlotClickSelectType = (PLOTCLICKSELECT)Enum.Parse(typeof(PLOTCLICKSELECT), setting.GetStringValue(settingSection, "PlotClickSelectType", PlotClickSelectType.ToString()));
            }
            catch (Exception)
            {
            }
        }

        public void Save(XmlSetting setting)
        {
            // These keys must stay the same strings that Load uses, or saved values are never read
            // back. IsSplitMethod and ShowSplitMethod are not among them, so each new instance
            // starts them from their defaults.
            setting.SetValue(settingSection, "CycleTime", CycleTime);
            setting.SetValue(settingSection, "PrimariesOnly", PrimariesOnly);
            setting.SetValue(settingSection, "RetentionTimeWindowOverride", RetentionTimeWindowOverride);
            setting.SetValue(settingSection, "RetentionTimeWindow", RetentionTimeWindow);
            setting.SetValue(settingSection, "CheckMinimumDataPoint", CheckMinimumDataPoint);
            setting.SetValue(settingSection, "MinimumDataPoint", MinimumDataPoint);
            setting.SetValue(settingSection, "NumberofNewMethods", NumberofNewMethods);
            setting.SetValue(settingSection, "MaximumConcurrentMRMs", MaximumConcurrentMRMs);
            setting.SetValue(settingSection, "MinimumDwellTime", MinimumDwellTime);
            setting.SetValue(settingSection, "SplitMethodPath", SplitMethodPath);
            setting.SetValue(settingSection, "SplitType", SplitType.ToString());
            setting.SetValue(settingSection, "PlotType", PlotType.ToString());
            setting.SetValue(settingSection, "PlotClickSelectType", PlotClickSelectType.ToString());
        }

        /// <summary>
        /// The split methods offered for ShowSplitMethod: one entry a method, 1 to count.
        /// </summary>
        public void SetSplitMethodsSelections(int count)
        {
            List<string> names = new List<string>();
            // Numbering starts at 1, not 0. With count 3 the list holds StringID(1) to
            // StringID(3); with count 0 or less the loop adds nothing.
            for (int i = 1; i <= count; i++)
                names.Add(SplitMethodInfo.StringID(i));
            // The key is the property's name. ShowSplitMethod's TypeConverter attribute names
            // OptionsConverter, which is given the list under that key.
            OptionsConverter.AddOptions("ShowSplitMethod", new TypeConverter.StandardValuesCollection(names));
            // A choice that is no longer offered falls back to the first name, or to an empty
            // string when the list is empty. For example, if the current choice was StringID(5)
            // and count drops to 3, StringID(1) becomes the choice.
            if (!names.Contains(ShowSplitMethod))
                ShowSplitMethod = names.Count > 0 ? names[0] : string.Empty;
        }

        #region Options

        /// <summary>
        /// Backing field for CycleTime. A new instance starts at 500 and keeps that value when the
        /// setting has no CycleTime entry.
        /// </summary>
        double _cycleTime = 500;
        [localDescription("DMRMOptions_DA_CycleTime")]
        [localDisplayName("DMRMOptions_DN_CycleTime")]
        [localCategoryAttribute("DMRMOptions_CA_DynamicMRM")]
        public double CycleTime
        {
            get { return _cycleTime; }
            set { _cycleTime = value; }
        }

        /// <summary>Only primary transitions are scheduled.</summary>
        [Browsable(false)]
        public bool PrimariesOnly { get; set; } = true;

        [localDescription("DMRMOptions_DA_RetentionTimeWindowOverride")]
        [localDisplayName("DMRMOptions_DN_RetentionTimeWindowOverride")]
        [localCategoryAttribute("DMRMOptions_CA_DynamicMRM")]
        public bool RetentionTimeWindowOverride { get; set; }

        [localDescription("DMRMOptions_DA_RetentionTimeWindow")]
        [localDisplayName("DMRMOptions_DN_RetentionTimeWindow")]
        [localCategoryAttribute("DMRMOptions_CA_DynamicMRM")]
        public double RetentionTimeWindow { get; set; } = 1.0;

        [localDescription("DMRMOptions_DA_CheckMinimumDataPoint")]
        [localDisplayName("DMRMOptions_DN_CheckMinimumDataPoint")]
        [localCategoryAttribute("DMRMOptions_CA_DynamicMRM")]
        public bool CheckMinimumDataPoint { get; set; }

        [localDescription("DMRMOptions_DA_MinimumDataPoint")]
        [localDisplayName("DMRMOptions_DN_MinimumDataPoint")]
        [localCategoryAttribute("DMRMOptions_CA_DynamicMRM")]
        public int MinimumDataPoint { get; set; } = 64;

        [localDescription("DMRMOptions_DA_IsSplitMethod")]
        [localDisplayName("DMRMOptions_DN_IsSplitMethod")]
        [localCategoryAttribute("DMRMOptions_CA_MethodOptions")]
        public bool IsSplitMethod { get; set; }

        /// <summary>
        /// With no initializer, a new instance starts at the first member, splitType_EquallyTo.
        /// PlotType and PlotClickSelectType likewise start at plotType_Concurrent and
        /// plotClickSelect_None.
        /// </summary>
        [localDescription("DMRMOptions_DA_SplitType")]
        [localDisplayName("DMRMOptions_DN_SplitType")]
        [localCategoryAttribute("DMRMOptions_CA_MethodOptions")]
        public SPLITTYPE SplitType { get; set; }

        [localDescription("DMRMOptions_DA_NumberofNewMethods")]
        [localDisplayName("DMRMOptions_DN_NumberofNewMethods")]
        [localCategoryAttribute("DMRMOptions_CA_MethodOptions")]
        public int NumberofNewMethods { get; set; } = 2;

        [localDescription("DMRMOptions_DA_MaximumConcurrentMRMs")]
        [localDisplayName("DMRMOptions_DN_MaximumConcurrentMRMs")]
        [localCategoryAttribute("DMRMOptions_CA_MethodOptions")]
        public int MaximumConcurrentMRMs { get; set; } = 200;

        [localDescription("DMRMOptions_DA_MinimumDwellTime")]
        [localDisplayName("DMRMOptions_DN_MinimumDwellTime")]
        [localCategoryAttribute("DMRMOptions_CA_MethodOptions")]
        public double MinimumDwellTime { get; set; } = 5.0;

        /// <summary>
        /// This starts empty. SetSplitMethodsSelections sets it to a listed name once that method
        /// is called with a count of 1 or more.
        /// </summary>
        [localDescription("DMRMOptions_DA_ShowSplitMethod")]
        [localDisplayName("DMRMOptions_DN_ShowSplitMethod")]
        [localCategoryAttribute("DMRMOptions_CA_MethodOptions")]
        [TypeConverter(typeof(OptionsConverter))]
        public string ShowSplitMethod { get; set; } = string.Empty;

        /// <summary>The folder the split methods are saved to.</summary>
        [localDescription("DMRMOptions_DA_SplitMethodName")]
        [localDisplayName("DMRMOptions_DN_SplitMethodName")]
        [localCategoryAttribute("DMRMOptions_CA_MethodOptions")]
        public string SplitMethodPath { get; set; } = MSEnvironment.CustomerHome + "methods";

        [localDescription("DMRMOptions_DA_PlotType")]
        [localDisplayName("DMRMOptions_DN_PlotType")]
        [localCategoryAttribute("DMRMOptions_CA_PlotOptions")]
        public PLOTTYPE PlotType { get; set; }

        [localDescription("DMRMOptions_DA_PlotClickSelectType")]
        [localDisplayName("DMRMOptions_DN_PlotClickSelectType")]
        [localCategoryAttribute("DMRMOptions_CA_PlotOptions")]
        public PLOTCLICKSELECT PlotClickSelectType { get; set; }

        #endregion
    }

    /// <summary>
    /// Names the methods a split makes: "Split Method 1", "Split Method 2", ...
    /// </summary>
    static class SplitMethodInfo
    {
        /// <summary>
        /// Joins the localized resource text and the number with one space, so the name for method
        /// 2 is that text followed by " 2". SetSplitMethodsSelections compares these strings with
        /// ShowSplitMethod, so the format must stay the same between calls.
        /// </summary>
        public static string StringID(int methodID)
        {
            return Resource.DMRMOptions_SplitMethod + " " + methodID.ToString();
        }
    }
}
