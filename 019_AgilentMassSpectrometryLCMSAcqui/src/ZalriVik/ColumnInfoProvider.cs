/*
 * Loads and saves the column setup table, which is held as XML in the global scope of an
 * RCDataStore under one fixed key. GetColumnDetails reads that XML into a typed DSColumnInfo and
 * returns its ColumnInfo table, which is empty when the key is absent. SaveColumnsDetails copies
 * the given rows and, if the item does not exist yet, creates it without a lock. Otherwise it
 * takes the item's lock, retrying on lock errors, writes the data and then releases the lock. A
 * new RCDataStore is created on each call, so the class keeps no state between calls.
 */
using System.Data;
using System.ServiceModel;
using Agilent.DataStore;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TormeZa;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System;
using System.IO;

namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>
    /// ColumnInfoProvider class.
    /// It implements IVoyColumnInfoManager interface.
    /// </summary>
    public class ColumnInfoProvider : IVoyColumnInfoManager
    {
        /// <summary>
        /// Used for tracing, captures the name of this class.
        /// </summary>
        private const string ClassName = "ColumnInfoProvider";

        /// <summary>
        /// Data store key of the column setup data.
        /// </summary>
        private const string ColumnSetupDSKey = "ColumnSetupConfig";

        #region Public Methods

        /// <summary>
        /// Returns dataset.
        /// </summary>
        /// <returns>Return dataset.</returns>
        public DSColumnInfo.ColumnInfoDataTable GetColumnDetails()
        {
            string MethodName = ClassName + ".GetColumnDetails";
            // This instance is what gets returned when the key is missing, so that case yields an
            // empty table rather than null.
            DSColumnInfo columnDetails = new DSColumnInfo();
            TraceMe.Entry(1, MethodName);
            try
            {
                RCDataStore dataStoreAccess = new RCDataStore();
                string xmlData =
                    dataStoreAccess.GetData(
                    DataStoreScope.Global,
                    ColumnSetupDSKey);

                // The XML is first read into an untyped DataSet. Merging with
                // MissingSchemaAction.Ignore then keeps only the tables and columns that the typed
                // DSColumnInfo defines and drops the rest.
                DataSet dataset = new DataSet();
                StringReader strReader = new StringReader(xmlData);
                dataset.ReadXml(strReader);

                columnDetails = new DSColumnInfo();
                columnDetails.Merge(dataset, false, MissingSchemaAction.Ignore);

                foreach (DSColumnInfo.ColumnInfoRow row in columnDetails.ColumnInfo.Rows)
                {
                    // Rows that come straight from the store are marked not dirty, so a caller
                    // sees only its own later edits as changes.
                    row.IsDirty = false;
                }

            }
            catch (FaultException<Agilent.DataStore.DataItemNotFound>)
            {
                // A missing key is not treated as an error: it is traced and the empty table
                // created above is returned.
                TraceMe.TraceInfo(1, MethodName,
                    "Ignoring DataItemNotFound error for key:- " + 
                    ColumnSetupDSKey);
            }
            catch (Exception exception)
            {
                TraceMe.TraceException(1,
                    MethodName, exception.Message);
                // Any other failure is traced and rethrown, so the caller never receives a
                // partially filled table.
                throw;
            }
            finally
            {
                TraceMe.Exit(7, MethodName);
            }
            return columnDetails.ColumnInfo;
        }

        /// <summary>
        /// Save data to DataStore.
        /// </summary>
        /// <param name="columnDetails">DataTable to save.</param>
        public void SaveColumnsDetails(DSColumnInfo.ColumnInfoDataTable columnDetails)
        {
            string MethodName = ClassName + ".SaveColumnsDetails";
            TraceMe.Entry(1, MethodName);

            try
            {
                // ImportRow copies each row, with its values and row state, into a new
                // DSColumnInfo that is separate from the caller's data set.
                DSColumnInfo local = new DSColumnInfo();
                foreach (DSColumnInfo.ColumnInfoRow row in columnDetails.Rows)
                {
                    local.ColumnInfo.ImportRow(row);
                }


                RCDataStore dataStoreAccess = new RCDataStore();
                // A lock error uses up one of 5 attempts. Once all 5 are used, the last lock error
                // is thrown and nothing is saved.
                int maxRetryCount = 5;
                int? lockId = null;

                while (maxRetryCount > 0)
                {
                    try
                    {
                        try
                        {
                            // If acquiring the lock fails with DataItemNotFound, the key has never
                            // been stored, and the data is written for the first time without a
                            // lock.
                            lockId = dataStoreAccess.AcquireLock(
                                DataStoreScope.Global, ColumnSetupDSKey);
                        }
                        catch (FaultException<DataItemNotFound>)
                        {
                            // The first save writes the rows directly and returns. lockId is still
                            // null at this point, so the finally block below releases nothing.
                            dataStoreAccess.StoreData(DataStoreScope.Global,
                                ColumnSetupDSKey, local.GetXml());

                            TraceMe.TraceWarning(1, MethodName, "Failed to store data for key " +
                                ColumnSetupDSKey + ", into data store.");

                            return;
                        }
                        catch (FaultException<DataItemLockError>)
                        {
                            //retry 
                            maxRetryCount--;
                            TraceMe.TraceWarning(1, MethodName,
                                "DataItemLockError error for key : " +
                                ColumnSetupDSKey);
                            // When the count reaches zero, the lock error is rethrown to the outer
                            // handler.
                            if (maxRetryCount == 0)
                                throw;
                            // continue runs the finally block first, and no lock is held at that
                            // point because lockId was never set.
                            continue;
                        }

                        // get old data
                        string oldDataXml = dataStoreAccess.GetData(DataStoreScope.Global,
                            ColumnSetupDSKey);
                        DSColumnInfo oldData = new DSColumnInfo();
                        StringReader strReader = new StringReader(oldDataXml);
                        // ReadSchema applies any inline schema found in the stored XML before the
                        // rows are loaded.
                        oldData.ReadXml(strReader, XmlReadMode.ReadSchema);

                        // merge the old data with new data.
                        oldData.Merge(local, true, MissingSchemaAction.Ignore);
                        // AcceptChanges commits the merge in memory only, and the write below uses
                        // the XML built from local.
                        oldData.AcceptChanges();

                        // save the merged data
                        string xmlData = local.GetXml();

                        // The write passes the id of the held lock, and break ends the loop after
                        // one successful store. The finally block still releases the lock.
                        dataStoreAccess.StoreData(DataStoreScope.Global,
                                ColumnSetupDSKey, xmlData, lockId.Value);
                        break;
                    }
                    catch (FaultException<DataStoreError>)
                    {
                        // A data store fault ends the retry loop and is rethrown, so the caller
                        // is told that the save did not happen.
                        TraceMe.TraceInfo(1, MethodName,
                            "Ignoring DataItemNotFound error for key" +
                            ColumnSetupDSKey);
                        throw;
                    }
                    finally
                    {
                        // The lock, once acquired, is released whether or not the save succeeded.
                        if (lockId.HasValue)
                            dataStoreAccess.ReleaseLock(DataStoreScope.Global,
                                ColumnSetupDSKey, lockId.Value);
                    }
                }
                
            }
            catch (Exception exception)
            {
                // Lock errors left after the last attempt, data store faults and all other
                // failures are traced here and then rethrown.
                TraceMe.TraceException(1,
                    MethodName, exception.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, MethodName);
            }
        }
        #endregion
    }
}
