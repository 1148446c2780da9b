/*
 * Loads fragmentor records for compounds from their XML file and schema, keyed on four columns so
 * that each compound, method, precursor ion and fragmentor value appears at most once. The base
 * constructor reads the files, this constructor adds the key and enforces it, and Instance()
 * returns a new object on its usual paths. ValidateXmlFile checks an outside file against the same
 * schema.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class MSFragmentor : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile MSFragmentor instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshMSFragmentor = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Whichever outer branch runs, the object is normally constructed again. The fragmentor
        /// data is therefore reread from disk on each call.
        /// </summary>
        public static MSFragmentor Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // A changed database clears the reference so that the locked null check below
                    // rebuilds the object.
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new MSFragmentor();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new MSFragmentor();
                }
            }

            return instance;
        }

        private MSFragmentor()
            : base("QQQOptMSFragmentor.xsd", "QQQOptMSFragmentor.xml")
        {
            try
            {
                // Rows match only when all four columns match. For example, (C1, M1, P1, 120) and
                // (C1, M1, P1, 140) are distinct, but a repeated (C1, M1, P1, 120) breaks the key
                // when enforcement is turned on. That break is rethrown as a ConstraintException
                // naming MSFRAGMENTOR.
                m_DataSet.Tables["MSFragmentor"].PrimaryKey = new DataColumn[] {m_DataSet.Tables["MSFragmentor"].Columns["CompoundID"],
                                                                                m_DataSet.Tables["MSFragmentor"].Columns["ProjectMethodID"],
                                                                                m_DataSet.Tables["MSFragmentor"].Columns["PrecursorIon"],
                                                                                m_DataSet.Tables["MSFragmentor"].Columns["Fragmentor"]};
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "MSFRAGMENTOR"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// True means the schema read and the file, if present, loaded without an exception. A
        /// missing file also gives true.
        /// </summary>
        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptMSFragmentor.xsd");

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
