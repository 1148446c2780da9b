/*
 * Loads MS/MS result records from their XML file and schema, keyed by compound, method, precursor
 * ion and product ion. The base constructor reads the files, and this constructor then adds the
 * key and enforces it. Instance() normally returns a freshly constructed object, so each caller
 * works on the current file contents. ValidateXmlFile checks a candidate file against the MS/MS
 * result schema.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class MSMSResultDataAccessObject : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile MSMSResultDataAccessObject instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshMSMSResultDataAccessObject = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Both outer branches construct inside the lock. The inner null check only lets a racing
        /// caller in the first branch reuse the other caller's object.
        /// </summary>
        public static MSMSResultDataAccessObject Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // Clearing the reference after the manager reports a database change forces
                    // the reload below.
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new MSMSResultDataAccessObject();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new MSMSResultDataAccessObject();
                }
            }

            return instance;
        }

        private MSMSResultDataAccessObject()
            : base("QQQOptMSMSResults.xsd", "QQQOptMSMSResults.xml")
        {
            try
            {
                // Only one row may exist per compound, method, precursor and product combination.
                // For example, a second row for (C1, M1, P1, F1) fails when enforcement is turned
                // on and is rethrown as a ConstraintException naming MSMSRESULTS. A different
                // product ion for the same precursor is allowed.
                m_DataSet.Tables["MSMSResult"].PrimaryKey = new DataColumn[] {m_DataSet.Tables["MSMSResult"].Columns["CompoundID"],
                                                                              m_DataSet.Tables["MSMSResult"].Columns["ProjectMethodID"],
                                                                              m_DataSet.Tables["MSMSResult"].Columns["PrecursorIon"],
                                                                              m_DataSet.Tables["MSMSResult"].Columns["ProductIon"]};
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "MSMSRESULTS"));
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Any exception during the schema read or file load gives false. A missing file gives
        /// true.
        /// </summary>
        public static bool ValidateXmlFile(string xmlDataFile)
        {
            try
            {
                DataSet dataSet = new DataSet();
                XmlDataDocument xmlDoc = new XmlDataDocument();
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptMSMSResults.xsd");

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
