/*
 * Plain data holders. SourceOptimizerSetting is an XML root that pairs a
 * SourceOptimizerSettingTable of SourceOptRow entries with a SourceOptSetupInfo. XmlSerializer
 * attributes shape all of them, so each public read/write property becomes a child element of the
 * same name. WorklistToStudentManagerInfo and SystemIonSourceInfo stand apart from that tree: the
 * first is a set of public fields with neutral defaults, and the second keeps its state private
 * and hands it on only through the copy Clone returns. None of the types validate or convert
 * values; they only store what callers assign.
 */
using System;
using System.Collections.Generic;

namespace WinFormGrid
{
    /// <summary>
    /// Holds its values in public fields, so callers read and write them directly with no checks;
    /// the constructor only sets starting values.
    /// </summary>
    public class WorklistToStudentManagerInfo
    {
        public double dEstRunTime;
        public String sWorklistName;
        public String studyFolderDir;
        public String sSamplePosition;
        public int iNumSamplesInWorklist;
        public WorklistToStudentManagerInfo()
        {
            // Defaults are zero and empty strings, never null, so a fresh instance can be read or
            // concatenated without null checks.
            dEstRunTime = 0.0;
            sWorklistName = string.Empty;
            studyFolderDir = string.Empty;
            sSamplePosition = string.Empty;
            iNumSamplesInWorklist = 0;
        }
    }

    /// <summary>
    /// XmlRoot with an empty Namespace makes this type the document element of the serialized XML
    /// with no namespace, and AnonymousType keeps it from being declared as a named schema type;
    /// Serializable also allows binary formatting.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SourceOptimizerSetting
    {
        /// <summary>
        /// Both backing fields start null, and XML with no Table or SetupInfo element leaves them
        /// null after deserializing, so readers must check before use.
        /// </summary>
        private SourceOptimizerSettingTable tableField;

        private SourceOptSetupInfo setupInfoField;

        public SourceOptimizerSettingTable Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        public SourceOptSetupInfo SetupInfo
        {
            get
            {
                return this.setupInfoField;
            }
            set
            {
                this.setupInfoField = value;
            }
        }
    }

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these plain accessors instead of into them.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SourceOptimizerSettingTable
    {

        /// <summary>
        /// RowList has no initializer and is null on a new instance until assigned; XmlSerializer
        /// writes it as a RowList element wrapping one SourceOptRow element per item.
        /// </summary>
        List<SourceOptRow> m_RowList;


        public List<SourceOptRow> RowList
        {
            get { return m_RowList; }
            set { m_RowList = value; }
        }

        /// <summary>
        /// Ion source and system type start as empty strings rather than null, so they serialize as
        /// empty elements even when never set.
        /// </summary>
        string m_sIonSource = string.Empty;
        public string sIonSource
        {
            get { return m_sIonSource; }
            set { m_sIonSource = value; }
        }
        string m_sSystemType = string.Empty;

        public string sSystemType
        {
            get { return m_sSystemType; }
            set { m_sSystemType = value; }
        }
    }

    /// <summary>
    /// One row of settings; every backing field is left at its type default (null string, false,
    /// zero) until assigned, so a row built with new has no Type yet.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SourceOptRow
    {

        private string typeField;

        private bool isCheckedField;

        private int replicateField;

        private double waitTimeField;

        private bool pupmpOffField;

        /// <summary>
        /// Start, end and step are stored as given; the class does not check that StartValue lies
        /// below EndValue or that StepSize is positive, so callers that loop over the range must.
        /// </summary>
        private int startValueField;

        private int endValueField;

        private int stepSizeField;

        private double preWaitTimeField;

        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public bool IsChecked
        {
            get
            {
                return this.isCheckedField;
            }
            set
            {
                this.isCheckedField = value;
            }
        }

        public int Replicate
        {
            get
            {
                return this.replicateField;
            }
            set
            {
                this.replicateField = value;
            }
        }

        public double WaitTime
        {
            get
            {
                return this.waitTimeField;
            }
            set
            {
                this.waitTimeField = value;
            }
        }

        /// <summary>
        /// The element name follows the property name exactly as spelled, PupmpOff, so XML written
        /// or read elsewhere must use that spelling.
        /// </summary>
        public bool PupmpOff
        {
            get
            {
                return this.pupmpOffField;
            }
            set
            {
                this.pupmpOffField = value;
            }
        }

        public int StartValue
        {
            get
            {
                return this.startValueField;
            }
            set
            {
                this.startValueField = value;
            }
        }

        public int EndValue
        {
            get
            {
                return this.endValueField;
            }
            set
            {
                this.endValueField = value;
            }
        }

        public int StepSize
        {
            get
            {
                return this.stepSizeField;
            }
            set
            {
                this.stepSizeField = value;
            }
        }

        public double PreWaitTime
        {
            get
            {
                return this.preWaitTimeField;
            }
            set
            {
                this.preWaitTimeField = value;
            }
        }
    }

    /// <summary>
    /// Setup values serialized the same way as the other types; its string members stay null, and
    /// are left out of the XML, until assigned.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SourceOptSetupInfo
    {

        private string methodNameField;

        private string mathodDirectoryField;

        private string projectNameField;

        private string projectDirectoryField;

        private bool useTimeStampField;

        private string sampleNameField;

        private string samplePositionField;

        /// <summary>
        /// CalibPosition is an integer while SamplePosition is free text, so the CalibPosition
        /// element content must parse as an int when deserialized.
        /// </summary>
        private int calibPositionField;

        private bool loadDefaultField;

        public string MethodName
        {
            get
            {
                return this.methodNameField;
            }
            set
            {
                this.methodNameField = value;
            }
        }

        /// <summary>
        /// Serialized under the name MathodDirectory exactly as spelled.
        /// </summary>
        public string MathodDirectory
        {
            get
            {
                return this.mathodDirectoryField;
            }
            set
            {
                this.mathodDirectoryField = value;
            }
        }

        public string ProjectName
        {
            get
            {
                return this.projectNameField;
            }
            set
            {
                this.projectNameField = value;
            }
        }

        public string ProjectDirectory
        {
            get
            {
                return this.projectDirectoryField;
            }
            set
            {
                this.projectDirectoryField = value;
            }
        }

        public bool UseTimeStamp
        {
            get
            {
                return this.useTimeStampField;
            }
            set
            {
                this.useTimeStampField = value;
            }
        }

        public string SampleName
        {
            get
            {
                return this.sampleNameField;
            }
            set
            {
                this.sampleNameField = value;
            }
        }

        public string SamplePosition
        {
            get
            {
                return this.samplePositionField;
            }
            set
            {
                this.samplePositionField = value;
            }
        }

        public int CalibPosition
        {
            get
            {
                return this.calibPositionField;
            }
            set
            {
                this.calibPositionField = value;
            }
        }

        public bool LoadDefault
        {
            get
            {
                return this.loadDefaultField;
            }
            set
            {
                this.loadDefaultField = value;
            }
        }
    }

    /// <summary>
    /// Its three properties are private, so IonSource, iFunnel and IsiFunnel are reachable only
    /// inside the class, and Clone is the one public member that works with them.
    /// </summary>
    public class SystemIonSourceInfo : ICloneable
    {
        private string IonSource
        {
            get { return m_IonSource; }
            set { m_IonSource = value; }
        }
        private string iFunnel
        {
            get { return m_iFunnel; }
            set { m_iFunnel = value; }
        }
        private bool IsiFunnel
        {
            get { return m_IsiFunnel; }
            set { m_IsiFunnel = value; }
        }

        # region Member variables
        private string m_IonSource = string.Empty;
        private string m_iFunnel = string.Empty;
        /// <summary>
        /// IsiFunnel starts true while both strings start empty, so a default instance, and any
        /// clone of it, holds the flag set.
        /// </summary>
        private bool m_IsiFunnel = true;
        #endregion

        public SystemIonSourceInfo()
        {
        }

        #region ICloneable Members

        /// <summary>
        /// Clone builds a new instance and copies the three values through the private properties;
        /// strings are immutable, so the copy and the original can be changed independently.
        /// </summary>
        public object Clone()
        {
            SystemIonSourceInfo info = new SystemIonSourceInfo();
            info.iFunnel = this.iFunnel;
            info.IonSource = this.IonSource;
            info.IsiFunnel = this.IsiFunnel;
            return info;
        }

        #endregion
    }
}
