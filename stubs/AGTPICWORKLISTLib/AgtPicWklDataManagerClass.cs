// Stand-in for the worklist data manager (a COM server): it reads a worklist file (an XML document whose Sample
// elements hold one sample each, their child elements the sample's columns) and holds its samples until it is shut down,
// with the worklist's columns (attributes), to which callers add their own, and each column's order, visibility and width.
// Each loaded sample is also a job of the worklist's one batch, with its name, acquisition method, data file, injection volume
// (0 where it names none) and whether it has run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace AGTPICWORKLISTLib
{
    public partial class AgtPicWklDataManagerClass : AgtPicWklDataManager
    {
        List<Dictionary<string, string>> samples;
        readonly List<SWkl_AttributeInfo> attributes = new List<SWkl_AttributeInfo>();
        readonly List<int> orders = new List<int>();
        readonly List<bool> shown = new List<bool>();
        readonly List<int> widths = new List<int>();

        /// <summary>The samples of the loaded worklist, each as column name and value; null before a load and after shut-down.</summary>
        public IList<Dictionary<string, string>> Samples { get { return samples; } }

        public void Initialize()
        {
            samples = new List<Dictionary<string, string>>();
            attributes.Clear(); orders.Clear(); shown.Clear(); widths.Clear();
        }

        public SWkl_JobInfo LoadWorklist(string bstrWorklistFile, out SWkl_WorklistExecutionInfo pWorklistExecutionInfo)
        {
            if (!File.Exists(bstrWorklistFile))
                throw new FileNotFoundException("The worklist file was not found.", bstrWorklistFile);
            XDocument worklist;
            using (Stream stream = File.OpenRead(bstrWorklistFile))
                worklist = XDocument.Load(stream);
            loadedFile = bstrWorklistFile;
            samples = worklist.Root.Elements("Sample")
                .Select(s => s.Elements().ToDictionary(c => c.Name.LocalName, c => c.Value)).ToList();
            pWorklistExecutionInfo = new SWkl_WorklistExecutionInfo { lSampleCount = samples.Count,
                m_bstrAcqMethodPath = (string)worklist.Root.Elements("ExecutionInfo").Elements("AcqMethodPath").FirstOrDefault() ?? string.Empty };
            // Each sample is a job of the worklist's batch, with its acquisition method (acquired only where it names no method type)
            // and whether it has run.
            jobs.Clear();
            foreach (XElement sample in worklist.Root.Elements("Sample"))
                jobs.Add(new Job { Type = EnumJobType.EnumJobTypeSample, Completed = (bool?)sample.Attribute("RunCompleted") ?? false,
                    Sample = new SWkl_SampleInfo { m_bstrAcqMethod = (string)sample.Element(System.Xml.XmlConvert.EncodeLocalName("Acq Method")) ?? (string)sample.Element("Method") ?? string.Empty,
                    m_bstrSampleName = Value(sample, "Sample Name"), m_bstrDataFileName = Value(sample, "Data File"),
                    m_bstrMethodExecutionType = Value(sample, "Method Type") == string.Empty ? "Acquisition Only" : Value(sample, "Method Type"),
                    m_bstrSamplePosition = Value(sample, "Sample Position"), m_bstrSampleGroup = Value(sample, "Sample Group"),
                    m_dInjectionVolume = double.TryParse(Value(sample, "Injection Volume"), NumberStyles.Float, CultureInfo.InvariantCulture, out double volume) ? volume : 0 } });
            // The columns the samples hold are the worklist's columns, shown in file order.
            foreach (string column in samples.SelectMany(c => c.Keys).Distinct().ToList())
            {
                var info = new SWkl_AttributeInfo { m_bstrAttrSystemName = column, m_bstrAttrHeaderName = column, m_varDefaultDataValue = string.Empty };
                string name;
                AddAttribute(0, ref info, out name);
                orders[orders.Count - 1] = orders.Count - 1;
                shown[shown.Count - 1] = true;
            }
            // The jobs as the loaded worklist hands them out, each with its ID.
            return new SWkl_JobInfo { m_pJobDataArray = Enumerable.Range(1, jobs.Count)
                .Select(id => { SWkl_JobData job = get_Job(1, id); job.m_lJobID = id; return job; }).ToArray() };
        }

        /// <summary>A sample's value of a standard column: its element named as SaveWorklist writes it or, as the worklist editor
        /// writes it, by the name without spaces (empty where it has neither).</summary>
        static string Value(XElement sample, string column)
        {
            return (string)sample.Element(System.Xml.XmlConvert.EncodeLocalName(column)) ?? (string)sample.Element(column.Replace(" ", "")) ?? string.Empty;
        }

        public EnumProcessingMode ProcessingMode { get; set; }

        public object GetAttributeHeaderArray(object batchId)
        {
            return attributes.ToArray();
        }

        public int GetTotalAttributes(object batchId)
        {
            return attributes.Count;
        }

        // A new column takes the next ID and no UI position yet (order -1, hidden, default width); its system name is
        // kept unless another column holds it already, then a number is appended.
        public void AddAttribute(object batchId, ref SWkl_AttributeInfo attributeInfo, out string systemName)
        {
            string name = attributeInfo.m_bstrAttrSystemName;
            for (int n = 1; attributes.Any(a => a.m_bstrAttrSystemName == name); n++)
                name = attributeInfo.m_bstrAttrSystemName + n;
            attributeInfo.m_bstrAttrSystemName = systemName = name;
            attributeInfo.m_lAttributeID = attributes.Count;
            attributes.Add(attributeInfo);
            orders.Add(-1);
            shown.Add(false);
            widths.Add(100);
        }

        public void GetUIAttributeInfo(object batchId, ref Array orderArray, ref Array shownArray, ref Array widthArray)
        {
            orderArray = orders.ToArray();
            shownArray = shown.ToArray();
            widthArray = widths.ToArray();
        }

        // Entries are taken in column order; columns beyond the shortest array keep theirs.
        public void SetUIAttributeInfo(object batchId, ref Array orderArray, ref Array shownArray, ref Array widthArray)
        {
            int count = Math.Min(attributes.Count, Math.Min(orderArray.Length, Math.Min(shownArray.Length, widthArray.Length)));
            for (int i = 0; i < count; i++)
            {
                orders[i] = (int)orderArray.GetValue(i);
                shown[i] = (bool)shownArray.GetValue(i);
                widths[i] = (int)widthArray.GetValue(i);
            }
        }

        public SWkl_WorklistTable GetWorklistTable()
        {
            return new SWkl_WorklistTable
            {
                m_pAtrributeInfoArray = attributes.ToArray(),
                m_pJobDataArray = (samples ?? new List<Dictionary<string, string>>()).Select(s => new SWkl_JobData { m_enumJobType = EnumJobType.EnumJobTypeSample }).ToArray()
            };
        }

        public void Shutdown()
        {
            samples = null;
        }
    }
}
