/*
 * Builds an observable list of plate assignments from a data source kept in a static field. The
 * constructor that takes a DataSource stores it for the whole type. The parameterless constructor
 * copies the entries that source holds at that moment into the new collection. The source must
 * therefore be stored before the parameterless constructor runs, or the collection comes out empty
 * with a warning traced.
 */
using System;
using System.Collections.ObjectModel;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg
{
    public class TELBEZOPlateAssignment : ObservableCollection<PlateAssignmentInfo>
    {
        /// <summary>
        /// Static, so one stored source is shared by every instance, and each later call with a
        /// non-null source replaces it for all copies made afterwards.
        /// </summary>
        public static DataSource mDataSource;

        public TELBEZOPlateAssignment(DataSource dataSource)
        {
            const string methodName = "TELBEZOPlateAssignment.TELBEZOPlateAssignment1";
            const int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);

            try
            {
                // A null argument only logs a warning and keeps whatever source was stored before.
                if (dataSource != null)
                {
                    mDataSource = dataSource;
                }
                else
                {
                    TraceMe.TraceWarning(traceLevel, methodName, "TELBEZOPlateAssignment DataSource is null.");
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                throw ex;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }


        public TELBEZOPlateAssignment()
        {
            const string methodName = "TELBEZOPlateAssignment.TELBEZOPlateAssignment2";
            const int traceLevel = 3;
            TraceMe.Entry(traceLevel, methodName);

            try
            {
                if (mDataSource != null)
                {
                    int plateCount = mDataSource.mDataList.Count;
                    TraceMe.TraceInfo(traceLevel, methodName, string.Format("Total Plates Count: {0}", plateCount));

                    // Entries are copied one by one at construction, so entries added to the
                    // source afterwards do not appear in this collection; a null entry makes the
                    // trace line below throw, which is traced and rethrown.
                    for (int i = 0; i < plateCount; i++)
                    {
                        this.Add(mDataSource.mDataList[i]);
                        TraceMe.TraceInfo(traceLevel, methodName, string.Format("Plate {0} Added in table", mDataSource.mDataList[i].PlateNumber));
                    }
                }
                else
                {
                    TraceMe.TraceWarning(traceLevel, methodName, "TELBEZOPlateAssignment DataSource is null.");
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceLevel, methodName, ex.ToString());
                throw ex;
            }
            finally
            {
                TraceMe.Exit(traceLevel, methodName);
            }
        }
    }


}
