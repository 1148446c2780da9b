/*------------------------------------------------------------------------------
*This is the EXT XML store
*------------------------------------------------------------------------------*/ 
namespace Agilent.DataStore.Xml
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
    using Agilent.DataStore.Xml;

    /// <summary>
    /// This class implements the necessary functionality to store and retrieve  
    /// data item of any kind in/from an XML file.
    /// </summary>
    [ComVisible(false)]
    [Guid("1B479B85-11D3-4f2a-9993-BB8F6FCC9BFC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class XmlDataStore : DataStoreBase
    {
        /// <summary>
        /// Initializes a new instance of the XmlDataStore class from the given IDataStoreInfo.  
        /// </summary>
        /// <param name="storeInfo"></param>
        public XmlDataStore(IDataStoreInfo storeInfo)
            : base(storeInfo)
        {
            TraceMe.TR_SET_MODULE(Constants.TraceKey);
            TraceMe.Entry(6, "XmlDataStore..ctor");

            try
            {
                // Only an empty or missing location is refused here; whether the file exists is
                // left to CreateDataItems, which treats a missing file as an empty store.
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(storeInfo.Location), "storeInfo", Resources.XmlDataStore_StoreLocationInvalid);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStore..ctor", "Exception: " + e.Message);
                TraceMe.TracePrint(1, "XmlDataStore..ctor", "#ERROR: XML data store instance creation failed.");
                throw;
            }
            finally
            {
                TraceMe.Exit(6, "XmlDataStore..ctor");
            }
        }

        /// <summary>
        /// Returns the string comparer to be used for comparing ids.
        /// </summary>
        /// <returns>
        /// string comparer to be used for comparing ids.
        /// </returns>
        protected override StringComparer GetStringComparer()
        {
            // Ids that differ only in letter case count as the same item, which matches the
            // case-insensitive DataSet built by CreateXmlDataSet.
            return StringComparer.OrdinalIgnoreCase;
        }
       
        /// <summary>
        /// Creates the data items from the backing xml store.
        /// </summary>        
        /// <returns>
        /// data items from the backing xml store.
        /// </returns>
        protected override IEnumerable<DataItem> CreateDataItems()
        {
            TraceMe.Entry(6, "XmlDataStore.CreateDataItems");

            try
            {
                // This is an iterator, so nothing here runs until the caller starts enumerating,
                // and tracing entry and exit follows enumeration rather than the call.
                string filePath = GetStoreInfo().Location;
                DSXml xmlDS = CreateXmlDataSet();

                // Read in the XML file, if it exists in the backing store.
                if (File.Exists(filePath))
                {
                    try
                    {
                      // With no schema written alongside the data, the shape of the rows is
                      // inferred from the file itself on every read.
                      xmlDS.ReadXml(filePath, XmlReadMode.InferSchema);                 
                    }
                    catch (ConstraintException)
                    {
                        // If there is a constraint exception, it means the we have two conflecting data item with same ID.
                        // To fix this, let us disable the enforcement of constraints and read in the data. 
                        xmlDS.Clear();
                        xmlDS.EnforceConstraints = false;
                        // Rows left by the failed first attempt are cleared before the second
                        // read; with constraints off, ids repeated in the file are all kept and
                        // all yielded below.
                        xmlDS.ReadXml(filePath, XmlReadMode.InferSchema);                
                    }
                    foreach (DSXml.DataItemRow dataItemRow in xmlDS.DataItem)
                    {
                        // A failure while copying one row ends the whole enumeration; items
                        // already yielded stay with the caller.
                        DataItem newDataItem;
                        try
                        {
                            newDataItem = new DataItem(dataItemRow.DataItemID, dataItemRow.DataItemString);

                            // Missing columns in older or hand-edited files leave the DataItem
                            // defaults in place rather than throwing.
                            if (!dataItemRow.IsCreationDateNull())
                            {
                                newDataItem.CreationDate = dataItemRow.CreationDate;
                            }

                            if (!dataItemRow.IsLastModificationDateNull())
                            {
                                newDataItem.LastModificationDate = dataItemRow.LastModificationDate;
                            }

                            if (!dataItemRow.IsCreatedByNull())
                            {
                                newDataItem.CreatedBy = dataItemRow.CreatedBy;
                            }

                            if (!dataItemRow.IsLastModifiedByNull())
                            {
                                newDataItem.LastModifiedBy = dataItemRow.LastModifiedBy;
                            }
                        }
                        catch (Exception e)
                        {
                            TraceMe.TracePrint(1, "XmlDataStore.CreateDataItems", "Exception: " + e.Message);
                            ThrowHelper.ThrowDataStoreException(e, "Failed create DataItems from the XML file.");
                            // The throw only satisfies the compiler; ThrowDataStoreException is
                            // expected to throw first.
                            throw;
                        }

                        // The yield sits outside the try because C# does not allow yield return
                        // inside a try that has a catch clause.
                        yield return newDataItem;
                    }
                }
            }
            finally
            {
                TraceMe.Exit(6, "XmlDataStore.CreateDataItems");
            }
        }

        /// <summary>
        /// Stores the data items in XML file.
        /// </summary>
        /// <param name="dataItems">
        /// data items to be stored in XML file.
        /// </param>
        protected override void StoreDataItems(IEnumerable<DataItem> dataItems)
        {
            TraceMe.Entry(6, "XmlDataStore.StoreDataItems");

            try
            {
                // Get the file path of the xml file which acts as backing store.
                string filePath = GetStoreInfo().Location;
                // The directory is created on first save, so a store whose folder does not exist
                // yet can still be written.
                string dirPath = Path.GetDirectoryName(filePath);

                // Check the existance of the parent directory.
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                // Create the typed DataSet.
                DSXml xmlDS = CreateXmlDataSet();
                // A fresh table is filled from the items on every save, so the file is rewritten
                // in full and items left out of dataItems are dropped.
                DSXml.DataItemDataTable dataItemTable = xmlDS.DataItem;

                foreach (DataItem dataItem in dataItems)
                {
                    DSXml.DataItemRow dataItemRow = dataItemTable.NewDataItemRow();
                    dataItemRow.DataItemID = dataItem.Id;
                    dataItemRow.DataItemString = dataItem.DataString;
                    dataItemRow.CreationDate = dataItem.CreationDate;
                    dataItemRow.LastModificationDate = dataItem.LastModificationDate;
                    dataItemRow.CreatedBy = dataItem.CreatedBy;
                    dataItemRow.LastModifiedBy = dataItem.LastModifiedBy;

                    // A repeated id in dataItems could break a unique constraint on the id column,
                    // if the table has one; in that case nothing is written.
                    dataItemTable.AddDataItemRow(dataItemRow);
                }

                // Committing the rows keeps them from being marked Added, so the plain data is
                // what gets written.
                dataItemTable.AcceptChanges();

                // Store the data back in the backing XML store.
                xmlDS.WriteXml(filePath, XmlWriteMode.IgnoreSchema);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStore.StoreDataItems", "Exception: " + e.Message);
                ThrowHelper.ThrowDataStoreException(e, Resources.XmlDataStore_StoreDataItemsFailed, e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(6, "XmlDataStore.StoreDataItems");
            }
        }
       
        /// <summary>
        /// Creates the data set which acts a backing store to the XML file.
        /// </summary>
        /// <returns>
        /// Xml DataSet.
        /// </returns>
        private static DSXml CreateXmlDataSet()
        {
            // The trace labels here read StoreDataItems even though this method only builds the
            // DataSet.
            TraceMe.Entry(6, "XmlDataStore.StoreDataItems");

            try
            {
                // Case-insensitive comparison and the invariant culture keep id matching and value
                // formatting the same whatever the locale of the host machine.
                return new DSXml()
                {
                    CaseSensitive = false,
                    SchemaSerializationMode = SchemaSerializationMode.ExcludeSchema,
                    RemotingFormat = SerializationFormat.Xml,
                    Locale = CultureInfo.InvariantCulture
                };
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "XmlDataStore.StoreDataItems", "Exception: " + e.Message);
                ThrowHelper.ThrowDataStoreException(e, "Failed to store DataItems.");
                throw;
            }
            finally
            {
                TraceMe.Exit(6, "XmlDataStore.StoreDataItems");
            }
        }
    }
}
