/*
 * Wraps one table viewer chosen by name and forwards the ITallalorDataViewerObject calls to it.
 * The constructor upper-cases the name, builds the matching viewer with the caller's filter
 * clause, and calls ReInitialize on it with that same clause. GetDataView, Save and Refresh then
 * pass straight through to that viewer, so the object only works if construction matched a name.
 */
using System;
using System.Data;

using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    internal class DataViewerObject:ITallalorDataViewerObject
    {
        /// <summary>
        /// Set once in the constructor and left null when the name matches no case. Every interface
        /// method dereferences it, so in that state they throw NullReferenceException.
        /// </summary>
        TallalorBaseViewManager m_DataViewer = null;

        public DataViewerObject(string strTableName, ITallalorFilterClause FilterClause)
        {
            // ToUpper makes the match case-insensitive, so "Method" and "method" both reach
            // "METHOD". The keys are the Globals values, so "Adducts" matches while "Adduct" falls
            // to default, as do "MSRESULTS" and "COMPOUNDRESULT". A null strTableName throws here.
            switch (strTableName.ToUpper())
            {
                case "PROJECT":
                    {
                        m_DataViewer = new ProjectTableViewer(FilterClause);
                        m_DataViewer.ReInitialize(FilterClause);
                        break;
                    }
                case "ADDUCTS":
                    {
                        m_DataViewer = new AdductTableViewer(FilterClause);
                        m_DataViewer.ReInitialize(FilterClause);

                        break;
                    }
                case "EXCLUSION":
                    {
                        m_DataViewer = new ExclusionTableViewer(FilterClause);
                        m_DataViewer.ReInitialize(FilterClause);

                        break;
                    }
                case "COMPOUND":
                    {
                        m_DataViewer = new CompoundsTableViewer(FilterClause);
                        m_DataViewer.ReInitialize(FilterClause);

                        break;
                    }
                case "MSFRAGMENTOR":
                    {
                        m_DataViewer = new MSFragmentorViewer(FilterClause);
                        m_DataViewer.ReInitialize(FilterClause);

                        break;
                    }
                case "MSMSCOLLISIONENERGY":
                    {
                        m_DataViewer = new MSMSCollisionEnergyViewer(FilterClause);
                        m_DataViewer.ReInitialize(FilterClause);

                        break;
                    }
                case "METHOD":
                    {
                        m_DataViewer = new MethodTableViewer(FilterClause);
                        m_DataViewer.ReInitialize(FilterClause);
                        break;
                    }

                case "TABLE_COMPOUNDSUMMARYRESULTS":
                    {
                        m_DataViewer = new CompoundsResultsViewer(FilterClause);
                        m_DataViewer.ReInitialize(FilterClause);
                        break;
                    }


                // An unknown name is not reported. The object is still created, but with no viewer
                // behind it.
                default:
                    break;
            }
        }

        #region ITallalorDataViewerObject Members

        /// <summary>
        /// Gets the contents of table.
        /// </summary>
        /// <returns>returns data view</returns>
        DataView ITallalorDataViewerObject.GetDataView()
        {
            // These are explicit interface implementations, reachable only through an
            // ITallalorDataViewerObject reference and not through a DataViewerObject variable.
            return m_DataViewer.GetDataView();
        }

        /// <summary>
        /// save the contents of view to database table.
        /// </summary>
        bool ITallalorDataViewerObject.Save()
        {
            return m_DataViewer.Save();
        }


        /// <summary>
        /// Refreshes the data grid view and return the contents of the view.
        /// </summary>
        DataView ITallalorDataViewerObject.Refresh()
        {
            return m_DataViewer.Refresh();
        }

        #endregion
    }
}
