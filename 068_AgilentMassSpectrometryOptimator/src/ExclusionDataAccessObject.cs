/*
 * Loads the exclusion records from their XML file and schema, and keys the Exclusion table by
 * ExclusionID. Instance() builds the object. The base constructor reads the files, and this
 * constructor then adds the key and enforces it. ValidateXmlFile lets a caller check a candidate
 * file against the exclusion schema without creating a data access object.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class ExclusionDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile ExclusionDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshExclusionDataAccessObject = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Both outer branches construct a new object inside the lock. The inner null check matters
        /// only when two callers enter the first branch together.
        /// </summary>
        public static ExclusionDataAccessObject Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // Dropping the reference after a reported database change makes the locked
                    // block load the files again.
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new ExclusionDataAccessObject();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new ExclusionDataAccessObject();
                }
            }

            return instance;
        }

        private ExclusionDataAccessObject()
            : base("QQQOptExclusions.xsd", "QQQOptExclusions.xml")
        {
            try
            {
                // Enforcement is switched on after the key exists, so duplicate ExclusionID values
                // already in the file fail right away. They are reported as a ConstraintException
                // naming EXCLUSION.
                m_DataSet.Tables["Exclusion"].PrimaryKey = new DataColumn[] { m_DataSet.Tables["Exclusion"].Columns["ExclusionID"] };
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "EXCLUSION"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false on any exception while reading the schema or loading the file. It returns
        /// true otherwise, including when the file does not exist.
        /// </summary>
        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptExclusions.xsd");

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
