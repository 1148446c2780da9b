/*
 * TallalorDataAccessManager is a process-wide manager that points at a folder of XML table files,
 * hands out one wrapper per requested table name, and watches those files for changes. The first
 * call to Instance() builds the manager and runs RefreshData. RefreshData lists the eleven data
 * XML paths under the current database path, registers a CacheDependency on them, replaces the
 * wrapper cache and reads the ReadOnly flag from the config XML. SetDatabasePath checks a folder
 * with ValidateDatabase before switching to it and refreshing. RecallDB polls the dependency and
 * rebuilds the manager when a file has changed. Apart from the wrapper dictionary, all state is
 * static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Windows.Forms;
using System.Web;
using System.Web.Caching;
using Microsoft.Win32;

namespace Agilent.MassSpectrometry.Optimator.DataAccessManager
{
    public sealed class TallalorDataAccessManager : ITallalorDataAccessManager
    {
        /// <summary>
        /// This dictionary is keyed by the exact string the caller passed, so "Project" and
        /// "PROJECT" get two separate wrapper entries. RefreshData replaces it, so a new database
        /// path starts with an empty cache.
        /// </summary>
        Dictionary<string, TallalorDataAccessObject> m_mapDataAccessTables;
        static volatile ITallalorDataAccessManager instance = null;
        static object syncRoot = new Object();
        /// <summary>
        /// RefreshData sets this and RecallDB replaces it. It stays null until a RefreshData call
        /// gets past building the file list.
        /// </summary>
        static CacheDependency objCacheDependency = null;

        static bool m_IsDataBaseXmlChanged = false;
       
        /// <summary>
        /// These are the full paths of the eleven watched data files. CopyDatabase also uses them
        /// as the list of file names to copy.
        /// </summary>
        static List<string> m_arrFileList = null;

        static string m_databasePath;

        static bool m_ReadOnly = false;
        
        /// <summary>
        /// The steps run in order inside one try block. An exception skips the remaining steps and
        /// is swallowed. Before any path is set, m_databasePath is null, Path.Combine throws
        /// ArgumentNullException, and the list stays empty with no dependency registered.
        /// </summary>
        void RefreshData()
        {
            try
            {
                //Add FileChange Notificaton for all XML
                m_arrFileList = new List<string>();

                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_ADDUCTS_XML));

                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_COMPOUNDS_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_COMPOUNDSRESULT_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_EXCLUSION_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_METHOD_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_MSFRAGMENTOR_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_MSMSCOLLISIONENERGY_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_MSMSRESULT_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_MSRESULT_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_PROJECT_XML));
                m_arrFileList.Add(Path.Combine(m_databasePath, Globals.DATABASE_PROJECTCOMPOUND_XML));
                // The dependency covers only the eleven data files and not the config file. A
                // change to ReadOnly alone therefore does not make RecallDB reload.
                objCacheDependency = new CacheDependency(m_arrFileList.ToArray());
                
                m_mapDataAccessTables = new Dictionary<string, TallalorDataAccessObject>();

                //Read the database configuration XML and refresh the data accordingly
                string strDatabaseConfigPath = Path.Combine(m_databasePath, Globals.DATABASE_DATABASECONFIG_XML);
                // The flag is reset before reading so that a folder without a config file is
                // writable. If the ReadOnly node is missing, the null node throws and the flag
                // stays false. If its text is not "true" or "false" (in any casing), TryParse also
                // leaves it false.
                m_ReadOnly = false;
                if (File.Exists(strDatabaseConfigPath))
                {
                    //Load the configuration and read the value
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(strDatabaseConfigPath);
                    XmlNode xmlNode = xmlDoc.SelectSingleNode("//ReadOnly");
                    Boolean.TryParse(xmlNode.InnerText, out m_ReadOnly);
                }
            }
            catch (Exception)
            {
            }
        }

        static TallalorDataAccessManager()
        {
            // This runs once, the first time the type is used. If the MassHunter key is missing,
            // OpenSubKey returns null and the exception surfaces as a TypeInitializationException.
            m_SchemaFilePath = string.Concat(Registry.LocalMachine.OpenSubKey(Globals.AGTOPT_AGILENT_MASSHUNTER).GetValue(Globals.AGTOPT_CUSTOMER_HOME), Globals.AGTOPT_XML_DATABASE_FOLDER);
        }
        
        private TallalorDataAccessManager()
        {
             m_mapDataAccessTables = new Dictionary<string, TallalorDataAccessObject>();

           
        }

        /// <summary>
        /// The field is assigned only after RefreshData returns. Any reader of the volatile field
        /// therefore gets a manager whose file list and ReadOnly flag have already been set for the
        /// current path.
        /// </summary>
        public static ITallalorDataAccessManager Instance()
        {
              if (instance == null)
                  lock (syncRoot) 
                  { 
                    TallalorDataAccessManager manager = new TallalorDataAccessManager();
                    manager.RefreshData();
                    instance = manager;
                  }
            return instance;
        }

        public static String SchemaFilePath { get { return m_SchemaFilePath; } }
        static string m_SchemaFilePath = string.Empty;

        /// <summary>
        /// This needs a dependency to have been registered, which means a database path must have
        /// been set. On a change it builds a new manager for the same static path, then registers a
        /// new dependency. Wrappers handed out earlier are not in the new manager's cache.
        /// </summary>
        public static bool RecallDB()
        {
            if (objCacheDependency.HasChanged == true)
            {
                instance = null;
                Instance();
                // Once set, this flag stays true for the rest of the process; nothing in this
                // class resets it.
                m_IsDataBaseXmlChanged = true;
                objCacheDependency = new CacheDependency(m_arrFileList.ToArray());
                return true;
            }
            return false;
        }

        public static bool IsDataBaseXmlChanged
        {
            get { return m_IsDataBaseXmlChanged; }
        }

        /// <summary>
        /// The path is validated before anything changes, so a rejected folder leaves the current
        /// database in place. Only a different path (compared ignoring case) triggers RefreshData.
        /// Setting the same path again returns true and keeps the existing wrappers.
        /// </summary>
        bool ITallalorDataAccessManager.SetDatabasePath(String databasePath)
        {
            //If its an empty string or a invalid directory, return
            if (false == instance.ValidateDatabase(databasePath))
            {
                return false;
            }

            //No change... Does comparison matter? Anyways cache would have failed.
            if (string.Compare(m_databasePath, databasePath, true) == 0)
            {
                return true;
            }

            //Store the database path
            m_databasePath = databasePath;
            
            //Just Refresh the Data
            RefreshData();
            return true;
        }

        String ITallalorDataAccessManager.GetDatabasePath()
        {
            return m_databasePath;
        }

        bool ITallalorDataAccessManager.IsReadOnlyDatabase()
        {
            return m_ReadOnly;
        }

        /// <summary>
        /// The files are taken from sourcePath, but only names that appear in the current
        /// database's watched list are copied. For example, "...\QQQOptAdducts.xml" gives
        /// sourcePath\QQQOptAdducts.xml. The config XML and the .xsd files are not in that list. If
        /// a copy fails partway, the new directory keeps whatever was already copied and the method
        /// returns false.
        /// </summary>
        bool ITallalorDataAccessManager.CopyDatabase(String sourcePath, String destinationPath)
        {
            try
            {
                //Directory already exists... DOn't allow
                if (Directory.Exists(destinationPath))
                {
                    return false;
                };

                //Create the directory
                Directory.CreateDirectory(destinationPath);

                //Copy all files
                for (int index = m_arrFileList.Count - 1; index >= 0; --index)
                {
                    FileInfo fileInfo = new FileInfo(m_arrFileList[index]);
                    File.Copy(Path.Combine(sourcePath, fileInfo.Name), Path.Combine(destinationPath, fileInfo.Name), true);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// An invalid name throws inside the wrapper constructor before Add runs, so nothing is
        /// cached for it. All three catch blocks rethrow the original exception unchanged.
        /// </summary>
        ITallalorDataAccessObject ITallalorDataAccessManager.GetDataAccess(String TableName) 
        {
            try
            {
                if (string.IsNullOrEmpty(TableName))
                {
                    throw new ArgumentException(Resources.IDS_APPLICATION_INVALID_TABLENAME);
                }
                if (m_mapDataAccessTables.ContainsKey(TableName))
                    return m_mapDataAccessTables[TableName];

                TallalorDataAccessObject objDataAccessObject = new TallalorDataAccessObject(TableName);
                
                m_mapDataAccessTables.Add(TableName, objDataAccessObject);

                return objDataAccessObject;
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (SystemException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each data XML is checked with its own class's ValidateXmlFile, in a fixed order, and the
        /// first failure returns false at once. The config XML is not checked, so a folder without
        /// one still passes.
        /// </summary>
        bool ITallalorDataAccessManager.ValidateDatabase(String databasePath)
        {         
            if (string.IsNullOrEmpty(databasePath)) return false;

            //Determine that all the required XML files are present.
            bool isDatabaseValid = true;
            isDatabaseValid &= ProjectDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_PROJECT_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= CompoundsDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_COMPOUNDS_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= CompoundsResultDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_COMPOUNDSRESULT_XML ));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= AdductsDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_ADDUCTS_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= ExclusionDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_EXCLUSION_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= MSResultDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_MSRESULT_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= MSMSResultDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_MSMSRESULT_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= ProjectCompoundDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_PROJECTCOMPOUND_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= MSFragmentor.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_MSFRAGMENTOR_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= MSMSCollisionEnergy.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_MSMSCOLLISIONENERGY_XML));
            if (!isDatabaseValid) return false;

            isDatabaseValid &= MethodDataAccessObject.ValidateXmlFile(Path.Combine(databasePath, Globals.DATABASE_METHOD_XML));
            if (!isDatabaseValid) return false;

            return isDatabaseValid;
        }
    }
}
