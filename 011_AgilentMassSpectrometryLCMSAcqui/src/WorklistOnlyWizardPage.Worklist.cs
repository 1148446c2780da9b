using System.IO;
using System.Xml;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    public partial class WorklistOnlyWizardPage
    {
        /// <summary>
        /// Brings the chosen worklist into a WorklistOnly study as "system\worklist.wkl" (the file the worklist page
        /// reopens): each sample's plate is replaced by the plate assigned to it, and with "generate data files in
        /// study" its data file goes to the study's data folder; with "copy methods in study" its method folder is copied
        /// (once) into the study's "system\methods" and the sample names the copy. The WorklistInfo category then names that worklist.
        /// </summary>
        private void UpdateStudyDataAccessorWorklistOnly(string sWorklistInfo, string studyFilePath)
        {
            try
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "WorklistOnlyWizardPage::UpdateStudyDataAccessorWorklistOnly");
                string sourceWorklist = Path.Combine(this.txtWorklistFilePath.Text, this.cboWorklists.Text);
                string studyWorklist = Path.Combine(Path.Combine(studyFilePath, "system"), "worklist.wkl");
                Directory.CreateDirectory(Path.GetDirectoryName(studyWorklist));

                XmlDocument worklist = new XmlDocument();
                worklist.XmlResolver = null;
                worklist.Load(sourceWorklist);
                foreach (XmlElement column in worklist.SelectNodes("/*/Sample/*"))
                {
                    string name = XmlConvert.DecodeName(column.LocalName).Replace(" ", string.Empty);
                    if (name == "SamplePosition" && this.platesFromInputFile != null && column.InnerText.StartsWith("P", System.StringComparison.OrdinalIgnoreCase) && column.InnerText.Contains("-"))
                    {
                        // "P1-A-01" with P1 assigned to P3 becomes "P3-A-01".
                        string plate = column.InnerText.Substring(0, column.InnerText.IndexOf('-'));
                        string assigned = AssignedPlateName(plate);
                        if (!string.IsNullOrEmpty(assigned))
                        {
                            column.InnerText = assigned + column.InnerText.Substring(plate.Length);
                        }
                    }
                    else if (name == "DataFile" && this.chkTrueStudy.Checked && column.InnerText.Length > 0)
                    {
                        column.InnerText = Path.Combine(Path.Combine(studyFilePath, "data"), Path.GetFileName(column.InnerText));
                    }
                    else if (name == "Method" && this.chkCopyMethods.Checked && column.InnerText.Length > 0)
                    {
                        string methodCopy = Path.Combine(Path.Combine(Path.Combine(studyFilePath, "system"), "methods"), Path.GetFileName(column.InnerText));
                        if (!Directory.Exists(methodCopy))
                        {
                            CopyFolder(column.InnerText, methodCopy);
                        }
                        column.InnerText = methodCopy;
                    }
                }
                worklist.Save(studyWorklist);

                XmlDocument worklistInfo = new XmlDocument();
                worklistInfo.XmlResolver = null;
                worklistInfo.LoadXml(sWorklistInfo);
                foreach (XmlNode field in worklistInfo.SelectNodes(Globals.XPATH_WORKLISTONLYPARAMTERS_FIELD))
                {
                    if (field.SelectSingleNode("Name").InnerText == Globals.NODENAME_WORKLIST_PATH)
                    {
                        field.SelectSingleNode("Value").InnerText = studyWorklist;
                    }
                }
                m_pStudyDataAccessor.Set(Globals.STUDYDATACATEGORY_WORKLISTINFO, worklistInfo.OuterXml);
            }
            catch (System.Exception ex)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "WorklistOnlyWizardPage::UpdateStudyDataAccessorWorklistOnly", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "WorklistOnlyWizardPage::UpdateStudyDataAccessorWorklistOnly");
            }
        }
    }
}
