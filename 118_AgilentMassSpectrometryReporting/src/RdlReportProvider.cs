#region Using directives

using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Agilent.MassSpectrometry.Reporting.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition;
using SyvaTiaTrace = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using SyvaTiaSystemHelper = Agilent.MassSpectrometry.Reporting;

#endregion

namespace Agilent.MassSpectrometry.Reporting
{
  /// <summary>
  /// RdlReportProvider is responsible to find a RDL report definition (as per the specified report name) and provide the information as IRdlReport instance.
  /// </summary>
  internal sealed class RdlReportProvider : IRdlReportProvider, IDisposable
  {
    // Private constants
    private const string c_defaultCultureName = "en-US";
    private const string c_subReportDirName = "SubReports";
    private const string c_defaultRdlTemplateName = "DefaultTemplate.rdlc";

    // Private fields
    // config data for the report (to be cached)
    private ConfigManager _configManager = null;
    private ReportsConfig _configData = null;
    private ReportsConfig.RdlReportRow _currentRow = null;
    // Is the path to be resolved relative to the report xml configuration file
    private bool _pathResolutionNeeded = true;

    /// <summary>
    /// Constructor for RDL report provider
    /// </summary>
    public RdlReportProvider()
      : base()
    {
    }

    /// <summary>
    /// Constructor with external reports config data specified
    /// </summary>
    /// <param name="configData">Reports configuration data</param>
    public RdlReportProvider(ReportsConfig configData)
    {
      if (configData == null)
        throw new ArgumentNullException("configData");

      _configData = configData;
      // Config data supplied from outside is used as given. Folder paths in it are not resolved
      // through a ConfigManager.
      _pathResolutionNeeded = false;
    }

    /// <summary>
    /// Registers the configuration manager.
    /// </summary>
    /// <param name="configManager">The configuration manager.</param>
    public void RegisterConfigManager(ConfigManager configManager)
    {
      ThrowHelper.ThrowArgumentNullIfNull(
          configManager,
          "configManager",
          "ConfigManager instance cannot be null.");

      // Assign config manager
      _configManager = configManager;

      // invalidate the cached config data, so that Get report function
      // can re-read the data afresh using the config manager.
      _configData = null;

      // path resolution is needed since we have config manager to resolve the path
      _pathResolutionNeeded = true;
    }

    /// <summary>
    /// Provide a report instance for the specified report name.
    /// </summary>
    /// <param name="reportName">Report name.</param>
    /// <exception cref="System.ArgumentException">Argument null or empty string exception!</exception>
    public IRdlReport GetReport(string reportName)
    {
      if (string.IsNullOrEmpty(reportName))
        throw new ArgumentException(
            Properties.Resources.RDL_ReportNameNullOrEmpty,
            "reportName");

      // Validate existence of report first...
      if (!CanProvideReport(reportName))
      {
        // _configManager is non-null here, because CanProvideReport above always creates one.
        string errorMessage = string.Format(
                CultureInfo.InvariantCulture,
                Properties.Resources.RDL_Report_UndefinedInConfigFile,
                reportName,
                Path.GetFileName(_configManager.ReportXmlConfigFilePath));
        throw new ReportException(errorMessage);
      }

      _currentRow = _configData.RdlReport.FindByName(reportName);
      // _currentRow must be set before PopulateReportDetails runs, because the template and
      // sub-report steps read its XsdInfo rows through _currentRow rather than through the
      // parameter. It is cleared afterwards so a later call cannot pick up a stale row.
      RdlReport report = SyvaTiaSystemHelper.TaskExecutor.TraceExecute(PopulateReportDetails, _currentRow, false);
      _currentRow = null;
      return report;
    }

    /// <summary>
    /// Validates the report.
    /// </summary>
    /// <param name="reportName">Name of the report.</param>
    /// <returns></returns>
    public bool CanProvideReport(string reportName)
    {
      if (_configManager == null)
        _configManager = new ConfigManager();
      if (_configData == null)
        _configData = _configManager.GetConfigData();
      // The first call creates the ConfigManager and reads the config data. Both are cached for
      // later calls until RegisterConfigManager or Dispose clears the data.
      bool validFound = (_currentRow = _configData.RdlReport.FindByName(reportName)) != null;
      _currentRow = null;
      return validFound;
    }

    #region IDisposable Members

    /// <summary>
    /// Cleanup/destroy any allocated resources.
    /// </summary>
    public void Dispose()
    {
      // The config data is disposed and cleared, so a later call reads it again.
      if (_configData != null)
      {
        _configData.Dispose();
        _configData = null;
      }

      if (_currentRow != null)
        _currentRow = null;

      if (_configManager != null)
        _configManager.Cleanup();
    }

    #endregion

    #region Helper functions

    /// <summary>
    /// Populates the report details.
    /// </summary>
    /// <param name="reportRow">report row</param>
    /// <param name="isSubReport">Is this a subreport or main report</param>
    /// <returns></returns>
    /// <remarks>
    /// Subreports are not searched for this.
    /// </remarks>
    private RdlReport PopulateReportDetails(ReportsConfig.RdlReportRow reportRow, bool isSubReport)
    {
      string errorMessage;

      if (reportRow == null)
      {
        errorMessage = string.Format(
            CultureInfo.InvariantCulture,
            Properties.Resources.RDL_Provider_ReportNotFound,
            reportRow.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath));
        // A missing sub-report row is logged and yields null, while a missing main report is an
        // error.
        if (isSubReport)
        {
          // this is a subreport. Do not throw exception, just log it
          SyvaTiaTrace.TraceMe.TraceWarning(SyvaTiaTrace.VcTraceCategory.Warning, "PopulateReportDetails", errorMessage);
          return null;
        }
        else
          throw new ReportException(errorMessage);
      }

      RdlReport report = new RdlReport();
      // Populate details

      report.DisplayTitle = reportRow.DisplayTitle;
      report.Name = reportRow.Name;
      report.DefaultTemplateFile = reportRow.DefaultTemplateName;
      if (_pathResolutionNeeded)
      {
        // Relative folder paths in the configuration are resolved by the ConfigManager. The output
        // folder is optional and is resolved only when set.
        report.RdlFolderPath = _configManager.ResolvePath(reportRow.RdlFolderPath);
        if (!string.IsNullOrEmpty(reportRow.DefaultReportOutputFolder))
          report.DefaultReportOutputFolder = SyvaTiaSystemHelper.TaskExecutor.TraceExecute(_configManager.ResolvePath, reportRow.DefaultReportOutputFolder);
      }
      else
      {
        report.RdlFolderPath = reportRow.RdlFolderPath;
        report.DefaultReportOutputFolder = reportRow.DefaultReportOutputFolder;
      }

      report.ReportOptionControlAssembly = reportRow.ReportOptionControlAssembly;
      report.ReportOptionControlClass = reportRow.ReportOptionControlClass;
      report.DefaultSourceXmlProviderAssembly = reportRow.DefaultSourceXmlProviderAssembly;
      report.DefaultSourceXmlProviderClass = reportRow.DefaultSourceXmlProviderClass;

      if (!reportRow.IsReportOptionsUIHelpIdNull())
        report.ReportOptionsUIHelpId = reportRow.ReportOptionsUIHelpId;

      if (!reportRow.IsDisplayOnTopNull())
        report.DisplayOnTop = reportRow.DisplayOnTop;

      // Sub-report rows get only the plain fields above. Options controls, source providers,
      // templates and nested sub-reports are loaded only for a main report.
      if (!isSubReport)
      {
        // Auxillary tasks - populate controls, source provider, templates and subreports.
        SyvaTiaSystemHelper.TaskExecutor.TraceExecute(PopulateReportOptionsControl, report);
        SyvaTiaSystemHelper.TaskExecutor.TraceExecute(PopulateSourceXmlProvider, report);
        SyvaTiaSystemHelper.TaskExecutor.TraceExecute(PopulateTemplates, report);
        SyvaTiaSystemHelper.TaskExecutor.TraceExecute(SearchAndAddSubReports, report);
        SyvaTiaSystemHelper.TaskExecutor.TraceExecute(PopulateConfigFolderPath, report);
      }

      return report;
    }

    private void PopulateConfigFolderPath(RdlReport report)
    {
      // If the report folder cannot be accessed, ConfigFolderPath is left unset.
      if (!Utility.CheckFileAccess(report.RdlFolderPath, false))
        return;
      var configFolderPath = System.IO.Path.GetFullPath(report.RdlFolderPath);
      // For example, with fr-FR the result is <rdl>\fr-FR\Config when that culture folder exists,
      // and <rdl>\Config otherwise.
      var culturePath = Path.Combine(configFolderPath, Thread.CurrentThread.CurrentUICulture.Name);
      if (Directory.Exists(culturePath))
        configFolderPath = culturePath;
      configFolderPath = Path.Combine(configFolderPath, "Config");
      report.ConfigFolderPath = configFolderPath;
    }

    private void PopulateSubReportsFromConfigFile(RdlReport report)
    {
      if (_configData.Relations.Count < 1)
        return;

      // This looks for a self-relation on the RdlReport table keyed on the Name column, which
      // links a report row to its sub-report rows.
      var rdlReportConfigRelation = _configData.Relations.Cast<DataRelation>().Where(
        x => x.ChildTable.TableName == _configData.RdlReport.TableName 
			&& x.ParentTable == x.ChildTable 
			&& x.ChildColumns.Length == 1 
			&& x.ParentColumns.Length == 1 
			&& x.ParentColumns[0] == _configData.RdlReport.NameColumn).FirstOrDefault();
      if (rdlReportConfigRelation == null)
        return;

      // The child rows are found through _currentRow, so it must already be set when this method
      // runs.
      ReportsConfig.RdlReportRow[] subreportsRow = _currentRow.GetChildRows(rdlReportConfigRelation) as ReportsConfig.RdlReportRow[];
      if (subreportsRow.Length < 1)
        return;

      foreach (var rdlReport in subreportsRow)
      {
        PopulateReportDetails(rdlReport, true);
      }
    }

    private void PopulateTemplates(RdlReport report)
    {
      string errorMessage;
      // we need to search for the RDL templates under the specified folder.
      if (string.IsNullOrEmpty(report.RdlFolderPath))
      {
        if (_pathResolutionNeeded)
        {
          errorMessage = string.Format(
            CultureInfo.InvariantCulture,
            Properties.Resources.RDL_FolderPath_Absent,
            report.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath));
        }
        else
        {
          errorMessage = Properties.Resources.RDL_Config_FileOrFolderPathNullOrEmpty;
        }
        throw new ReportException(errorMessage);
      }
      var defaultFolderPath = System.IO.Path.GetFullPath(report.RdlFolderPath);
      if (!System.IO.Directory.Exists(defaultFolderPath))
      {
        if (_pathResolutionNeeded)
        {
          errorMessage = string.Format(
            CultureInfo.InvariantCulture,
            Properties.Resources.RDL_Folder_NotFoundOnDisk,
            defaultFolderPath,
            report.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath));
        }
        else
        {
          errorMessage = string.Format("RDL report templates folder '{0}' not found on the disk", defaultFolderPath);
        }
        throw new ReportException(errorMessage);
      }
      // RdlFolderPath is fixed to the full, language-neutral folder before the culture check. The
      // comparison further down relies on this. If no culture folder was chosen, both paths are
      // equal and an empty result is final. Otherwise the search is retried in the neutral folder.
      report.RdlFolderPath = defaultFolderPath;
      // The culture folder is named after the current UI culture. For example, with de-DE the
      // search uses <rdl>\de-DE when that folder exists, and falls back to <rdl> otherwise.
      var locScopedPath = Path.Combine(defaultFolderPath, Thread.CurrentThread.CurrentUICulture.Name);
      if (Directory.Exists(locScopedPath))
        defaultFolderPath = locScopedPath;

      SyvaTiaSystemHelper.TaskExecutor.TraceExecute(SearchAndCreateReportTemplates, report, defaultFolderPath);

      if (report.ReportTemplates.Count < 1)
      {
        // The two paths are equal only when no culture folder was used, so there is nothing left
        // to fall back to.
        if (string.Equals(report.RdlFolderPath, defaultFolderPath, StringComparison.OrdinalIgnoreCase))
        {
          // No RDL templates found in folder, so stop...
          errorMessage = string.Format(
            CultureInfo.InvariantCulture,
            Properties.Resources.RDL_Template_File_NotFound,
            report.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath),
            report.RdlFolderPath);
          throw new ReportException(errorMessage);
        }
        else
        {
          // This is the fallback search in the language-neutral folder, after the culture folder
          // held no templates.
          SyvaTiaSystemHelper.TaskExecutor.TraceExecute(SearchAndCreateReportTemplates, report, report.RdlFolderPath);
          if (report.ReportTemplates.Count < 1)
          {
            // No RDL templates found in folder, so stop...
            errorMessage = string.Format(
              CultureInfo.InvariantCulture,
              Properties.Resources.RDL_Template_File_NotFound,
              report.Name,
              Path.GetFileName(_configManager.ReportXmlConfigFilePath),
              report.RdlFolderPath);
            throw new ReportException(errorMessage);
          }
        }
      }
    }

    /// <summary>
    /// Searches for the optional RdlReportOptionsControl associated with a report.
    /// </summary>
    /// <param name="report">The report.</param>
    private void PopulateReportOptionsControl(RdlReport report)
    {
      // First check whether the control is specified - Assembly and Class fields should be populated.
      if (string.IsNullOrEmpty(report.ReportOptionControlAssembly))
        // Not specified in the configuration file, hence no need to search...
        return;

      if (string.IsNullOrEmpty(report.ReportOptionControlClass))
        // Not specified in the configuration file, hence no need to search...
        return;

      // Now load the user control class and instantiate it.
      IReportOptionsControl reportOptionsControl;
      try
      {
        // CreateInstance by assembly and type name returns an ObjectHandle, and Unwrap yields the
        // object. The "as" cast gives null when the type does not implement IReportOptionsControl.
        reportOptionsControl = Activator.CreateInstance(report.ReportOptionControlAssembly, report.ReportOptionControlClass).Unwrap() as IReportOptionsControl;
      }
      catch (FileNotFoundException fileNotFoundException)
      {
        string errorMessage = string.Format(
            CultureInfo.InvariantCulture,
            Properties.Resources.RDL_OptionsControl_AssemblyFileNotFound,
            report.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath),
            report.ReportOptionControlAssembly,
            report.ReportOptionControlClass);

        throw new ReportException(errorMessage, fileNotFoundException);
      }
      catch (Exception exception)
      {
        string errorMessage = string.Format(
            CultureInfo.InvariantCulture,
            Properties.Resources.RDL_OptionsControl_LoadError,
            report.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath),
            report.ReportOptionControlAssembly,
            report.ReportOptionControlClass);

        throw new ReportException(errorMessage, exception);
      }

      // Did we get the control correctly?
      if (reportOptionsControl == null
         || reportOptionsControl is Control == false)
      {
        // No...throw an error for now...
        string errorMessage = string.Format(
            CultureInfo.InvariantCulture,
            Properties.Resources.RDL_OptionsControl_LoadError,
            report.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath),
            report.ReportOptionControlAssembly,
            report.ReportOptionControlClass);

        throw new ReportException(errorMessage);
      }

      report.ReportOptionControl = reportOptionsControl;
    }

    /// <summary>
    /// Populates the source XML provider.
    /// </summary>
    /// <param name="report">The report.</param>
    private void PopulateSourceXmlProvider(RdlReport report)
    {
      // First check whether the object is specified - Assembly and Class fields should be populated.
      if (string.IsNullOrEmpty(report.DefaultSourceXmlProviderAssembly))
        // Not specified in the configuration file, hence no need to search...
        return;

      if (string.IsNullOrEmpty(report.DefaultSourceXmlProviderClass))
        // Not specified in the configuration file, hence no need to search...
        return;

      // Now load the class and instantiate it.
      IReportSourceXmlProvider sourceXmlProvider;
      try
      {
        sourceXmlProvider = Activator.CreateInstance(report.DefaultSourceXmlProviderAssembly, report.DefaultSourceXmlProviderClass)
            .Unwrap() as IReportSourceXmlProvider;
      }
      catch (Exception exception)
      {
        // Load failures keep the original message and the inner exception.
        throw new ReportException(exception.Message, exception);
      }

      // Did we get the provider correctly?
      if (sourceXmlProvider == null)
        return;

      report.ReportSourceXmlProvider = sourceXmlProvider;
    }

    /// <summary>
    /// Searches and creates report templates from the specified folder.
    /// </summary>
    /// <param name="report">The report.</param>
    /// <param name="folderPath">The folder path.</param>
    private void SearchAndCreateReportTemplates(RdlReport report, string folderPath)
    {
      // The list is cleared because this method runs a second time on the neutral-folder fallback,
      // and results from the two searches must not mix.
      report.ReportTemplates.Clear();
      // The "*.rdl*" pattern also matches longer extensions such as ".rdlx". The filter below
      // keeps only exact ".rdl" and ".rdlc" files.
      string[] rdlFiles = System.IO.Directory.GetFiles(folderPath, "*.rdl*", System.IO.SearchOption.TopDirectoryOnly);
      foreach (string rdlFilePath in rdlFiles.Where(f => string.Equals(Path.GetExtension(f), ".rdlc", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(Path.GetExtension(f), ".rdl", StringComparison.OrdinalIgnoreCase)).ToList())
      {
        report.ReportTemplates.Add(SyvaTiaSystemHelper.TaskExecutor.TraceExecute(GetRdlReportTemplate, report, rdlFilePath));
      }
    }

    /// <summary>
    /// Gets the RDL report template.
    /// </summary>
    /// <param name="report">The report.</param>
    /// <param name="rdlFilePath">The RDL file path.</param>
    /// <returns></returns>
    private RdlReportTemplate GetRdlReportTemplate(RdlReport report, string rdlFilePath)
    {
      RdlReportTemplate template = new RdlReportTemplate();
      template.RdlFolderPath = rdlFilePath;

      try
      {
        Utility.CheckFileAccess(rdlFilePath, true);
      }
      catch (Exception exception)
      {
        string errorMessage = string.Format(
            Properties.Resources.RDL_RDLC_File_NotFoundOrAccessible,
            report.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath),
            rdlFilePath);
        throw new ReportException(errorMessage, exception);
      }
      template.FileName = Path.GetFileName(rdlFilePath);
      template.Description = template.FileName;
      // This replaces the full file path set at the top with its directory, so after this point
      // RdlFolderPath and FileName together name the file.
      template.RdlFolderPath = Path.GetDirectoryName(rdlFilePath);

      SyvaTiaSystemHelper.TaskExecutor.TraceExecute(SetXsdFilePath, report, template, _currentRow.GetXsdInfoRows(), false);

      // additional input file is <report>.xslt
      string additionalFileName = Path.Combine(report.RdlFolderPath, Path.GetFileNameWithoutExtension(rdlFilePath) + ".xslt");

      try
      {
        // GetAttributes is used only as an existence probe. FileNotFoundException means there is
        // no XSLT, which is allowed. Any other failure, such as denied access or a missing
        // directory, is reported as an error.
        System.IO.File.GetAttributes(additionalFileName);
        template.XslPath = additionalFileName;
      }
      catch (FileNotFoundException)
      {
        // ignore file not found
      }
      catch (Exception exception)
      {
        string errorMessage = string.Format(
          CultureInfo.InvariantCulture,
          Properties.Resources.RDL_XSL_File_NotAccessible,
          report.Name,
          Path.GetFileName(_configManager.ReportXmlConfigFilePath),
          additionalFileName);
        throw new ReportException(errorMessage, exception);
      }

      // The above didn't find any file? try with the default xslt file name
      if (string.IsNullOrEmpty(template.XslPath))
      {
        string filename = Path.GetFileNameWithoutExtension(c_defaultRdlTemplateName) + ".xslt";
        additionalFileName = Path.Combine(report.RdlFolderPath, filename);
        try
        {
          System.IO.File.GetAttributes(additionalFileName);
          template.XslPath = additionalFileName;
        }
        catch (FileNotFoundException)
        {
          // ignore file not found
        }
        catch (Exception exception)
        {
          string errorMessage = string.Format(
            CultureInfo.InvariantCulture,
            Properties.Resources.RDL_XSL_File_NotAccessible,
            report.Name,
            Path.GetFileName(_configManager.ReportXmlConfigFilePath),
            additionalFileName);
          throw new ReportException(errorMessage, exception);
        }
      }
      return template;
    }
    
    /// <summary>
    /// Search and add the subreports to the report, if all the subreports exist
    /// </summary>
    /// <param name="report">RdlReport instance</param>
//---------------------------------------------------------------------------
    private void SearchAndAddSubReports(RdlReport report)
    {
      // .rdlc is tried before .rdl, and the break below means the first extension found wins.
      string[] rdlExtension = { ".rdlc", ".rdl" };
      ReportsConfig.XsdInfoRow[] xsdInfo = _currentRow.GetXsdInfoRows();

      Queue<XmlNode> searchQueue = new Queue<XmlNode>();

      foreach (RdlReportTemplate template in report.ReportTemplates)
      {
        // Sub-reports at every nesting depth are resolved from this one SubReports folder under
        // the top-level template's folder. They are all added flat to that template's SubReports
        // list.
        string subReportsDirectoryName = Path.Combine(template.RdlFolderPath, c_subReportDirName);

        XmlDocument document = new XmlDocument();
        document.Load(Path.Combine(template.RdlFolderPath, template.FileName));
        // The search is breadth-first: each located sub-report's own Subreport elements are
        // queued, so nested sub-reports are found without recursion.
        foreach (XmlNode subReportNode in document.GetElementsByTagName("Subreport"))
        {
          searchQueue.Enqueue(subReportNode);
        }
        document = null;

        while (searchQueue.Count > 0)
        {
          XmlNode subReportNode = searchQueue.Dequeue();

          var subReportName = subReportNode.ChildNodes.OfType<XmlNode>().Where(
            c => string.Equals(c.Name, "ReportName", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
          if (subReportName != null)
          {
            bool bSubReportLocated = false;

            // search the subreports folder for each of the RDL extensions
            foreach (var extension in rdlExtension)
            {
              string subReportfileFolder = subReportsDirectoryName;
              string subReportFileName = subReportName.InnerText + extension;
              string subReportFilePath = Path.Combine(subReportfileFolder, subReportFileName);
              // Checking by file name and folder stops a sub-report referenced many times, or
              // referenced in a cycle, from being added again and re-queued forever.
              bool alreadyAdded = template.SubReports.Find(r => string.Equals(r.FileName, subReportFileName, StringComparison.OrdinalIgnoreCase)
                                           &&
                                           string.Equals(r.RdlFolderPath, subReportfileFolder,
                                                             StringComparison.OrdinalIgnoreCase)) != null;

              if (!alreadyAdded && Utility.CheckFileAccess(subReportFilePath, false))
              {
                // found the subreport, hence add it to the queue...
                RdlReportTemplate subRdlReportTemplate = new RdlReportTemplate();
                subRdlReportTemplate.FileName = Path.GetFileName(subReportFilePath);
                subRdlReportTemplate.RdlFolderPath = subReportfileFolder;

                // Sub-report XSD paths are also resolved against the main report's folder, using
                // the main report's XsdInfo rows.
                SyvaTiaSystemHelper.TaskExecutor.TraceExecute(SetXsdFilePath, report, subRdlReportTemplate, xsdInfo, true);

                template.SubReports.Add(subRdlReportTemplate);
                bSubReportLocated = true;

                // now search for its corresponding subreports
                XmlDocument subReportDocument = new XmlDocument();
                subReportDocument.Load(subReportFilePath);
                foreach (XmlNode innerSubReportNode in subReportDocument.GetElementsByTagName("Subreport"))
                {
                  searchQueue.Enqueue(innerSubReportNode);
                }
                break;
              }
            }

            // A missing sub-report only logs a warning, so the main report is still provided.
            if (!bSubReportLocated)
            {
              //Fail gracefully, just give a warning instead of throwing an exception.
              string msg = string.Format(
                        CultureInfo.InvariantCulture,
                        Properties.Resources.RDL_Provider_SubReportNotFound,
                        subReportNode.InnerText,
                        template.FileName,
                        subReportsDirectoryName);
              SyvaTiaTrace.TraceMe.TraceWarning(SyvaTiaTrace.VcTraceCategory.Information, MethodBase.GetCurrentMethod().ToString(), msg);
            }
          }
        }
      }
    }


    //---------------------------------------------------------------------------
    private void SetXsdFilePath(RdlReport report, RdlReportTemplate template, ReportsConfig.XsdInfoRow[] xsdInfo, bool isSubreportTemplate)
    {
      var fileName = template.FileName;
      char[] separater = { '|' };
      // TemplateFileNames holds pipe-separated names, for example "A.rdlc|B.rdlc". Names are
      // matched without regard to case, and the first XsdInfo row that lists the template wins.
      string xsdFile = xsdInfo.Select(x => new { x, files = x.TemplateFileNames.Split(separater) })
                              .SelectMany(a => a.files, (a, f) => new { a, f })
                              .Where(a => string.Equals(fileName, a.f, StringComparison.OrdinalIgnoreCase))
                              .Select(a => a.a.x.XsdFileName).FirstOrDefault();

      if (string.IsNullOrEmpty(xsdFile))
      {
        // When no row maps the template, the shared DefaultTemplate.xsd in the report folder is
        // used.
        template.RdlXsdPath = Path.Combine(report.RdlFolderPath, Path.ChangeExtension(c_defaultRdlTemplateName, ".xsd"));
      }
      else
      {
        template.RdlXsdPath = Path.Combine(report.RdlFolderPath, xsdFile);
      }

      try
      {
        // CheckFileAccess is called with true, so a missing or unreadable XSD throws. The
        // exception is traced and rethrown as a ReportException that names the XSD path, report
        // and template.
        Utility.CheckFileAccess(template.RdlXsdPath, true);
      }
      catch (Exception exception)
      {
        SyvaTiaTrace.TraceMe.TraceException(SyvaTiaTrace.VcTraceCategory.Error, "RdlReportProvider.SetXsdFilePath", exception);
        string filename = string.Empty;
        if (_configManager != null)
          filename = Path.GetFileName(_configManager.ReportXmlConfigFilePath);
        string rdlXsdPath = Path.Combine(report.RdlFolderPath, Path.ChangeExtension(c_defaultRdlTemplateName, ".xsd"));
        string errorMessage = string.Format(Properties.Resources.RDL_XSD_File_NotFoundOrAccessible, 
            template.RdlXsdPath, report.Name, template.FileName);
        throw new ReportException(errorMessage, exception);
      }
    }
    #endregion
  }

}
