// Stand-in for the worklist data manager (a COM server), its templates: a new worklist is made from a template file
// (a worklist file as SaveWorklist writes it), taking the template's execution information, and a new sample starts
// from the default values.
using System.IO;
using System.Xml.Linq;

namespace AGTPICWORKLISTLib
{
    public partial class AgtPicWklDataManagerClass
    {
        public void LoadWorklistTemplate(string templateFile, ref SWkl_WorklistExecutionInfo worklistExecutionInfo)
        {
            if (!File.Exists(templateFile))
                throw new FileNotFoundException("The worklist template was not found.", templateFile);
            XElement info;
            using (Stream stream = File.OpenRead(templateFile))
                info = XDocument.Load(stream).Root.Element("ExecutionInfo") ?? new XElement("ExecutionInfo");
            CreateWorklist(templateFile);
            worklistExecutionInfo.m_bstrUserName = (string)info.Element("UserName") ?? string.Empty;
            worklistExecutionInfo.m_bstrMethodExecutionType = (string)info.Element("MethodExecutionType") ?? string.Empty;
            worklistExecutionInfo.m_bstrAcqMethodPath = (string)info.Element("AcqMethodPath") ?? string.Empty;
            worklistExecutionInfo.m_bstrDAMethodPath = (string)info.Element("DAMethodPath") ?? string.Empty;
            worklistExecutionInfo.m_SDataFileDetail.m_bstrDefaultPath = (string)info.Element("DataFilePath") ?? string.Empty;
            WorklistExecutionInfo = worklistExecutionInfo;
        }

        /// <summary>A sample with every text column empty (its method type acquisition only) and a dilution of 1.</summary>
        public SWkl_SampleInfo GetSampleInfoDefaultValue()
        {
            string e = string.Empty;
            return new SWkl_SampleInfo { m_bstrSampleID = e, m_bstrSampleName = e, m_bstrSamplePosition = e, m_bstrAcqMethod = e, m_bstrDAMethod = e,
                m_bstrDataFileName = e, m_bstrMethodExecutionType = "Acquisition Only", m_bstrSampleType = e, m_bstrCalibLevelName = e, m_bstrDescription = e,
                m_dDilutionFactor = 1 };
        }
    }
}
