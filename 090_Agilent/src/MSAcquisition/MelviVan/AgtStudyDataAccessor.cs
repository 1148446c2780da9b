/*
 * Keeps study data in memory as XML strings, each filed under a category name, so the data lasts
 * for the life of one accessor instance. The constructor fills two categories: StudyInfo gets the
 * XML of a newly created study, and StudyDefaults gets a constant template. Get copies out the
 * string stored under a matching name. Set overwrites a matching entry or appends a new one. Every
 * method traces its entry and exit, and it traces and rethrows any exception.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudySystemWizardDefinitions;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MSAcquisition.MelviVan
{
    //essentially an in-memory tempfile to keep populated typical study data info
    public class AgtStudyDataAccessor : IAgtStudyDataAccessor
    {
        //in-memory study data accessor to enable persisting of data in off-wizard dashboard screens
        private StudyDataCategory[] m_StudyDataCategories;

        public AgtStudyDataAccessor()
        {
            try
            {
                TraceMe.TR_SET_MODULE(Globals.TRACEKEY_STUDYWIZARD);
                TraceMe.Entry((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::AgtStudyDataAccessor");

                //load expected study data with instance of AgtStudyInfoRW as base study data
                string sStudyXML = string.Empty;
                IAgtStudyInfoRW iro = new AgtStudyInfoRW();
                // CreateStudy runs before GetStudyXML, so the XML read back describes a fresh
                // study and becomes the starting StudyInfo value.
                iro.CreateStudy();
                iro.GetStudyXML(out sStudyXML);
                iro = null;

                // Sized for exactly the two seeded categories, and Set grows it by one for each
                // new name.
                m_StudyDataCategories = new StudyDataCategory[2];

                //initialize known data categories (StudyInfo, StudyDefaults, etc)
                StudyDataCategory sdc;
                sdc = new StudyDataCategory();
                sdc.m_StudyDataCategoryName = Globals.STUDY_DATA_CATEGORY_STUDYINFO;
                sdc.m_StudyDataCategoryXMLString = sStudyXML;
                m_StudyDataCategories[0] = sdc;

                sdc = new StudyDataCategory();
                sdc.m_StudyDataCategoryName = Globals.STUDY_DATA_CATEGORY_STUDYDEFAULTS;
                sdc.m_StudyDataCategoryXMLString = Globals.STUDY_DATA_CATEGORY_STUDYDEFAULTS_XML;
                m_StudyDataCategories[1] = sdc;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::AgtStudyDataAccessor", "Error: "
                    + e.Message);
                // Rethrowing means construction fails outright rather than leaving a partly filled
                // array behind.
                throw;
            }             
            finally
            {
                TraceMe.Exit((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::AgtStudyDataAccessor");
            }
        }

        void IAgtStudyDataAccessor.Get(string category, ref string studyDataXMLString)
        {
            // The output is cleared first, so an unknown category gives an empty string instead of
            // the caller's earlier value. It also stays empty if the loop throws.
            studyDataXMLString = string.Empty;
            try
            {
                TraceMe.Entry((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::Get");
                //loop through known categories and, when matched, return stored values
                foreach (StudyDataCategory sdc in m_StudyDataCategories)
                {
                    // String.Equals is ordinal and case-sensitive, so "studyinfo" does not match
                    // "StudyInfo". A null category matches nothing and returns empty.
                    if (sdc.m_StudyDataCategoryName.Equals(category))
                    {
                        studyDataXMLString = sdc.m_StudyDataCategoryXMLString;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::Get", "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::Get");
            }
        }

        void IAgtStudyDataAccessor.Set(string category, string studyDataXMLString)
        {
            try
            {
                TraceMe.Entry((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::Set");
                //loop through known categories and, when matched, update stored values
                bool bNewCategory = true;
                foreach (StudyDataCategory sdc in m_StudyDataCategories)
                {
                    if (sdc.m_StudyDataCategoryName.Equals(category))
                    {
                        // StudyDataCategory is a class, so assigning through the loop variable
                        // changes the entry held in the array.
                        sdc.m_StudyDataCategoryXMLString = studyDataXMLString;
                        bNewCategory = false;
                        break;
                    }
                }

                //add new category and studydata if requested category was not present
                if (bNewCategory)
                {
                    // Array.Resize copies the entries into an array one longer. With the two
                    // seeded entries, the length goes from 2 to 3 and the new category lands at
                    // index 2.
                    Array.Resize<StudyDataCategory>(ref m_StudyDataCategories, m_StudyDataCategories.Length + 1);
                    StudyDataCategory sdcNew = new StudyDataCategory();
                    sdcNew.m_StudyDataCategoryName = category;
                    sdcNew.m_StudyDataCategoryXMLString = studyDataXMLString;
                    m_StudyDataCategories[m_StudyDataCategories.Length - 1] = sdcNew;
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::Set", "Error: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((uint)TR_Sections.TR_SECTION1, "AgtStudyDataAccessor::Set");
            }
        }    
    }

    internal class StudyDataCategory
    {
       internal string m_StudyDataCategoryName;
       internal string m_StudyDataCategoryXMLString;
       internal StudyDataCategory()
       {
           // Both fields start as empty strings rather than null, so a blank entry still compares
           // and returns safely.
           m_StudyDataCategoryName = string.Empty;
           m_StudyDataCategoryXMLString = string.Empty;
       }
    }
}
