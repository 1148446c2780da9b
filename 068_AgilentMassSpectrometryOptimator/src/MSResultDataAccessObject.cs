/*
 * Loads MS result records from their XML file and schema, keyed by compound, method and precursor
 * ion. The base constructor reads the files, this constructor sets the key and enables
 * enforcement, and Instance() normally returns a freshly built object. ValidateXmlFile checks an
 * outside file against the MS result schema without touching any loaded object.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class MSResultDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile MSResultDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshMSResultDataAccessObject = false;
        #endregion

        #region Constructor

        /// <summary>
        /// Whether or not an object already exists, a call normally ends by constructing a new one,
        /// which rereads the files.
        /// </summary>
        public static MSResultDataAccessObject Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // A reported database change drops the reference so that the locked check
                    // below must rebuild the object.
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new MSResultDataAccessObject();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new MSResultDataAccessObject();
                }
            }

            return instance;
        }

        private MSResultDataAccessObject()
            : base("QQQOptMSResults.xsd", "QQQOptMSResults.xml")
        {
            try
            {
                // Two rows for compound C1 under method M1 may differ by precursor ion. A repeated
                // (C1, M1, P1) fails once enforcement is enabled and is rethrown as a
                // ConstraintException naming MSRESULTS.
                m_DataSet.Tables["MSResult"].PrimaryKey = new DataColumn[] {m_DataSet.Tables["MSResult"].Columns["CompoundID"],
                                                                            m_DataSet.Tables["MSResult"].Columns["ProjectMethodID"],
                                                                            m_DataSet.Tables["MSResult"].Columns["PrecursorIon"]};
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "MSRESULTS"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false on any exception while reading the schema or loading the file, and true
        /// otherwise. A path that does not exist also gives true.
        /// </summary>
        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptMSResults.xsd");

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
