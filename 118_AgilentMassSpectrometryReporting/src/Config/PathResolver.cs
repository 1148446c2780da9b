using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using SysConfigMgr = System.Configuration.ConfigurationManager;
using SysIConfigurationSectionHandler = System.Configuration.IConfigurationSectionHandler;

namespace Agilent.MassSpectrometry.Reporting.Config
{
    /// <summary>
    /// Represents error or unexpected behavior encountered during path resolution.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class PathResolutionExeption : Exception
    {
        /// <summary>
        /// Initializes a new instance of the PathResolutionExeption class.
        /// </summary>
        public PathResolutionExeption()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PathResolutionExeption class with a specified error message.
        /// </summary>
        /// <param name="message">The error message.</param>
        public PathResolutionExeption( string message )
            :
            base( message )
        {
        }

        /// <summary>
        /// Initializes a new instance of the PathResolutionExeption class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message"> The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public PathResolutionExeption( string message , Exception innerException )
            :
            base( message , innerException )
        {
        }

        /// <summary>
        /// Initializes a new instance of the PathResolutionExeption class with serialized data.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected PathResolutionExeption( SerializationInfo info , StreamingContext context )
            :
            base( info , context )
        {
        }
    }

    /// <summary>
    /// Resolve string path in specified files(or folder) with specified time stamps
    /// </summary>
    internal class PathResolver : SysIConfigurationSectionHandler , ICloneable
    {

        #region Path Resolution Methods

        private static string GetValueOrDefault( XmlNode node , string defaultValue )
        {
            if(node == null)
                return defaultValue;
            // InnerXml returns the content as markup. Entities stay escaped and any child elements
            // are kept as text.
            return node.InnerXml;
        }

        private static XmlNode GetSingleNode( XmlNode parent , string childLocalName )
        {
            // When several children share the name, the first in document order wins and the rest
            // are ignored.
            return parent.ChildNodes.Cast<XmlNode>().Where( n => string.Equals( n.LocalName , childLocalName , StringComparison.OrdinalIgnoreCase ) ).FirstOrDefault();
        }

        private static IEnumerable<XmlNode> GetChildNodes( XmlNode parent , string childLocalName )
        {
            return parent.ChildNodes.Cast<XmlNode>().Where( n => string.Equals( n.LocalName , childLocalName , StringComparison.OrdinalIgnoreCase ) );
        }

        private static DSPathResolvers GetRegisteredPathResolvers( XmlNode section )
        {

            DSPathResolvers dsPathResolvers = new DSPathResolvers();
            // Key and resolver names compare case sensitively. "DataHost" and "datahost" are
            // different keys.
            dsPathResolvers.CaseSensitive = true;
            // Constraints stay on, so rows that break the typed schema's keys or relations fail
            // when added rather than later.
            dsPathResolvers.EnforceConstraints = true;
            dsPathResolvers.RemotingFormat = SerializationFormat.Binary;
            dsPathResolvers.SchemaSerializationMode = SchemaSerializationMode.ExcludeSchema;
            dsPathResolvers.Locale = CultureInfo.InvariantCulture;

            // Element names are matched case-insensitively and by local name, so namespace
            // prefixes are ignored.
            foreach(XmlNode pathResolverNode in GetChildNodes( section , "PathResolver" ))
            {
                XmlNode resolverNameNode = GetSingleNode( pathResolverNode , "PathResolverName" );

                // A PathResolver element without a PathResolverName is skipped together with all
                // of its PathKey children.
                if(resolverNameNode != null)
                {
                    // The resolver row is added before its key rows, so each key row's
                    // PathResolverName refers to a row that already exists.
                    DSPathResolvers.PathResolverRow pathResolverRow = dsPathResolvers.PathResolver.NewPathResolverRow();
                    pathResolverRow.PathResolverName = resolverNameNode.InnerXml;
                    dsPathResolvers.PathResolver.AddPathResolverRow( pathResolverRow );

                    foreach(XmlNode pathKeyNode in GetChildNodes( pathResolverNode , "PathKey" ))
                    {
                        XmlNode pathKeyNameNode = GetSingleNode( pathKeyNode , "PathKeyName" );
                        XmlNode assemblyNameNode = GetSingleNode( pathKeyNode , "AssemblyName" );
                        XmlNode classNameNode = GetSingleNode( pathKeyNode , "ClassName" );
                        XmlNode methodNameNode = GetSingleNode( pathKeyNode , "MethodName" );

                        DSPathResolvers.PathKeyRow pathKeyRow = dsPathResolvers.PathKey.NewPathKeyRow();
                        // Child elements that are missing become null column values rather than
                        // empty strings.
                        pathKeyRow.PathKeyName = GetValueOrDefault( pathKeyNameNode , null );
                        pathKeyRow.PathResolverName = pathResolverRow.PathResolverName;
                        pathKeyRow.AssemblyName = GetValueOrDefault( assemblyNameNode , null );
                        pathKeyRow.ClassName = GetValueOrDefault( classNameNode , null );
                        pathKeyRow.MethodName = GetValueOrDefault( methodNameNode , null );
                        dsPathResolvers.PathKey.AddPathKeyRow( pathKeyRow );
                    }
                }
            }

            return dsPathResolvers;
        }

        /// <summary>
        /// Replaces a part of the user's path with fixed path returned by an instance of a path provider .NET type.
        /// </summary>
        /// <param name="inputPath">String containing path.</param>
        /// <param name="replacement">The string used to replace the part of the user's path that has been matched.</param>
        /// <param name="match">Object that represents the match. User's path should be substituted with the specified string.</param>
        /// <returns>A new string in which the matched part is replaced.</returns>
        private static string Replace( string inputPath , string replacement , Match match )
        {
            // The placeholder is cut out by the match position, so the match must have been taken
            // against inputPath itself.
            string prefix = ( match.Index == 0 ) ? string.Empty : inputPath.Substring( 0 , match.Index );
            string rest = ( inputPath.Length == match.Index + match.Length ) ? string.Empty : inputPath.Substring( match.Index + match.Length , inputPath.Length - ( match.Length + match.Index ) );
            char[] toTrim = new char[] { '\\' , '/' , ' ' };
            // Separators and spaces at the joins are trimmed, and exactly one backslash is put
            // between the parts. For example, take "D:\{Data}\Method.m" with the match at index 3,
            // length 6, and the replacement "Results\Run1\". The result is
            // "D:\Results\Run1\Method.m". A replacement that starts the path keeps its leading '/'
            // (a rooted path on Unix).
            string newPath = ( string.IsNullOrEmpty( prefix ) ? ( replacement.StartsWith( "/" ) ? "/" : string.Empty ) : prefix.Trim( toTrim ) + "\\" )
                + replacement.Trim( toTrim ) + ( string.IsNullOrEmpty( rest ) ? string.Empty : "\\" + rest.Trim( toTrim ) );
            return newPath;
        }

        /// <summary>
        /// Resolve single path key 
        /// </summary>
        /// <param name="configRow">Path key configuration.</param>
        /// <param name="fileOrFolderPath">Path to resolve.</param>
        /// <param name="match">Matched path key.</param>
        /// <returns>Path with the matched key replaced.</returns>
        private static string ResolvePathCore( DSPathResolvers.PathKeyRow configRow , string fileOrFolderPath , Match match )
        {
            Assembly providerAssembly = null;
            Type pathProviderType = null;

            try
            {
                // Assembly.Load takes a display name, not a file path. The load error is traced
                // and rethrown as it stands, so callers see the original load exception rather
                // than a PathResolutionExeption.
                providerAssembly = Assembly.Load( configRow.AssemblyName );
            }
            catch(Exception asmLoadEx)
            {
                // Attempt to load assembly failed to load assembly. 
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePathCore" , "Exception: " + asmLoadEx.Message );
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePathCore" , "#ERROR: PathResolverName: '" + configRow.PathResolverName + "'. Path resolution failed." );
                throw;
            }
            // The class name must be namespace-qualified and match exactly. The third argument
            // turns off case-insensitive lookup, and the second makes a missing type return null
            // instead of throwing.
            pathProviderType = providerAssembly.GetType( configRow.ClassName , false , false );
            if(pathProviderType == null)
            {
                // Cannot find run time type. May be because type is misspelled in the configuration file.
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePathCore" , "#ERROR: PathResolverName: '" + configRow.PathResolverName + "': Failed to create PathProviderType instance. Type: '" + configRow.ClassName + "' not found in assembly '" + configRow.AssemblyName + "'." );
                // The message arguments are, in order, resolver name, class name and assembly
                // name. They must match the placeholders in the resource string.
                ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_TypeNotFound , configRow.PathResolverName , configRow.ClassName , configRow.AssemblyName );
            }

            string resolvedPath = string.Empty;

            // search instance method that takes string as parameter
            MethodInfo method = pathProviderType.GetMethod( configRow.MethodName , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static , null , new Type[] { typeof( string ) } , null );

            // search instance method without parameters
            if(method == null)
            {
                // The parameterless overload is tried only when no string overload exists. Such a
                // provider cannot see which key it is resolving.
                method = pathProviderType.GetMethod( configRow.MethodName , BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static , null , new Type[] { } , null );
            }

            // validate if method is found.
            if(method == null)
            {
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePathCore" , "#ERROR: PathResolverName: '" + configRow.PathResolverName + "': Failed to create PathProviderType instance. Type: '" + configRow.ClassName + "' found in assembly '" + configRow.AssemblyName + "', does not contain method '" + configRow.MethodName + "'." );
                // The method name comes fourth, after the same three arguments used for the type
                // error.
                ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_MethodNotFound , configRow.PathResolverName , configRow.ClassName , configRow.AssemblyName , configRow.MethodName );
            }

            // validate return type 
            if(method.ReturnType == null || ( !method.ReturnType.Equals( typeof( string ) ) ))
            {
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePathCore" , "#ERROR: PathResolverName: '" + configRow.PathResolverName + "': Failed to create PathProviderType instance. Type: '" + configRow.ClassName + "' found in assembly '" + configRow.AssemblyName + "', however method '" + method.ToString() + "' has invalid signature. It should accept string argument and return string argument instead." );
                ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_MethodSignatureInvalid , configRow.PathResolverName , configRow.ClassName , configRow.AssemblyName , method.ToString() );
            }

            // 'new' object used method invocation (if required) 
            object instance = null;

            // if not static method , create instance 
            if(!method.IsStatic)
            {
                try
                {
                    // Passing true allows a non-public parameterless constructor. A new provider
                    // instance is created for every key resolved.
                    instance = Activator.CreateInstance( pathProviderType , true );
                }
                catch(Exception ex)
                {
                    TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePathCore" , "Exception: " + ex.Message );
                    ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_MethodInvocationFailed , configRow.PathResolverName , configRow.ClassName , configRow.AssemblyName , method.ToString() , ex.Message );
                    throw;
                }
            }

            // find parameters 
            string valueToMatch = match.Value.Replace( "{" , "" ).Replace( "}" , "" );
            // The argument list must match the overload found above. A one-string method gets the
            // key, and a parameterless method gets an empty array.
            object[] methodParams = ( method.GetParameters().Length == 1 ) ? new object[] { valueToMatch } : new object[] { };

            // perform method invocation 
            try
            {
                try
                {
                    // Exceptions thrown inside the provider arrive wrapped in
                    // TargetInvocationException. The trace records the inner message, and the
                    // wrapper is rethrown unchanged.
                    resolvedPath = method.Invoke( instance , methodParams ) as string;
                }
                catch(TargetInvocationException ex)
                {
                    TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePathCore" , "#ERROR: [PathResolverName: '" + configRow.PathResolverName + "': " + "Type: '" + configRow.ClassName + "': " + "Assembly '" + configRow.AssemblyName + "': Path resolution method '" + method.ToString() + "'] Exception during method invocation: " + ( ex.InnerException ?? ex ).Message );
                    throw;
                }
            }
            finally
            {
                if(instance != null && Marshal.IsComObject( instance ))
                {
                    Marshal.ReleaseComObject( instance );
                }
            }

            // validate path result 
            if(string.IsNullOrEmpty( resolvedPath ))
            {
                // instance method return null result data path 
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePathCore" , "#WARNING: PathResolverName: '" + configRow.PathResolverName + "': Type: '" + configRow.ClassName + "': Assembly '" + configRow.AssemblyName + "': Path resolution method '" + method.ToString() + "' has returned null or empty path after path resolution." );
                resolvedPath = string.Empty;
            }

            // match found, replace current path 
            string newPath = Replace( fileOrFolderPath , resolvedPath , match );

            return newPath;
        }
        #endregion

        #region Public Static & Instance Methods
        /// <summary>
        /// Creates a Resolver instance from the Config System.Configuration.ConfigurationManager
        /// </summary>
        /// <returns></returns>
        public static PathResolver GetPathResolver()
        {
            // The configuration system builds this object through Create. The result is null when
            // the section is absent or handled by another type.
            return SysConfigMgr.GetSection( "PathResolvers" ) as PathResolver;
        }



        /// <summary>
        /// Resolves the fileOrFolderPath based on matching string in the input path with path keys defined as reg-ex pattern in the configuration file.
        /// </summary>
        /// <param name="pathResolverName">Resolver configuration name.</param>
        /// <param name="fileOrFolderPath">Path defined as reg-ex pattern with enclosing curly brackets. e.g. D:\\{EXTERN:DataHost}\\Method.m</param>
        /// <returns>Result of the resolution.</returns>
        public static string Resolve( string pathResolverName , string fileOrFolderPath )
        {
            TraceMe.Entry( TraceLevel.Info , "PathResolver.Resolve" );
            try
            {
                ThrowHelper.ThrowArgumentExceptionIf( string.IsNullOrEmpty( pathResolverName ) , "pathResolverName" , resConfig.PathResolver_ResolverNameNullOrEmpty );
                ThrowHelper.ThrowArgumentExceptionIf( string.IsNullOrEmpty( fileOrFolderPath ) , "fileOrFolderPath" , resConfig.PathResolver_FileOrFolderPathNullOrEmpty );

                // get path with key reg-ex pattern matchers
                Regex fileOrFolderPathRegex = new Regex( @"{[\p{L}|\p{N}|\p{Z}|\p{S}]*}" , RegexOptions.Compiled | RegexOptions.IgnoreCase );

                Match fileOrFolderPathMatch = fileOrFolderPathRegex.Match( fileOrFolderPath );
                string newPath = fileOrFolderPath;

                DSPathResolvers dsResolvers = null;
                for (; fileOrFolderPathMatch != null && fileOrFolderPathMatch.Success; )
                {
                    // Configuration is read only once the first placeholder is found. A path with
                    // no braces is returned unchanged without touching the configuration file.
                    if(dsResolvers == null)
                    {
                        PathResolver resolver = GetPathResolver();
                        if (resolver == null)
                        {
                            // A null section means the application configuration has no
                            // "PathResolvers" section handled by this class. The message names the
                            // configuration file that was checked.
                            ThrowHelper.ThrowException<PathResolutionExeption>(
                                resConfig.PathResolver_ConfigFileHasNoPathResolversDefined,
                                AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                        }

                        dsResolvers = resolver._pathResolverData;
                    }

                    // Find the top registered PathResolver instance
                    DSPathResolvers.PathResolverRow resolverRow = dsResolvers.PathResolver.FindByPathResolverName( pathResolverName );
                    if(resolverRow == null)
                    {
                        ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_NotFound , pathResolverName );
                    }

                    // Locate to registered Path keys instances
                    resolverRow.GetPathKeyRows();

                    // match a reg-ex pattern not defined in configuration file.
                    string valueToMatch = fileOrFolderPathMatch.Value.Replace( "{" , "" ).Replace( "}" , "" );

                    // A key is looked up within the named resolver only. The same key name can map
                    // to different providers under different resolvers.
                    DSPathResolvers.PathKeyRow configRow = dsResolvers.PathKey.FindByPathResolverNamePathKeyName( resolverRow.PathResolverName , valueToMatch );
                    if(configRow == null)
                    {
                        TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePath" , "#ERROR: PathResolverName: '" + resolverRow.PathResolverName + "': There is no pathkey named'" + valueToMatch + "' defined for this path resolver. Path keys are case sensitive. Please check the configuration file." );
                        ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_PathKeyNotDefined , resolverRow.PathResolverName , valueToMatch );
                    }

                    // Resolve specified path key 
                    // The search resumes in the rewritten path just after the inserted value.
                    string tail = newPath.Substring( fileOrFolderPathMatch.Index + fileOrFolderPathMatch.Length ).Trim( new char[] { '\\' , '/' , ' ' } );
                    newPath = ResolvePathCore( configRow , newPath , fileOrFolderPathMatch );
                    fileOrFolderPathMatch = fileOrFolderPathRegex.Match( newPath , newPath.Length - tail.Length );
                }

                return newPath;
            }
            catch(PathResolutionExeption pathResEx)
            {
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.Resolve" , "Exception: " + pathResEx.Message );
                throw;
            }
            catch(ArgumentException argEx)
            {
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.Resolve" , "Exception: " + argEx.Message );
                throw;
            }
            catch(Exception ex)
            {
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.Resolve" , "Exception: " + ex.Message );
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.Resolve" , "#ERROR: Path resolution failed." );
                throw;
            }
            finally
            {
                TraceMe.Exit( TraceLevel.Info , "PathResolver.Resolve" );
            }
        }

        /// <summary>
        /// This takes the same steps as Resolve but starts from a supplied data set. If that data
        /// set is null, it falls back to the application configuration section.
        /// </summary>
        private static string ResolvePath( DSPathResolvers resolversDS , string pathResolverName , string fileOrFolderPath )
        {
            TraceMe.Entry( TraceLevel.Info , "PathResolver.ResolvePath" );
            try
            {
                ThrowHelper.ThrowArgumentExceptionIf( string.IsNullOrEmpty( pathResolverName ) , "pathResolverName" , resConfig.PathResolver_ResolverNameNullOrEmpty );
                ThrowHelper.ThrowArgumentExceptionIf( string.IsNullOrEmpty( fileOrFolderPath ) , "fileOrFolderPath" , resConfig.PathResolver_FileOrFolderPathNullOrEmpty );

                // get path with key reg-ex pattern matchers
                Regex fileOrFolderPathRegex = new Regex( @"{[\p{L}|\p{N}|\p{Z}|\p{S}]*}" , RegexOptions.Compiled | RegexOptions.IgnoreCase );

                Match fileOrFolderPathMatch = fileOrFolderPathRegex.Match( fileOrFolderPath );
                string newPath = fileOrFolderPath;

                for (; fileOrFolderPathMatch != null && fileOrFolderPathMatch.Success; )
                {
                    // resolversDS is only read when it is null, so a data set passed in is never
                    // replaced.
                    if(resolversDS == null)
                    {
                        PathResolver resolver = GetPathResolver();
                        if(resolver == null)
                        {
                            ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_ConfigFileHasNoPathResolversDefined , AppDomain.CurrentDomain.SetupInformation.ConfigurationFile );
                        }

                        resolversDS = resolver._pathResolverData;
                    }

                    // Find the top registered PathResolver instance
                    DSPathResolvers.PathResolverRow resolverRow = resolversDS.PathResolver.FindByPathResolverName( pathResolverName );
                    if(resolverRow == null)
                    {
                        ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_NotFound , pathResolverName );
                    }

                    // Locate to registered Path keys instances
                    resolverRow.GetPathKeyRows();

                    // match a reg-ex pattern not defined in configuration file.
                    string valueToMatch = fileOrFolderPathMatch.Value.Replace( "{" , "" ).Replace( "}" , "" );

                    DSPathResolvers.PathKeyRow configRow = resolversDS.PathKey.FindByPathResolverNamePathKeyName( resolverRow.PathResolverName , valueToMatch );
                    if(configRow == null)
                    {
                        TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePath" , "#ERROR: PathResolverName: '" + resolverRow.PathResolverName + "': There is no pathkey named'" + valueToMatch + "' defined for this path resolver. Path keys are case sensitive. Please check the configuration file." );
                        ThrowHelper.ThrowException<PathResolutionExeption>( resConfig.PathResolver_PathKeyNotDefined , resolverRow.PathResolverName , valueToMatch );
                    }

                    // Resolve specified path key 
                    // The search resumes in the rewritten path just after the inserted value.
                    string tail = newPath.Substring( fileOrFolderPathMatch.Index + fileOrFolderPathMatch.Length ).Trim( new char[] { '\\' , '/' , ' ' } );
                    newPath = ResolvePathCore( configRow , newPath , fileOrFolderPathMatch );
                    fileOrFolderPathMatch = fileOrFolderPathRegex.Match( newPath , newPath.Length - tail.Length );
                }

                return newPath;
            }
            catch(PathResolutionExeption pathResEx)
            {
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePath" , "Exception: " + pathResEx.Message );
                throw;
            }
            catch(ArgumentException argEx)
            {
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePath" , "Exception: " + argEx.Message );
                throw;
            }
            catch(Exception ex)
            {
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePath" , "Exception: " + ex.Message );
                TraceMe.TracePrint( TraceLevel.Error , "PathResolver.ResolvePath" , "#ERROR: Path resolution failed." );
                throw;
            }
            finally
            {
                TraceMe.Exit( TraceLevel.Info , "PathResolver.ResolvePath" );
            }
        }

        /// <summary>
        /// Resolves the fileOrFolderPath based on matching string in the input path with path keys defined as reg-ex pattern in the configuration file.
        /// </summary>
        /// <param name="pathResolverName">Resolver configuration name.</param>
        /// <param name="fileOrFolderPath">Path defined as reg-ex pattern with enclosing curly brackets. e.g. D:\\{EXTERN:DataHost}\\Method.m</param>
        /// <returns>Result of the resolution.</returns>
        public string ResolvePath( string pathResolverName , string fileOrFolderPath )
        {
            // This fills _pathResolverData from the XML file the first time only. Later calls
            // reuse the cached data set.
            GetPathResolverDataSet();
            return ResolvePath( _pathResolverData , pathResolverName , fileOrFolderPath );
        }

        #endregion Public Static

        private DSPathResolvers GetPathResolverDataSet()
        {
            if(_pathResolverData != null)
            {
                return _pathResolverData;
            }

            DataSet pathResDataSet = new DataSet();
            using(FileStream fStreamReader = new FileStream( _pathResolverConfigXmlPath , FileMode.Open , FileAccess.Read , FileShare.Read ))
            {
                // The schema is inferred from the file. The typed data set then decides below
                // which parts are kept.
                pathResDataSet.ReadXml( fStreamReader , XmlReadMode.InferSchema );
            }

            // initiliaze 
            _pathResolverData = new DSPathResolvers();
            // MissingSchemaAction.Ignore drops any table or column in the file that the typed
            // schema does not define. Unknown elements are discarded silently rather than causing
            // a failure.
            _pathResolverData.Merge( pathResDataSet , false , MissingSchemaAction.Ignore );

            return _pathResolverData;
        }

        private string _pathResolverConfigXmlPath;
        private DSPathResolvers _pathResolverData;

        #region Public Constructors 
        /// <summary>
        /// Initializes a new instance of the PathResolver class.
        /// </summary>
        public PathResolver()
        {

        }

        /// <summary>
        /// Initializes a new instance of the PathResolver class.
        /// </summary>
        /// <param name="pathResolverConfigXmlPath">XML file path that contains configuration data for after path resolution.</param>
        public PathResolver( string pathResolverConfigXmlPath )
        {
            // The parameter name reported in the exception is "pathResolverXml" as written here.
            ThrowHelper.ThrowArgumentExceptionIf( string.IsNullOrEmpty( pathResolverConfigXmlPath ) ,
                                                    "pathResolverXml" , @"pathResolverXml string cannot be null or empty");
            _pathResolverConfigXmlPath = pathResolverConfigXmlPath;
        }
        #endregion Public Constructors  

        #region IConfigurationSectionHandler & ICloneable Implementations 
        /// <summary>
        /// Creates a PathResolver from the configuration section.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        /// <param name="configContext">Configuration context object.</param>
        /// <param name="section">Section XML node.</param>
        /// <returns>Configured copy of the PathResolver.</returns>
        public object Create( object parent , object configContext , XmlNode section )
        {
            // The section is parsed into a new data set on every call, and this handler instance
            // keeps a copy of it.
            DSPathResolvers pathResolverData = GetRegisteredPathResolvers(section);
            _pathResolverData = (DSPathResolvers)pathResolverData.Copy();
            // A clone is returned rather than this instance, so the object handed out does not
            // share its data set with the handler.
            return Clone();
        }

        /// <summary>
        /// Creates a copy of the PathResolver.
        /// </summary>
        /// <returns> copy of the PathResolver.</returns>
        public object Clone()
        {
            // MemberwiseClone shares the data set reference, so the data set is copied explicitly.
            // Changing the clone's rows then leaves this instance untouched.
            PathResolver clonedResolverInstance = MemberwiseClone() as PathResolver;
            if(_pathResolverData != null)
            {
                clonedResolverInstance._pathResolverData = (DSPathResolvers)_pathResolverData.Copy();
            }
            return clonedResolverInstance;
        }
        #endregion
    }
}
