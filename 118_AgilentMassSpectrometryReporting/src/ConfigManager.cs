using System;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Data;
using System.Text.RegularExpressions;
using AgtVoyTrace = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Reads the report configuration XML file and resolves the paths it specifies.
    /// Use this class to obtain the path info.
    /// </summary>
    internal class ConfigManager
    {
      private const string c_customerHome = "{CustomerHome}";
      private const string c_installHome = "{InstallHome}";

      private Config.PathResolver _pathResolver;
      private string _reportConfigXmlPath;
      private ReportsConfig _configData;
      private Regex _regX;

      public ConfigManager() : this(TaskExecutor.TraceExecute(() => GetConfigFilePath()))
      {
      }

      /// <summary>
      /// Create an instance of Config Manager
      /// </summary>
      /// <param name="reportConfigXmlPath">Config file path</param>
      public ConfigManager(string reportConfigXmlPath)
      {
         // Rejects a null or empty path before it is stored.
         ThrowHelper.ThrowIfNullOrEmpty(reportConfigXmlPath, Properties.Resources.RDL_Config_ReportXmlConfigFilePathNullOrEmpty);
         _reportConfigXmlPath = reportConfigXmlPath;
         // Matches a brace-delimited token made of letters, digits, separators, symbols or '|',
         // such as "{CustomerHome}".
         _regX = new Regex(@"{[\p{L}|\p{N}|\p{Z}|\p{S}]*}", RegexOptions.IgnoreCase | RegexOptions.Compiled);
      }

      public string ReportXmlConfigFilePath { get { return _reportConfigXmlPath; } }

      internal Config.PathResolver PathResolver
      {
         get
         {
            // Created lazily on first use and then reused for the lifetime of this instance.
            if (_pathResolver != null) { return _pathResolver; }

            _pathResolver = new Config.PathResolver(_reportConfigXmlPath);
            return _pathResolver;
         }
      }

      /// <summary>
      /// Get all reports configuration data
      /// </summary>
      /// <returns>Reports configuration data in ReportsConfig type</returns>
      public ReportsConfig GetConfigData()
      {
         TaskExecutor.TraceExecute(() => ReadConfigFile());
         return _configData;
      }

      /// <summary>
      /// Helper method to get the configuration file path: &lt;assemblyName&gt;ReportConfig.xml in the entry, calling or executing assembly's folder.
      /// </summary>
      /// <returns>Config file path</returns>
      public static string GetConfigFilePath()
      {
         Assembly entryAssembly = Assembly.GetEntryAssembly();
         // Without an entry assembly, the calling assembly is used, and then the executing one.
         string assemblyPath = (entryAssembly ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly()).Location;
         // Get the file path without extension
         string reportXmlPath = Path.Combine(Path.GetDirectoryName(assemblyPath), Path.GetFileNameWithoutExtension(assemblyPath) + "ReportConfig.xml");
         AgtVoyTrace.TraceMe.TracePrint(5, "ConfigManager.GetConfigFilePath", "RDLReportConfigFilePath= " + reportXmlPath);
         return reportXmlPath;
      }

      /// <summary>
      /// Resolves the file or folder path
      /// </summary>
      /// <param name="fileOrFolderPath">File or folder path to resolve</param>
      /// <returns>Absolute path of the file or folder</returns>
      public string ResolvePath(string fileOrFolderPath)
      {
         if (string.IsNullOrEmpty(fileOrFolderPath))
            throw new ArgumentException(Properties.Resources.RDL_Config_FileOrFolderPathNullOrEmpty);

         return PathResolver.ResolvePath("RDLReportPathResolver", fileOrFolderPath);
      }

      /// <summary>
      /// Cleanup the data loaded from config xml
      /// </summary>
      public void Cleanup()
      {
         // Disposes and clears the cached data so the next GetConfigData reloads the file; calling
         // it again does nothing.
         if (_configData != null)
         {
            _configData.Dispose();
            _configData = null;
         }
      }

      #region Private methods
      private string Replace(string inputPath, string replacement, Match match)
      {
         string pre = match.Index == 0 ? string.Empty : inputPath.Substring(0, match.Index);
         // Takes everything after the matched token, or nothing when the token ends the string.
         string post = inputPath.Length == (match.Index + match.Length) ? string.Empty : inputPath.Substring((match.Index + match.Length), (inputPath.Length - (match.Length + match.Index)));
         char[] trimChars = new char[] { '\\', '/', ' ' };
         // Joins the parts with single backslashes after trimming slashes and spaces at each seam,
         // e.g. pre "C:\Data\", token "{InstallHome}" replaced by " D:\App\", post "\Reports"
         // gives "C:\Data\D:\App\Reports".
         string processedPath = (string.IsNullOrEmpty(pre) ? string.Empty : pre.Trim(trimChars) + "\\") + replacement.Trim(trimChars) + (string.IsNullOrEmpty(post) ? string.Empty : "\\" + post.Trim(trimChars));

         return processedPath;
      }

      /// <summary>
      /// Reads the report configuration XML file
      /// </summary>
      private void ReadConfigFile()
      {
         // Loads at most once: later calls return the same cached instance until Cleanup clears
         // it, after which the file is read again.
         if (_configData != null) { return; }         // Already read in previous call
         // The field is set only after a successful read, so a failed read caches nothing
         // and the next call reads the file again.
         ReportsConfig configData = new ReportsConfig();

         string xmlConfigFilePath = _reportConfigXmlPath;
         if (!Utility.CheckFileAccess(xmlConfigFilePath, false))
         {
            string msg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.RDL_ConfigFile_NotFoundOrAccessible, Path.GetFileName(xmlConfigFilePath), Path.GetDirectoryName(xmlConfigFilePath));
            throw new ReportException(msg);
         }

         DataSet dsConfig = new DataSet();
         // Opens read-only and shares read access, so other readers of the same file are not
         // blocked.
         using (FileStream configFileStream = new FileStream(xmlConfigFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
         {
            dsConfig.ReadXml(configFileStream, XmlReadMode.InferSchema);
         }
         // Merges only tables and columns that ReportsConfig already defines; anything else
         // inferred from the XML is dropped because of MissingSchemaAction.Ignore.
         configData.Merge(dsConfig, false, MissingSchemaAction.Ignore);
         _configData = configData;
      }
      #endregion Private methods
    }
}
