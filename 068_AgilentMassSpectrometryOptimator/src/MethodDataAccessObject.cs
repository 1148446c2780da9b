/*
 * Loads method records from their XML file and schema, and keys the Method table by
 * ProjectMethodID. Instance() builds the object. The base constructor reads the files, and this
 * constructor then adds the key and enforces it. ValidateXmlFile checks a candidate file against
 * the method schema in a document built only for the check.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class MethodDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile MethodDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshMethodDataAccessObject = false;

        #endregion

        #region Constructor

        /// <summary>
        /// A call normally returns a newly constructed object whichever branch runs. The inner null
        /// check only matters when callers race in the first branch.
        /// </summary>
        public static MethodDataAccessObject Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // On a database change the reference is cleared so that the block below
                    // reloads it.
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new MethodDataAccessObject();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new MethodDataAccessObject();
                }
            }

            return instance;
        }

        private MethodDataAccessObject()
            : base("QQQOptMethod.xsd", "QQQOptMethod.xml")
        {
            try
            {
                // Duplicate ProjectMethodID values already in the file fail when enforcement is
                // switched on. They come back as a ConstraintException naming METHOD, and other
                // exceptions pass through unchanged.
                m_DataSet.Tables["Method"].PrimaryKey = new DataColumn[] { m_DataSet.Tables["Method"].Columns["ProjectMethodID"] };
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "METHOD"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A missing file is not checked and yields true. Any exception yields false.
        /// </summary>
        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptMethod.xsd");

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
