/*
 * Loads the compound records from their XML data file and schema through the shared base loader,
 * then keys the Compound table by CompoundID. Instance() returns a newly constructed object on its
 * usual paths, so each caller sees the file contents as they stand at that moment. ValidateXmlFile
 * checks a candidate file in a separate document built only for the check.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class CompoundsDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile CompoundsDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshCompoundsDataAccessObject = false;
        #endregion

        #region Constructor

        /// <summary>
        /// A non-null instance with an unchanged database still reaches the else branch, which
        /// rebuilds the object. Either way the caller normally receives a fresh load from disk.
        /// </summary>
        public static CompoundsDataAccessObject Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // When the manager reports that the database XML has changed, the reference is
                    // dropped so that the locked check below rebuilds the object from the files.
                    instance = null;
                }

                lock (syncRoot)
                   {
                          if (instance == null)
                             instance = new CompoundsDataAccessObject();
               }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new CompoundsDataAccessObject();
                }

            }

            return instance;
        }

        private CompoundsDataAccessObject()
            : base("QQQOptCompounds.xsd", "QQQOptCompounds.xml")
        {
            try
            {
                // If the loaded rows repeat a CompoundID when enforcement is switched on, the
                // ConstraintException is rethrown with a message naming COMPOUND. Other exceptions
                // pass up unchanged.
                m_DataSet.Tables["Compound"].PrimaryKey = new DataColumn[] {m_DataSet.Tables["Compound"].Columns["CompoundID"]};
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "COMPOUND"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                // With no resolver, the document does not fetch external resources that the file
                // refers to.
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptCompounds.xsd");

                dataSet = xmlDoc.DataSet;
                dataSet.ReadXmlSchema(xmlSchemaFilePath);

                // An absent file is not an error here: only the schema is read, and the method
                // returns true.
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
