/*
 * Provides the loading, locking and saving that every table-specific data access object inherits.
 * The constructor binds a DataSet to an XmlDataDocument, reads the schema from a folder derived
 * from the registry, and loads the data file from the manager's database folder when that file
 * exists; subclasses then add their keys. Callers edit the DataSet from GetDataSet, take the flag
 * with LockForSave, write with Save, and clear it with ReleaseLock.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using Microsoft.Win32;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    internal abstract class TallalorBaseDataAccessObject
    {
        #region Protected members

        protected XmlDataDocument m_XmlDoc;
        protected DataSet m_DataSet;
        protected string m_XmlSchemaFilePath;
        protected string m_XmlDataFilePath;

        #endregion

        #region Private members

        // bool to track lock status
        private bool m_Lock;        

        #endregion

        #region Constructor

        public TallalorBaseDataAccessObject(string xmlSchemaFileName, string xmlFileName)
        {
            try
            {
                m_XmlDoc = new XmlDataDocument();
                m_XmlDoc.XmlResolver = null;
                // The DataSet belongs to the document, so rows edited through it are what Save
                // writes out.
                m_DataSet = m_XmlDoc.DataSet;
                m_Lock = false;

                // If this key is absent, OpenSubKey returns null and the next line throws, which
                // ends construction.
                RegistryKey rKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Agilent\\MassHunter");
                String customerhome = Convert.ToString(rKey.GetValue("CustomerHome"));
                // Plain concatenation adds no separator, so CustomerHome must end with one. For
                // example, C:\Home\ yields C:\Home\Databases\Optimizer.
                String optimizerSchemaFilePath = customerhome +"Databases\\Optimizer";
                m_XmlSchemaFilePath = Path.Combine(optimizerSchemaFilePath, xmlSchemaFileName);
                m_XmlDataFilePath = Path.Combine(TallalorDataAccessManager.Instance().GetDatabasePath(), xmlFileName);

                // A missing schema stops construction. A missing data file below only leaves the
                // schema's tables empty.
                if (!File.Exists(m_XmlSchemaFilePath))
                {
                    throw new FileNotFoundException(String.Format(Resources.IDS_APPLICATION_FILENOTFOUND, m_XmlSchemaFilePath));
                }

                m_DataSet.ReadXmlSchema(m_XmlSchemaFilePath);

                if (File.Exists(m_XmlDataFilePath))
                {
                    m_XmlDoc.Load(m_XmlDataFilePath);
                }
            }
            catch (XmlException)
            {
                throw;
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Public Members

        public DataSet GetDataSet()
        {
            return m_DataSet;
        }

        /// <summary>
        /// Returns true only for the call that moves the flag from false to true. A second call
        /// before ReleaseLock returns false. The flag is per object, and subclass Instance() calls
        /// normally build new objects.
        /// </summary>
        public bool LockForSave()
        {
            if (!m_Lock)
            {
                m_Lock = true;
            }
            else
            {
                return false;
            }
            return true;
        }

        public void ReleaseLock()
        {
            m_Lock = false;
        }

        public bool IsLockedForSave()
        {
            return m_Lock;
        }

        /// <summary>
        /// Writes only while locked, and only when there are pending changes or the first table has
        /// no rows. For example, a new object with no data file and zero rows is written out, which
        /// creates the file. The lock stays set afterwards.
        /// </summary>
        public bool Save()
        {
            try
            {
                if (m_Lock)
                {
                    if (m_DataSet.HasChanges() || m_DataSet.Tables[0].Rows.Count == 0)
                    {
                        // Accepting first clears the row states, so a later Save with no further
                        // edits and a non-empty first table returns false.
                        m_DataSet.AcceptChanges();
                        m_XmlDoc.Save(m_XmlDataFilePath);
                        return true;
                    }
                }
                return false;
            }
            catch (XmlException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
