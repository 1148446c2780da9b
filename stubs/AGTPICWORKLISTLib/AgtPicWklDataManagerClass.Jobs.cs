// Stand-in for the worklist data manager (a COM server), its jobs: a created worklist starts with the standard sample
// columns, which stay when it is closed (closing empties its jobs and execution information); samples and scripts are
// added as jobs (IDs from 1, one batch), each sample with its run state, and the worklist is saved as an XML file of
// its columns, execution information and jobs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace AGTPICWORKLISTLib
{
    public partial class AgtPicWklDataManagerClass
    {
        class Job
        {
            public EnumJobType Type;
            public SWkl_SampleInfo Sample;
            public SWkl_ScriptInfo Script;
            public string AcqTime;
            public bool Completed, Locked;
        }

        // The standard columns: system name, header and the sample's value.
        static readonly Tuple<string, string, Func<SWkl_SampleInfo, object>>[] SystemColumns =
        {
            Column("Sample Name", "Name", s => s.m_bstrSampleName),
            Column("Sample ID", "Sample ID", s => s.m_bstrSampleID),
            Column("Sample Position", "Position", s => s.m_bstrSamplePosition),
            Column("Acq Method", "Method", s => s.m_bstrAcqMethod),
            Column("DA Method", "Override DA Method", s => s.m_bstrDAMethod),
            Column("Data File", "Data File", s => s.m_bstrDataFileName),
            Column("Method Type", "Method Type", s => s.m_bstrMethodExecutionType),
            Column("Sample Type", "Type", s => s.m_bstrSampleType),
            Column("Level Name", "Level", s => s.m_bstrCalibLevelName),
            Column("Comment", "Comment", s => s.m_bstrDescription),
            Column("Sample Group", "Sample Group", s => s.m_bstrSampleGroup),
            Column("Inj Vol (µl)", "Inj Vol (µl)", s => s.m_dInjectionVolume),
            Column("Dilution", "Dil.", s => s.m_dDilutionFactor),
        };

        static Tuple<string, string, Func<SWkl_SampleInfo, object>> Column(string name, string header, Func<SWkl_SampleInfo, object> value)
        {
            return Tuple.Create(name, header, value);
        }

        readonly List<Job> jobs = new List<Job>();

        public SWkl_WorklistExecutionInfo WorklistExecutionInfo { get; set; }

        public void CreateWorklist(string templateFile)
        {
            CloseWorklist();
            attributes.Clear(); orders.Clear(); shown.Clear(); widths.Clear();
            foreach (var column in SystemColumns)
            {
                var info = new SWkl_AttributeInfo { m_bstrAttrSystemName = column.Item1, m_bstrAttrHeaderName = column.Item2, m_varDefaultDataValue = string.Empty };
                string name;
                AddAttribute(0, ref info, out name);
                orders[orders.Count - 1] = orders.Count - 1;
                shown[shown.Count - 1] = true;
            }
        }

        public void CloseWorklist()
        {
            jobs.Clear();
            WorklistExecutionInfo = default(SWkl_WorklistExecutionInfo);
        }

        public int GetTotalSystemDefinedAttributes()
        {
            return Math.Min(SystemColumns.Length, attributes.Count);
        }

        public int AddSample(int batchId, ref SWkl_SampleInfo sampleInfo)
        {
            jobs.Add(new Job { Type = EnumJobType.EnumJobTypeSample, Sample = sampleInfo });
            return jobs.Count;
        }

        public int AddScript(int batchId, ref SWkl_ScriptInfo scriptInfo)
        {
            jobs.Add(new Job { Type = EnumJobType.EnumJobTypeScript, Script = scriptInfo });
            return jobs.Count;
        }

        Job JobOf(int jobId)
        {
            if (jobId < 1 || jobId > jobs.Count)
                throw new ArgumentException("The worklist holds no job " + jobId + ".", "jobId");
            return jobs[jobId - 1];
        }

        /// <summary>The worklist's batches: it holds one, of ID 1.</summary>
        public void GetAllBatchIDs(out Array batchIds) { batchIds = new[] { 1 }; }

        public int GetJobCount(int batchId) { return jobs.Count; }

        /// <summary>A job's kind and, for a sample, the sample.</summary>
        public SWkl_JobData get_Job(int batchId, int jobId)
        {
            Job job = JobOf(jobId);
            return new SWkl_JobData { m_enumJobType = job.Type, m_pSampleInfo = job.Type == EnumJobType.EnumJobTypeSample ? new[] { job.Sample } : null };
        }

        /// <summary>Replaces a sample job's sample by the first of the job data's samples.</summary>
        public void set_Job(int batchId, int jobId, ref SWkl_JobData jobData)
        {
            Job job = JobOf(jobId);
            if (job.Type == EnumJobType.EnumJobTypeSample && jobData.m_pSampleInfo != null && jobData.m_pSampleInfo.Length > 0)
            {
                job.Sample = (SWkl_SampleInfo)jobData.m_pSampleInfo.GetValue(0);
            }
        }

        /// <summary>Removes every job, keeping the columns.</summary>
        public void ClearWorklistTable() { jobs.Clear(); }

        /// <summary>Whether the job is still to run (a sample not run to completion).</summary>
        public bool get_JobRunStatus(int batchId, int jobId) { return !JobOf(jobId).Completed; }

        /// <summary>Marks the job to run again (true) or as run (false).</summary>
        public void set_JobRunStatus(int batchId, int jobId, bool toRun) { JobOf(jobId).Completed = !toRun; }

        public SWkl_SampleInfo get_Sample(int batchId, int jobId) { return JobOf(jobId).Sample; }

        public SWkl_ScriptInfo get_Script(int batchId, int jobId) { return JobOf(jobId).Script; }

        public void set_AcqTimeForSample(int batchId, int jobId, object acqTime) { JobOf(jobId).AcqTime = Convert.ToString(acqTime, CultureInfo.InvariantCulture); }

        public object get_AcqTimeForSample(int batchId, int jobId) { return JobOf(jobId).AcqTime; }

        public void set_SampleRunCompleted(int batchId, int jobId, bool completed) { JobOf(jobId).Completed = completed; }

        public bool get_SampleRunCompleted(int batchId, int jobId) { return JobOf(jobId).Completed; }

        public void set_SampleRunInLockedMode(int batchId, int jobId, bool locked) { JobOf(jobId).Locked = locked; }

        public bool get_SampleRunInLockedMode(int batchId, int jobId) { return JobOf(jobId).Locked; }

        // The columns and values of one sample: the standard ones, then each added column holding a value; the data
        // category is 8 for a standard column, else the column's field type.
        void Fields(SWkl_SampleInfo sample, out string[] ids, out string[] names, out int[] categories, out string[] values)
        {
            var rows = new List<Tuple<string, string, int, string>>();
            for (int i = 0; i < attributes.Count; i++)
            {
                SWkl_AttributeInfo a = attributes[i];
                if (i < SystemColumns.Length && a.m_bstrAttrSystemName == SystemColumns[i].Item1)
                {
                    rows.Add(Tuple.Create(a.m_bstrAttrSystemName, a.m_bstrAttrHeaderName, 8, Convert.ToString(SystemColumns[i].Item3(sample), CultureInfo.InvariantCulture) ?? string.Empty));
                    continue;
                }
                var data = (sample.m_pSampleDataArray ?? new SWkl_SampleData[0]).Where(d => d.m_lAttributeID == a.m_lAttributeID).ToList();
                if (data.Count > 0)
                    rows.Add(Tuple.Create(a.m_bstrAttrSystemName, a.m_bstrAttrHeaderName, (int)a.m_enumAttrFieldType, Convert.ToString(data[0].m_varDataValue, CultureInfo.InvariantCulture)));
            }
            ids = rows.Select(r => r.Item1).ToArray();
            names = rows.Select(r => r.Item2).ToArray();
            categories = rows.Select(r => r.Item3).ToArray();
            values = rows.Select(r => r.Item4).ToArray();
        }

        public void GetLastWorklistSampleData(out Array fieldID, out Array fieldName, out Array dataCategory, out Array fieldValue)
        {
            Job last = jobs.LastOrDefault(j => j.Type == EnumJobType.EnumJobTypeSample);
            if (last == null)
                throw new InvalidOperationException("The worklist holds no sample.");
            string[] ids, names, values;
            int[] categories;
            Fields(last.Sample, out ids, out names, out categories, out values);
            fieldID = ids; fieldName = names; dataCategory = categories; fieldValue = values;
        }

        public void SaveWorklist(string worklistFile)
        {
            SWkl_WorklistExecutionInfo info = WorklistExecutionInfo;
            var root = new XElement("Worklist",
                new XElement("ExecutionInfo",
                    new XElement("UserName", info.m_bstrUserName ?? string.Empty),
                    new XElement("MethodExecutionType", info.m_bstrMethodExecutionType ?? string.Empty),
                    new XElement("AcqMethodPath", info.m_bstrAcqMethodPath ?? string.Empty),
                    new XElement("DAMethodPath", info.m_bstrDAMethodPath ?? string.Empty),
                    new XElement("DataFilePath", info.m_SDataFileDetail.m_bstrDefaultPath ?? string.Empty)),
                new XElement("Columns", attributes.Select((a, i) => new XElement("Column",
                    new XAttribute("ID", a.m_lAttributeID), new XAttribute("SystemName", a.m_bstrAttrSystemName ?? string.Empty),
                    new XAttribute("HeaderName", a.m_bstrAttrHeaderName ?? string.Empty), new XAttribute("Order", orders[i]),
                    new XAttribute("Shown", shown[i]), new XAttribute("Width", widths[i])))));
            foreach (Job job in jobs)
            {
                if (job.Type != EnumJobType.EnumJobTypeSample)
                {
                    root.Add(new XElement("Script"));
                    continue;
                }
                string[] ids, names, values;
                int[] categories;
                Fields(job.Sample, out ids, out names, out categories, out values);
                root.Add(new XElement("Sample",
                    new XAttribute("AcqTime", job.AcqTime ?? string.Empty), new XAttribute("RunCompleted", job.Completed), new XAttribute("LockedMode", job.Locked),
                    ids.Select((id, i) => new XElement(XmlConvert.EncodeLocalName(id), values[i]))));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(worklistFile)));
            root.Save(worklistFile);
        }
    }
}
