namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    using System;

    public partial class AcqMethodReport : global::System.Data.DataSet
    {
        public partial class SectionRow : global::System.Data.DataRow
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetTableNameNull()
            {
                this[this.tableSection.TableNameColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTableIDNull()
            {
                return this.IsNull(this.tableSection.TableIDColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetTableIDNull()
            {
                this[this.tableSection.TableIDColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsRowIndexNull()
            {
                return this.IsNull(this.tableSection.RowIndexColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetRowIndexNull()
            {
                this[this.tableSection.RowIndexColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsParameterUnitNull()
            {
                return this.IsNull(this.tableSection.ParameterUnitColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetParameterUnitNull()
            {
                this[this.tableSection.ParameterUnitColumn] = global::System.Convert.DBNull;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class MethodInfoRow : global::System.Data.DataRow
        {
            private MethodInfoDataTable tableMethodInfo;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal MethodInfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb)
            {
                this.tableMethodInfo = ((MethodInfoDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string MethodName
            {
                get
                {
                    return ((string)(this[this.tableMethodInfo.MethodNameColumn]));
                }
                set
                {
                    this[this.tableMethodInfo.MethodNameColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string MethodPath
            {
                get
                {
                    return ((string)(this[this.tableMethodInfo.MethodPathColumn]));
                }
                set
                {
                    this[this.tableMethodInfo.MethodPathColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string MethodDescription
            {
                get
                {
                    return ((string)(this[this.tableMethodInfo.MethodDescriptionColumn]));
                }
                set
                {
                    this[this.tableMethodInfo.MethodDescriptionColumn] = value;
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class DeviceRow : global::System.Data.DataRow
        {
            private DeviceDataTable tableDevice;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal DeviceRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb)
            {
                this.tableDevice = ((DeviceDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string Name
            {
                get
                {
                    return ((string)(this[this.tableDevice.NameColumn]));
                }
                set
                {
                    this[this.tableDevice.NameColumn] = value;
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class MSAcqMethodRow : global::System.Data.DataRow
        {
            private MSAcqMethodDataTable tableMSAcqMethod;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal MSAcqMethodRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb)
            {
                this.tableMSAcqMethod = ((MSAcqMethodDataTable)(this.Table));
            }

            [System.Diagnostics.DebuggerNonUserCode()]

            public int MSAcqMethod_Id
            {
                get
                {
                    return ((int)(this[this.tableMSAcqMethod.MSAcqMethod_IdColumn]));
                }
                set
                {
                    this[this.tableMSAcqMethod.MSAcqMethod_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public uint version
            {
                get
                {
                    try
                    {
                        return ((uint)(this[this.tableMSAcqMethod.versionColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'version\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.versionColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string DeviceTypeID
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableMSAcqMethod.DeviceTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'DeviceTypeID\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.DeviceTypeIDColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string msInstrument
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableMSAcqMethod.msInstrumentColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'msInstrument\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.msInstrumentColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string ionSource
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableMSAcqMethod.ionSourceColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'ionSource\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.ionSourceColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string tuneFile
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableMSAcqMethod.tuneFileColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'tuneFile\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.tuneFileColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string stopMode
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableMSAcqMethod.stopModeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'stopMode\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.stopModeColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public decimal stopTime
            {
                get
                {
                    try
                    {
                        return ((decimal)(this[this.tableMSAcqMethod.stopTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'stopTime\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.stopTimeColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool collisionGasOn
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableMSAcqMethod.collisionGasOnColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'collisionGasOn\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.collisionGasOnColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool APPILampOn
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableMSAcqMethod.APPILampOnColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'APPILampOn\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.APPILampOnColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool isTimeFilterEnabled
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableMSAcqMethod.isTimeFilterEnabledColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'isTimeFilterEnabled\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.isTimeFilterEnabledColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public decimal timeFilterPeakWidth
            {
                get
                {
                    try
                    {
                        return ((decimal)(this[this.tableMSAcqMethod.timeFilterPeakWidthColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'timeFilterPeakWidth\' in table \'MSAcqMethod\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableMSAcqMethod.timeFilterPeakWidthColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsversionNull()
            {
                return this.IsNull(this.tableMSAcqMethod.versionColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetversionNull()
            {
                this[this.tableMSAcqMethod.versionColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsDeviceTypeIDNull()
            {
                return this.IsNull(this.tableMSAcqMethod.DeviceTypeIDColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetDeviceTypeIDNull()
            {
                this[this.tableMSAcqMethod.DeviceTypeIDColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsmsInstrumentNull()
            {
                return this.IsNull(this.tableMSAcqMethod.msInstrumentColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetmsInstrumentNull()
            {
                this[this.tableMSAcqMethod.msInstrumentColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsionSourceNull()
            {
                return this.IsNull(this.tableMSAcqMethod.ionSourceColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetionSourceNull()
            {
                this[this.tableMSAcqMethod.ionSourceColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IstuneFileNull()
            {
                return this.IsNull(this.tableMSAcqMethod.tuneFileColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SettuneFileNull()
            {
                this[this.tableMSAcqMethod.tuneFileColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsstopModeNull()
            {
                return this.IsNull(this.tableMSAcqMethod.stopModeColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetstopModeNull()
            {
                this[this.tableMSAcqMethod.stopModeColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsstopTimeNull()
            {
                return this.IsNull(this.tableMSAcqMethod.stopTimeColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetstopTimeNull()
            {
                this[this.tableMSAcqMethod.stopTimeColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IscollisionGasOnNull()
            {
                return this.IsNull(this.tableMSAcqMethod.collisionGasOnColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetcollisionGasOnNull()
            {
                this[this.tableMSAcqMethod.collisionGasOnColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsAPPILampOnNull()
            {
                return this.IsNull(this.tableMSAcqMethod.APPILampOnColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetAPPILampOnNull()
            {
                this[this.tableMSAcqMethod.APPILampOnColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsisTimeFilterEnabledNull()
            {
                return this.IsNull(this.tableMSAcqMethod.isTimeFilterEnabledColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetisTimeFilterEnabledNull()
            {
                this[this.tableMSAcqMethod.isTimeFilterEnabledColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IstimeFilterPeakWidthNull()
            {
                return this.IsNull(this.tableMSAcqMethod.timeFilterPeakWidthColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SettimeFilterPeakWidthNull()
            {
                this[this.tableMSAcqMethod.timeFilterPeakWidthColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public sourceParameterRow[] GetsourceParameterRows()
            {
                if ((this.Table.ChildRelations["MSAcqMethod_sourceParameter"] == null))
                {
                    return new sourceParameterRow[0];
                }
                else
                {
                    return ((sourceParameterRow[])(base.GetChildRows(this.Table.ChildRelations["MSAcqMethod_sourceParameter"])));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public scanSegmentRow[] GetscanSegmentRows()
            {
                if ((this.Table.ChildRelations["MSAcqMethod_scanSegment"] == null))
                {
                    return new scanSegmentRow[0];
                }
                else
                {
                    return ((scanSegmentRow[])(base.GetChildRows(this.Table.ChildRelations["MSAcqMethod_scanSegment"])));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public fragmentorRampRow[] GetfragmentorRampRows()
            {
                if ((this.Table.ChildRelations["MSAcqMethod_fragmentorRamp"] == null))
                {
                    return new fragmentorRampRow[0];
                }
                else
                {
                    return ((fragmentorRampRow[])(base.GetChildRows(this.Table.ChildRelations["MSAcqMethod_fragmentorRamp"])));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public instrumentCurveRow[] GetinstrumentCurveRows()
            {
                if ((this.Table.ChildRelations["MSAcqMethod_instrumentCurve"] == null))
                {
                    return new instrumentCurveRow[0];
                }
                else
                {
                    return ((instrumentCurveRow[])(base.GetChildRows(this.Table.ChildRelations["MSAcqMethod_instrumentCurve"])));
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]

            public chromatogramRow[] GetchromatogramRows()
            {
                if ((this.Table.ChildRelations["MSAcqMethod_chromatogram"] == null))
                {
                    return new chromatogramRow[0];
                }
                else
                {
                    return ((chromatogramRow[])(base.GetChildRows(this.Table.ChildRelations["MSAcqMethod_chromatogram"])));
                }
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class sourceParameterRow : global::System.Data.DataRow
        {
            private sourceParameterDataTable tablesourceParameter;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal sourceParameterRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb)
            {
                this.tablesourceParameter = ((sourceParameterDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public int MSAcqMethod_Id
            {
                get
                {
                    try
                    {
                        return ((int)(this[this.tablesourceParameter.MSAcqMethod_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'MSAcqMethod_Id\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.MSAcqMethod_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string DeviceTypeID
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablesourceParameter.DeviceTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'DeviceTypeID\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.DeviceTypeIDColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public decimal TimeSegmentId
            {
                get
                {
                    try
                    {
                        return ((decimal)(this[this.tablesourceParameter.TimeSegmentIdColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentId\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.TimeSegmentIdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public decimal TimeSegmentStartTime
            {
                get
                {
                    try
                    {
                        return ((decimal)(this[this.tablesourceParameter.TimeSegmentStartTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentStartTime\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.TimeSegmentStartTimeColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string TimeSegmentDiverterValveState
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablesourceParameter.TimeSegmentDiverterValveStateColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentDiverterValveState\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.TimeSegmentDiverterValveStateColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string TimeSegmentIsDataSaved
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablesourceParameter.TimeSegmentIsDataSavedColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentIsDataSaved\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.TimeSegmentIsDataSavedColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string id
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablesourceParameter.idColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'id\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.idColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public decimal posPolarityValue
            {
                get
                {
                    try
                    {
                        return ((decimal)(this[this.tablesourceParameter.posPolarityValueColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'posPolarityValue\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.posPolarityValueColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public decimal negPolarityValue
            {
                get
                {
                    try
                    {
                        return ((decimal)(this[this.tablesourceParameter.negPolarityValueColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'negPolarityValue\' in table \'sourceParameter\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablesourceParameter.negPolarityValueColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public MSAcqMethodRow MSAcqMethodRow
            {
                get
                {
                    return ((MSAcqMethodRow)(this.GetParentRow(this.Table.ParentRelations["MSAcqMethod_sourceParameter"])));
                }
                set
                {
                    this.SetParentRow(value, this.Table.ParentRelations["MSAcqMethod_sourceParameter"]);
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsMSAcqMethod_IdNull()
            {
                return this.IsNull(this.tablesourceParameter.MSAcqMethod_IdColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetMSAcqMethod_IdNull()
            {
                this[this.tablesourceParameter.MSAcqMethod_IdColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsDeviceTypeIDNull()
            {
                return this.IsNull(this.tablesourceParameter.DeviceTypeIDColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetDeviceTypeIDNull()
            {
                this[this.tablesourceParameter.DeviceTypeIDColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTimeSegmentIdNull()
            {
                return this.IsNull(this.tablesourceParameter.TimeSegmentIdColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetTimeSegmentIdNull()
            {
                this[this.tablesourceParameter.TimeSegmentIdColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTimeSegmentStartTimeNull()
            {
                return this.IsNull(this.tablesourceParameter.TimeSegmentStartTimeColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetTimeSegmentStartTimeNull()
            {
                this[this.tablesourceParameter.TimeSegmentStartTimeColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTimeSegmentDiverterValveStateNull()
            {
                return this.IsNull(this.tablesourceParameter.TimeSegmentDiverterValveStateColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetTimeSegmentDiverterValveStateNull()
            {
                this[this.tablesourceParameter.TimeSegmentDiverterValveStateColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTimeSegmentIsDataSavedNull()
            {
                return this.IsNull(this.tablesourceParameter.TimeSegmentIsDataSavedColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetTimeSegmentIsDataSavedNull()
            {
                this[this.tablesourceParameter.TimeSegmentIsDataSavedColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsidNull()
            {
                return this.IsNull(this.tablesourceParameter.idColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetidNull()
            {
                this[this.tablesourceParameter.idColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsposPolarityValueNull()
            {
                return this.IsNull(this.tablesourceParameter.posPolarityValueColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetposPolarityValueNull()
            {
                this[this.tablesourceParameter.posPolarityValueColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public bool IsnegPolarityValueNull()
            {
                return this.IsNull(this.tablesourceParameter.negPolarityValueColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public void SetnegPolarityValueNull()
            {
                this[this.tablesourceParameter.negPolarityValueColumn] = global::System.Convert.DBNull;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class scanSegmentRow : global::System.Data.DataRow
        {
            private scanSegmentDataTable tablescanSegment;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal scanSegmentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb)
            {
                this.tablescanSegment = ((scanSegmentDataTable)(this.Table));
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public int MSAcqMethod_Id
            {
                get
                {
                    try
                    {
                        return ((int)(this[this.tablescanSegment.MSAcqMethod_IdColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'MSAcqMethod_Id\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.MSAcqMethod_IdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string DeviceTypeID
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablescanSegment.DeviceTypeIDColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'DeviceTypeID\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.DeviceTypeIDColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public long TimeSegmentId
            {
                get
                {
                    try
                    {
                        return ((long)(this[this.tablescanSegment.TimeSegmentIdColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentId\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.TimeSegmentIdColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public decimal TimeSegmentStartTime
            {
                get
                {
                    try
                    {
                        return ((decimal)(this[this.tablescanSegment.TimeSegmentStartTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentStartTime\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.TimeSegmentStartTimeColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string TimeSegmentDiverterValveState
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablescanSegment.TimeSegmentDiverterValveStateColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentDiverterValveState\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.TimeSegmentDiverterValveStateColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string TimeSegmentIsDataSaved
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablescanSegment.TimeSegmentIsDataSavedColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeSegmentIsDataSaved\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.TimeSegmentIsDataSavedColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public long ScanSegmentIndex
            {
                get
                {
                    try
                    {
                        return ((long)(this[this.tablescanSegment.ScanSegmentIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'ScanSegmentIndex\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.ScanSegmentIndexColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string segmentName
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablescanSegment.segmentNameColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'segmentName\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.segmentNameColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string ionMode
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablescanSegment.ionModeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'ionMode\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.ionModeColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string ionPolarity
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablescanSegment.ionPolarityColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'ionPolarity\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.ionPolarityColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCode()]
            public string scanType
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tablescanSegment.scanTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'scanType\' in table \'scanSegment\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tablescanSegment.scanTypeColumn] = value;
                }
            }
        }
    }
}
