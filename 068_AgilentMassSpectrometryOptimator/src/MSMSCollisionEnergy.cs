/*
 * Loads collision energy records from their XML file and schema, keyed on five columns: compound,
 * method, precursor ion, product ion and collision energy. The base constructor reads the files,
 * and this constructor then defines the key and enforces it against the loaded rows. Instance()
 * normally hands back a newly constructed object. ValidateXmlFile tests a separate file against
 * the collision energy schema.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal sealed class MSMSCollisionEnergy : TallalorBaseDataAccessObject
    {
        #region Private members

        private static volatile MSMSCollisionEnergy instance = null;
        private static object syncRoot = new Object();

        #endregion

        #region Public members

        public static bool refreshMSMSCollisionEnergy = false;

        #endregion

        #region Constructor

        /// <summary>
        /// The else branch rebuilds an existing object just as the first branch builds a missing
        /// one, so callers normally get a new load each time.
        /// </summary>
        public static MSMSCollisionEnergy Instance()
        {
            if (instance == null || TallalorDataAccessManager.IsDataBaseXmlChanged)
            {
                if (TallalorDataAccessManager.IsDataBaseXmlChanged)
                {
                    // On a reported database change the reference is cleared first, so the locked
                    // null check is certain to construct a replacement.
                    instance = null;
                }

                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new MSMSCollisionEnergy();
                }

            }
            else
            {
                lock (syncRoot)
                {
                    instance = new MSMSCollisionEnergy();
                }
            }

            return instance;
        }

        private MSMSCollisionEnergy()
            : base("QQQOptMSMSCollisionEnergy.xsd", "QQQOptMSMSCollisionEnergy.xml")
        {
            try
            {
                // Because CollisionEnergy is part of the key, one ion transition can hold a row
                // for each energy tried. For example, (C1, M1, P1, F1, 10) and (C1, M1, P1, F1,
                // 20) coexist, while a repeated (C1, M1, P1, F1, 10) fails when enforcement is
                // enabled. That failure is rethrown as a ConstraintException naming
                // MSMSCOLLISIONENERGY.
                m_DataSet.Tables["MSMSCollisionEnergy"].PrimaryKey = new DataColumn[] {m_DataSet.Tables["MSMSCollisionEnergy"].Columns["CompoundID"],
                                                                                       m_DataSet.Tables["MSMSCollisionEnergy"].Columns["ProjectMethodID"],
                                                                                       m_DataSet.Tables["MSMSCollisionEnergy"].Columns["PrecursorIon"],
                                                                                       m_DataSet.Tables["MSMSCollisionEnergy"].Columns["ProductIon"],
                                                                                       m_DataSet.Tables["MSMSCollisionEnergy"].Columns["CollisionEnergy"]};
                m_DataSet.EnforceConstraints = true;
            }
            catch (ConstraintException)
            {
                throw new ConstraintException(String.Format(Resources.IDS_APPLICATION_FAILED_TO_APPLY_CONSTRAINT, "MSMSCOLLISIONENERGY"));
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
                // External resources referenced by the file are not resolved during the check.
                xmlDoc.XmlResolver = null;
                string xmlSchemaFilePath = Path.Combine(TallalorDataAccessManager.SchemaFilePath, "QQQOptMSMSCollisionEnergy.xsd");

                dataSet = xmlDoc.DataSet;
                dataSet.ReadXmlSchema(xmlSchemaFilePath);

                // When the path does not exist, only the schema is checked and the result is true.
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
