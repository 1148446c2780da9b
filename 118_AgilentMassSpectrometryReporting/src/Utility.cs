using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Security;

using Agilent.MassSpectrometry.Reporting.Properties;
using System.Xml;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Provides methods for common tasks required by Rdl Library.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Utility
    {
        #region Public Methods

        /// <summary>
        /// Validates the specified <see cref="IRdlReport"/> object.
        /// Throws meaningful exception if specified report or its name property value is invalid.
        /// </summary>
        /// <param name="report">
        /// Specifeid report to validate. This parameter is required.
        /// If the specified report is valid, this method succeeds wihtout producing any side effect.
        /// </param>
        public static void ValidateReportObject(IRdlReport report)
        {
            if (report == null)
            {
                throw new ArgumentNullException("report",
                    Resources.RDL_Utility_IRdlReport_CanNotBeNull);
            }

            if (String.IsNullOrEmpty(report.Name))
            {
                throw new ArgumentException(
                    Resources.RDL_Utility_IRdlReportName_CanNotBeNullOrEmpty, "report");
            }
        }
        /// <summary>
        /// Validates the specified <see cref="IReportOptions"/> object.
        /// Throws meaningful exception if specified report template or its properties are invalid.
        /// </summary>
        /// <param name="options">
        /// Specified report options to validate. This parameter is required.
        /// If the specified options is valid, this method succeeds without producing any side effect.
        /// </param>
        public static void ValidateReportOptions(IReportOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options", 
                    Resources.RDL_Utility_ReportOptionsCanNotBeNull);
            }

            // The associated report and template are checked before the source paths, so their
            // errors are reported first.
            ValidateReportObject(options.AssociatedReport);
            ValidateReportTemplate(options.SelectedReportTemplate);

            // Prefer reporting using multiple file sources.
            IMuiltiSourceXmlReportOptions multiSourceOptions = options as IMuiltiSourceXmlReportOptions;

            // If report options is not multi XML source report options, then validate single source path.
            if (multiSourceOptions == null)
            {
                // A plain options object must carry a single source XML path.
                ThrowHelper.ThrowArgumentExceptionIf(String.IsNullOrEmpty(options.XmlSourceFilePath),
                    "options", ReportFormResources.RDL_ReportForm_SourceXmlPathNullOrEmpty, options.AssociatedReport.Name);
            }
            else
            {
                // Validate multi report sources using ISourceXmlInfo.
                ISourceXmlInfo[] sourceXmlInfo = multiSourceOptions.SourceXmlInfo;

                // A null array is rejected here, but an empty array passes with no sources
                // checked.
                ThrowHelper.ThrowArgumentExceptionIf(sourceXmlInfo == null, "options",
                 "Report '{0}': ISourceXmlInfo array returned by IMuiltiSourceXmlReportOptions.SourceXmlInfo cannot be null.", options.AssociatedReport.Name);

                // Each entry must be non-null and have both a source XML path and an XSD path.
                foreach (ISourceXmlInfo sourceInfo in sourceXmlInfo)
                {
                    ThrowHelper.ThrowArgumentExceptionIf(sourceInfo == null, "options",
                     "Report '{0}': ISourceXmlInfo array returned by IMuiltiSourceXmlReportOptions.SourceXmlInfo contains null instance of ISourceXmlInfo.", options.AssociatedReport.Name);

                    ThrowHelper.ThrowArgumentExceptionIf(String.IsNullOrEmpty(sourceInfo.XmlSourceFilePath), "options",
                     "Report '{0}': ISourceXmlInfo array returned by IMuiltiSourceXmlReportOptions.SourceXmlInfo contains ISourceXmlInfo instance with null or empty source XML path.", options.AssociatedReport.Name);

                    ThrowHelper.ThrowArgumentExceptionIf(String.IsNullOrEmpty(sourceInfo.XsdFilePath), "options",
                     "Report '{0}': ISourceXmlInfo array returned by IMuiltiSourceXmlReportOptions.SourceXmlInfo contains ISourceXmlInfo instance with null or empty XsdFileName.", options.AssociatedReport.Name);
                }
            }
        }

        /// <summary>
        /// Validates the array of <see cref="IReportOptions"/> objects.
        /// Throws meaningful exception if specified array or any of its elements is invalid.
        /// </summary>
        /// <param name="options">
        /// Specified array of report options to validate. This parameter is required.
        /// If the specified array is valid, this method succeeds without producing any side effect.
        /// </param>
        public static void ValidateReportOptions(IEnumerable<IReportOptions> options)
        {
            // Only the collection itself is checked for null here; each element is checked by the
            // single-options overload.
            ThrowHelper.ThrowArgumentNullIfNull(options, "options", 
                Resources.RDL_Utility_IReportOptions_CollectionNull);

            foreach (var option in options)
            {
                ValidateReportOptions(option);
            }
        }

        /// <summary>
        /// Validates the report destination to make sure that it is a valid ReportOutput enum member.
        /// If the parameter is invalid, throws an exception.
        /// </summary>
        /// <param name="reportOutputFormat">
        /// Specifies specific destination using ReportOutput member. This parameter is required.
        /// </param>
        internal static void ValidateReportOutputOption(ReportOutput reportOutputFormat)
        {
            // This rejects integer values cast to ReportOutput that are not declared members.
            var destinations = (ReportOutput[])Enum.GetValues(typeof(ReportOutput));
            ThrowHelper.ThrowArgumentExceptionIf(
                !Array.Exists(destinations, (f) => { return f == reportOutputFormat; }),
            "reportOutputFormat",
            Resources.RDL_OptionsProvider_InvalidReportOutputDestination);
        }

        /// <summary>
        /// Validates the report templates.
        /// </summary>
        /// <param name="report">IRdlReport to validate</param>
        /// <exception cref="System.ArgumentNullException">Thrown if IRdlReport is null</exception>
        /// <exception cref="System.ArgumentException">Thrown if report doesn't have any ReportTemplates</exception>
        internal static void ValidateReportTemplates(IRdlReport report)
        {
            if (report == null)
            {                
                throw new ArgumentNullException("report");
            }

            // Null and empty template arrays both throw, with different parameter names in the
            // exception.
            var reportTemplates = report.GetReportTemplates();
            if (reportTemplates == null)
            {
                throw new ArgumentException("No report templated found in the report.", "report");
            }

            if (reportTemplates.Length < 1)
            {
                throw new ArgumentException("No report templates found in the report.", "reportTemplates");                
            }                       
        }

        /// <summary>
        /// Validates the specified <see cref="IRdlReportTemplate"/> instance.
        /// Throws meaningful exception if the specified <see cref="T:IRdlReportTemplate"/> instance is invalid.
        /// </summary>
        /// <param name="template">
        /// Specifies a <see cref="T:IRdlReportTemplate"/> instance to validate. 
        /// If the specified template is valid, this method succeeds without producing any side effect.
        /// </param>
        public static void ValidateReportTemplate(IRdlReportTemplate template)
        {
             if (template == null)
             {
                 throw new ArgumentNullException("template", 
                    Resources.RDL_Utility_IRdlReportTemplate_CanNotBeNull);
             }
        }

        /// <summary>
        /// Tests if the specified file stored in local/network is accesible or should be blocked.
        /// </summary>
        /// <param name="filePath">
        /// The file path to check. This parameter is required.
        /// </param>
        /// <param name="throwOnError">
        /// Specifies whether the method to throw on exception when the specified file is not accessible.
        /// </param>
        /// <returns>
        /// If the specified file is found and accessible, the method returns true. 
        /// If the specified file is not found or inaccessible due to security reason, 
        /// the method returns false or throws on exception depending on the <paramref name="throwOnError"/>.
        /// </returns>
        /// <exception cref="System.IO.FileNotFoundException">
        /// This exception is thrown in the following condition:
        /// The method is unable to locate the application's main executable file.
        /// </exception>
        /// <exception cref="System.UnauthorizedAccessException">
        /// This exception is thrown in the following condition:
        /// Specified file path refers to inaccessible network folders or application runs without 
        /// enough permission to check file attribute.
        /// </exception> 
        /// <exception cref="System.Security.SecurityException">
        /// This exception is thrown in the following condition:
        /// Path length extends fixed system-wide maximum length.
        /// </exception>         
        public static bool CheckFileAccess(string filePath, bool throwOnError = false)
        {
            try
            {
                // Reading the attributes is used only as an access probe; the result is discarded.
                System.IO.File.GetAttributes(filePath);
                return true;
            }
            catch (FileNotFoundException)
            {
                // Each handled exception type either rethrows unchanged or returns false,
                // depending on throwOnError.
                if (throwOnError)
                {
                    throw;
                }

                return false;
            }
            catch (DirectoryNotFoundException)
            {
                if (throwOnError)
                {
                    throw;
                }

                return false;
            }
            catch (UnauthorizedAccessException)
            {
                if (throwOnError)
                {
                    throw;
                }

                return false;
            }
            catch (SecurityException)
            {
                if (throwOnError)
                {
                    throw;
                }

                return false;
            }
        }
        
        /// <summary>
        /// Gets the default temp path used by RdlReportManager.
        /// </summary>
        /// <returns>
        /// The file path of the default temp path.
        /// </returns>
        public static string GetDefaultTempPath()
        {
            string tempPath = Path.GetTempPath();

            // Append folder for the executable to prevent collisions.
            Assembly callingAssembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly();
            // The entry assembly is null in some hosts, so the calling and executing assemblies
            // serve as fallbacks.
            if (callingAssembly != null)
            {
                string callingAssemblyName = callingAssembly.FullName;
                // FullName holds the simple name before the first comma, followed by version and
                // culture parts.
                int indexOfComma = callingAssemblyName.IndexOf(",");

                // Parse out the name.
                if (indexOfComma > -1)
                {
                    callingAssemblyName = callingAssemblyName.Substring(0, indexOfComma);
                }

                // Append the name to be safe and prevent collisions.
                tempPath = Path.Combine(tempPath, callingAssemblyName);
            }

            // Append folder for the assembly to prevent collisions.
            tempPath = Path.Combine(tempPath, typeof(RdlReportManager).Name);

            // Ensure the directory hasn't been created already.
            if (!Directory.Exists(tempPath))
            {
                // CreateDirectory does nothing when the folder already exists, so a race with
                // another process here is harmless.
                Directory.CreateDirectory(tempPath);
            }

            // Return the path.
            return tempPath;
        }

        /// <summary>
        /// Gets the file path of the temporary directory based on the specified report.
        /// The temporary directory path is composed of the current user's common application
        /// data directory path, the executing assembly's simple name, containing assembly's
        /// simple name, and the specified report's name.
        /// </summary>
        /// <param name="report">
        /// Specifies report object to get the temp directory path from. This parameter is required.
        /// </param>
        /// <returns>
        /// Return the file path of the temp directory by combining the current user's
        /// common application data directory, executing assembly's simple name, 
        /// containing assembly's simple name, and specified report's name.
        /// </returns>
        public static string GetTempFolderPath(IRdlReport report)
        {
            // Validate the incoming report argument, if it's valid, proceed.
            TaskExecutor.TraceExecute(ValidateReportObject, report);

            // Create temp file path...
            string path = TaskExecutor.TraceExecute(Utility.GetDefaultTempPath);

            // Append the report name folder..
            path = Path.Combine(path, report.Name);

            // Ensure the directory hasn't been created already.
            if (!Directory.Exists(path))
            {
                // The report name becomes a folder name, so it must be valid as a path segment.
                Directory.CreateDirectory(path);
            }

            return path;
        }

        /// <summary>
        /// Gets the file path for a temporary file associated with a specified report object.
        /// The method generates a unique file name in the temporary folder with a specified extension.
        /// To save the file, you may use System.IO.File.Create method, which supplies resulting stream.
        /// </summary>
        /// <param name="report">
        /// Specifies report used to determine the temporary file folder.
        /// </param>
        /// <param name="extension">
        /// Specifies the file extension of the expected temporary file.
        /// </param>
        /// <returns>
        /// Retrieves the file path for a file name with a report name and a guid prepended to a extension.
        /// </returns>
        public static string GetTempFilePath(IRdlReport report, string extension)
        {
            // Create the temp directory
            string path = TaskExecutor.TraceExecute(GetTempFolderPath, report);

            // Create the report file name
            string fileName = report.Name + Guid.NewGuid().ToString() + "." + extension;

            // Create the file path for the file.
            string filePath = Path.Combine(path, fileName);
            // The directory exists when this returns, but the file itself is not created.
            return filePath;
        }

        #endregion Public Methods

        #region Internal

        /// <summary>
        /// Gets the name of a class and its method. Given a method, it returns the name of the declaring type 
        /// and class name.
        /// </summary>
        /// <param name="method">The method to query the names.</param>
        /// <returns>The name of the type plus the method name.</returns>
        internal static string GetClassNameAndMethodName(MethodBase method)
        {
            // MethodBase.ToString includes the return type and parameter types, so overloads trace
            // under distinct names.
            return method.DeclaringType.Name + " " + method.ToString();
        }

        /// <summary>
        /// Gets the XmlNode with the specified local name in the given node list.
        /// </summary>
        /// <param name="nodeLocalName">
        ///  The local name to search for in the node list.
        /// </param>
        /// <param name="nodeList">
        /// The node list to search for the node with the specified local name.
        /// </param>
        /// <returns>
        /// The XmlNode with the specified local name in the given node list or null if no specified name is found.
        /// </returns>
        internal static XmlNode GetXmlNode(string nodeLocalName, XmlNodeList nodeList)
        {
            // The match ignores case and namespace prefix; the first match wins and null is
            // returned when none match.
            return (from XmlNode w in nodeList where string.Equals(w.LocalName, nodeLocalName, StringComparison.OrdinalIgnoreCase) select w).FirstOrDefault();
        }

        /// <summary>
        /// Gets the child with the specified name.
        /// </summary>
        /// <param name="parent">
        /// The parent node whos children to search.
        /// </param>
        /// <param name="childLocalName">
        /// The node to search for among the parent's children.
        /// </param>
        /// <returns>
        /// The child XmlNode with the specified local name.
        /// </returns>
        internal static XmlNode GetChild(this XmlNode parent, string childLocalName)
        {
            // Only direct children are searched, not deeper descendants.
            return (from XmlNode w in parent.ChildNodes where string.Equals(w.LocalName, childLocalName, StringComparison.OrdinalIgnoreCase) select w).FirstOrDefault();
        }

        /// <summary>
        /// Gets the child nodes that satify the recieved criterion.
        /// </summary>
        /// <param name="node">
        /// Parent node whose children to search.
        /// </param>
        /// <param name="criterion">
        /// A method to use as criterion to validate if a node should be included.
        /// </param>
        /// <returns>
        /// All nodes that satify the criterion.
        /// </returns>
        internal static IEnumerable<XmlNode> GetChilds(this XmlNode node, Func<XmlNode, bool> criterion)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (criterion(child))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Determines whether the specified XmlNode has child elements.
        /// </summary>
        /// <param name="node">
        /// The node to check for whether it has child elements.
        /// </param>
        internal static bool HasChildElements(this XmlNode node)
        {
            // Text, comment and whitespace children do not count as child elements.
            return node.ChildNodes.OfType<XmlElement>().FirstOrDefault() != null;
        }

        /// <summary>
        /// Gets the specified node's inner text, or a defualt text if the node is null.
        /// </summary>
        /// <param name="node">
        /// The target node.
        /// </param>
        /// <param name="defaultText">
        /// The default text to return if the specified node is the null reference.
        /// </param>
        internal static string GetDefaultTextIfNull(this XmlNode node, string defaultText)
        {
            return node == null ? defaultText : node.InnerText;
        }

        /// <summary>
        /// Determines whether the specified template has any parameters to be prompted.
        /// 
        /// </summary>
        /// <param name="template">
        /// The template in question.
        /// </param>
        /// <returns>
        /// True if there are any values in the parameter list.
        /// </returns>
        public static bool HasParameters(this IRdlReportTemplate template)
        {
            // A null template, a null list or a list holding only nulls all count as having no
            // parameters.
            return (template != null && (template.Parameters != null) && ((from RdlReportParameter p in template.Parameters where p != null select p).FirstOrDefault() != null));
        }

        #endregion Internal
    }
}
