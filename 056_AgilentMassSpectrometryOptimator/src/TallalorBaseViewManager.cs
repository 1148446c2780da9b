/*
 * Holds the state that each table viewer shares: the filter, a local DataTable copy, its view and
 * the data access object. Subclasses load these fields and save them back.
 */
using System.Data;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
	internal abstract class TallalorBaseViewManager
	{
		protected DataView m_TableDataView;

		protected DataTable m_DataTable;

		protected ITallalorDataAccessObject m_DataAccessObject;

		protected ITallalorFilterClause m_FilterClause;

		/// <summary>
		/// Holds the result of GetFilterString and serves as the Select filter when rows are
		/// loaded.
		/// </summary>
		protected string m_FilterClauseString;

		public abstract DataView GetDataView();
		public abstract bool Save()	;

		public abstract void ReInitialize(ITallalorFilterClause FilterClause);

		public abstract DataView Refresh();

		public TallalorBaseViewManager(ITallalorFilterClause FilterClause)
		{
			m_FilterClauseString = FilterClause.GetFilterString();
			m_FilterClause = FilterClause;
			m_TableDataView = new DataView();
			m_DataTable = new DataTable();
		}

	}
}
