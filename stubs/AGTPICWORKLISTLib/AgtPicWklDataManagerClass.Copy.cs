// Stand-in for the worklist data manager (continued): the name of the worklist file it loaded, and a copy of the loaded
// worklist as the worklist XML document: WorklistInfo with its columns (AttributeInformation/Attributes: ID, names, order,
// shown) and its samples (JobDataList/JobData/SampleInfo, each column's value a SampleDataArray entry).
using System.Linq;
using System.Xml.Linq;

namespace AGTPICWORKLISTLib
{
    public partial class AgtPicWklDataManagerClass
    {
        string loadedFile;

        public string GetWorklistNameLoaded() { return loadedFile ?? string.Empty; }

        /// <summary>The worklist editor names the worklist it hands over through a copy by the worklist's own file (null: never saved).</summary>
        public void SetWorklistNameLoaded(string file) { loadedFile = file; }

        public void SaveWorklistCopyAt(string bstrFile)
        {
            var columns = (samples ?? new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>())
                .SelectMany(s => s.Keys).Distinct().ToList();
            // Written without a byte order mark: the worklist pane reads the file twice through one reader, rewinding only the stream.
            using (var writer = new System.IO.StreamWriter(bstrFile, false, new System.Text.UTF8Encoding(false)))
                new XDocument(new XElement("Worklist", new XElement("WorklistInfo",
                new XElement("AttributeInformation", columns.Select((c, i) => new XElement("Attributes",
                    new XElement("AttributeID", i), new XElement("SystemName", c), new XElement("HeaderName", System.Xml.XmlConvert.DecodeName(c)),
                    new XElement("AttributeType", 2), new XElement("ReorderID", i), new XElement("ShowHideStatus", 1)))),
                new XElement("JobDataList", (samples ?? Enumerable.Empty<System.Collections.Generic.Dictionary<string, string>>()).Select(s =>
                    new XElement("JobData", new XElement("SampleInfo", columns.Select((c, i) => new XElement("SampleDataArray",
                        new XElement("AttributeID", i), new XElement("DataValue", s.ContainsKey(c) ? s[c] : string.Empty))))))))))
                .Save(writer);
        }
    }
}
