// Stand-in for a study as the study engine (a COM server) holds it in its queues: ID, study folder and study XML.
using System.IO;

namespace StudyEng
{
    internal class StudyEntry
    {
        public readonly string Id;
        public readonly string Folder;
        public string Xml;

        public StudyEntry(string id, string folder)
        {
            Id = id;
            Folder = folder;
            Reload();
        }

        /// <summary>Reads the study XML the submitter wrote: &lt;study folder&gt;/system/study.xml.</summary>
        public void Reload()
        {
            Xml = File.ReadAllText(Path.Combine(Path.Combine(Folder, "system"), "study.xml"));
        }

        public bool IsAt(string folder)
        {
            char[] ends = { '\\', '/' };
            return string.Equals(Folder.TrimEnd(ends), folder.TrimEnd(ends), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
