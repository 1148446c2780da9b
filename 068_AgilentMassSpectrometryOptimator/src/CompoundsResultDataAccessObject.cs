/*
 * Loads the compound result records and keys them by the pair CompoundID and ProjectMethodID, so
 * one compound may have a result for each method. The base constructor reads the schema and the
 * data. This constructor then sets the key and turns on enforcement, and Instance() hands out a
 * freshly constructed object on its usual paths. ValidateXmlFile checks a separate file against
 * the same schema.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class CompoundsResultDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile CompoundsResultDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshCompoundsResultDataAccessObject = false;
        #endregion

        #region Constructor

        /// <summary>
        /// The first branch covers a missing object or a changed database. The else branch covers
        /// an existing object and still replaces it, so a call normally returns a new load.
        /// </summary>
        public static CompoundsResultDataAccessObject Instance()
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
                        instance = new CompoundsResultDataAccessObject();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new CompoundsResultDataAccessObject();
                }
            }

            return instance;
        }

        private CompoundsResultDataAccessObject()
            : base("QQQOptCompoundsResult.xsd", "QQQOptCompoundsResult.xml")
        {
            try
            {
                // A composite key: rows (C1, M1) and (C1, M2) can coexist, but a second (C1, M1)
                // fails when enforcement is turned on. That failure is rethrown as a
                // ConstraintException naming COMPOUNDRESULT.
                m_DataSet.Tables["CompoundResult"].PrimaryKey = new DataColumn[] {m_DataSet.Tables["CompoundResult"].Columns["CompoundID"],
                                                                                  m_DataSet.Tables["CompoundResult"].Columns["ProjectMethodID"]};
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "COMPOUNDRESULT"));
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
                xmlDoc.XmlResolver = null;
                // The schema comes from TallalorDataAccessManager.SchemaFilePath, not from the
                // registry-derived folder that the base constructor uses.
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptCompoundsResult.xsd");

                dataSet = xmlDoc.DataSet;
                dataSet.ReadXmlSchema(xmlSchemaFilePath);

                // A missing data file skips the load, and the method still returns true.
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
