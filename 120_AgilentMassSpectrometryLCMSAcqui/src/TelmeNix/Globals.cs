using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    static class Globals
    {
        /// <summary>
        /// XPath to the ModuleType node.
        /// </summary>
        public const string MODULETYPENODE = "//RCDevice/ModuleType";
        /// <summary>
        /// XPath to the ConfigXML node.
        /// </summary>
        public const string CONFIGXMLNODE = "//RCDevice/ConfigXML";
        /// <summary>
        /// XPath to the OrdinalNumber node.
        /// </summary>
        public const string ORDINALNUMNODE = "//RCDevice/OrdinalNumber";
        /// <summary>
        /// Default Method Name.
        /// </summary>
        public const string DEFAULTMETHODNAME = @"methods\default.m";
        /// <summary>
        /// XML file extention.
        /// </summary>
        public const string XMLEXTENTION = ".xml";
        /// <summary>
        /// Xpath for Application Settings Node.
        /// </summary>
        public const string APP_SETTINGS_NODE = "ApplicationSettings";
        /// <summary>
        /// Xpath key for ApplicationSettings.
        /// </summary>
        public const string KEY = "Key";
        /// <summary>
        /// Xpath Value Node for ApplicationSettings.
        /// </summary>
        public const string VALUE = "Value";
        /// <summary>
        /// Xpath Setting Node for ApplicationSettings.
        /// </summary>
        public const string SETTING = "Setting";
        /// <summary>
        /// MRU Methods List Node.
        /// </summary>
        public const string MRUMETHODS = "MRUMethods";
        /// <summary>
        /// MenuSeparator string used in Settings.xml.
        /// </summary>
        public const string MENUSEP = "MethodPane.menuSeparator";
        /// <summary>
        /// Backslash.
        /// </summary>
        public const string BACKSLASH = @"\";
        /// <summary>
        /// Limit of Methods displayed in MRU List of menu.
        /// </summary>
        public const int MRUMETHODSLIMIT = 6;
        /// <summary>
        /// Default Directory for settings file and MRU Methods List.
        /// </summary>
        public const string _DEFAULTDIR = @"appstore\_default\";

        /// <summary>
        /// Settings file.
        /// </summary>
        public const string SETTINGSFILE = "MethodPaneSettings.xml";
        /// <summary>
        /// Minimum required schema for settings file
        /// </summary>
        public const string SETTINGSCHEMA = "<ApplicationSettings><Version>1.0</Version></ApplicationSettings>";

        /// <summary>
        /// ComponentModel Local String.
        /// </summary>
        public const string LOCSTRINGCOMPMODEL = "configuration.ndr[ComponentModel]";

        /// <summary>
        /// ComponentOrdinal Local String.
        /// </summary>
        public const string LOCSTRINGCOMPORDINAL = "configuration.ndr[ComponentOrdinal]";

        public const string QQQ_SP = "192";
        public const string TELBEZO_SP = "195";
        public const string ADC_SP = "85";
        public const string QTOF_DDTYPE_ID = "442";
        public const string TOF_DDTYPE_ID = "427";
        public const string QTOF_DRV_PROGID = "agtqtofdrv.AgtQtofDrv";
        public const string QQQ_DeviceName = "MSQQQ";

        public const string TRACEKEY = "MethodPane";
        public const string PRETREATMENT = "Pretreatment";
        public const string METHODMETADATA = "MethodMetaData";
        public const string PROPERTIES = "Properties";
        public const string DA = "DA";
        public const string PRETREATMENT_KEY = "#Pretreatment";
        public const string USEINJPROG_KEY = "UseInjectorProgram";
        public const string LoadAcquisitionMethod = "LoadAcquisitionMethod";

        public const string HelpId_FileSelDialog = "58021";

        public const string METHOD_SOURCEID = "Method";
        public const string PRETREATMENT_SOURCEID = "Pretreatment";

        public const string EVENTTYPE_XPATH = "//EventType";
        public const string EVENTMSG_XPATH = "//EventMsg";
        public const string EVENT_SOURCE_ID_XPATH = "//EventSourceID";

        public const string CONFIG_SOURCEID = "Config";

        public const string LOGBOOK_VIEWER_EXE = "SystemLogbookViewer.exe";
        public const string AUDITTRAIL_VIEWER_EXE = "AgtAuditTrailViewer.exe";

        public const string PretreatmentKey = "_Pretreatment";
        public const string MenuId = "MethodReport";
        public const string ApplicationID = "Console";
        public const string CURRRENT = "Current";
        public const string VERSIONDIR = "Versions";
        public const string AuditTrailFileName = "AuditTrail.xml";
        public const string MethodAuditTrailNodeName = "MethodAuditTrail";
        public const string AuditTrailNodeName = "AuditTrail";
        public const string VersionNodeName = "Version";
        public const string UserNameNodeName = "UserName";
        public const string DateTimeNodeName = "DateTime";
        public const string ReasonNodeName = "Reason";

        public const string OPEN_METHOD_SHORTCUT = "Ctrl+O";
        public const string SAVE_METHOD_SHORTCUT = "Ctrl+S";

        public const string IMG_METHOD_NEW = "MethodNew.bmp";
        public const string IMG_METHOD_OPEN = "MethodOpen.bmp";
        public const string IMG_METHOD_SAVE = "MethodSave.bmp";
        public const string IMG_METHOD_SAVEAS = "MethodSaveAs.bmp";
        public const string IMG_METHOD_APPLY = "MethodApply.bmp";
        public const string IMG_METHOD_RESET = "MethodReset.bmp";
        public const string IMG_METHOD_GENERATE_RPT = "GenerateReport.bmp";
        public const string IMG_METHOD_VIEW_LOGBOOK = "ViewLogbook.bmp";

        private const int MAX_LOCK_RETRY_COUNT = 10;

        // Creates an instance from an assembly file and a type name.
        //  assemblyFile - relative or absolute path to assembly file
        //  typeName - fully qualified type name must include namespace (i.e. Foo.Bar)
        public static object CreateInstanceFrom(string assemblyFile, string typeName)
        {
            // Determine the assemblyFile path
            string assemblyFilePath = assemblyFile;
            // A rooted path is used as given. A relative one such as "plugins\x.dll" becomes
            // "<entry exe dir>\plugins\x.dll".
            if (!Path.IsPathRooted(assemblyFilePath))
            {
                // If the path is not rooted, calculate one relative to EntryAssembly, Calling Assembly or this assembly 
                // in that order
                string exeDir = Path.GetDirectoryName(
                    (Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly()).Location
                    );
                // The entry assembly comes first because it is null when hosted from unmanaged
                // code. In that case the calling assembly's folder, or this assembly's folder, is
                // used instead.
                assemblyFilePath = Path.Combine(exeDir, assemblyFilePath);
            }

            // Create an instance of the assembly with its constructor arg
            object myObject = Activator.CreateInstanceFrom(assemblyFilePath, typeName).Unwrap();

            // Unwrap returns the object itself. Activator throws if the file or type cannot be
            // found, and nothing here catches that.
            return myObject;
        }

         #region Helper methods to acquire and release locks.

        /******************************************************************************************
        * Function     : AcquireLock
        * Description  : Acquires lock on the given object.
        * Parameters   : 
        *          [In]: lockObj   - object to lock.
       *******************************************************************************************/
        internal static bool AcquireLock(object lockObj)
        {
            // A 200 ms wait per attempt, over up to 11 attempts, blocks for roughly 2.2 s plus the
            // message pumping time before giving up.
            return Globals.AcquireLock(lockObj, new TimeSpan(0, 0, 0, 0, 200)); // 200ms seems nice
        }
        /******************************************************************************************
       * Function     : AcquireLock
       * Description  : Acquires lock on the given object.
       * Parameters   : 
       *          [In]: lockObj   - object to lock.
       *          [In]: retryTime - The amount of time to attempt the lock. If the thread does not 
       *                            acquire the lock in this time frame it will attempt 10 more times
      *******************************************************************************************/
        internal static bool AcquireLock(object lockObj, TimeSpan retryTime)
        {
            string TRACE_FUNCTION = "Globals.AcquireLock(2 args)";
            TraceMe.Entry(5, TRACE_FUNCTION);
            try
            {
                // The loop runs MAX_LOCK_RETRY_COUNT + 1 times: with 10 that is 11 TryEnter calls,
                // not 10, because i counts up only after each failure.
                for (int i = 0; i <= MAX_LOCK_RETRY_COUNT;)
                {
                    // Monitor is re-entrant, so a thread that already holds the lock succeeds at
                    // once. Each success must be matched by one ReleaseLock on the same thread.
                    if (Monitor.TryEnter(lockObj, retryTime))
                    {
                        // We got the lock so return true
                        return true;
                    }
                    else
                    {
                        //Ok we weren't able to get the lock so try to process all the messages that have stacked up, see if that
                        //  will free things up for us so we can get the lock
                        i++; //Increment the retry count
                        TraceMe.TraceInfo(1, TRACE_FUNCTION, "Retrying to acquire lock: Retry Count: " + i.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        // Pumping messages lets the UI thread run queued work that may be holding
                        // up the lock's owner. This can also re-enter UI handlers in the middle of
                        // the call, so callers must tolerate that.
                        Application.DoEvents(); //We are going to process all the messages in the system queues to hopefully clear anything up
                    }
                }
                //We weren't able to get the lock and they never returned true so we'll return false
                TraceMe.TraceWarning(1, TRACE_FUNCTION, "Failed to acquire lock because max retry count: " + MAX_LOCK_RETRY_COUNT.ToString(System.Globalization.CultureInfo.InvariantCulture) + " reached.");
                // A false result means the lock is not held, and the caller must not call
                // ReleaseLock. A null lockObj throws ArgumentNullException, which is traced and
                // rethrown.
                return false;
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, TRACE_FUNCTION, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(5, TRACE_FUNCTION);
            }
        }

        /******************************************************************************************
        * Function     : ReleaseLock
        * Description  : Release lock on the given object.
        * Parameters   : 
        *          [In]: lockObj   - object to unlock.
       *******************************************************************************************/
        internal static bool ReleaseLock(object lockObj)
        {
            string TRACE_FUNCTION = "Globals.ReleaseLock";
            TraceMe.Entry(5, TRACE_FUNCTION);

            bool retVal = false;
            try
            {
                // Monitor.Exit throws SynchronizationLockException when the calling thread does
                // not own the lock. That case is caught and reported as false rather than raised.
                Monitor.Exit(lockObj);
                retVal = true;
            }
            catch (System.Threading.SynchronizationLockException)
            {
                //There was an exception releasing the lock. Most likely cause is I tried to release a method in another thread
                //  don't need to do anything about it, since we won't try to release it anyway
            }
            catch (Exception e)
            {
                TraceMe.TraceException(1, TRACE_FUNCTION, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(5, TRACE_FUNCTION);
            }

            // True only when Exit succeeded. Any exception other than the lock-ownership one, such
            // as a null object, is traced and rethrown.
            return retVal;
        }
        #endregion

    }
}
