/*
 * Turns one source xml into a single Rdl-ready xml by applying every config file to it separately
 * and merging the results. The report overload collects the config files and records the report's
 * temp folder in a per-thread field. It then calls the array overload. That overload runs one
 * RdlConfigXmlTransformer per provider, writing each result to a GUID-named intermediate file. It
 * then merges all intermediates in a DataSet and writes that set to the output path.
 */
namespace Agilent.MassSpectrometry.Reporting.XmlTransform {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Xml;

    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using Agilent.MassSpectrometry.Reporting.Properties;

    [Guid("8DB32AC0-E7DF-4e68-9A2F-1EED7CB306AE")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IRdlUnifiedXmlTransformer))]

    /// <summary>
    /// 
    /// <para>[Arg] RdlUnifiedXmlTransformer: Transforms xml into Rdl friendly format. Multiple config files 
    /// will be applied on source xml.</para>
    /// 
    /// <para>[Returns] transformed xml written at the location specified [arg] outputXmlPath</para>
    /// 
    /// </summary>
    /// <seealso cref="Agilent.MassSpectrometry.Reporting.XmlTransform.IRdlUnifiedXmlTransformer" />
    public class RdlUnifiedXmlTransformer : IRdlUnifiedXmlTransformer {
        /// <summary>
        /// Carries the temp folder from the report overload to the array overload on the same
        /// thread. [ThreadStatic] keeps transforms running on other threads from seeing it. When it
        /// is null or empty, the array overload uses a default folder.
        /// </summary>
        [ThreadStatic]
        private static string s_tempFolderPath;

        /// <summary>
        /// Transforms the XML to rdl format.
        /// </summary>
        /// <param name="dataProviders">(READ/RECOMM) data providers supplying config and input xml file paths</param>
        /// <param name="outputXmlPath">(MANDT) output xml path</param>
        public void TrasformXmlToRdlFormat(IRdlXmlTrasformationDataProvider[] dataProviders, string outputXmlPath) {
            TraceMe.Entry(TraceLevelAliases.RdlUtl, "RdlUnifiedXmlTransformer.TrasformXmlToRdlFormat(IRdlXmlTrasformationDataProvider)");
            try {
                // Uses the folder set by the report overload when there is one. Otherwise it uses
                // a subfolder named after this class under the default temp path, creating it if
                // missing.
                var tempFolder = string.IsNullOrEmpty(s_tempFolderPath) ? Path.Combine(Agilent.MassSpectrometry.Reporting.Utility.GetDefaultTempPath(), typeof(RdlUnifiedXmlTransformer).Name) : s_tempFolderPath;
                if (!Directory.Exists(tempFolder)) {
                    Directory.CreateDirectory(tempFolder);
                }

                // Only each provider's config and input paths are read, since this method chooses
                // the intermediate file names and folder itself. An empty array still writes an
                // output holding an empty DataSet.
                var intermediateFiles = new List<string>(dataProviders.Length);
                foreach (var item in dataProviders) {
                    var rdlConfigFile = item.GetConfigXmlPath();
                    var sourceXml = item.GetInputXmlPath();
                    var tempResultPath = Path.Combine(tempFolder, Guid.NewGuid().ToString() + ".xml");
                    // Creates a new transformer per provider, so each config is applied to the
                    // original source xml and not to an earlier result.
                    var xmlTransformer = new RdlConfigXmlTransformer();
                    xmlTransformer.TrasformXmlToRdlFormat(rdlConfigFile, sourceXml, tempResultPath, tempFolder);
                    intermediateFiles.Add(tempResultPath);
                }

                using (var set = new DataSet()) {
                    foreach (var item in intermediateFiles) {
                        var tmpSet = new DataSet();
                        using (var fs = new FileStream(item, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                            // Each intermediate is read with DTDs ignored and no external
                            // resolver, and its schema is inferred from the content.
                            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                            using (var reader = XmlReader.Create(fs, readerSettings)) {
                                tmpSet.ReadXml(reader, XmlReadMode.InferSchema);
                            }
                        }

                        // Tables with the same name are combined. For example, two configs that
                        // both fill a table of one name give a single table holding rows from
                        // both.
                        set.Merge(tmpSet);
                    }
                    set.WriteXml(outputXmlPath);
                }
            }
            catch (Exception ex) {
                TraceMe.TracePrint(TraceLevelAliases.RdlUtl, "RdlUnifiedXmlTransformer.TrasformXmlToRdlFormat(IRdlXmlTrasformationDataProvider)", "Exception: " + ex.Message);
                throw;
            }
            finally {
                TraceMe.Exit(TraceLevelAliases.RdlUtl, "RdlUnifiedXmlTransformer.TrasformXmlToRdlFormat(IRdlXmlTrasformationDataProvider)");
            }
        }

        /// <summary>
        /// <para>[Arg] report: report whose config folder holds the config xml files</para>
        /// <para>[Arg] sourceXmlFilePath: source xml file path</para>
        /// 
        /// <para>[Returns] transformed xml written at the location specified [arg] outputXmlPath</para>
        /// 
        /// </summary>
        public void TrasformXmlToRdlFormat(IRdlReport report, string sourceXmlFilePath, string outputXmlPath) {
            TraceMe.Entry(TraceLevelAliases.RdlUtl, "RdlUnifiedXmlTransformer.TrasformXmlToRdlFormat");
            try {
                Utility.ValidateReportObject(report);
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(outputXmlPath), "outputXmlPath", Resources.RDL_XmlTransform_OutputXmlPathNullOrEmpty, new string[] { report.Name });
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(report.ConfigFolderPath), "report", Resources.RDL_ReportXmlTrasforConfigFolderPathNullOrEmpty, new string[] { report.Name });

                var configFolder = new DirectoryInfo(report.ConfigFolderPath);
                ThrowHelper.ThrowArgumentExceptionIf(!configFolder.Exists, "report", Resources.RDL_ReportXmlTrasformConfigFolderDoesNotExists, new string[] { report.ConfigFolderPath, report.Name });
                // Only files directly in the config folder are searched, not its subfolders.
                var configFiles = configFolder.GetFiles("*.xml", SearchOption.TopDirectoryOnly);
                ThrowHelper.ThrowExceptionIf<ReportException>(configFiles == null || configFiles.Length < 1, Resources.RDL_ReportXmlTrasformConfigFolderDoesNotContainConfigFiles, new string[] { report.ConfigFolderPath, report.Name });

                // Keeps only files whose extension is exactly ".xml" under ordinal comparison.
                // This drops ".XML" and any longer extension the search pattern also matched. If
                // none remain, a ReportException is thrown.
                var result = configFiles.Where(f => string.Equals(f.Extension, ".xml", StringComparison.Ordinal)).ToArray();
                ThrowHelper.ThrowExceptionIf<ReportException>(result == null || result.Length < 1, Resources.RDL_ReportXmlTrasformConfigFolderDoesNotContainConfigFiles, new string[] { report.ConfigFolderPath, report.Name });

                // Builds one provider per config, all pointing at the same source xml. For
                // example, a folder holding a.xml and b.xml gives two intermediates merged into
                // one output.
                var dataProviders = new IRdlXmlTrasformationDataProvider[result.Length];
                int i = 0;
                var tempFolder = TaskExecutor.TraceExecute(Utility.GetTempFolderPath, report);

                foreach (var item in result) {
                    var temporaryResultPath = Path.Combine(tempFolder, report.Name + Guid.NewGuid().ToString() + ".xml");
                    dataProviders[i] = new RdlXmlTrasformationDataProvider(item.FullName, sourceXmlFilePath,
                            temporaryResultPath, tempFolder);
                    i++;
                }
                // Must be set before the call below, so the intermediates go into the report's
                // temp folder instead of the default one.
                s_tempFolderPath = TaskExecutor.TraceExecute(Utility.GetTempFolderPath, report);
                this.TrasformXmlToRdlFormat(dataProviders, outputXmlPath);
            }
            catch (Exception ex) {
                TraceMe.TracePrint(TraceLevelAliases.RdlUtl, "RdlUnifiedXmlTransformer.TrasformXmlToRdlFormat", "Exception: " + ex.Message);
                TraceMe.TracePrint(TraceLevelAliases.RdlUtl, "RdlUnifiedXmlTransformer.TrasformXmlToRdlFormat", "#Error: Failed to transform source report xml into RDL compatible xml for report '" + (report != null ? report.Name : string.Empty) + "'.");
                throw;
            }
			finally {
                // Cleared on every exit, so a later direct call to the array overload on this
                // thread falls back to the default folder.
                s_tempFolderPath = null;
                TraceMe.Exit(TraceLevelAliases.RdlUtl, "RdlUnifiedXmlTransformer.TrasformXmlToRdlFormat");
            }
        }
    }
}
