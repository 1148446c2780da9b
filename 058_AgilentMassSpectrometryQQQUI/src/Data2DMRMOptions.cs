/*
 * Holds a set of options: three on/off flags, an abundance threshold, a window-to-peak-width
 * ratio, a retention-time window threshold with its unit, and a cycle time. Property setters clamp
 * values to lower bounds. Changing the threshold unit replaces the threshold with that unit's
 * default, so wherever both are assigned the unit must come first. Load and Save move every option
 * through an XmlSetting under one section. GetRetentionTimeThresholdInMinutes turns the threshold
 * into minutes for a given retention time.
 */
using System;
using System.ComponentModel;


namespace Agilent.MassSpectrometry.QQQ.UI
{
    [DefaultPropertyAttribute("Data2DMRMOptions")]
    class Data2DMRMOptions
    {
        /// <summary>
        /// Units for RTWindowThreshold, each converted to minutes by
        /// GetRetentionTimeThresholdInMinutes; the member names are what Save writes and Load
        /// parses, so renaming one breaks stored settings.
        /// </summary>
        public enum TIMEUNITS { Percent,Seconds,Minutes,Datapoints};

        /// <summary>
        /// Has no initializer, so a new object starts in Percent, the first member, which agrees
        /// with the default threshold of 10 that the unit setter gives Percent.
        /// </summary>
        private Data2DMRMOptions.TIMEUNITS _retentionTimeWindowThresholdUnits;
      
        public Data2DMRMOptions() { }

        public Data2DMRMOptions(Data2DMRMOptions o)
        {
            // A null o leaves every option at its default.
            if (o != null)
            {
                IsUpdateRetentionTime = o.IsUpdateRetentionTime;
                IsUpdateRetentionTimeWindow = o.IsUpdateRetentionTimeWindow;
                IsAddNewCompound = o.IsAddNewCompound;
                AbundanceThreshold = o.AbundanceThreshold;
                RTWindowToPeakWidthRatio = o.RTWindowToPeakWidthRatio;
                // The unit is copied before the threshold because assigning a different unit
                // resets the threshold, which would overwrite the copied value; it also makes the
                // Percent cap apply to the copied unit.
                RTWindowThresholdUnits = o.RTWindowThresholdUnits;
                RTWindowThreshold = o.RTWindowThreshold;
                CycleTime = o.CycleTime;
                
            }
        }


        /// <summary>
        /// Section under which Load and Save keep every key; key names differ from property names
        /// (RTWindowToPeakWidthRatio is stored as RetentionTimeToPeakWidthScale), so both methods
        /// must keep the same strings.
        /// </summary>
        string settingSection = "Data2DMRMOptions";
        
        /// <summary>
        /// Each read passes the current value as the fallback, so a missing key leaves that option
        /// unchanged; values go through the property setters and are clamped like any other
        /// assignment.
        /// </summary>
        public void Load(XmlSetting setting)
        {
            IsUpdateRetentionTime = setting.GetBoolValue(settingSection, "IsUpdateRetTime", IsUpdateRetentionTime);
            IsUpdateRetentionTimeWindow = setting.GetBoolValue(settingSection, "IsUpdateRetTimeWindow", IsUpdateRetentionTimeWindow);
            IsAddNewCompound = setting.GetBoolValue(settingSection, "IsAddNewCompound", IsAddNewCompound);
            // Saved as a double but read back as an int; the long fallback is cast to int.
            AbundanceThreshold = setting.GetIntValue(settingSection, "AbundanceThreshold", (int)AbundanceThreshold);
            RTWindowToPeakWidthRatio = setting.GetDoubleValue(settingSection, "RetentionTimeToPeakWidthScale", RTWindowToPeakWidthRatio);
            CycleTime = setting.GetDoubleValue(settingSection, "CycleTime", CycleTime);
            
            // The unit is read and set before the threshold, so the unit setter's reset happens
            // first and then the stored threshold, or the new unit's default if none is stored, is
            // put in place. Enum.Parse throws when the stored name matches no TIMEUNITS member.
            try
            {
                string val = setting.GetStringValue(settingSection, "RetentionTimeThresholdUnit",RTWindowThresholdUnits.ToString());
                RTWindowThresholdUnits = (Data2DMRMOptions.TIMEUNITS)Enum.Parse(typeof(Data2DMRMOptions.TIMEUNITS),val);
                RTWindowThreshold = setting.GetDoubleValue(settingSection, "RetentionTimeThreshold", RTWindowThreshold);
            }
            catch (Exception)
            {
                // Any failure ends as 10 Percent: if another unit was in force, assigning Percent
                // next resets the threshold to 10 anyway.
                RTWindowThreshold = 10;
                RTWindowThresholdUnits = Data2DMRMOptions.TIMEUNITS.Percent;
            }
        }

        /// <summary>
        /// Writes every option under the same keys Load reads, with the unit written by name.
        /// </summary>
        public void Save(XmlSetting setting)
        {
            setting.SetValue(settingSection, "IsUpdateRetTime", IsUpdateRetentionTime);
            setting.SetValue(settingSection, "IsUpdateRetTimeWindow", IsUpdateRetentionTimeWindow);
            setting.SetValue(settingSection, "IsAddNewCompound", IsAddNewCompound);
            setting.SetValue(settingSection, "AbundanceThreshold", (double)AbundanceThreshold);
            setting.SetValue(settingSection, "RetentionTimeThreshold", RTWindowThreshold);
            setting.SetValue(settingSection, "RetentionTimeThresholdUnit", RTWindowThresholdUnits.ToString());
            setting.SetValue(settingSection, "RetentionTimeToPeakWidthScale", RTWindowToPeakWidthRatio);
            setting.SetValue(settingSection, "CycleTime", CycleTime);
        }


        /// <summary>
        /// GetRetentionTimeThresholdInMinutes
        /// return the retention time threshold in minutes.
        /// </summary>
        /// <param name="RetentionTime"></param>
        /// <returns></returns>
        public double GetRetentionTimeThresholdInMinutes(double RetentionTime)
        {
            // Stays 0 if the unit matches no case.
            double retTimeThreshold = 0.0;

            switch (RTWindowThresholdUnits)
            {
                // Example: 64 data points at a 500 ms cycle give 500 × 64 / 60000 = 0.5333
                // minutes.
                case Data2DMRMOptions.TIMEUNITS.Datapoints:
                    // Time per cycle in milliseconds
                    retTimeThreshold = CycleTime * RTWindowThreshold / 60000.0;
                    break;
                case Data2DMRMOptions.TIMEUNITS.Minutes:
                    retTimeThreshold = RTWindowThreshold;
                    break;
                case Data2DMRMOptions.TIMEUNITS.Seconds:
                    retTimeThreshold = RTWindowThreshold / 60.0;
                    break;
                // Relative to the retention time passed in: 10 % of 8.0 minutes gives 0.8.
                case Data2DMRMOptions.TIMEUNITS.Percent:
                    retTimeThreshold = RetentionTime * RTWindowThreshold / 100.0;
                    break;
            }                     
            // round it up to 3 decimal points
            retTimeThreshold = Math.Ceiling(retTimeThreshold * 1000.0) / 1000.0;
           
            // Rounding is always upward, so 0.5333 becomes 0.534, while a value already on a
            // thousandth, such as 30 seconds = 0.5, stays the same.
            return retTimeThreshold;
        }

        #region Options

        /// <summary>
        /// All three flags default to true.
        /// </summary>
        bool _bUpdateRetTime = true;
        [localDescription("Data2DMRMOptions_DA_IsUpdateRetentionTime")]
        [localDisplayName("Data2DMRMOptions_DN_IsUpdateRetentionTime")]
        [localCategoryAttribute("Data2DMRMOptions_CA_MethodOptions")]
        public bool IsUpdateRetentionTime
        {
            get { return _bUpdateRetTime; }
            set { _bUpdateRetTime = value; }
        }

        bool _bUpdateRetTimeWindow = true;
        [localDescription("Data2DMRMOptions_DA_IsUpdateRetentionTimeWindow")]
        [localDisplayName("Data2DMRMOptions_DN_IsUpdateRetentionTimeWindow")]
        [localCategoryAttribute("Data2DMRMOptions_CA_MethodOptions")]
        public bool IsUpdateRetentionTimeWindow
        {
            get { return _bUpdateRetTimeWindow; }
            set { _bUpdateRetTimeWindow = value; }
        }

        bool _bAddNewCompound = true;
        [localDescription("Data2DMRMOptions_DA_IsAddNewCompound")]
        [localDisplayName("Data2DMRMOptions_DN_IsAddNewCompound")]
        [localCategoryAttribute("Data2DMRMOptions_CA_MethodOptions")]
        public bool IsAddNewCompound
        {
            get { return _bAddNewCompound; }
            set { _bAddNewCompound = value; }
        }

        /// <summary>
        /// Defaults to 50; negative values are stored as 0.
        /// </summary>
        long _abundanceThreshold = 50;
        [localDescription("Data2DMRMOptions_DA_AbundanceThreshold")]
        [localDisplayName("Data2DMRMOptions_DN_AbundanceThreshold")]
        [localCategoryAttribute("Data2DMRMOptions_CA_Threshold")]
        public long AbundanceThreshold
        {
            get { return _abundanceThreshold; }
            set 
            {
                if (value < 0)
                    value = 0;
                _abundanceThreshold = value; 
            }
        }

        /// <summary>
        /// Defaults to 3.0; values below 1.0 are raised to 1.0.
        /// </summary>
        double _rtToPeakWidthRatio = 3.0;
        [localDescription("Data2DMRMOptions_DA_RTWindowToPeakWidthRatio")]
        [localDisplayName("Data2DMRMOptions_DN_RTWindowToPeakWidthRatio")]
        [localCategoryAttribute("Data2DMRMOptions_CA_MethodOptions")]
        public double RTWindowToPeakWidthRatio
        {
            get { return _rtToPeakWidthRatio; }
            set
            {
                if (value < 1.0)
                    value = 1.0;
                _rtToPeakWidthRatio = value;
            }

        }

        /// <summary>
        /// Clamped to at least 0 and, under Percent, to at most 100. The cap checks the unit in
        /// force at assignment, so a value above 100 set under another unit is only replaced when
        /// the unit changes.
        /// </summary>
        double _retentionTimeWindowThreshold = 10;
        [localDescription("Data2DMRMOptions_DA_RTWindowThreshold")]
        [localDisplayName("Data2DMRMOptions_DN_RTWindowThreshold")]
        [localCategoryAttribute("Data2DMRMOptions_CA_Threshold")]
        public double RTWindowThreshold 
        { 
            get { return _retentionTimeWindowThreshold; }
            set 
            {
                if (value < 0.0)
                    value = 0.0;
                if (RTWindowThresholdUnits == Data2DMRMOptions.TIMEUNITS.Percent)
                {
                    if (value > 100.0)
                        value = 100;
                }
                _retentionTimeWindowThreshold = value;
            }
        }

        [localDescription("Data2DMRMOptions_DA_RTWindowThresholdUnit")]
        [localDisplayName("Data2DMRMOptions_DN_RTWindowThresholdUnit")]
        [localCategoryAttribute("Data2DMRMOptions_CA_Threshold")]
        public Data2DMRMOptions.TIMEUNITS RTWindowThresholdUnits
        {
            get 
            {
                return _retentionTimeWindowThresholdUnits;
            }
            set 
            {
               // Assigning the current unit again keeps the threshold; a different unit replaces
               // it with that unit's default: 30 seconds, 0.5 minutes, 10 percent or 64 data
               // points. The first two are the same length, and 64 points at the default 500 ms
               // cycle convert to 0.534 minutes.
               if (_retentionTimeWindowThresholdUnits != value)
               {
                   _retentionTimeWindowThresholdUnits = value;
                   switch (_retentionTimeWindowThresholdUnits)
                   {
                       case Data2DMRMOptions.TIMEUNITS.Seconds:
                           RTWindowThreshold = 30;
                           break;
                       case Data2DMRMOptions.TIMEUNITS.Minutes:
                           RTWindowThreshold = 0.5;
                           break;
                       case Data2DMRMOptions.TIMEUNITS.Percent:
                           RTWindowThreshold = 10;
                           break;
                       case Data2DMRMOptions.TIMEUNITS.Datapoints:
                           RTWindowThreshold = 64;
                           break;
                   }
               }
            }
        }

        /// <summary>
        /// Milliseconds per cycle, as the Datapoints conversion divides by 60000; defaults to 500
        /// and values below 5.0 are raised to 5.0.
        /// </summary>
        double _cycleTime = 500;
        [localDescription("Data2DMRMOptions_DA_CycleTime")]
        [localDisplayName("Data2DMRMOptions_DN_CycleTime")]
        [localCategoryAttribute("Data2DMRMOptions_CA_MethodOptions")]
        public double CycleTime
        {
            set
            {
                if (value < 5.0)
                    value = 5.0;
                _cycleTime = value;
            }
            get 
            {
                return _cycleTime;
            }        
        }
       

        #endregion
        
    }       // end of Data2DMRMOptions
}
