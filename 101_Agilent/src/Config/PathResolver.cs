using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using Agilent.DataStore;

namespace Agilent.Config
{
    /// <summary>
    /// Path resolution failed.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class PathResolutionExeption : Exception
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="T:PathResolutionExeption"/> class.
        /// </summary>
        public PathResolutionExeption()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:PathResolutionExeption"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public PathResolutionExeption(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:PathResolutionExeption"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public PathResolutionExeption(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PathResolutionExeption"/> class.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">
        /// The <paramref name="info"/> parameter is null.
        /// </exception>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">
        /// The class name is null or <see cref="P:System.Exception.HResult"/> is zero (0).
        /// </exception>
        protected PathResolutionExeption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Construction
    }

    /// <summary>
    /// Class that resolves a given path using configuration information.
    /// </summary>
    public class PathResolver : IConfigurationSectionHandler, ICloneable
    {
        #region Constructors and Destructor

        static PathResolver()
        {
            Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TR_SET_MODULE(Agilent.DataStore.Constants.TraceKey);
        }

        #endregion Constructors and Destructor

        #region Private Data

        private DSPathResolvers _pathResolverData;

        #endregion Private Data

        #region Private Methods

        /// <summary>
        /// Returns the node's raw inner XML, so markup or entities inside the element are kept as
        /// written.
        /// </summary>
        private static string GetValueOrDefault(XmlNode node, string defaultValue)
        {
            if (node == null)
            {
                return defaultValue;
            }

            return node.InnerXml;
        }

        private static XmlNode GetSingleNode(XmlNode parent, string childLocalName)
        {
            // Element names match case-insensitively, but only direct children are searched; with
            // duplicates the first one wins.
            IEnumerable<XmlNode> nodes = parent.ChildNodes.Cast<XmlNode>()
                                        .Where(n => string.Equals(n.LocalName, childLocalName, StringComparison.OrdinalIgnoreCase));

            return nodes.FirstOrDefault();
        }

        private static IEnumerable<XmlNode> GetChildNodes(XmlNode parent, string childLocalName)
        {
            IEnumerable<XmlNode> nodes = parent.ChildNodes.Cast<XmlNode>()
                                        .Where(n => string.Equals(n.LocalName, childLocalName, StringComparison.OrdinalIgnoreCase));

            return nodes;
        }

        /// <summary>
        /// Gets a DataSet of registered PathResolvers from the registered Configuration File.
        /// </summary>
        /// <param name="section">Configuration node containing information regarding registered PathResolvers</param>
        /// <returns>DataSet containing registered PathResolvers.</returns>
        /// <exception cref="DataStoreException">Thrown if one or more errors are encountered while processing input XML.</exception>
        private static DSPathResolvers GetRegisteredPathResolvers(XmlNode section)
        {
            DSPathResolvers settings = new DSPathResolvers();

            settings.CaseSensitive = true;
            settings.EnforceConstraints = true;
            settings.RemotingFormat = SerializationFormat.Binary;
            settings.SchemaSerializationMode = SchemaSerializationMode.ExcludeSchema;
            settings.Locale = System.Globalization.CultureInfo.InvariantCulture;

            // Make Config hierarchy into something that can be inserted flat into a dataset.
            IEnumerable<XmlNode> pathResolverNodes = GetChildNodes(section, "PathResolver");
            foreach (XmlNode pathResolverNode in pathResolverNodes)
            {
                XmlNode pathResolverNameNode = GetSingleNode(pathResolverNode, "PathResolverName");

                // A PathResolver element without a PathResolverName is skipped with all its
                // PathKey children.
                if (pathResolverNameNode != null)
                {
                    DSPathResolvers.PathResolverRow dr = settings.PathResolver.NewPathResolverRow();
                    dr.PathResolverName = pathResolverNameNode.InnerXml;

                    settings.PathResolver.AddPathResolverRow(dr);

                    IEnumerable<XmlNode> providerNodes = GetChildNodes(pathResolverNode, "PathKey");
                    foreach (XmlNode pathKeyNode in providerNodes)
                    {
                        XmlNode pathKeyNameNode = GetSingleNode(pathKeyNode, "PathKeyName");
                        XmlNode assemblyNameNode = GetSingleNode(pathKeyNode, "AssemblyName");
                        XmlNode classNameNode = GetSingleNode(pathKeyNode, "ClassName");
                        XmlNode methodNameNode = GetSingleNode(pathKeyNode, "MethodName");

                        DSPathResolvers.PathKeyRow row = settings.PathKey.NewPathKeyRow();
                        // Missing child elements become null columns; the failure then surfaces
                        // only when the key is used or a constraint rejects the row.
                        row.PathKeyName = GetValueOrDefault(pathKeyNameNode, null);
                        // Links the key to its parent resolver by name; GetPathKeyRows and the
                        // lookup by resolver and key both depend on it.
                        row.PathResolverName = dr.PathResolverName;
                        row.AssemblyName = GetValueOrDefault(assemblyNameNode, null);
                        row.ClassName = GetValueOrDefault(classNameNode, null);
                        row.MethodName = GetValueOrDefault(methodNameNode, null);

                        settings.PathKey.AddPathKeyRow(row);
                    }
                }
            }

            return settings;
        }

        /// <summary>
        /// Puts the replacement where the match was and joins the pieces with backslashes after
        /// trimming slashes and spaces from each. Example: "C:\Data\{Root}\x.d" with "D:\Lab\"
        /// gives "C:\Data\D:\Lab\x.d"; "{Root}/x" with "D:\Lab" gives "D:\Lab\x".
        /// </summary>
        private static string Replace(string inputPath, string replacement, Match match)
        {
            string prefix = match.Index == 0 ? string.Empty : inputPath.Substring(0, match.Index);

            string suffix = inputPath.Length == match.Index + match.Length ? string.Empty :
                                inputPath.Substring(match.Index + match.Length, (inputPath.Length - (match.Length + match.Index)));

            char[] charsToTrim = new char[] { '\\', '/', ' ' };

            // An empty prefix or suffix adds no separator, so a placeholder at the start or end
            // produces no trailing backslash; at the start the resolved path keeps its own root
            // (a leading '/' or '\\server').
            string resolvedPath = (string.IsNullOrEmpty(prefix) ? string.Empty : prefix.Trim(charsToTrim) + "\\") +
                                    (string.IsNullOrEmpty(prefix) ? replacement.TrimEnd(charsToTrim) : replacement.Trim(charsToTrim)) +
                                    (string.IsNullOrEmpty(suffix) ? string.Empty : "\\" + suffix.Trim(charsToTrim));

            return resolvedPath;
        }

        private static string ResolvePathCore(DSPathResolvers.PathKeyRow configRow, string fileOrFolderPath, Match match)
        {
            Assembly pathResFactoryMethodLocatingAssmebly = null;
            Type pathResFactoryHolderType = null;

            try
            {
                // AssemblyName is a display name for Assembly.Load, not a file path; load failures
                // are traced and rethrown unchanged.
                pathResFactoryMethodLocatingAssmebly = Assembly.Load(configRow.AssemblyName);
            }
            catch (Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePathCore", "Exception: " + e.Message);
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePathCore", "#ERROR: PathResolverName: '" + configRow.PathResolverName +
                                                            "'. Path resolution failed.");
                throw;
            }

            // Case-sensitive lookup without throwing, so a missing type is reported through the
            // resolver's own exception.
            pathResFactoryHolderType = pathResFactoryMethodLocatingAssmebly.GetType(configRow.ClassName, false, false);
            if (pathResFactoryHolderType == null)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePathCore", "#ERROR: PathResolverName: '" + configRow.PathResolverName +
                                                            "': Failed to create PathProviderType instance. Type: '" + configRow.ClassName + "' not found in assembly '" + configRow.AssemblyName +
                                                            "'.");

                ThrowHelper.ThrowException<PathResolutionExeption>(resConfig.PathResolver_TypeNotFound, configRow.PathResolverName, configRow.ClassName, configRow.AssemblyName);
            }

            string pathResolverOutVal = string.Empty;
            MethodInfo pathResolverFactoryMethod = null;

            // A method taking one string is preferred; only if none exists is a parameterless
            // overload of that name tried. Both static and instance, public and non-public methods
            // qualify.
            pathResolverFactoryMethod = pathResFactoryHolderType.GetMethod(configRow.MethodName,
                              BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string) }, null);

            if (pathResolverFactoryMethod == null)
            {
                // Check for parameterless version.
                pathResolverFactoryMethod = pathResFactoryHolderType.GetMethod(configRow.MethodName,
                              BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);
            }

            if (pathResolverFactoryMethod == null)
            {
                // No method to invoke. Path resolution failed
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePathCore", "#ERROR: PathResolverName: '" + configRow.PathResolverName +
                                                            "': Failed to create PathProviderType instance. Type: '" + configRow.ClassName + "' found in assembly '" + configRow.AssemblyName +
                                                            "', does not contain method '" + configRow.MethodName + "'.");

                ThrowHelper.ThrowException<PathResolutionExeption>(resConfig.PathResolver_MethodNotFound, configRow.PathResolverName, configRow.ClassName, configRow.AssemblyName,
                                                                configRow.MethodName);
            }

            // Any return type other than string is rejected before invoking, so the cast after
            // Invoke only yields null when the method returns null.
            if (pathResolverFactoryMethod.ReturnType == null || pathResolverFactoryMethod.ReturnType.Equals(typeof(string)) == false)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePathCore", "#ERROR: PathResolverName: '" + configRow.PathResolverName +
                                                            "': Failed to create PathProviderType instance. Type: '" + configRow.ClassName + "' found in assembly '" + configRow.AssemblyName +
                                                            "', however method '" + pathResolverFactoryMethod.ToString() +
                                                            "' has invalid signature. It should accept string argument and return string argument instead.");

                ThrowHelper.ThrowException<PathResolutionExeption>(resConfig.PathResolver_MethodSignatureInvalid, configRow.PathResolverName, configRow.ClassName, configRow.AssemblyName,
                                                                pathResolverFactoryMethod.ToString());
            }

            object pathResolverObj = null;
            // Instance methods need an object, created through its parameterless constructor,
            // which may be non-public.
            if (pathResolverFactoryMethod.IsStatic == false)
            {
                try
                {
                    //// Since the methods can be private to the class pass true for nonPublic argument for 'CreateInstance' method.
                    pathResolverObj = Activator.CreateInstance(pathResFactoryHolderType, true);
                }
                catch (Exception e)
                {
                    Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePathCore", "Exception: " + e.Message);
                    ThrowHelper.ThrowException<PathResolutionExeption>(resConfig.PathResolver_MethodInvocationFailed, configRow.PathResolverName, configRow.ClassName, configRow.AssemblyName,
                                        pathResolverFactoryMethod.ToString(), e.Message);
                    throw;
                }
            }

            // The key name passed to the resolver method is the placeholder without its braces,
            // for example "{Root}" gives "Root".
            string pathKeyName = match.Value.Replace("{", "").Replace("}", "");

            object[] parameters = pathResolverFactoryMethod.GetParameters().Length == 1 ? new object[] { pathKeyName } : new object[0];

            // A null or empty result is only traced as a warning; the placeholder is then replaced
            // by nothing and the neighbouring parts join directly.
            pathResolverOutVal = pathResolverFactoryMethod.Invoke(pathResolverObj, parameters) as string;

            if (string.IsNullOrEmpty(pathResolverOutVal))
            {
                string logString = "#WARNING: PathResolverName: '" + configRow.PathResolverName + "': Type: '" +
                                    configRow.ClassName + "': Assembly '" + configRow.AssemblyName + "': Path resolution method '" +
                                    pathResolverFactoryMethod.ToString() + "' has returned null or empty path after path resolution.";

                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePathCore", logString);
                pathResolverOutVal = string.Empty;
            }

            return Replace(fileOrFolderPath, pathResolverOutVal, match);
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Gets <see cref="PathResolver"/> from the config disregarding any validations if performed elsewhere.
        /// </summary>
        /// <returns>Returns <see cref="PathResolver"/> value representing the config settings.</returns>
        public static PathResolver GetPathResolver()
        {
            return ConfigurationManager.GetSection("PathResolvers") as PathResolver;
        }

        /// <summary>
        /// Get a absolute path from a given absolute or relative path based on the configured path.
        /// </summary>
        /// <param name="pathResolverName">Name of PathResolver which is registered in the config file.</param>
        /// <param name="fileOrFolderPath">Absolute or relatively path of either a file or a folder. if path begins with '{', configured path will
        /// be prefixed to the fileOrFolderPath. if fileOrFolderPath has format part that will be replaced. Foramt specifier is the part that begins
        /// with '{' and ends with '}'. Within the'{' and '}', the value should match the PathKeyName field of PathResolver Section that wants to use this.
        /// All PathKeyName should not have '{' and '}' and has to be unique in the entire config file.</param>
        /// <returns>string representing absolute path or empty string if the relative path is taken without any changes.</returns>
        /// <exception cref="ArgumentException">Thrown if file or folder path is null.</exception>
        /// <exception cref="ArgumentException">Thrown if resolver name is null.</exception>
        /// <exception cref="PathResolutionExeption">Thrown path resolver name is null.</exception>
        /// <exception cref="PathResolutionExeption">Thrown if more than one configuration section is used to register the PathResolvers.</exception>
        /// <exception cref="PathResolutionExeption">Thrown if path resolver name is not found.</exception>
        /// <exception cref="PathResolutionExeption">Thrown if no path for key is defined. Check the registered configuration file.</exception>
        /// <exception cref="PathResolutionExeption">Thrown if the type or method is not supported or signature is invalid or If other exceptions are caught during resolution.</exception>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Reflection.Assembly.LoadFrom", Justification = "No better way to dynamically load.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static string ResolvePath(string pathResolverName, string fileOrFolderPath)
        {
            // Every Entry trace is paired with the Exit trace in the finally block, on success and
            // on failure.
            Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Entry(3, "PathResolver.ResolvePath");
            try
            {
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(pathResolverName), "pathResolverName", resConfig.PathResolver_ResolverNameNullOrEmpty);
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(fileOrFolderPath), "fileOrFolderPath", resConfig.PathResolver_FileOrFolderPathNullOrEmpty);

                // A placeholder is a brace pair around letters, digits, separators, symbols or
                // '|'; braces around other characters such as '_' or '.' are left untouched.
                Regex paramRegex = new Regex(@"{[\p{L}|\p{N}|\p{Z}|\p{S}]*}", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                Match match = paramRegex.Match(fileOrFolderPath);

                string outPath = fileOrFolderPath;

                DSPathResolvers pathResolvers = null;

                // Each match holds positions in the current outPath; after a replacement the search
                // resumes in the rewritten text just after the inserted value, so resolved text is
                // not scanned again.
                for (; match != null && match.Success; )
                {
                    // Configuration is read only once a placeholder is found, so a path without
                    // placeholders is returned unchanged even if no section exists.
                    if (pathResolvers == null)
                    {
                        PathResolver section = GetPathResolver();
                        if (section == null)
                        {
                            ThrowHelper.ThrowException<PathResolutionExeption>(resConfig.PathResolver_ConfigFileHasNoPathResolversDefined, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                        }

                        pathResolvers = section._pathResolverData;
                    }

                    DSPathResolvers.PathResolverRow resolverNode = pathResolvers.PathResolver.FindByPathResolverName(pathResolverName);
                    if (resolverNode == null)
                    {
                        ThrowHelper.ThrowException<PathResolutionExeption>(resConfig.PathResolver_NotFound, pathResolverName);
                    }

                    DSPathResolvers.PathKeyRow[] pathKeyNodes = resolverNode.GetPathKeyRows();

                    // Key names compare case-sensitively because the DataSet is CaseSensitive.
                    string pathKeyName = match.Value.Replace("{", "").Replace("}", "");

                    DSPathResolvers.PathKeyRow row = pathResolvers.PathKey.FindByPathResolverNamePathKeyName(resolverNode.PathResolverName, pathKeyName);
                    if (row == null)
                    {
                        Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePath", "#ERROR: PathResolverName: '" + resolverNode.PathResolverName + "': There is no pathkey named'" +
                                                            pathKeyName + "' defined for this path resolver. Path keys are case sensitive. Please check the configuration file.");

                        ThrowHelper.ThrowException<PathResolutionExeption>(resConfig.PathResolver_PathKeyNotDefined, resolverNode.PathResolverName, pathKeyName);
                    }

                    string tail = outPath.Substring(match.Index + match.Length).Trim(new char[] { '\\', '/', ' ' });
                    outPath = ResolvePathCore(row, outPath, match);
                    match = paramRegex.Match(outPath, outPath.Length - tail.Length);
                }

                return outPath;
            }
            catch (PathResolutionExeption e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePath", "Exception: " + e.Message);
                throw;
            }
            catch (ArgumentException e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePath", "Exception: " + e.Message);
                throw;
            }
            catch (Exception e)
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePath", "Exception: " + e.Message);
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.TracePrint(1, "PathResolver.ResolvePath", "#ERROR: Path resolution failed.");
                // Other failures, such as an exception thrown by the invoked resolver method, are
                // wrapped by ThrowHelper; the following throw only keeps the compiler satisfied.
                ThrowHelper.ThrowProviderException(e, e.Message);
                throw;
            }
            finally
            {
                Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe.Exit(3, "PathResolver.ResolvePath");
            }
        }

        #endregion Public Methods

        #region IConfigurationSectionHandler Members

        /// <summary>
        /// Creates a dataset of registered path resolvers from config.
        /// </summary>
        /// <param name="parent">The parent node.</param>
        /// <param name="configContext">Configuration context.</param>
        /// <param name="section">Section node</param>
        /// <returns>DataSet containing registered PathResolvers.</returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            DSPathResolvers dsPathResolvers = GetRegisteredPathResolvers(section);

            // Keeps a copy of the parsed data; the returned object is a further clone, so callers
            // of GetSection never share this handler's DataSet.
            this._pathResolverData = (DSPathResolvers)dsPathResolvers.Copy();

            return this.Clone();
        }

        #endregion IConfigurationSectionHandler Members

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // MemberwiseClone would share the DataSet, so it is replaced with a deep copy.
            PathResolver pathResolver = this.MemberwiseClone() as PathResolver;
            if (this._pathResolverData != null)
            {
                pathResolver._pathResolverData = (DSPathResolvers)this._pathResolverData.Copy();
            }

            return pathResolver;
        }

        #endregion ICloneable Members
    }
}
