/*
 * Loads project records from their XML file and schema, and keys the Project table by ProjectName.
 * Instance() builds the object. The base constructor reads the files, and this constructor then
 * adds the key and enforces it. ValidateXmlFile tests a candidate file against the project schema
 * without creating a data access object.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class ProjectDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile ProjectDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Constructor

        /// <summary>
        /// Every outer branch constructs inside the lock, so a call normally yields a new object
        /// loaded from disk.
        /// </summary>
        public static ProjectDataAccessObject Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // A database change clears the reference so that the locked check reloads it.
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new ProjectDataAccessObject();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new ProjectDataAccessObject();
                }
            }

            return instance;
        }

        private ProjectDataAccessObject()
            : base("QQQOptProject.xsd", "QQQOptProject.xml")
        {
            try
            {
                // Project names must be unique. Two rows with the same ProjectName fail when
                // enforcement is enabled and are rethrown as a ConstraintException naming PROJECT.
                m_DataSet.Tables["Project"].PrimaryKey = new DataColumn[] {m_DataSet.Tables["Project"].Columns["ProjectName"]};
                m_DataSet.EnforceConstraints = true;

            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "PROJECT"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false on any exception, and true when the schema reads and the file, if present,
        /// loads.
        /// </summary>
        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptProject.xsd");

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
