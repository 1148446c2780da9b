/*
 * Turns the study's stored sample list into a worklist and opens it in the worklist editor. The
 * sample XML is read from the study data accessor, and each sample's named fields are copied as
 * child elements of a new Sample element under a Worklist root. The result is saved to a uniquely
 * named temporary file, handed to the editor, and then deleted. Entry, any error and exit are
 * traced, and errors are rethrown to the caller.
 */
using System;
using System.IO;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    public partial class WorklistWizardPage
    {
        /// <summary>
        /// Fills the worklist editor with the study's samples ("StudySampleList", one SampleInfo a sample): each sample
        /// becomes a worklist row whose columns are its fields (the field name XML-encoded, e.g. "Data File" as
        /// Data_x0020_File). The rows are handed to the editor as a worklist file, which is removed once it is open.
        /// </summary>
        private void PopulateWorklistFile()
        {
            try
            {
                TraceMe.Entry(2, "WorklistWizardPage::PopulateWorklistFile");
                string sampleList = string.Empty;
                // The accessor fills sampleList by reference; it may stay empty.
                m_pStudyDataAccessor.Get(Globals.STUDYDATACATEGORY_SAMPLELIST, ref sampleList);

                XmlDocument samples = new XmlDocument();
                // With no resolver, loading the sample XML never fetches external DTDs or
                // entities.
                samples.XmlResolver = null;
                // An empty list leaves the document empty, so the loop below finds nothing and the
                // worklist holds only its root.
                if (!string.IsNullOrEmpty(sampleList))
                {
                    samples.LoadXml(sampleList);
                }

                XmlDocument worklist = new XmlDocument();
                XmlElement root = worklist.CreateElement("Worklist");
                worklist.AppendChild(root);
                // The leading // finds SampleList elements at any depth.
                foreach (XmlNode sampleInfo in samples.SelectNodes("//SampleList/SampleInfo"))
                {
                    XmlElement sample = worklist.CreateElement("Sample");
                    foreach (XmlNode field in sampleInfo.SelectNodes("Field"))
                    {
                        XmlNode name = field.SelectSingleNode("Name");
                        XmlNode value = field.SelectSingleNode("Value");
                        // Fields with a missing or blank Name are skipped; a missing Value gives
                        // an empty column, and a repeated name gives two elements with the same
                        // name in one sample.
                        if (name == null || name.InnerText.Trim().Length == 0)
                        {
                            continue;
                        }
                        // Encoding also covers a leading digit, so 1st becomes _x0031_st.
                        XmlElement column = worklist.CreateElement(XmlConvert.EncodeLocalName(name.InnerText));
                        column.InnerText = value == null ? string.Empty : value.InnerText;
                        sample.AppendChild(column);
                    }
                    root.AppendChild(sample);
                }

                // The N format gives 32 hex digits without dashes, so concurrent calls never share
                // a file.
                string worklistFile = Path.Combine(Path.GetTempPath(), "StudyWorklist" + Guid.NewGuid().ToString("N") + ".wkl");
                try
                {
                    worklist.Save(worklistFile);
                    agtPicWklUI.Open(worklistFile);
                }
                finally
                {
                    // Runs even when saving or opening throws, so no temporary file is left
                    // behind.
                    File.Delete(worklistFile);
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(2, "WorklistWizardPage::PopulateWorklistFile", "Error: " + e.Message);
                // A bare throw keeps the original stack trace after the error is traced.
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "WorklistWizardPage::PopulateWorklistFile");
            }
        }
    }
}
