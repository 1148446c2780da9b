/*
 * Converts stored acquisition methods, whose device settings are held in setpoint IMO files with
 * the .stg extension, into per-device XML method files. MigrateMultipleMethods walks a folder tree
 * and calls MigrateMethod for each folder that passes the acquisition-method check, recursing into
 * the other folders. MigrateMethod opens every non-excluded .stg read-only, and
 * ConvertSPIMOsToMethodXMLs turns each one into config and method XML through the resource manager
 * and fills MethodXMLs. SaveMigratedMethod then writes those documents, the queued plain files and
 * info.xml. Instance fields carry data between these steps, so calls on one instance must not
 * overlap, and Cleanup must come last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using AGTPICSYSSERVICESLib;
using HpChemIfc;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.MSAcquisition.HashSignature;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;


namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    /// <summary>
    /// Provides all methods and properties for Method Migration.
    /// </summary>
    public class CybeVoRW : ICybeVoRW
    {
        #region
        /// <summary>
        /// Method resource items read for the IMO being converted; overwritten per IMO and set to
        /// null when ConvertSPIMOsToMethodXMLs finishes.
        /// </summary>
        Dictionary<string, IRCKeyValue> methodItemValueMap;
        /// <summary>
        /// Config resource items read for the IMO being converted; same lifetime as
        /// methodItemValueMap.
        /// </summary>
        Dictionary<string, IRCKeyValue> configItemValueMap;
        /// <summary>
        /// Generated documents keyed by their full output file path; SaveMigratedMethod saves each
        /// document to its key. A new dictionary replaces it at the start of every
        /// ConvertSPIMOsToMethodXMLs call.
        /// </summary>
        Dictionary<string, XmlDocument> MethodXMLs;

        /// <summary>
        /// Bare file names, relative to the source method folder, that SaveMigratedMethod copies
        /// unchanged into the output folder; MigrateMethod clears it before scanning and
        /// SaveMigratedMethod clears it after copying.
        /// </summary>
        private List<string> OtherFilesToCopy;

        TallalorVoySystemHelper m_SysHelper;
        Utility m_objSysUtils;
        private CommonResourceManager mDataManager;
        private IDravoViaRW m_dravoViaRW;
        private MigrationLogHandler mLogger;
        string m_methodPath = string.Empty;
        string m_outputPath = string.Empty;

        /// <summary>
        /// Handler for completion notices; the args carry a resource message on success or cancel,
        /// or "Exception:-" plus the message on failure.
        /// </summary>
        internal delegate void MigrationCompletionHandler(object sender, MigrationCompletionArgs args);
        internal event MigrationCompletionHandler MigrationCompletion;
        /// <summary>
        /// Set from outside to stop work; checked between subfolders, at the start of
        /// MigrateMethod, BackupMethod, SaveMigratedMethod and the conversion loop, so a step
        /// already running is not interrupted.
        /// </summary>
        internal Boolean IsCancelled;

        /// <summary>
        /// Depth of nested MigrateMultipleMethods calls, so only the outermost call (depth 0) marks
        /// completion and raises the multi-migration notice.
        /// </summary>
        private int m_InRecursion;

        /// <summary>
        /// Excluded TypeIDs
        /// </summary>
        string[] m_arrExlcudedTypeIDs;

        string strLog = string.Empty;

        /// <summary>
        /// False while a folder-tree migration runs and true once the outermost
        /// MigrateMultipleMethods call has left its finally block, even when it ended with an
        /// exception.
        /// </summary>
        internal bool IsMultiMigrationCompleted;
        /// <summary>
        /// Writes a hash for the output folder after each successful save in MigrateMethod.
        /// </summary>
        IHashComponent m_hashSign;

        #endregion

        /// <summary>
        /// This is the default constructor of the method migration class and used to initialise the migration helpers
        /// </summary>
        public CybeVoRW()
        {
            // The trace module must be set before the first Entry call so that constructor tracing
            // is attributed to it.
            TraceMe.TR_SET_MODULE("MethodMigrator");
            TraceMe.Entry(TraceInfo.FUNCTIONINFO, "CybeVoRW::CybeVoRW");
            // Initialize member variable instances
            m_dravoViaRW = new DravoVia.DravoViaRW();
            m_SysHelper = new TallalorVoySystemHelper();
            m_objSysUtils = new UtilityClass();
            mDataManager = new CommonResourceManager();
            // Initialize must run before any conversion uses the manager; Cleanup calls its
            // Cleanup.
            mDataManager.Initialize();
            MethodXMLs = new Dictionary<string, XmlDocument>();
            OtherFilesToCopy = new List<string>();
            // Obtained here and released in Cleanup through ReleaseLogHandler.
            mLogger = MigrationLogHandler.GetLogHandler();
            m_hashSign = new CHashComponent();
            // Builds <acquisition home>\Configuration\Instruments\MethodMigration\excludelist.xml;
            // when the home is empty the whole lookup is skipped and the hard-coded list below is
            // used.
            string excludelistPath = new TallalorVoySystemHelper().GetAcqHome();
            if (!string.IsNullOrEmpty(excludelistPath))
            {
                excludelistPath = Path.Combine(excludelistPath, "Configuration\\");
                excludelistPath = Path.Combine(excludelistPath, "Instruments\\");
                excludelistPath = Path.Combine(excludelistPath, "MethodMigration");
                excludelistPath = Path.Combine(excludelistPath, "excludelist.xml");
                XmlDocument xdoc = new XmlDocument();
                XmlNode xnode = null;
                if (File.Exists(excludelistPath))
                {
                    try
                    {
                        // A file that exists but fails to load falls back to the embedded
                        // ExcludeList resource instead.
                        xdoc.Load(excludelistPath);
                    }
                    catch
                    {
                        xdoc.LoadXml(Properties.Resources.ExcludeList);
                    }
                    // The TypeIDList text is a comma-separated list, for example "191,192" gives {
                    // "191", "192" }. Split does not trim, so " 192" would not match the type part
                    // of a .stg name later.
                    xnode = xdoc.SelectSingleNode("//TypeIDList");
                    if (xnode != null)
                    {
                        m_arrExlcudedTypeIDs = xnode.InnerText.Split(',');
                    }
                }
                else
                {
                    try
                    {
                        // With no file on disk the embedded resource is used; any failure here
                        // leaves the array null for the fallback below.
                        xdoc.LoadXml(Properties.Resources.ExcludeList);
                        xnode = xdoc.SelectSingleNode("//TypeIDList");
                        if (xnode != null)
                        {
                            m_arrExlcudedTypeIDs = xnode.InnerText.Split(',');
                        }
                    }
                    catch
                    {
                        // no handling for exception
                    }
                }
            }
            // Covers a missing acquisition home, a missing TypeIDList node or a failed resource
            // load; entries are compared as strings against the part of a .stg name before the
            // first underscore.
            if (m_arrExlcudedTypeIDs == null)
            {
                m_arrExlcudedTypeIDs = new string[] { "191", "192", "176", "85", "195" };
            }

            TraceMe.Exit(TraceInfo.FUNCTIONINFO, "CybeVoRW::CybeVoRW");
        }

        /// <summary>
        /// This is a method is used for Releasing the external COM reference 
        /// </summary>
        public void Cleanup()
        {
            TraceMe.Entry(TraceInfo.FUNCTIONINFO, "CybeVoRW::Cleanup");
            // After Cleanup the logger, utility and resource-manager fields are null, so any
            // migration call on this instance fails; Cleanup must be the last call.
            if (OtherFilesToCopy != null)
            {
                OtherFilesToCopy.Clear();
                OtherFilesToCopy = null;
            }

            if (m_dravoViaRW != null)
            {
                // The method reader is only dropped, not released as a COM object.
                m_dravoViaRW = null;
            }

            if (m_objSysUtils != null)
            {
                // FinalReleaseComObject drops every runtime-callable-wrapper reference, so the
                // utility object cannot be used again through any managed reference.
                ReleaseIfComObject(m_objSysUtils);
                m_objSysUtils = null;
            }

            if (mDataManager != null)
            {
                // Lets the resource manager release what Initialize set up.
                mDataManager.Cleanup();
                mDataManager = null;
            }

            m_SysHelper = null;

            if (mLogger != null)
            {
                // Pairs with GetLogHandler in the constructor.
                mLogger.ReleaseLogHandler();
            }
            mLogger = null;
            TraceMe.Exit(TraceInfo.FUNCTIONINFO, "CybeVoRW::Cleanup");
        }

        /// <summary>
        /// Method to Migrate multiple device methods
        /// </summary>
        /// <param name="methodPath">Method Path</param>
        /// <param name="outputPath">Output path</param>
        /// <param name="backup">backup true or false</param>
        /// <param name="backupPath">Backup path</param>
        public void MigrateMultipleMethods(string methodPath, string outputPath, Boolean backup, string backupPath, Boolean bMigrateInplace)
        {
            string result = string.Empty;
            try
            {
                // Reset at every entry, nested calls included; only the outermost finally sets it
                // back to true.
                IsMultiMigrationCompleted = false;
                TraceMe.Entry(TraceInfo.FUNCTIONINFO, "CybeVoRW::MigrateMultipleMethods");

                #region Validations

                if (string.IsNullOrEmpty(methodPath))
                {
                    throw new ArgumentException("Method path cannnot be null or empty.", "methodPath");
                }
                if (string.IsNullOrEmpty(outputPath))
                {
                    throw new ArgumentException("Output path cannnot be null or empty.", "outputPath");
                }
                // A backup path is required only when backup is true; nested calls may still pass
                // an empty one (see tempBackupPath).
                if (backup && string.IsNullOrEmpty(backupPath))
                {
                    throw new ArgumentException("Backup path cannnot be null or empty.", "backupPath");
                }

                string exception = string.Empty;
                // Validation runs inside the try, so an invalid argument is also stored in result
                // and reported by the completion notice at depth 0 before being rethrown.
                if (!Globals.IsValidPath(methodPath, out exception))
                {
                    throw new ArgumentException("Method path is invalid.", "methodPath");
                }
                if (!Globals.IsValidPath(outputPath, out exception))
                {
                    throw new ArgumentException("Output path is invalid.", "outputPath");
                }
                if (backup)
                {
                    if (!Globals.IsValidPath(backupPath, out exception))
                    {
                        throw new ArgumentException("Backup path is invalid.", "backupPath");
                    }
                }

                #endregion

                // The root folder itself is migrated when it is a valid acquisition method; for
                // methodPath C:\M\A and outputPath D:\Out the result goes to D:\Out\A, or back
                // into C:\M\A in place.
                if (IsMethodValid(methodPath))
                {
                    if (!bMigrateInplace)
                    {
                        MigrateMethod(methodPath, Path.Combine(outputPath, Path.GetFileName(methodPath)), backup, backupPath);
                    }
                    else
                    {
                        MigrateMethod(methodPath, methodPath, backup, backupPath);
                    }
                }
                // Subfolders of the root are scanned even when the root itself was migrated.
                DirectoryInfo di = new DirectoryInfo(methodPath);
                DirectoryInfo[] directories = di.GetDirectories();

                foreach (DirectoryInfo tempdi in directories)
                {
                    // Cancellation is only checked between subfolders; a MigrateMethod call in
                    // progress runs to its own checks.
                    if (IsCancelled)
                        break;

                    string tempOutPath = string.Empty;
                    if (!bMigrateInplace)
                    {
                        // The output mirrors the source tree: subfolder C:\M\Sub maps to
                        // D:\Out\Sub, and a recursive call uses that as its outputPath, so
                        // C:\M\Sub\X maps to D:\Out\Sub\X.
                        tempOutPath = Path.Combine(outputPath, Path.GetFileName(tempdi.FullName));
                    }
                    else
                    {
                        tempOutPath = tempdi.FullName;
                    }
                    // A valid subfolder is migrated directly and its own subfolders are not
                    // scanned; any other folder is treated as a container and searched
                    // recursively.
                    if (IsMethodValid(tempdi.FullName))
                    {
                        MigrateMethod(tempdi.FullName, tempOutPath, backup, backupPath);
                    }
                    else
                    {
                        // A null or empty backup path is passed down as it is, so BackupMethod
                        // falls back to its default location; otherwise the subfolder name is
                        // appended to mirror the tree.
                        string tempBackupPath = string.IsNullOrEmpty(backupPath) ? backupPath : Path.Combine(backupPath, Path.GetFileName(tempdi.FullName));
                        try
                        {
                            // The depth counter is restored in finally, so an exception from a
                            // nested call still leaves the outer call at its own depth and lets
                            // the outermost level report it.
                            m_InRecursion++;
                            MigrateMultipleMethods(tempdi.FullName, tempOutPath, backup, tempBackupPath, bMigrateInplace);
                        }
                        finally
                        {
                            m_InRecursion--;
                        }
                    }
                }
                if (!IsCancelled)
                {
                    result = Properties.Resources.IDS_MIGRATION_SUCCESSFUL + Environment.NewLine + Properties.Resources.IDS_PLEASE_CHECK_LOG;
                }
                else
                {
                    result = Properties.Resources.IDS_CANCEL_OPERATION;
                }
            }
            catch (Exception exc)
            {
                // A nested failure is caught and rethrown at each level; only the level at depth 0
                // raises the notice, with this exception text.
                result = "Exception:-" + exc.Message;
                throw;
            }
            finally
            {
                // Nested calls skip this, so one folder tree gives a single multi-migration
                // notice, in addition to the per-method notices MigrateMethod raises.
                if (m_InRecursion == 0)
                {
                    IsMultiMigrationCompleted = true;
                    if (MigrationCompletion != null)
                    {
                        MigrationCompletion(this, new MigrationCompletionArgs(true, result));
                    }
                }

                TraceMe.Exit(TraceInfo.FUNCTIONINFO, "CybeVoRW::MigrateMultipleMethods");
            }
        }

        /// <summary>
        /// Method to Migrate a device method
        /// </summary>
        /// <param name="methodPath">Method Path</param>
        /// <param name="outputPath">Output path</param>
        public void MigrateMethod(string methodPath, string outputPath, Boolean backup, string backupPath)
        {
            Array arrIMOsInPath = null;
            object iMO = null;
            List<IChemDataAccess> iMOList = new List<IChemDataAccess>();
            List<int> ordinals = new List<int>();
            string deviceName = string.Empty;
            string result = string.Empty;
            string fnName = "CybeVoRW::MigrateMethod";

            try
            {
                TraceMe.Entry(TraceInfo.FUNCTIONINFO, fnName);

                #region Validations

                if (string.IsNullOrEmpty(methodPath))
                {
                    throw new ArgumentException("Method path cannnot be null or empty.", "methodPath");
                }
                if (string.IsNullOrEmpty(outputPath))
                {
                    throw new ArgumentException("Output path cannnot be null or empty.", "outputPath");
                }
                string exception = string.Empty;
                if (!Globals.IsValidPath(methodPath, out exception))
                {
                    throw new ArgumentException("Method path is invalid.", "methodPath");
                }
                if (!Globals.IsValidPath(outputPath, out exception))
                {
                    throw new ArgumentException("Output path is invalid.", "outputPath");
                }
                // Unlike MigrateMultipleMethods, an empty backup path is accepted here even with
                // backup true; BackupMethod then uses its default folder.
                if (backup && !string.IsNullOrEmpty(backupPath))
                {
                    if (!Globals.IsValidPath(backupPath, out exception))
                    {
                        throw new ArgumentException("Backup path is invalid.", "backupPath");
                    }
                }

                #endregion

                // Trimming separators from both ends makes "C:\M\A\" and "C:\M\A" compare equal,
                // and lets BackupMethod take the folder name with Path.GetFileName.
                methodPath = methodPath.Trim(Path.DirectorySeparatorChar);
                outputPath = outputPath.Trim(Path.DirectorySeparatorChar);

                // True when the trimmed paths differ, ignoring case; only then are excluded .stg
                // files and other files queued for copying, since an in-place migration already
                // has them.
                Boolean isOutpathSame = string.Compare(methodPath, outputPath, true) != 0;

                // On cancel nothing is touched, but the finally block still raises the completion
                // notice with the cancel message.
                if (!IsCancelled)
                {
                    mLogger.WriteLog(string.Format(Properties.Resources.IDS_MIGRATINGMETHOD_NAME + Environment.NewLine + Properties.Resources.IDS_OUTPUTMETHOD_NAME, methodPath, outputPath));
                    if (m_dravoViaRW.IsMethodValid(methodPath))
                    {
                        // Drops names left over from a previous method so they are not copied into
                        // this output.
                        OtherFilesToCopy.Clear();

                        List<string> filesInPath = new List<string>(Directory.GetFiles(methodPath));

                        // Contains tests the whole path, not only the file name, for these two
                        // markers.
                        int startIndex = filesInPath.FindIndex(delegate(string s) { return s.Contains("177"); });
                        int endIdx = filesInPath.FindIndex(delegate(string s) { return s.Contains("185"); });


                        // Moves each file containing "177" to the end until the first one comes
                        // after the first file containing "185", so that device is converted
                        // later. For [a_177, b, c_185] one pass gives [b, c_185, a_177], and the
                        // loop stops at start 2, end 1.
                        if (-1 < startIndex && (-1 < endIdx))
                        {
                            while (startIndex < endIdx)
                            {
                                startIndex = filesInPath.FindIndex((s) => s.Contains("177"));
                                string outputModule = filesInPath[startIndex];
                                filesInPath.RemoveAt(startIndex);
                                filesInPath.Add(outputModule);

                                startIndex = filesInPath.FindIndex((s) => s.Contains("177"));
                                endIdx = filesInPath.FindIndex((s) => s.Contains("185"));
                            }

                        }

                        foreach (string file in filesInPath)
                        {
                            // fetch all the setpoint IMOs available in the path
                            if (string.Compare(Path.GetExtension(file), ".stg", true) == 0)
                            {
                                // A .stg name is expected as "<type>_<ordinal>", for example
                                // "177_1" gives type "177" and ordinal 1. A name with no
                                // underscore or a non-numeric part throws, and that exception is
                                // not caught by this method.
                                deviceName = Path.GetFileNameWithoutExtension(file);
                                string[] nameParts = deviceName.Split('_');

                                // IndexOf below 0 means the type ID is not in the excluded list,
                                // so the IMO is converted.
                                if (0 > Array.IndexOf<string>(m_arrExlcudedTypeIDs, nameParts[0]))
                                {
                                    // Opens the setpoint IMO read-only. The cast reference kept in
                                    // iMOList is what the conversion reads, and the finally block
                                    // releases it.
                                    m_objSysUtils.GetSetpointIMO(methodPath, Convert.ToInt32(nameParts[0]), Convert.ToInt32(nameParts[1]), IMO_ACCESS_MODE_ENUM.IMO_ACCESS_MODE_READONLY, out iMO);
                                    // A returned object that is not IChemDataAccess is stored as
                                    // null; its conversion then fails inside the per-IMO catch and
                                    // is only traced.
                                    iMOList.Add(iMO as IChemDataAccess);
                                    // Kept at the same index as iMOList; ConvertSPIMOsToMethodXMLs
                                    // uses it for the file-name ordinal.
                                    ordinals.Add(Convert.ToInt32(nameParts[1]));
                                    m_objSysUtils.ReleaseIMO(iMO);
                                }
                                else if (isOutpathSame)
                                {
                                    // Excluded devices keep their .stg file, copied unchanged when
                                    // the output folder differs.
                                    OtherFilesToCopy.Add(deviceName + ".stg");
                                }


                            }
                            else if (isOutpathSame)
                            {
                                OtherFilesToCopy.Add(Path.GetFileName(file));
                            }
                        }

                        // info.xml is not copied because SaveMethodInfoXML writes it from the
                        // source method info.
                        if (OtherFilesToCopy.Contains("info.xml"))
                        {
                            OtherFilesToCopy.Remove("info.xml");
                        }

                        //Handle if method.log is already present at output path
                        if (OtherFilesToCopy.Contains("method.log"))
                        {
                            OtherFilesToCopy.Remove("method.log");
                        }

                        // The early return still passes through finally, so the no-device message
                        // is reported and nothing is written.
                        if (iMOList.Count == 0)
                        {
                            result = Properties.Resources.IDS_NO_DEVICEMETHOD_TO_MIGRATE;
                            mLogger.WriteLog(Properties.Resources.IDS_NO_DEVICEMETHOD_TO_MIGRATE);
                            return;
                        }
                        else
                        {
                            mLogger.WriteLog(Properties.Resources.IDS_DEVICS_METHODSNAME);

                            arrIMOsInPath = iMOList.ToArray();
                            if (arrIMOsInPath != null)
                            {
                                // Conversion comes before backup and save, and backup comes before
                                // save, so an in-place migration backs up the original files
                                // before the folder is written.
                                ConvertSPIMOsToMethodXMLs(arrIMOsInPath, ordinals, outputPath);
                                if (backup)
                                {
                                    BackupMethod(methodPath, backupPath);
                                }
                                this.SaveMigratedMethod(methodPath, outputPath);
                                try
                                {
                                    // A hash failure is logged and traced, but the method is still
                                    // reported as migrated.
                                    m_hashSign.GenerateHash(outputPath, string.Empty);
                                }
                                catch (Exception e)
                                {
                                    mLogger.WriteLog(Properties.Resources.IDS_CHECKSUM_FAILED);
                                    TraceMe.TraceException(TraceInfo.FUNCTIONINFO, fnName, e.ToString());
                                }
                                result = Properties.Resources.IDS_MIGRATION_SUCCESSFUL;
                                mLogger.WriteLog(Properties.Resources.IDS_MIGRATION_SUCCESSFUL);
                            }
                            else
                            {
                                result = Properties.Resources.IDS_NO_DEVICEMETHOD_TO_MIGRATE;
                                mLogger.WriteLog(Properties.Resources.IDS_NO_DEVICEMETHOD_TO_MIGRATE);
                            }
                        }
                    }
                    else
                    {
                        result = methodPath + "\n" + Properties.Resources.IDS_INVALID_METHOD;
                    }
                }
                else
                {
                    result = Properties.Resources.IDS_CANCEL_OPERATION;
                }
            }

            catch (ArgumentException exc)
            {
                // Only argument errors are caught here; other exceptions go up unchanged, while
                // the finally block still runs.
                result = "Exception:-" + exc.Message;
                TraceMe.TraceException(TraceInfo.FUNCTIONINFO, fnName, exc.ToString());
                throw;
            }
            finally
            {
                // Raised on every way out of this method: success, early return, cancel, invalid
                // method or exception.
                if (MigrationCompletion != null)
                {
                    MigrationCompletion(this, new MigrationCompletionArgs(true, result));
                }
                TraceMe.Exit(TraceInfo.FUNCTIONINFO, fnName);

                // Each IMO wrapper is released with FinalReleaseComObject; the array built from
                // the list holds the same references.
                if (iMOList != null)
                {
                    foreach (IChemDataAccess chemDataAccess in iMOList)
                    {
                        ReleaseIfComObject(chemDataAccess);
                    }
                    iMOList = null;
                }

                if (arrIMOsInPath != null)
                {
                    for (int i = 0; i < arrIMOsInPath.Length; i++)
                    {
                        object imoObj = arrIMOsInPath.GetValue(i);
                        if (System.Runtime.InteropServices.Marshal.IsComObject(imoObj))
                        {
                            ReleaseIfComObject(imoObj);
                        }
                        imoObj = null;
                    }
                }
                arrIMOsInPath = null;
                iMO = null;
            }
        }

        /// <summary>
        /// Migrates a single device method (setpoint IMO) to the XML method format.
        /// </summary>
        /// <param name="methodPath">methodPath is the method folder or the setpoint file of the device</param>
        /// <param name="deviceName">deviceName is the device name with an optional ordinal</param>
        /// <param name="outputPath">outputPath is the output xml path</param>
        /// <returns>returns true if the device method was found and migrated else returns false</returns>

        public Boolean MigrateSingleDeviceMethod(string methodPath, string deviceName, string outputPath)
        {
            Boolean result = false;
            Array arrIMOsInPath = null;
            object iMO = null;
            List<IChemDataAccess> iMOList = new List<IChemDataAccess>();
            List<int> ordinals = new List<int>();
            string methodName = string.Empty;
            try
            {
                TraceMe.Entry(TraceInfo.FUNCTIONINFO, "CybeVoRW::MigrateSingleDeviceMethod");

                #region Validations

                if (string.IsNullOrEmpty(methodPath))
                {
                    throw new ArgumentException("Method path cannnot be null or empty.", "methodPath");
                }
                if (string.IsNullOrEmpty(outputPath))
                {
                    throw new ArgumentException("Output path cannnot be null or empty.", "outputPath");
                }
                string exception = string.Empty;
                if (!Globals.IsValidPath(methodPath, out exception))
                {
                    throw new ArgumentException("Method path is invalid.", "methodPath");
                }
                if (!Globals.IsValidPath(outputPath, out exception))
                {
                    throw new ArgumentException("Output path is invalid.", "outputPath");
                }

                #endregion

                // Stores the paths given to this call before the arguments are rewritten below.
                m_methodPath = methodPath;
                m_outputPath = outputPath;
                // With a device name, methodPath is the method folder; the part before '_' is
                // resolved to a type ID, and the ordinal defaults to 1. "X_2" looks for "<ID of
                // X>_2.stg", and "X" or "X_" looks for "<ID of X>_1.stg".
                if (!string.IsNullOrEmpty(deviceName))
                {
                    string[] device = deviceName.Split(new char[] { '_' });
                    deviceName = mDataManager.GetDeviceID(device[0]);
                    // When GetDeviceID returns nothing, result stays false and the call returns
                    // false without an error.
                    if (!string.IsNullOrEmpty(deviceName))
                    {
                        methodName = deviceName + "_";
                        if (device.Length < 2 || string.IsNullOrEmpty(device[1]))
                        {
                            methodName = methodName + "1";
                        }
                        else
                        {
                            methodName = methodName + device[1];
                        }
                        string tempDevice = Path.Combine(methodPath, methodName + ".stg");

                        if (File.Exists(tempDevice))
                        {

                            result = true;
                        }
                        else
                        {
                            // The error is raised under the parameter name "outputPath"; the outer
                            // catch traces it and rethrows.
                            throw new ArgumentException("Device method not found for " + deviceName, "outputPath");
                        }
                    }
                }
                else
                {
                    // Without a device name, methodPath must point at an existing .stg file; it is
                    // split into folder and file name, and any other path returns false.
                    methodName = Path.GetExtension(methodPath);
                    if (string.Compare(methodName, ".stg", true) == 0)
                    {
                        if (File.Exists(methodPath) == true)
                        {
                            methodName = Path.GetFileNameWithoutExtension(methodPath);
                            methodPath = Path.GetDirectoryName(methodPath);
                            result = true;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                if (true == result)
                {
                    try
                    {
                        string[] imoNameParts = methodName.Split('_');
                        string outputModule = methodName + ".stg";

                        // The name must again be "<type>_<ordinal>"; excluded types skip
                        // conversion and the .stg is copied as it is, returning true.
                        if (0 > Array.IndexOf<string>(m_arrExlcudedTypeIDs, imoNameParts[0]))
                        {
                            // GetSetpointIMO is given methodPath, which in the file case is the
                            // folder holding the .stg file.
                            m_objSysUtils.GetSetpointIMO(methodPath, Convert.ToInt32(imoNameParts[0]), Convert.ToInt32(imoNameParts[1]), IMO_ACCESS_MODE_ENUM.IMO_ACCESS_MODE_READONLY, out iMO);
                            iMOList.Add(iMO as IChemDataAccess);
                            ordinals.Add(Convert.ToInt32(imoNameParts[1]));

                            arrIMOsInPath = iMOList.ToArray();
                            m_objSysUtils.ReleaseIMO(iMO);
                        }
                        else
                        {
                            // File.Copy does not create the output folder, so it must already
                            // exist for excluded devices.
                            File.Copy(Path.Combine(methodPath, outputModule), Path.Combine(outputPath, outputModule), true);
                        }
                    }
                    catch (Exception exc)
                    {
                        TraceMe.TracePrint(TraceInfo.FUNCTIONINFO, "", "Exception:-" + exc.Message);
                        throw;
                    }
                    // Only set for a converted IMO. Because the paths differ, SaveMigratedMethod
                    // removes and recreates the output folder, so anything already in it is lost.
                    if (arrIMOsInPath != null)
                    {
                        ConvertSPIMOsToMethodXMLs(arrIMOsInPath, ordinals, outputPath);
                        // Any names still queued in OtherFilesToCopy are copied here too, since
                        // this method does not fill or clear that list.
                        this.SaveMigratedMethod(methodPath, outputPath);
                    }
                }
                else
                {
                    result = false;
                }

            }
            catch (Exception exc)
            {
                // Every failure is traced and rethrown, so callers never see false for an
                // exception.
                TraceMe.TracePrint(TraceInfo.FUNCTIONINFO, "", "Exception:-" + exc.Message);
                result = false;
                throw;
            }
            finally
            {
                iMO = null;
                if (iMOList != null)
                {
                    foreach (IChemDataAccess cda in iMOList)
                    {
                        ReleaseIfComObject(cda);
                    }
                    iMOList = null;
                }
                if (arrIMOsInPath != null)
                {
                    for (int i = 0; i < arrIMOsInPath.Length; i++)
                    {
                        // The array holds the same references as iMOList.
                        object imoObj = arrIMOsInPath.GetValue(i);
                        if (System.Runtime.InteropServices.Marshal.IsComObject(imoObj))
                        {
                            ReleaseIfComObject(imoObj);
                        }

                        imoObj = null;
                    }
                    ReleaseIfComObject(arrIMOsInPath);

                }
                arrIMOsInPath = null;
                TraceMe.Exit(TraceInfo.FUNCTIONINFO, "CybeVoRW::MigrateSingleDeviceMethod");
            }
            return result;
        }

        /// <summary>
        /// A failed backup is swallowed, so the migration goes on without it.
        /// </summary>
        private void BackupMethod(string methodPath, string backupPath)
        {
            try
            {
                TraceMe.Entry(TraceInfo.FUNCTIONINFO, "CybeVoRW::BackupMethod");
                if (!IsCancelled)
                {
                    if (string.IsNullOrEmpty(backupPath))
                    {
                        // Default backup root is the "Methods Backup" folder under the customer
                        // home.
                        backupPath = Path.Combine(m_SysHelper.GetCustomerHome(), "Methods Backup");
                    }
                    // The method folder name is appended: backupPath D:\B and method C:\M\A give
                    // D:\B\A.
                    backupPath = Path.Combine(backupPath, Path.GetFileName(methodPath));
                    // Copies the whole source folder, subfolders included, before anything is
                    // written to the output.
                    CopyFolder(methodPath, backupPath);
                }
            }
            catch
            {
                // a failed backup does not stop the migration
            }
            finally
            {
                TraceMe.Exit(TraceInfo.FUNCTIONINFO, "CybeVoRW::BackupMethod");
            }
        }

        /// <summary>
        /// Recursive copy that creates each target folder and overwrites files already there.
        /// </summary>
        private void CopyFolder(string sourceFolder, string outputFolder)
        {
            Directory.CreateDirectory(outputFolder);
            string[] files = Directory.GetFiles(sourceFolder);
            foreach (string file in files)
            {
                File.Copy(file, Path.Combine(outputFolder, Path.GetFileName(file)), true);
            }

            string[] folders = Directory.GetDirectories(sourceFolder);
            foreach (string folder in folders)
            {
                // The last '\'-separated segment is the subfolder name used under the target.
                string[] folderName = folder.Split('\\');
                string name = folderName[folderName.Length - 1];
                CopyFolder(folder, Path.Combine(outputFolder, name));
            }
        }
        
        private void SaveMigratedMethod(string methodPath, string outputPath)
        {
            string fnName = "CybeVoRW::SaveMigratedMethod";
            FileSystemInfo fileOrDir;

            try
            {
                TraceMe.Entry(TraceInfo.FUNCTIONINFO, fnName);
                if (!IsCancelled)
                {
                    try
                    {
                        // Trimmed again because MigrateSingleDeviceMethod passes its paths
                        // untrimmed.
                        methodPath = methodPath.Trim(Path.DirectorySeparatorChar);
                        outputPath = outputPath.Trim(Path.DirectorySeparatorChar);

                        // When output differs from source, the output folder is emptied by
                        // deleting and recreating it; an in-place save leaves the source folder
                        // and its .stg files alone.
                        if (string.Compare(methodPath, outputPath, true) != 0)
                        {
                            if (!Directory.Exists(outputPath))
                            {
                                Directory.CreateDirectory(outputPath);
                            }
                            else
                            {
                                fileOrDir = new DirectoryInfo(outputPath);
                                // Deletes recursively, clearing attributes first so read-only
                                // entries can be removed.
                                DeleteFileSystemInfo(fileOrDir);
                                Directory.CreateDirectory(outputPath);
                            }
                        }
                    }
                    catch (IOException exc)
                    {
                        TraceMe.TraceException(TraceInfo.FUNCTIONINFO, fnName, exc.ToString());
                        throw;
                    }
                    catch (UnauthorizedAccessException exception)
                    {
                        TraceMe.TraceException(TraceInfo.FUNCTIONINFO, fnName, exception.ToString());
                        throw;
                    }

                    // Copies the queued names from the source folder, overwriting, after the
                    // folder has been recreated.
                    foreach (string file in OtherFilesToCopy)
                    {
                        File.Copy(Path.Combine(methodPath, file), Path.Combine(outputPath, file), true);
                    }

                    XmlDocument xdoc;
                    // Each key is already a full output path built by ConvertSPIMOsToMethodXMLs.
                    foreach (string key in MethodXMLs.Keys)
                    {
                        xdoc = new XmlDocument();
                        MethodXMLs.TryGetValue(key, out xdoc);
                        if (xdoc != null)
                        {
                            xdoc.Save(key);
                        }
                    }
                    // Cleared so a later save does not copy the same files again.
                    OtherFilesToCopy.Clear();

                    // info.xml is written last; a failure is only logged and does not fail the
                    // migration.
                    if (!SaveMethodInfoXML(methodPath, outputPath))
                    {
                        mLogger.WriteLog(Properties.Resources.IDS_FAILEDSAVE_INFOXML);
                    }
                }
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceInfo.FUNCTIONINFO, fnName, exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceInfo.FUNCTIONINFO, "CybeVoRW::SaveMigratedMethod");
            }
        }

        /// <summary>
        /// Carries the description and the pre- and post-run scripts from the source method info into the output.
        /// Any exception yields false, which the caller only logs.
        /// </summary>
        private Boolean SaveMethodInfoXML(string methodPath, string outputPath)
        {
            Boolean bRet = true;
            object tDescriptionValue = null;
            object tPreRunScript = null;
            object tPostRunScript = null;
            string tDescription = string.Empty;

            try
            {
                // A read-only info.xml in the output would block SaveMethodInfo from overwriting
                // it, so its attributes are reset to Normal.
                if (File.Exists(Path.Combine(outputPath, "info.xml")))
                {
                    FileSystemInfo oInfo = new FileInfo(Path.Combine(outputPath, "info.xml"));
                    if (FileAttributes.ReadOnly == (oInfo.Attributes & FileAttributes.ReadOnly))
                    {
                        oInfo.Attributes = FileAttributes.Normal;
                    }
                }
                
                // Method info is read from the source folder and written to the output folder.
                m_dravoViaRW.LoadMethodInfo(methodPath);

                tDescriptionValue = m_dravoViaRW.GetMethodParam(EnumMethodParam.MU_DESCRIPTION);
                // A missing description becomes an empty string; the scripts are passed through as
                // objects, by ref, even when null.
                if (tDescriptionValue != null)
                {
                    tDescription = tDescriptionValue.ToString();
                }
                tPreRunScript = m_dravoViaRW.GetMethodParam(EnumMethodParam.MU_PRERUN_SCRIPT);
                tPostRunScript = m_dravoViaRW.GetMethodParam(EnumMethodParam.MU_POSTRUN_SCRIPT);
                m_dravoViaRW.SaveMethodInfo(outputPath, ref tPreRunScript, ref tPostRunScript, tDescription);
                
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Null-safe; for a COM wrapper, FinalReleaseComObject drops every wrapper reference, so
        /// other managed references to the same object can no longer be used.
        /// </summary>
        private void ReleaseIfComObject(Object obj)
        {
            if (obj == null) return;
            if (System.Runtime.InteropServices.Marshal.IsComObject(obj))
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(obj);
            }
        }
        /// <summary>
        /// This method is used to convert the SetPoint IMO's to MethodXmls:This method is uses the Resourcemanager
        /// Which will do conversion from setpoint imo's to xml
        /// </summary>
        /// <param name="iChemDataAccess">Setpoint IMO of the device</param>
        /// <returns>The migrated method XML</returns>
        private string ConvertSingleIMOtoMethodXML(IChemDataAccess iChemDataAccess)
        {
            IRCResources configResource;
            IRCResources methodResource;
            IRCResourcesProvider methodProvider = null;
            string deviceName = string.Empty;
            Boolean result = true;
            string configTag = string.Empty;
            string deviceID = string.Empty;
            string methodXML = string.Empty;
            string key = string.Empty;
            object theVariant = null;
            IChemDataAccess cda = null;
            try
            {
                cda = iChemDataAccess;
                // The ComponentModel entry of the first configuration object gives the device
                // model; when it is null the result is an empty string.
                key = "reg[configuration].obj[1].ndr[ComponentModel]";
                theVariant = cda.Get(key, "VARIANT", 0);

                if (theVariant != null)
                {
                    //First time convert all IMOs in setpoint IMO file into config XMLs
                    deviceID = Convert.ToString(theVariant);
                    // The second out value is used as the tag for the later modify calls; without
                    // a provider or tag the result is an empty string.
                    IRCResourcesProvider configProvider = mDataManager.CreateConfigIF(deviceID, out deviceName, out configTag);

                    if (configProvider != null && !string.IsNullOrEmpty(configTag))
                    {
                        configResource = mDataManager.GetResourceInterface(configProvider, Properties.Resources.IDS_RES_CONTAINER_ID_CONFIG);
                        configItemValueMap = mDataManager.ReadAllResourceItems(configResource);
                        // Copies config values from the IMO into the config resource; false stops
                        // the conversion with an empty result.
                        result = mDataManager.ModifyConfigSettings(cda, deviceID, configResource, configItemValueMap, configTag);

                        if (result)
                        {
                            String configModXml = mDataManager.GetModifiedConfigXML(configProvider);

                            if (!string.IsNullOrEmpty(configModXml))
                            {
                                // The process interface is built from the modified config XML, so
                                // the method resource matches the migrated configuration.
                                methodProvider = mDataManager.CreateProcessIF(deviceID, configModXml);
                                if (methodProvider != null)
                                {
                                    methodResource = mDataManager.GetResourceInterface(methodProvider, Properties.Resources.IDS_RES_CONTAINER_ID_METHOD);
                                    methodItemValueMap = mDataManager.ReadAllResourceItems(methodResource);

                                    // Copies the method values from the IMO using both resources;
                                    // only on success is the modified method XML returned.
                                    result = mDataManager.ModifyMethodValues(cda, deviceID, configResource, methodResource, methodItemValueMap, configTag);

                                    if (result)
                                    {
                                        methodXML = mDataManager.GetModifiedMethodXML(methodProvider);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                methodXML = string.Empty;
                TraceMe.TracePrint(TraceInfo.FUNCTIONINFO, "", "Exception:-" + exc.Message);
                throw;
            }
            // Empty whenever any step produced nothing; exceptions are traced and rethrown
            // instead.
            return methodXML;
        }

        /// <summary>
        /// This method is used to convert the SetPoint IMO's to MethodXmls:This method is uses the Resourcemanager
        /// Which will do coversion from setpoint imo's to xml
        /// </summary>
        private void ConvertSPIMOsToMethodXMLs(Array arrIMOsInPath, List<int> ordinals, string outputPath)
        {
            string fnName = "CybeVoRW::ConvertSPIMOsToMethodXMLs";
            TraceMe.Entry(TraceInfo.FUNCTIONINFO, fnName);

            Boolean result = true;
            int index, maxIndex, i;
            string key = null;
            string theVariantString = null;
            string deviceID = string.Empty;
            string methodXml = string.Empty;
            string methodName = string.Empty;
            string fileName;
            object element = null;
            object theVariant = null;
            XmlDocument methodXmlDoc = null;
            IChemDataAccess cda = null;
            IRCResourcesProvider configProvider;
            IRCResourcesProvider methodProvider;
            IRCResources configResource;
            IRCResources methodResource;
            try
            {
                // Results from any earlier call are discarded, so only the IMOs of this call are
                // saved.
                MethodXMLs = new Dictionary<string, XmlDocument>();
                if (!IsCancelled)
                {
                    // The array comes from a List, so it is zero-based and i also indexes the
                    // parallel ordinals list.
                    index = arrIMOsInPath.GetLowerBound(0);
                    maxIndex = arrIMOsInPath.GetUpperBound(0);

                    for (i = index; i <= maxIndex; i++)
                    {
                        // Each IMO has its own try: a failing IMO is traced and skipped, and the
                        // others still convert.
                        try
                        {
                            element = arrIMOsInPath.GetValue(i);
                            cda = element as IChemDataAccess;
                            key = "reg[configuration].obj[1].ndr[ComponentModel]";
                            theVariant = cda.Get(key, "VARIANT", 0);

                            if (theVariant != null)
                            {
                                //First time convert all IMOs in setpoint IMO file into config XMLs
                                theVariantString = Convert.ToString(theVariant);
                                // The out methodName becomes the file-name prefix, and the out
                                // deviceID is the tag passed to the modify calls.
                                configProvider = mDataManager.CreateConfigIF(theVariantString, out methodName, out deviceID);

                                if (configProvider != null && !string.IsNullOrEmpty(deviceID))
                                {
                                    configResource = mDataManager.GetResourceInterface(configProvider, Properties.Resources.IDS_RES_CONTAINER_ID_CONFIG);

                                    configItemValueMap = mDataManager.ReadAllResourceItems(configResource);
                                    result = mDataManager.ModifyConfigSettings(cda, theVariantString, configResource, configItemValueMap, deviceID);

                                    // A failed config update skips this IMO with no file and no
                                    // log entry.
                                    if (result)
                                    {
                                        String configModXml = mDataManager.GetModifiedConfigXML(configProvider);

                                        if (!string.IsNullOrEmpty(configModXml))
                                        {
                                            methodProvider = mDataManager.CreateProcessIF(theVariantString, configModXml);
                                            if (methodProvider != null)
                                            {
                                                methodResource = mDataManager.GetResourceInterface(methodProvider, Properties.Resources.IDS_RES_CONTAINER_ID_METHOD);
                                                methodItemValueMap = mDataManager.ReadAllResourceItems(methodResource);

                                                result = mDataManager.ModifyMethodValues(cda, theVariantString, configResource, methodResource, methodItemValueMap, deviceID);

                                                if (result)
                                                {
                                                    methodXmlDoc = new XmlDocument();
                                                    methodXml = mDataManager.GetModifiedMethodXML(methodProvider);
                                                    if (!string.IsNullOrEmpty(methodXml))
                                                    {
                                                        // The file name is "<methodName>_<ordinal>.xml". On
                                                        // a clash the ordinal goes up until the path is
                                                        // free, so two IMOs giving name X with ordinal 1
                                                        // yield X_1.xml and X_2.xml.
                                                        int ordinal = ordinals[i];
                                                        fileName = methodName + "_" + ordinal + ".xml";
                                                        methodXmlDoc.LoadXml(methodXml);

                                                        while (MethodXMLs.ContainsKey(Path.Combine(outputPath, fileName)))
                                                        {
                                                            ordinal++;
                                                            fileName = methodName + "_" + ordinal + ".xml";
                                                        }
                                                        MethodXMLs.Add(Path.Combine(outputPath, fileName), methodXmlDoc);
                                                    }
                                                }

                                                // Asked for even when the method values failed to
                                                // update, so a pretreatment file can exist without a
                                                // method file.
                                                String pretreatment = mDataManager.GetInjectorProgram(cda, theVariantString, configModXml, methodProvider);
                                                if (!string.IsNullOrEmpty(pretreatment))
                                                {
                                                    int ordinal = ordinals[i];
                                                    // Named "<methodName>_<ordinal>_Pretreatment.xml",
                                                    // with the same clash rule as the method file.
                                                    fileName = methodName + "_" + ordinals[i] + "_Pretreatment.xml";

                                                    methodXmlDoc = new XmlDocument();
                                                    methodXmlDoc.LoadXml(pretreatment);

                                                    while (MethodXMLs.ContainsKey(Path.Combine(outputPath, fileName)))
                                                    {
                                                        ordinal++;
                                                        fileName = methodName + "_" + ordinal + "_Pretreatment.xml";
                                                    }

                                                    MethodXMLs.Add(Path.Combine(outputPath, fileName), methodXmlDoc);
                                                }

                                                // This call overwrites methodName through its out
                                                // value, and the metadata file name is that name
                                                // plus the resource suffix.
                                                string metadataXML = mDataManager.GetMethodMetaData(cda, theVariantString, out methodName);
                                                
                                                if (!string.IsNullOrEmpty(metadataXML))
                                                {
                                                    fileName = methodName;
                                                    fileName = fileName + Properties.Resources.IDS_METADATA_FILENAME;
                                                    methodXmlDoc = new XmlDocument();
                                                    methodXmlDoc.LoadXml(metadataXML);
                                                    // No clash loop here: a duplicate path makes Add
                                                    // throw, the per-IMO catch traces it, and the files
                                                    // already added for that IMO stay in the map.
                                                    MethodXMLs.Add(Path.Combine(outputPath, fileName), methodXmlDoc);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            TraceMe.TraceException(TraceInfo.FUNCTIONINFO, fnName, e.ToString());
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(TraceInfo.FUNCTIONINFO, "", "Exception:-" + exc.Message);
                throw;
            }
            finally
            {
                methodXmlDoc = null;
                configProvider = null;
                methodProvider = null;
                configResource = null;
                methodResource = null;
                // Clears the per-IMO item maps so they do not outlive this call.
                methodItemValueMap = null;
                configItemValueMap = null;
                TraceMe.Exit(TraceInfo.FUNCTIONINFO, "CybeVoRW::ConvertSPIMOsToMethodXMLs");
            }
        }

        /// <summary>
        /// Checks for the acquisition method type only; any exception from the reader counts as not
        /// valid, so the folder walk treats such a folder as a container.
        /// </summary>
        public Boolean IsMethodValid(string methodpath)
        {
            Boolean result = true;
            try
            {
                result = m_dravoViaRW.IsMethodValid(methodpath, EnumMethodType.MU_MTYPE_ACQ);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// delete the File system info
        /// </summary>
        /// <param name="fsi"></param>
        private static void DeleteFileSystemInfo(FileSystemInfo fsi)
        {
            // Attributes are reset to Normal first so read-only files and folders can be deleted.
            fsi.Attributes = FileAttributes.Normal;
            DirectoryInfo di = fsi as DirectoryInfo;
            if (di != null)
            {
                // Children are removed depth first, because a directory can only be deleted once
                // it is empty.
                foreach (FileSystemInfo dirInfo in di.GetFileSystemInfos())
                {
                    DeleteFileSystemInfo(dirInfo);
                }
            }
            fsi.Delete();
        }


    }
}
