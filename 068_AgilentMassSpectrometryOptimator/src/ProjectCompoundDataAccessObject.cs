/*
 * Loads the records that link projects to compounds, keyed by ProjectName and CompoundID so that a
 * compound is listed at most once per project. The base constructor reads the files, and this
 * constructor then sets the key and enforces it. Instance() normally returns a freshly constructed
 * object, and ValidateXmlFile checks a separate file against the same schema.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class ProjectCompoundDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile ProjectCompoundDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshProjectCompoundDataAccessObject = false;
        #endregion

        #region Constructor

        /// <summary>
        /// An existing object with an unchanged database still goes to the else branch and is
        /// replaced, so a call normally returns a fresh load.
        /// </summary>
        public static ProjectCompoundDataAccessObject Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // After a reported database change, the reference is dropped so the locked
                    // null check constructs a replacement.
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new ProjectCompoundDataAccessObject();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new ProjectCompoundDataAccessObject();
                }
            }

            return instance;
        }

        private ProjectCompoundDataAccessObject()
            : base("QQQOptProjectCompound.xsd", "QQQOptProjectCompound.xml")
        {
            try
            {
                // The same compound may appear under several projects. For example, (P1, C1) and
                // (P2, C1) coexist, but a second (P1, C1) breaks the key when enforcement is
                // turned on. That break is rethrown as a ConstraintException naming
                // PROJECTCOMPOUND.
                m_DataSet.Tables["ProjectCompound"].PrimaryKey = new DataColumn[] {m_DataSet.Tables["ProjectCompound"].Columns["ProjectName"],
                                                                                   m_DataSet.Tables["ProjectCompound"].Columns["CompoundID"]};
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "PROJECTCOMPOUND"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// True when the schema reads and an existing file loads, or when the file is absent. False
        /// on any exception.
        /// </summary>
        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptProjectCompound.xsd");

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
