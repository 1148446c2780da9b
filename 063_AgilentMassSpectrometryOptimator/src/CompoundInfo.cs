/*
 * Turns one compound element of an XML table into a COMPOUND_INFO record and keeps those records
 * in an ordered, keyed list that the optimizer walks one compound at a time. The CompoundInfo
 * constructor copies the element into its own results document, then SetCompoundInfo parses the
 * child elements into the record. AddProductIons appends product-ion rows from further elements
 * onto the same record. CompoundInfoList stores each CompoundInfo under its compound ID, or under
 * the ID joined with the precursor ion, and keeps a parallel key list for index order. An active
 * index moves forward through that order through GetNextActiveCompoundInfo, and
 * ResetActiveCompoundInfo or Clear starts it over.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Agilent.MassSpectrometry.Optimator.Shared;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    /// <summary>
    /// Plain mutable record for one compound. SetCompoundInfo and AddProductIons fill the members
    /// whose elements are present, and the others keep their defaults (null, 0 or false) unless set
    /// elsewhere.
    /// </summary>
    class COMPOUND_INFO // native compInfo;
    {
        /// <summary>
        /// Set by SetCompoundInfo to cmpdID alone, or to cmpdID + "|" + precIon when a precursor
        /// ion is given, for example "C12|301.1". CompoundInfoList.Add builds its dictionary key
        /// the same way.
        /// </summary>
        public string Key;
        public string rowID;
        public string cmpdID;
        public string name;
        public string formula;
        public float mz;
        public float precIon;
        /// <summary>
        /// One entry per ProductIon row. A collisionEnergy entry is appended right after each
        /// product ion, so index i of both lists describes the same transition.
        /// </summary>
        public List<float> prodIons = new List<float>();
        /// <summary>
        /// Per-product-ion energies. A row without a CollisionEnergy value gets -1 from
        /// SetCompoundInfo and 0 from AddProductIons, and bKnownCollisionEnergy is left unchanged.
        /// </summary>
        public List<float> collisionEnergy = new List<float>();
        public float fragmentor;
        public float fixedFragmentor;
        public float cellAccelV;
        public bool isPrimaryMRM;
        public bool isTriggerMRM;
        public float triggerEntranceDelayTime;
        public float triggerDelayTime;
        public float triggerWindow;
        public int triggerMRMThreshold;
        /// <summary>
        /// Appended whenever an Abundance value exists, independently of ProductIon, so its length
        /// can differ from prodIons.
        /// </summary>
        public List<float> abundances = new List<float>();
        /// <summary>
        /// Only the exact text "Negative" sets Negative. Any other text, including other letter
        /// cases, leaves UNSPECIFIED.
        /// </summary>
        public IonPolarity polarity;
        public string ionSource;
        public float rTime;
        public float rtWindow;
        public string vialPosition;
        public bool bKnownPrecursorIon;
        public bool bKnownProductIons;
        public bool bOptimized;
        public string projectMethodID;
        public string methodName;
        public string instrumentID;
        public string instrumentModel;
        public DateTime dateOptimized;
        public bool bFlagged;
        public OPT_ERROR_FLAG_ID flagID;
        public bool bKnownFragmentor;
        public bool bUseFixedFragmentor;
        public bool bUseFragRange;
        public bool bUseCEFormula;
        public bool bUseCERange;
        public bool bKnownCollisionEnergy;
        public bool bKnownCellAccelV;
        public int cntCESteps;
        /// <summary>
        /// Deep copy of the source element taken in the constructor, so later edits to the caller's
        /// document do not reach it.
        /// </summary>
        public XmlNode cmpdXMLNode;
    }

    /// <summary>
    /// Wraps one COMPOUND_INFO together with its OptimizerResults, and the results object points
    /// back here through ParentCompoundInfo.
    /// </summary>
    class CompoundInfo
    {
        #region methods
        /// <summary>
        /// Private document whose root NewDataSet element holds a copy of the compound element.
        /// </summary>
        private XmlDocument xmlDoc = null;
        private COMPOUND_INFO m_CmpInfo = new COMPOUND_INFO();
        /// <summary>
        /// Created with the instance; the constructor points its resultsRootNode at the root of
        /// xmlDoc.
        /// </summary>
        private OptimizerResults m_OptResult = new OptimizerResults();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xmlnodeComp">XML Node containing current compound information</param>
        public CompoundInfo(XmlNode xmlnodeComp)
        {
            // Link the results object back to this instance before anything else is set up.
            m_OptResult.ParentCompoundInfo = this;

            xmlDoc = new XmlDocument();
            // The element's OuterXml is wrapped in a NewDataSet root so it forms a well-formed
            // document of its own, for example <X>…</X> becomes <NewDataSet><X>…</X></NewDataSet>.
            xmlDoc.LoadXml("<NewDataSet>" + xmlnodeComp.OuterXml + "</NewDataSet>");
            // ChildNodes[0] is the NewDataSet element, because the loaded string has no
            // declaration or other node before it.
            m_OptResult.resultsRootNode = xmlDoc.ChildNodes[0];

            // XmlNode.Clone copies the whole subtree, detached from the source document.
            m_CmpInfo.cmpdXMLNode = xmlnodeComp.Clone();

            // Parsing runs last, and any exception from it propagates out of the constructor.
            SetCompoundInfo(xmlnodeComp);
        }

        /// <summary>
        /// Extract compound information from the given 
        /// XML node.
        /// </summary>
        /// <param name="xmlnodeComp">Node containing compound information</param>
        public void SetCompoundInfo(XmlNode xmlnodeComp)
        {
            string msgLabel = "CompoundInfo.SetCompoundInfo";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                XmlNode tmpNode = null;

                // RowID, CompoundID and CompoundName, and later VialNumber and ProjectMethodID,
                // are read without a null check, so each must exist. A missing one throws
                // NullReferenceException, which the catch traces and rethrows.
                tmpNode = xmlnodeComp.SelectSingleNode("RowID");
                m_CmpInfo.rowID = tmpNode.InnerText;

                tmpNode = xmlnodeComp.SelectSingleNode("CompoundID");
                m_CmpInfo.cmpdID = tmpNode.InnerText;

                tmpNode = xmlnodeComp.SelectSingleNode("CompoundName");
                m_CmpInfo.name = tmpNode.InnerText;

                tmpNode = xmlnodeComp.SelectSingleNode("Formula");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.formula = tmpNode.InnerText;
                }

                tmpNode = xmlnodeComp.SelectSingleNode("NominalMass");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    // Numbers are parsed with the invariant culture, so the source must use '.' as
                    // the decimal separator whatever the machine locale.
                    m_CmpInfo.mz = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                }

                tmpNode = xmlnodeComp.SelectSingleNode("PrecursorIon");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.precIon = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                    m_CmpInfo.bKnownPrecursorIon = true;
                    // With a known precursor the key joins ID and precursor, so one compound ID
                    // can appear once per precursor ion in a CompoundInfoList.
                    m_CmpInfo.Key = m_CmpInfo.cmpdID + "|" + m_CmpInfo.precIon;
                }
                else
                {
                    // Without a precursor the key is the bare compound ID.
                    m_CmpInfo.Key = m_CmpInfo.cmpdID;
                }

                tmpNode = xmlnodeComp.SelectSingleNode("Fragmentor");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.fragmentor = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                    m_CmpInfo.bKnownFragmentor = true;
                }

                // The first product ion comes from this element, and AddProductIons adds further
                // ones. CollisionEnergy is read only when a product ion exists.
                tmpNode = xmlnodeComp.SelectSingleNode("ProductIon");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.prodIons.Add(Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture));
                    m_CmpInfo.bKnownProductIons = true;

                    tmpNode = xmlnodeComp.SelectSingleNode("CollisionEnergy");
                    if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                    {
                        m_CmpInfo.collisionEnergy.Add(Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture));
                        m_CmpInfo.bKnownCollisionEnergy = true;
                    }
                    else
                    {
                        // -1 fills the slot so collisionEnergy stays aligned with prodIons when no
                        // energy is given.
                        m_CmpInfo.collisionEnergy.Add(-1);
                    }
                }

                tmpNode = xmlnodeComp.SelectSingleNode("Abundance");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.abundances.Add(Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture));
                }

                tmpNode = xmlnodeComp.SelectSingleNode("Polarity");
                // Set before the check. No branch here sets a positive polarity.
                m_CmpInfo.polarity = IonPolarity.UNSPECIFIED;
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText) && tmpNode.InnerText == "Negative")
                {
                    m_CmpInfo.polarity = IonPolarity.Negative;
                }

                tmpNode = xmlnodeComp.SelectSingleNode("IonSource");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.ionSource = tmpNode.InnerText;
                }
                else
                {
                    // An absent or empty IonSource becomes an empty string, never null.
                    m_CmpInfo.ionSource = "";
                }

                tmpNode = xmlnodeComp.SelectSingleNode("RetentionTime");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.rTime = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                }
                tmpNode = xmlnodeComp.SelectSingleNode("RTWindow");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.rtWindow = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                }

                tmpNode = xmlnodeComp.SelectSingleNode("VialNumber");
                m_CmpInfo.vialPosition = tmpNode.InnerText;
                tmpNode = xmlnodeComp.SelectSingleNode("ProjectMethodID");
                m_CmpInfo.projectMethodID = tmpNode.InnerText;

                tmpNode = xmlnodeComp.SelectSingleNode("CellAcceleratorVoltage");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.cellAccelV = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                    m_CmpInfo.bKnownCellAccelV = true;
                }

                //Set Primary and Trigger MRM
                m_CmpInfo.isPrimaryMRM = true;
                // IsPrimaryMRM defaults to true and IsTriggerMRM to false when absent or empty.
                // Convert.ToBoolean accepts "True" or "False" in any case, and other text such as
                // "1" throws FormatException.
                tmpNode = xmlnodeComp.SelectSingleNode("IsPrimaryMRM");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.isPrimaryMRM = Convert.ToBoolean(tmpNode.InnerText);
                }
                m_CmpInfo.isTriggerMRM = false;
                tmpNode = xmlnodeComp.SelectSingleNode("IsTriggerMRM");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.isTriggerMRM = Convert.ToBoolean(tmpNode.InnerText);
                }

                // Trigger settings come from child elements under TriggerMRMInfo, and each stays 0
                // when missing or empty.
                tmpNode = xmlnodeComp.SelectSingleNode("TriggerMRMInfo/TriggerEntranceDelayTime");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.triggerEntranceDelayTime = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                }
                tmpNode = xmlnodeComp.SelectSingleNode("TriggerMRMInfo/TriggerDelayTime");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.triggerDelayTime = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                }
                tmpNode = xmlnodeComp.SelectSingleNode("TriggerMRMInfo/TriggerWindow");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.triggerWindow = Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture);
                }
                tmpNode = xmlnodeComp.SelectSingleNode("TriggerMRMInfo/TriggerMRMThreshold");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    // Parsed as an integer with the current culture, so a value such as "10.5"
                    // throws FormatException.
                    m_CmpInfo.triggerMRMThreshold = Convert.ToInt32(tmpNode.InnerText);
                }

            }
            catch (Exception)
            {
                // The exception is traced and rethrown unchanged. m_CmpInfo keeps whatever fields
                // were read before the failure.
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel,
                    "Exception occured while setting compound information");
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }

        /// <summary>
        /// Extract additional product ions from the 
        /// given XML node
        /// </summary>
        /// <param name="xmlnodeComp">Node containing compound information</param>
        public void AddProductIons(XmlNode xmlnodeComp)
        {
            string msgLabel = "CompoundInfo.AddProductIons";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                // A null node is ignored and nothing is added.
                if (xmlnodeComp == null)
                {
                    return;
                }

                XmlNode tmpNode = null;
                tmpNode = xmlnodeComp.SelectSingleNode("ProductIon");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.prodIons.Add(Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture));
                    m_CmpInfo.bKnownProductIons = true;

                    tmpNode = xmlnodeComp.SelectSingleNode("CollisionEnergy");
                    if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                    {
                        m_CmpInfo.collisionEnergy.Add(Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture));
                        m_CmpInfo.bKnownCollisionEnergy = true;
                    }
                    else
                    {
                        // 0 keeps collisionEnergy the same length as prodIons when this row has no
                        // energy.
                        m_CmpInfo.collisionEnergy.Add(0);
                    }
                }

                // Abundance is appended whenever present, even on a row without a ProductIon.
                tmpNode = xmlnodeComp.SelectSingleNode("Abundance");
                if (tmpNode != null && !string.IsNullOrEmpty(tmpNode.InnerText))
                {
                    m_CmpInfo.abundances.Add(Convert.ToSingle(tmpNode.InnerText, CultureInfo.InvariantCulture));
                }
            }
            catch (Exception)
            {
                // Errors are traced but not rethrown, so the caller carries on. Values added
                // before the failure stay in the lists.
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, 
                    "Exception occured while adding product ions");
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }

        #endregion

        #region properties
        /// <summary>
        /// Returns the record itself, not a copy, so changes made through it affect this
        /// CompoundInfo. The setter replaces the record without updating OptResults or any key
        /// already stored in a CompoundInfoList.
        /// </summary>
        public COMPOUND_INFO CompInfo
        {
            get { return m_CmpInfo; }
            set { m_CmpInfo = value; }
        }

        /// <summary>
        /// The setter swaps the results object but does not set its ParentCompoundInfo.
        /// </summary>
        public OptimizerResults OptResults
        {
            get { return m_OptResult; }
            set { m_OptResult = value; }
        }
        #endregion
    }

    /// <summary>
    /// Ordered collection of CompoundInfo instances, keyed by compound key, with a cursor for
    /// stepping through compounds in insertion order.
    /// </summary>
    class CompoundInfoList
    {
        #region private members

        /// <summary>
        /// Keys in insertion order. Each entry also keys m_CompoundList, and every lookup by
        /// position goes through this list.
        /// </summary>
        private List<string> m_CompoundIDs = new List<string> ();
        /// <summary>
        /// Key-to-instance map. It holds the same keys as m_CompoundIDs, so its Count is used as
        /// the length for range checks.
        /// </summary>
        private Dictionary<string, CompoundInfo> m_CompoundList = new Dictionary<string, CompoundInfo>();
        /// <summary>
        /// Cursor into m_CompoundIDs. -1 means nothing has been added since construction or the
        /// last Clear.
        /// </summary>
        private int m_ActiveCompoundIndex = -1;
        #endregion

        #region methods
        public void Clear()
        {
            string msgLabel = "CompoundInfoList.Clear";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                m_CompoundList.Clear();
                m_CompoundIDs.Clear();
                // Going back to -1 lets the next Add set the cursor to 0 again.
                m_ActiveCompoundIndex = -1;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }
        #endregion

        #region Properties
        public int Count
        {
            get { return m_CompoundList.Count; }
        }

        /// <summary>
        /// Add a CompoundInfo instance to the list
        /// </summary>
        /// <param name="cmpdInfo">Instance to be added</param>
        /// <returns>true for success false for failure</returns>
        public bool Add(CompoundInfo cmpdInfo)
        {
            string msgLabel = "CompoundInfoList.Add";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);

            try
            {
                // A compound without an ID is rejected with false and is not stored.
                if (string.IsNullOrEmpty(cmpdInfo.CompInfo.cmpdID))
                {
                    return false;
                }

                string cmpdKey = string.Empty;
                // The key is rebuilt here in the same form as COMPOUND_INFO.Key, for example "C12"
                // or "C12|301.1".
                if (cmpdInfo.CompInfo.bKnownPrecursorIon)
                {
                    cmpdKey = cmpdInfo.CompInfo.cmpdID + "|" + cmpdInfo.CompInfo.precIon;
                }
                else
                {
                    cmpdKey = cmpdInfo.CompInfo.cmpdID;
                }

                // Dictionary.Add throws ArgumentException for a key already present. It runs
                // before m_CompoundIDs.Add, so a duplicate leaves both collections unchanged, and
                // the exception is traced and rethrown.
                m_CompoundList.Add(cmpdKey, cmpdInfo);
                m_CompoundIDs.Add(cmpdKey);
                // Only the first successful Add moves the cursor from -1 to 0. Later adds leave it
                // where it is.
                if (m_ActiveCompoundIndex == -1)
                {
                    m_ActiveCompoundIndex = 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }

        /// <summary>
        /// Add a list of CompoundInfo instances to the list
        /// </summary>
        /// <param name="cmpdInfoList">List to be added</param>
        /// <returns>true for success false for failure</returns>
        public bool Add(List<CompoundInfo> cmpdInfoList)
        {
            string msgLabel = "CompoundInfoList.Add";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                bool bRetVal = true;
                foreach (CompoundInfo cmpdInfo in cmpdInfoList)
                {
                    // &= keeps adding after a false result, and the method returns false if any
                    // item was rejected. An exception stops the loop, and the items added before
                    // it stay added.
                    bRetVal &= Add(cmpdInfo);
                }
                return bRetVal;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }


        public List<CompoundInfo> CompoundList
        {
            set
            {
                // Assigning replaces the whole contents and resets the cursor. A null list throws
                // from the foreach after the old contents are already cleared.
                Clear();
                Add(value);
            }
        }

        #endregion

        #region List accessor methods

        /// <summary>
        /// Check if a specific compound instance is 
        /// present in the list
        /// </summary>
        /// <param name="cmpdInfo">Instance to be checked</param>
        /// <returns>true if instance is present, false otherwise</returns>
        public bool Contains(CompoundInfo cmpdInfo)
        {
            string msgLabel = "CompoundInfoList.Contains";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                // CompoundInfo does not override Equals, so this matches only the same instance,
                // found by a linear scan of the values.
                return m_CompoundList.ContainsValue(cmpdInfo);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }


        /// <summary>
        /// Check if a specific compound (by ID) is 
        /// present in the list
        /// </summary>
        /// <param name="cmpdID">ID of the instance to be checked</param>
        /// <returns>true if instance is present, false otherwise</returns>
        public bool Contains(string cmpdID)
        {
            string msgLabel = "CompoundInfoList.Contains";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                // Matches the stored key, so a compound added with a precursor ion is found only
                // by "ID|precursor" and not by its bare ID.
                return m_CompoundIDs.Contains(cmpdID);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }

        /// <summary>
        /// Set the active CompoundInfo to the first CompoundInfo
        /// instance in the list.
        /// </summary>
        internal void ResetActiveCompoundInfo()
        {
            // Sets 0 even on an empty list. GetActiveCompoundInfo then returns null through the
            // range check in GetCompoundInfo.
            m_ActiveCompoundIndex = 0;
        }

        /// <summary>
        /// Access method for the current active CompoundInfo 
        /// instance
        /// </summary>
        /// <returns>The active CompoundInfo instance</returns>
        internal CompoundInfo GetActiveCompoundInfo()
        {
            string msgLabel = "CompoundInfoList.GetActiveCompoundInfo";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.DETAIL, msgLabel);
            try
            {
                // Returns null when the cursor is -1 or out of range.
                return GetCompoundInfo(m_ActiveCompoundIndex);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.DETAIL, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.DETAIL, msgLabel);
            }
        }


        /// <summary>
        /// Get the next active CompoundInfo instance
        /// </summary>
        /// <returns>The next CompoundInfo instance from 
        /// the current active instance. Null if active instance
        /// is the last instance in the list</returns>
        internal CompoundInfo GetNextActiveCompoundInfo()
        {
            string msgLabel = "CompoundInfoList.GetNextActiveCompoundInfo";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                // The cursor does not move at the end. With 3 compounds and the cursor at 2, 2 + 1
                // >= 3 returns null and the cursor stays at 2. A cursor of -1 also returns null.
                if (m_ActiveCompoundIndex < 0 ||
                    m_ActiveCompoundIndex + 1 >= m_CompoundList.Count)
                {
                    return null;
                }

                // Advance first, then read, so the returned compound is the new active one.
                m_ActiveCompoundIndex++;
                return GetActiveCompoundInfo();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }


        /// <summary>
        /// Access method for the CompoundInfo instance at the 
        /// given index
        /// </summary>
        /// <param name="cmpdIndex">The 0-based index for the desired 
        /// CompoundInfo instance</param>
        /// <returns>The desired CompoundInfo instance</returns>
        internal CompoundInfo GetCompoundInfo(int cmpdIndex)
        {
            string msgLabel = "CompoundInfoList.GetCompoundInfo";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                // An out-of-range index returns null instead of throwing.
                if (cmpdIndex < 0 || cmpdIndex >= m_CompoundList.Count)
                {
                    return null;
                }

                // The index maps to a key through m_CompoundIDs, and the key maps to the instance
                // through the dictionary.
                string cmpdKey = GetCompoundID(cmpdIndex);
                return GetCompoundInfo(cmpdKey);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }


        internal CompoundInfo GetCompoundInfo(string cmpdKey)
        {
            string msgLabel = "CompoundInfoList.GetCompoundInfo";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.DETAIL, msgLabel);
            try
            {
                // An unknown key gives null. A null key makes ContainsKey throw
                // ArgumentNullException, which is traced and rethrown.
                if (m_CompoundList.ContainsKey(cmpdKey))
                {
                    return m_CompoundList[cmpdKey];
                }

                return null;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.DETAIL, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.DETAIL, msgLabel);
            }
        }

        /// <summary>
        /// Access method for CompoundInfo instance ID at the 
        /// given index
        /// </summary>
        /// <param name="cmpdIndex">The 0-based index for the desired 
        /// CompoundInfo instance</param>
        /// <returns>ID of the desired CompoundInfo instance</returns>
        internal string GetCompoundID(int cmpdIndex)
        {
            string msgLabel = "CompoundInfoList.GetCompoundID";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                // An out-of-range index returns an empty string, never null.
                if (cmpdIndex < 0 || cmpdIndex >= m_CompoundList.Count)
                {
                    return "";
                }
                return m_CompoundIDs[cmpdIndex];
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }


        /// <summary>
        /// Access method for ID of the current active CompoundInfo 
        /// instance
        /// </summary>
        /// <returns>The active CompoundInfo instance ID</returns>
        internal string GetActiveCompoundID()
        {
            string msgLabel = "CompoundInfoList.GetActiveCompoundID";
            TraceMe.Entry((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            try
            {
                // Empty string when no compound is active.
                if (m_ActiveCompoundIndex < 0 || m_ActiveCompoundIndex >= m_CompoundList.Count)
                {
                    return "";
                }
                return m_CompoundIDs[m_ActiveCompoundIndex];
            }
            catch (Exception ex)
            {
                TraceMe.TraceException((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel, ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)OPTIMIZER_TRACE_LEVEL.BASIC, msgLabel);
            }
        }

        #endregion
    }
}
