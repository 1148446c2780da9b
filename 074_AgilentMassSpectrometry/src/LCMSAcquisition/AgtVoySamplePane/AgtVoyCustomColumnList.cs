/*
 * Keeps the sample pane's custom columns in a dictionary keyed by column name. Init creates the
 * empty dictionary and must run before any other member, since all of them use it. AddCustomColumn
 * builds an AgtVoyCustomColumn from its arguments and sets every setting before calling the
 * column's Init, so that Init sees them; it then stores the column. GetCustomColumn finds a column
 * by name, or by position when no name is given.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Security.Permissions;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    public class AgtVoyCustomColumnList
    {
        #region private variables

        /// <summary>
        /// Null until Init; a second Init replaces it with an empty dictionary, dropping every
        /// column added so far.
        /// </summary>
        private Dictionary<string, AgtVoyCustomColumn> m_CustomColList;

        #endregion

        #region public methods

        public void Init()
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::Init");

            try
            {
                m_CustomColList = new Dictionary<string, AgtVoyCustomColumn>();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::Init", "Excepction:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::Init");
            } 
        }

        public int CustomColumnCount
        {
            get
            {
                TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::CustomColumnCount");
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::CustomColumnCount");
                return m_CustomColList.Count;
            }
        }

        /// <summary>
        /// A non-null key does a name lookup and index is ignored; a null key walks the values in
        /// the dictionary's enumeration order. Either way a miss returns null, for example index 3
        /// with three columns, or any negative index.
        /// </summary>
        public AgtVoyCustomColumn GetCustomColumn(string key, int index)
        {
            AgtVoyCustomColumn retVal = null;
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::GetCustomColumn");

            try
            {
                // TryGetValue would throw on a null key, so null selects the positional path
                // instead.
                if (null != key)
                {
                    m_CustomColList.TryGetValue(key, out retVal);
                }
                else
                {
                    int i = 0;
                    foreach (AgtVoyCustomColumn temp in m_CustomColList.Values)
                    {
                        if (i == index)
                        {
                            retVal = temp;
                            break;
                        }
                        i++;
                    }
                }

                return retVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::GetCustomColumn", "Excepction:- " + ex.ToString());
                return retVal;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::GetCustomColumn");
            }
        }

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted=true)]
        public void AddCustomColumn(string name, string displayName, string description, string validationProgId, string inputProgId, string inputMenuName,
           string fileOrFolder, string baseFolder, string[] filterTypes, string[] extensions, CustomColumnSubtype enumColSubtype, string controlText, bool operateOnColumn)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::AddCustomColumn");

            try
            {
                AgtVoyCustomColumn customCol = new AgtVoyCustomColumn();

                customCol.Name = name;
                customCol.DisplayName = displayName;
                customCol.Description = description;
                customCol.ValidationProgId = validationProgId;
                customCol.InputProgId = inputProgId;
                customCol.InputMenuName = inputMenuName;
                customCol.FileOrFolder = fileOrFolder;
                customCol.BaseFolder = baseFolder;
                customCol.Subtype = enumColSubtype;
                customCol.SetFilterTypes(filterTypes);
                customCol.SetAllowedExtensions(extensions);
                customCol.ControlText = controlText;
                customCol.OperateOnColumn = operateOnColumn;

                // Init must come after every setter above, since it reads the prog IDs, subtype,
                // FileOrFolder and extensions to create the column's objects.
                customCol.Init();
                // A duplicate or null name makes Add throw; the exception is traced and rethrown,
                // and the column, already initialized, is not stored.
                m_CustomColList.Add(name, customCol);

                customCol = null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::AddCustomColumn", "Excepction:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumnList::AddCustomColumn");
            }        
        }
        #endregion
    }
}
