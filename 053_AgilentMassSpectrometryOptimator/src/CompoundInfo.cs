/*
 * Loads compound records and a summary results view from a data source manager into DataViews. It
 * also tracks unsaved edits in those tables and checks compound fields such as name, vial position
 * and nominal mass. The constructor needs both collaborators, builds a filter that excludes empty
 * compound IDs and gets a first compounds viewer. LoadCompounds then fetches fresh viewer objects,
 * caches their DataViews and records the compound column names. The change checks and refresh
 * methods all work on the DataViews cached by the last load, and name lookups read a dictionary of
 * view positions built by RefreshIndexDictionary_.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Agilent.MassSpectrometry.Optimator.CompoundsBrowser.Properties;
using Agilent.MassSpectrometry.Optimator.DataSourceManager;
using Agilent.MassSpectrometry.Optimator.Optimizer;
// using CoreFormulaMSCalculator; (no type of it is used here, and no part or registry holds it)

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
	internal class CompoundInfo
	{
		/// <summary>
		/// Column names of compound rows, used both as DataRow indexers and as filter attribute
		/// names.
		/// </summary>
		public const string ATTR_CMPROW_COMPOUND_ID		= "CompoundID";
		public const string ATTR_CMPROW_COMPOUND_NAME	= "CompoundName";
		public const string ATTR_CMPROW_VIALNUMBER		= "VialNumber";
		public const string ATTR_CMPROW_FORMULA			= "Formula";
		public const string ATTR_CMPROW_NOMINALMASS		= "NominalMass";
		public const string ATTR_CMPROW_GROUP		    = "GroupName";
        public const string ATTR_CMPROW_PROJECTNAME     = "ProjectName";
		
		public const string ATTR_METHODROW_PROJECTMETHODID		= "ProjectMethodID";
		public const string ATTR_METHODROW_METHODNAME			= "MethodName";
		public const string ATTR_METHODROW_POLARITY				= "Polarity";
		public const string ATTR_METHODROW_IONSOURCE			= "IonSource";
		public const string ATTR_METHODROW_IONMODE				= "IonMode";
		public const string ATTR_METHODROW_INSTID				= "InstrumentID";
		public const string ATTR_METHODROW_INSTMODEL			= "InstrumentModel";
		public const string ATTR_METHODROW_FLAGGED				= "Flagged";
		public const string ATTR_METHODROW_FLAGID				= "FlagID";
		public const string ATTR_METHODROW_DATEOPTIMIZED		= "DateOptimized";
		
		/// <summary>
		/// The precursor and product abundance constants share the value "Abundance", so either one
		/// indexes the same column name.
		/// </summary>
		public const string ATTR_PRECROW_PRECURSOR_ION			= "PrecursorIon";
		public const string ATTR_PRECROW_FRAGMENTAOR			= "Fragmentor";
		public const string ATTR_PRECROW_ABUNDANCE				= "Abundance";
		
		public const string ATTR_PRODROW_PRODUCT_ION			= "ProductIon";
		public const string ATTR_PRODROW_CE						= "CollisionEnergy";
		public const string ATTR_PRODROW_ABUNDANCE				= "Abundance";
		public const string ATTR_PRODROW_CELLACCELV				= "CellAcceleratorVoltage";

		/// <summary>
		/// Trigger-related columns of product ion rows.
		/// </summary>
		public const string ATTR_PRODROW_ISPRIMARYMRM				= "IsPrimaryMRM";
		public const string ATTR_PRODROW_ISTRIGGERMRM				= "IsTriggerMRM";
		public const string ATTR_PRODROW_TRIGGERENTRANCEDELAYTIME	= "TriggerEntranceDelayTime";
		public const string ATTR_PRODROW_TRIGGERDELAYTIME			= "TriggerDelayTime";
		public const string ATTR_PRODROW_TRIGGERWINDOW				= "TriggerWindow";
		public const string ATTR_PRODROW_TRIGGERMRMTHRESHOLD		= "TriggerMRMThreshold";

		public const string ATTR_PRODROW_PRODIONNAME			  = "ProductIonName";
		public const string ATTR_PRODROW_AAC_TERM		          = "AACTerm";
        public const string ATTR_PRODROW_AAN_TERM = "AANTerm";

		/// <summary>
		/// The viewer objects are kept so the Refresh and Save calls go back to the same source
		/// that produced the cached DataViews.
		/// </summary>
		private ITallalorDataSourceManager			  m_pDataSourceMgr;
        private ITallalorDataViewerObject              m_pdataViewerObject;
        private ITallalorDataViewerObject              m_pdataViewerObjectSummaryView;
        private ITallalorFilterClause                  m_pfilterClause;
        private IOptVoyagerAdapter                m_voyagerAdaptor;
		private DataView						  m_dataViewCompounds;
		private DataView						  m_dataViewSummaryView;
		/// <summary>
		/// Filled by LoadCompounds; ColumnList hands out copies of it.
		/// </summary>
		private ArrayList						  m_columnNames = new ArrayList();
		/// <summary>
		/// Maps a compound name to an ArrayList of int positions in m_dataViewCompounds, filled by
		/// RefreshIndexDictionary_.
		/// </summary>
		private Dictionary<string, ArrayList>	  m_viewIndexesForCompName = new Dictionary<string, ArrayList>();
		private Dictionary<string, string>	      m_mapCompNameVsCompID = new Dictionary<string, string>();

		public CompoundInfo(ref IOptVoyagerAdapter pVoyagerAdaptor, 
							ref ITallalorDataSourceManager pDataSourceMgr)
		{
			try
			{
                // The ArgumentException is logged and rethrown by the catch below, so a caller
                // passing null gets an exception rather than a half-built object.
                if ((pVoyagerAdaptor == null) || (pDataSourceMgr == null))
				{
					throw new ArgumentException(Resource.INVALID_ARGS);
				}
				m_voyagerAdaptor			= pVoyagerAdaptor;
				m_pDataSourceMgr			= pDataSourceMgr;
				m_pfilterClause = new TallalorFilterClause();
				// Rows whose CompoundID equals the quoted empty value "''" are filtered out.
				m_pfilterClause.AddFilter(CompoundInfo.ATTR_CMPROW_COMPOUND_ID, OperatorType.NOT_EQUAL, "''" /*Empty value*/, ClauseCombinationOperator.AND);
                // Empty DataViews keep the DataView and SummaryView properties non-null before the
                // first load; their Table is null, so the change checks then fail inside their try
                // and return false.
                m_dataViewCompounds = new System.Data.DataView();
                m_dataViewSummaryView = new System.Data.DataView();
                m_pdataViewerObject = m_pDataSourceMgr.GetCompoundsView(m_pfilterClause);
            	m_columnNames = new ArrayList();
			}
			catch(Exception exp)
			{
				Console.WriteLine("Exception in CompoundInfo::CompoundInfo(): " + exp.Message);
				throw;
			}
		}

		public bool LoadCompounds() 
		{
			try
			{
				// The shared clause is cleared first so repeated calls don't stack the same
				// CompoundID filter again.
				m_pfilterClause.ClearFilter();
                m_pfilterClause.AddFilter(CompoundInfo.ATTR_CMPROW_COMPOUND_ID, OperatorType.NOT_EQUAL, "''" /*Empty Value*/, ClauseCombinationOperator.AND);
				return LoadCompounds(m_pfilterClause);
			}
			catch(Exception exp)
			{
				Console.WriteLine("Exception in CompoundInfo::LoadCompounds(): " + exp.Message);
				return false;
			}
		}

		public bool LoadCompounds(ITallalorFilterClause filter)
		{
			try
			{
                try
                {
                    //Created to avoid the issue that when the table is opened for the second time, the dataviewer mmodifies the group by to select the distinct compoundids.
                    //This command created another handle for tables with default filter.
                    ITallalorFilterClause fltClause = new TallalorFilterClause();
                    // A failure here is swallowed, and m_pdataViewerObject keeps the viewer from
                    // the constructor or from the previous load.
                    m_pdataViewerObject = m_pDataSourceMgr.GetCompoundsView(fltClause);
                }
                catch (Exception)
                {
                }

                // Only the summary view uses the caller's filter; the compounds view comes from
                // the fresh clause built just above.
                m_pdataViewerObjectSummaryView = m_pDataSourceMgr.GetCompoundsSummaryResultsView(filter);
                
				// Any exception from here on is logged and turns into a false result.
				m_dataViewCompounds = m_pdataViewerObject.GetDataView();
				m_dataViewSummaryView = m_pdataViewerObjectSummaryView.GetDataView();

				// The list is cleared first, so each call to LoadCompounds replaces the column names.
				m_columnNames.Clear();
				foreach (DataColumn column in m_dataViewCompounds.Table.Columns)
				{
					m_columnNames.Add(column.ColumnName);
				}


				return true;
			}
			catch(Exception exp)
			{
				Console.WriteLine("Exception in CompoundInfo.LoadCompounds(): " + exp.Message);
				return false;
			}
		}

		public bool IsChanged
		{
			get
			{
				try
				{
					// GetChanges returns null when the table has no added, modified or deleted
					// rows.
					DataTable changes = m_dataViewCompounds.Table.GetChanges();
					if((changes != null) && (changes.Rows.Count > 0))
					{
						return true;
					}
					
					return false;
				}
				catch(Exception exp)
				{
					Console.WriteLine("Exception in CompoundInfo::IsChanged.get: " + exp.Message);
					return false;
				}
			}
		}

 		/// <summary>
 		/// Checks the compounds table, then follows the first child relation up to three levels
 		/// down and stops at the first table with changes. Example: compounds unchanged, first
 		/// child table has one modified row, so that GetChanges gives one row and the deeper levels
 		/// are skipped. A level with no child relation throws on ChildRelations[0], which the catch
 		/// turns into false.
 		/// </summary>
 		public bool IsCompoundViewChanged_
		{
			get
			{
				try
				{
                    DataView dataViewCompound_childView = null;
                    DataView dataViewCompound_childView2 = null;
                    DataView dataViewCompound_childView3 = null;

					DataTable changes = m_dataViewCompounds.Table.GetChanges();
                    
                    if ((changes == null) || (changes.Rows.Count == 0))
                    {
                        dataViewCompound_childView = m_dataViewCompounds.Table.ChildRelations[0].ChildTable.DefaultView;
						changes = dataViewCompound_childView.Table.GetChanges();
                    }
                    if ((changes == null) || (changes.Rows.Count == 0))
					{
                         dataViewCompound_childView2 = dataViewCompound_childView.Table.ChildRelations[0].ChildTable.DefaultView;
						 changes = dataViewCompound_childView2.Table.GetChanges();
                    }
                    if ((changes == null) || (changes.Rows.Count == 0))
					{
                         dataViewCompound_childView3 = dataViewCompound_childView2.Table.ChildRelations[0].ChildTable.DefaultView;
						 changes = dataViewCompound_childView3.Table.GetChanges();
                     }
					if((changes != null) && (changes.Rows.Count > 0))
					{
						return true;
					}
					
					return false;
				}
				catch(Exception exp)
				{
					Console.WriteLine("Exception in CompoundInfo::IsChanged.get: " + exp.Message);
					return false;
				}
			}
        }

        public bool IsSummaryViewChanged_
        {
            get
            {
                try
                {
                    // Looks only at the summary table, not at any related tables.
                    DataTable changes = m_dataViewSummaryView.Table.GetChanges();
                    if ((changes != null) && (changes.Rows.Count > 0))
                    {
                        return true;
                    }

                    return false;
                }
                catch (Exception exp)
                {
                    Console.WriteLine("Exception in CompoundInfo::IsSummaryViewChanged.get: " + exp.Message);
                    return false;
                }
            }
		}


		public ArrayList ColumnList
		{
			get
			{
				// A shallow copy, so callers can add or remove names without touching the internal
				// list.
				return (ArrayList)m_columnNames.Clone();
			}
		}

		public DataView DataView
		{
			get
			{
				return m_dataViewCompounds;
			}
		}

        public DataView SummaryView
        {
            get
            {
                return m_dataViewSummaryView;
            }
        }

        
        /// <summary>
        /// Refreshes the Compounds view.
        /// </summary>
        public DataView RefreshCompoundView()
        {
            // The compounds viewer's Refresh returns the new view directly, while the summary
            // viewer needs a separate GetDataView call after Refresh.
            m_dataViewCompounds = m_pdataViewerObject.Refresh();
            return m_dataViewCompounds;
        }
        
        /// <summary>
        /// Refreshes the Summary view.
        /// </summary>
        public DataView RefreshSummaryView()
        {
            m_pdataViewerObjectSummaryView.Refresh();
            m_dataViewSummaryView = m_pdataViewerObjectSummaryView.GetDataView(); 
            return m_dataViewSummaryView;
        }

		private void Table_TableNewRow(Object sender, DataTableNewRowEventArgs e)
		{
		}

		private void Table_RowDeleted(Object sender, DataRowChangeEventArgs e)
		{
		}
		
		public bool Save_() 
		{
			return false;
		}


		public bool SaveSummaryView()
		{
            try
            {
                // A new row view is added to the summary view and deleted straight away before
                // saving; deleting a row view that was never committed removes it from the view.
                System.Data.DataRowView dataRowViewSummaryInfo = m_dataViewSummaryView.AddNew();
                dataRowViewSummaryInfo.Delete();
                
				// Returns the viewer's Save result; exceptions are logged and give false.
				if (m_pdataViewerObjectSummaryView.Save())
                    return true;
                
                return false;
            }
            catch (Exception exp)
            {
                Console.WriteLine("Exception in CompoundInfo.Save(): " + exp.Message);
                return false;
            }
		}


		/// <summary>
		/// Any non-empty string passes, including one made only of spaces.
		/// </summary>
		public static bool ValidateCompoundName_(string compName)
		{
			if(string.IsNullOrEmpty(compName))
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// On failure outVialNumber holds the input unchanged; on success it holds the string
		/// returned by the adapter, which may differ from the input.
		/// </summary>
		public bool ValidateVialNumber_(string vialNumber, out string outVialNumber)
		{
			outVialNumber = vialNumber;
			
			if(string.IsNullOrEmpty(vialNumber))
			{
				return false;
			}

			try
			{
				outVialNumber = m_voyagerAdaptor.ValidateVialPositionString(vialNumber);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Rejects masses outside Globals.MIN_MASS..MAX_MASS, then compares against the formula's
		/// calculated mass when a formula is given. Example: nominal 180 with formula mass 180.06
		/// differs by 0.06 and passes; with 180.2 it differs by 0.2 and fails. A null or empty
		/// formula skips the comparison.
		/// </summary>
		public static bool ValidateNominalMass_(double nominalMass, string formula)
		{
			try
			{
				double massValue = nominalMass;
				if(massValue < Globals.MIN_MASS || massValue > Globals.MAX_MASS)
				{
					return false;
				}

				double formulaMass = 0;
				if(!string.IsNullOrEmpty(formula))
				{
					formulaMass = 0;
					
					formulaMass = Globals.CalculateMass(formula);

					double massDiff = formulaMass - massValue;
					if(massDiff < 0)
					{
						massDiff = (-1)*massDiff;
					}
					// 0.1f is a float widened to double, so the limit is slightly above 0.1.
					if(massDiff > 0.1f)
					{
						return false;
					}
				}
				
				return true;
			}
			catch(Exception exp)
			{
				Console.WriteLine("Exception in CompoundInfo.(): " + exp.Message);
				return false;
			}
		}

        public bool AutoFillCompoundInfo_(ref DataRowView dataRowView)
        {
            return false;
        }

		/// <summary>
		/// Rebuilds the name index from scratch by walking the view from the last row to the first.
		/// Rows with empty names are skipped, and a name found on several rows collects all of
		/// their positions, highest first. If an exception occurs, the dictionary keeps only what
		/// was added before it.
		/// </summary>
		private void RefreshIndexDictionary_()
		{
            try
            {
                m_viewIndexesForCompName.Clear();

                string compName = "";
                for (int i = m_dataViewCompounds.Count - 1; i >= 0; i--)
                {
                    compName = m_dataViewCompounds[i].Row[ATTR_CMPROW_COMPOUND_NAME].ToString();
                    if (string.IsNullOrEmpty(compName)) continue;

                    if (m_viewIndexesForCompName.ContainsKey(compName))
                    {
                        if (!m_viewIndexesForCompName[compName].Contains(i))
                        {
                            m_viewIndexesForCompName[compName].Add(i);
                        }
                    }
                    else
                    {
                        ArrayList intIndexes = new ArrayList();
                        intIndexes.Add(i);
                        m_viewIndexesForCompName.Add(compName, intIndexes);
                    }
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("Exception in CompoundInfo.RefreshIndexDictionary(): " + exp.Message);
            }
		}

		/// <summary>
		/// Exact, case-sensitive lookup in the name index, so it reflects the view as of the last
		/// RefreshIndexDictionary_ call.
		/// </summary>
		public bool IsCompoundNameExistInDataBase_(string compName)
        {      
			if(compName == null)
			{
				return false;
			}

			return m_viewIndexesForCompName.ContainsKey(compName);      
		}

        /// <summary>
        /// Method to retrieve all distinct values of a column.
        /// </summary>
        public ArrayList GetAttributeVaules(string attributeName, bool bDistinctValues)
        {
            ArrayList attributeList = new ArrayList();

            try
            {
                // The count is read once, so the loop covers the rows present when it starts.
                int iTotalRows = m_dataViewCompounds.Count;
                for (int i = 0; i < iTotalRows; i++)
                {
                    object oCell = m_dataViewCompounds[i].Row[attributeName];

                    if (bDistinctValues)
                    {
                        // ArrayList.Contains uses Equals, so boxed values compare by value and all
                        // DBNull cells count as one value.
                        if (!attributeList.Contains(oCell))
                        {
                            attributeList.Add(oCell);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An unknown column name throws here and is logged, and the list gathered so far
                // is returned.
                Console.WriteLine("Exception in GetAttributeVaules() : " + exp.Message);
            }
            return attributeList;
        }
    }
}
