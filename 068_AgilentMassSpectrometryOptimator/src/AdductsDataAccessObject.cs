/*
 * Loads the adduct records from an XML data file that an XSD schema describes, and keys them by
 * AdductId. Instance() builds the object. The base constructor reads the schema and the data
 * first, then this constructor adds the key and turns on constraint checks. ValidateXmlFile tests
 * a candidate file against the same schema in its own document and leaves any loaded object alone.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class AdductsDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile AdductsDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshAdductsDataAccessObject = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Each branch ends by constructing an object, so a call normally returns a freshly loaded
        /// copy. Only in a race within the first branch does the inner null check let one caller
        /// reuse the object the other just built.
        /// </summary>
        public static AdductsDataAccessObject Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new AdductsDataAccessObject();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new AdductsDataAccessObject();
                }
            }

            return instance;
        }

        private AdductsDataAccessObject()
            : base("QQQOptAdducts.xsd", "QQQOptAdducts.xml")
        {
            try
            {
                // The key is set before enforcement is turned on, so enabling enforcement checks
                // rows that are already loaded. Two Adduct rows sharing one AdductId fail at this
                // point and surface as a ConstraintException that names ADDUCTS.
                m_DataSet.Tables["Adduct"].PrimaryKey = new DataColumn[] { m_DataSet.Tables["Adduct"].Columns["AdductId"] };
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "ADDUCTS"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true when the schema reads and the file, if present, loads. A path to a missing
        /// file still returns true. Any exception, for example from malformed XML, gives false.
        /// </summary>
        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptAdducts.xsd");

                dataSet = xmlDoc.DataSet;
                dataSet.ReadXmlSchema(xmlSchemaFilePath);

                if (File.Exists(xmlDataFile))
                {
                    xmlDoc.Load(xmlDataFile);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }

}
