using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Data;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Globalization;
#nullable disable

namespace Agilent.MassSpectrometry.Configuration
{
	/// <summary>
	/// Represents the collection of resolver objects for the specified application domain.
	/// </summary>
	public class KeyResolver : IConfigurationSectionHandler, ICloneable
	{
		/// <summary>
		/// Regular expression to identify all occurrences of Key in an input. 
		/// It fetches the key name enclosed in "%" symbols. 
		/// </summary>
		const string KeyIdentificationPattern = "(?<=%)[\\p{L}|\\p{N}|\\p{Z}|\\p{S}]*(?=%)";
		const string KeyPattern = "%{0}%";

		/// <summary>
		/// Path to Key resolver config XML. 
		/// </summary>
		private string _keyResolverConfigXmlPath = null;
		private DSResolvers _resolverData;


		/// <summary>
		/// Default constructor for KeyResolver. 
		/// </summary>
		public KeyResolver() { }

		/// <summary>
		/// Constructor that accepts the path to Key Resolver config xml. 
		/// </summary>
		/// <param name="keyResolverConfigXmlPath"> Path to Key Resolver config xml.</param>
		public KeyResolver(string keyResolverConfigXmlPath)
		{
			// A file path is required here. The parameterless constructor instead reads keys from
			// the application configuration section.
			ThrowHelper.ThrowArgumentExceptionIf(String.IsNullOrEmpty(keyResolverConfigXmlPath), "keyResolverConfigXmlPath", "KeyResolverConfigXmlPath cannot be null or empty");
			this._keyResolverConfigXmlPath = keyResolverConfigXmlPath;
		}

		#region Internal Utility Methods


		/// <summary>
		/// Gets the value of the specified node. Returns the default value, if the node specified is null.
		/// </summary>
		private static string GetValueOrDefault(XmlNode node, string defaultValue)
		{
			if (node == null)
			{
				return defaultValue;
			}
			else
			{
				return node.InnerXml;
			}
		}

		/// <summary>
		/// Gets the Xml node representing the child node identified by specified local name.
		/// </summary>
		private static XmlNode GetSingleNode(XmlNode parent, string childLocalName)
		{
			return parent.ChildNodes.Cast<XmlNode>().Where(n =>
				String.Equals(n.LocalName, childLocalName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
		}

		private static IEnumerable<XmlNode> GetChildNodes(XmlNode parent, string childLocalName)
		{
			return parent.ChildNodes.Cast<XmlNode>().Where(
				n => string.Equals(n.LocalName, childLocalName, StringComparison.OrdinalIgnoreCase));
		}


		/// <summary>
		/// Builds the resolver table from the "ResolverInfo" children of a configuration section.
		/// Each child becomes one row with KeyName, AssemblyName, ClassName and MethodName. A child
		/// element that is absent leaves that column null rather than failing here.
		/// </summary>
		private static DSResolvers GetRegisteredKeyResolvers(XmlNode section)
		{
			DSResolvers rds = new DSResolvers();
			// DataSet string comparisons, including key lookups, follow this flag, so key names
			// must match in case.
			rds.CaseSensitive = true;
			rds.EnforceConstraints = true;
			rds.RemotingFormat = SerializationFormat.Binary;
			rds.SchemaSerializationMode = SchemaSerializationMode.ExcludeSchema;
			// Invariant locale keeps those comparisons the same on every machine culture.
			rds.Locale = System.Globalization.CultureInfo.InvariantCulture;

			// Element names are matched ignoring case, so "resolverinfo" and "ResolverInfo" are
			// both read.
			foreach (XmlNode resolverInfoSection in GetChildNodes(section, "ResolverInfo"))
			{
				var KeyNameSection = GetSingleNode(resolverInfoSection, "KeyName");
				var AssemblyNameSection = GetSingleNode(resolverInfoSection, "AssemblyName");
				var ClassNameSection = GetSingleNode(resolverInfoSection, "ClassName");
				var MethodNameSection = GetSingleNode(resolverInfoSection, "MethodName");
				var resolverInfo = rds.ResolverInfo.NewResolverInfoRow();
				resolverInfo.KeyName = GetValueOrDefault(KeyNameSection, null);
				resolverInfo.AssemblyName = GetValueOrDefault(AssemblyNameSection, null);
				resolverInfo.ClassName = GetValueOrDefault(ClassNameSection, null);
				resolverInfo.MethodName = GetValueOrDefault(MethodNameSection, null);
				rds.ResolverInfo.AddResolverInfoRow(resolverInfo);
			}

			// Rows are committed so the table starts with no pending changes before it is copied.
			rds.AcceptChanges();
			return rds;
		}


		/// <summary>
		/// Loads the configured assembly and finds the class and method by reflection, then calls
		/// the method and returns its string. Every failure is traced and then rethrown or raised
		/// as KeyResolutionException.
		/// </summary>
		private static string GetKeyValue(DSResolvers.ResolverInfoRow configRow)
		{
			ThrowHelper.ThrowArgumentNullIfNull(configRow, "configRow", "ResolverInfoRow cannot be null.");

			Assembly secAssembly = null;

			Type pathProviderType = null;
			try
			{

				// The assembly is loaded by its configured name; a load failure is traced and
				// rethrown unchanged.
				secAssembly = Assembly.Load(configRow.AssemblyName);
			}
			catch (Exception ex)
			{
				TraceMe.TraceError((int)TraceDetail.Low, "KeyResolver.GetKeyValue", "Resolver KeyName: '" + configRow.KeyName + "'. Path resolution failed.");
				TraceMe.TraceException((int)TraceDetail.Low, "KeyResolver.GetKeyValue", ex);
				throw;
			}
			// With throwOnError false a missing type gives null rather than an exception. With
			// ignoreCase false the class name must match exactly.
			pathProviderType = (Type)(secAssembly.GetType(configRow.ClassName, false, false));
			if (pathProviderType == null)
			{
				TraceMe.TraceError((int)TraceDetail.Low, "KeyResolver.GetKeyValue",
	"KeyResolverName: '" + configRow.KeyName +
	"': Failed to create PathProviderType instance. Type: '" + configRow.ClassName + "' not found in assembly '" + configRow.AssemblyName + "'.");
				ThrowHelper.ThrowException<KeyResolutionException>(resConfig.KeyResolver_TypeNotFound, configRow.KeyName, configRow.ClassName, configRow.AssemblyName);
			}

			string retVal = String.Empty;
			// Call the method
			MethodInfo pathResolutionMethodInfo = pathProviderType.GetMethod(
				configRow.MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static,
				null, new Type[] { typeof(string) }, null);
			if (pathResolutionMethodInfo == null)
			{
				// Try parameterless invocation
				pathResolutionMethodInfo = pathProviderType.GetMethod(
					configRow.MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static,
					null, new Type[0], null);
			}
			if (pathResolutionMethodInfo == null)
			{
				TraceMe.TraceError((int)TraceDetail.Low, "KeyResolver.GetKeyValue",
	"Resolver KeyName: '" + configRow.KeyName + "': Failed to create PathProviderType instance. Type: '" +
		configRow.ClassName +
		"' found in assembly '" + configRow.AssemblyName + "', does not contain method '" +
		configRow.MethodName + "'.");
				ThrowHelper.ThrowException<KeyResolutionException>(resConfig.KeyResolver_MethodNotFound, configRow.KeyName, configRow.ClassName, configRow.AssemblyName, configRow.MethodName);
			}
			// Only methods returning string are accepted, whatever their parameters.
			if (pathResolutionMethodInfo.ReturnType == null || !pathResolutionMethodInfo.ReturnType.Equals(typeof(string)))
			{
				TraceMe.TraceError((int)TraceDetail.Low, "KeyResolver.GetKeyValue",
	"Resolver KeyName: '" + configRow.KeyName + "': Failed to create PathProviderType instance. Type: '" + configRow.ClassName + "' found in assembly '" + configRow.AssemblyName + "', however method '" + pathResolutionMethodInfo.ToString() + "' has invalid signature. It should accept string argument and return string argument instead.");
				ThrowHelper.ThrowException<KeyResolutionException>(resConfig.KeyResolver_MethodSignatureInvalid, configRow.KeyName, configRow.ClassName, configRow.AssemblyName, pathResolutionMethodInfo.ToString());
			}
			object obj = null;
			// Static methods are called without creating the class
			if (!pathResolutionMethodInfo.IsStatic)
			{
				try
				{
					// Passing true allows a non-public parameterless constructor.
					obj = (object)Activator.CreateInstance(pathProviderType, true);
				}
				catch (Exception ex)
				{
					TraceMe.TraceException((int)TraceDetail.Low, "KeyResolver.GetKeyValue", ex);
					ThrowHelper.ThrowException<KeyResolutionException>(resConfig.KeyResolver_MethodInvocationFailed, configRow.KeyName, configRow.ClassName, configRow.AssemblyName, pathResolutionMethodInfo.ToString(), ex.Message);
					throw;
				}
			}
			string keyInput = configRow.KeyName;
			// A one-parameter method receives the key name itself, so one method can serve several
			// keys.
			object[] methodInputs = (pathResolutionMethodInfo.GetParameters().Length == 1) ? new object[] { keyInput } : new object[] { };
			try
			{
				retVal = (pathResolutionMethodInfo.Invoke(obj, methodInputs) as string);
			}
			catch (TargetInvocationException pathMethodException)
			{
				TraceMe.TraceError((int)TraceDetail.Low, "KeyResolver.GetKeyValue", "Resolver KeyName: '" + configRow.KeyName + "': Type: '" + configRow.ClassName + "': Assembly '" + configRow.AssemblyName + "': Path resolution method '" + pathResolutionMethodInfo.ToString() + "'. Exception during method invocation: " + (pathMethodException.InnerException ?? pathMethodException).ToString());
				throw;
			}
			finally
			{
				// Runs in finally, so a COM-backed instance is released even when the call throws.
				if (obj != null && Marshal.IsComObject(obj))
					Marshal.ReleaseComObject(obj);
			}
			// A null or empty result is only traced, and it is still returned to the caller.
			if (String.IsNullOrEmpty(retVal))
			{
				TraceMe.TraceWarning((int)TraceDetail.Low, "KeyResolver.GetKeyValue", "Resolver KeyName: '" + configRow.KeyName + "': Type: '" + configRow.ClassName + "': Assembly '" + configRow.AssemblyName + "': Path resolution method '" + pathResolutionMethodInfo.ToString() + "' has returned null or empty path after path resolution.");
			}

			return retVal;
		}

		/// <summary>
		/// Returns null when the configuration file has no "Resolvers" section or its handler
		/// yields another type.
		/// </summary>
		public static KeyResolver GetKeyResolver()
		{
			KeyResolver serviceConfigurationSection;
			serviceConfigurationSection = ConfigurationManager.GetSection("Resolvers") as KeyResolver;
			return serviceConfigurationSection;
		}

		#endregion

		#region Public Methods


		/// <summary>
		/// Resolves any key in the input with its appropriate value registered in the current application's configuration file.
		/// </summary>
		/// <param name="input">String that needs to be fully resolved.</param>
		/// <returns>The input string with values of all the referenced keys substituted.</returns>
		public static string Resolve(string input)
		{
			TraceMe.Entry((int)TraceDetail.Medium, "KeyResolver.Resolve");
			try
			{
				ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(input), "input", resConfig.KeyResolver_FileOrFolderPathNullOrEmpty);
				// Matches text between percent signs made of letters, digits, separators or
				// symbols. The percent signs themselves are outside the match.
				Regex keyFetchingRegex = new Regex(KeyIdentificationPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
				Match currentMatch = keyFetchingRegex.Match(input);
				string retVal = input;
				// Cache
				DSResolvers resolvers = null;
				while (currentMatch != null && currentMatch.Success)
				{
					// The configuration is read only when the input holds at least one key. Input
					// without keys is returned as given and never touches the configuration.
					if (resolvers == null)
					{
						KeyResolver configSection = GetKeyResolver();
						if (configSection == null)
						{
							// The message names the configuration file that was searched, so it is
							// clear which file lacks the section.
							ThrowHelper.ThrowException<KeyResolutionException>(resConfig.KeyResolver_ConfigFileHasNoKeyResolversDefined, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
						}
						resolvers = configSection._resolverData;
					}
					string keyName = currentMatch.Value;
					var configRow = resolvers.ResolverInfo.FindByKeyName(keyName);
					if (configRow == null)
					{
						TraceMe.TraceError((int)TraceDetail.Low, "KeyResolver.Resolve", "'There is no key named'" + keyName + "' defined in app.Config file. Key names are case insensitive.");
						ThrowHelper.ThrowException<KeyResolutionException>(resConfig.KeyResolver_KeyNotDefined, keyName, keyName);
					}
					string keyValue = GetKeyValue(configRow);
					retVal = new Regex(string.Format(KeyPattern, Regex.Escape(keyName)), RegexOptions.IgnoreCase).Replace(retVal, keyValue);
					// The result is scanned again after each replacement, and the loop ends only
					// when no key pattern remains.
					currentMatch = keyFetchingRegex.Match(retVal);
				} // While
				return retVal;
			}
			catch (Exception e)
			{
				TraceMe.TraceException((int)TraceDetail.Low, "KeyResolver.Resolve", e);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceDetail.Medium, "KeyResolver.Resolve");
			}
		}

		/// <summary>
		/// Resolves only the one named key inside the input. A null dataset means the table is
		/// taken from the application configuration section.
		/// </summary>
		private static string ResolveKey(DSResolvers resolversDS, string keyName, string input)
		{
			TraceMe.Entry((int)TraceDetail.Medium, "KeyResolver.ResolveKey");
			try
			{
				ThrowHelper.ThrowIfNullOrEmpty(keyName, "keyName", resConfig.KeyResolver_ResolverNameNullOrEmpty);
				ThrowHelper.ThrowIfNullOrEmpty(input, "input", resConfig.KeyResolver_FileOrFolderPathNullOrEmpty);
				// Escaping makes the key name match literally. For example, key "a.b" matches only
				// "a.b", not "axb".
				string keyFetchingRegex = string.Format(KeyPattern, Regex.Escape(keyName));
				Regex keyFetchingRegexInstance = new Regex(keyFetchingRegex, RegexOptions.IgnoreCase | RegexOptions.Compiled);
				Match currentMatch = keyFetchingRegexInstance.Match(input);
				string retVal = input;
				if (currentMatch != null && currentMatch.Success)
				{
					// If it is cached, use the same instance.
					if (resolversDS == null)
					{
						KeyResolver configSection = GetKeyResolver();
						if (configSection == null)
						{
							ThrowHelper.ThrowException<KeyResolutionException>(resConfig.KeyResolver_ConfigFileHasNoKeyResolversDefined, AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
						}
						resolversDS = configSection._resolverData;
					}
					string keyNameToResolve = currentMatch.Value;
					// Lookup uses the requested key name; the matched text differs from it only in
					// case, because the regex ignores case.
					var configRow = resolversDS.ResolverInfo.FindByKeyName(keyName);
					if (configRow == null)
					{
						TraceMe.TraceError((int)TraceDetail.Low, "KeyResolver.ResolveKey", "': There is no pathkey named'" +
							keyNameToResolve + "' defined for this path resolver. Path keys are case sensitive. Please check the configuration file.");
						ThrowHelper.ThrowException<KeyResolutionException>(resConfig.KeyResolver_KeyNotDefined, keyName, keyNameToResolve);
					}
					string fullyResolvedValue = GetKeyValue(configRow);
					// Replaces every occurrence of this key in the input, and other keys stay as
					// they are.
					retVal = keyFetchingRegexInstance.Replace(input, fullyResolvedValue);
				}
				return retVal;
			}
			catch (Exception e)
			{
				TraceMe.TraceException((int)TraceDetail.Low, "KeyResolver.ResolveKey", e);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceDetail.Medium, "KeyResolver.ResolveKey");
			}
		}

		public string ResolveKey(string keyName, string input)
		{
			// Loads the table first, so the static overload receives a non-null dataset and skips
			// its own configuration lookup.
			GetKeyResolverDataSet();
			return ResolveKey(this._resolverData, keyName, input);
		}

		private DSResolvers GetKeyResolverDataSet()
		{
			// After the first load the table is cached, so later edits to the file or section are
			// not picked up by this instance.
			if (this._resolverData != null)
			{
				return this._resolverData;
			}
			// Without a file path, the table comes from the application configuration section. It
			// is copied so this instance never shares rows with the section object.
			if (String.IsNullOrEmpty(this._keyResolverConfigXmlPath))
			{
				return this._resolverData = GetKeyResolver()._resolverData.Copy() as DSResolvers;
			}
			// We need to merge the contents of XML within a DataSet for further processing.
			DataSet ds = new DataSet();
			using (FileStream fs = new FileStream(this._keyResolverConfigXmlPath, FileMode.Open, FileAccess.Read, FileShare.Read))
			using (XmlReader reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
			{
				// The schema is inferred from the file, so element names must match the
				// DSResolvers tables and columns for the merge to carry any data.
				ds.ReadXml(reader, XmlReadMode.InferSchema);
			}
			this._resolverData = new DSResolvers();
			// MissingSchemaAction.Ignore drops tables and columns from the file that DSResolvers
			// does not define, rather than adding them.
			this._resolverData.Merge(ds, false, MissingSchemaAction.Ignore);
			return this._resolverData;
		}
		#endregion

		#region IConfigurationSectionHandler Members
		/// <summary>
		/// Called by the configuration system for the "Resolvers" section. The handler keeps a copy
		/// of the table, and the returned clone gets a further copy, so callers never share the
		/// handler's rows.
		/// </summary>
		object IConfigurationSectionHandler.Create(object parent, object configContext, XmlNode section)
		{
			DSResolvers rds = GetRegisteredKeyResolvers(section);
			this._resolverData = (DSResolvers)rds.Copy();
			return this.Clone();
		}

		/// <summary>
		/// Lists key names in table row order. The list is empty when no ResolverInfo entries
		/// exist.
		/// </summary>
		public string[] GetAvailableKeys()
		{
			string traceDescription = "KeyResolver.GetAvailableKeys";
			TraceMe.Entry((int)TraceDetail.Low, traceDescription);
			try
			{
				var data = this.GetKeyResolverDataSet();
				string[] keyNames = data.ResolverInfo.OfType<DSResolvers.ResolverInfoRow>().Select(r => r.KeyName).ToArray();
				return keyNames;
			}
			catch (Exception e)
			{
				TraceMe.TraceException((int)TraceDetail.Low, traceDescription, e);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceDetail.Low, traceDescription);
			}
		}

		/// <summary>
		/// MemberwiseClone shares the path string, while the table is deep-copied so the clone and
		/// the original can be changed independently.
		/// </summary>
		public object Clone()
		{
			KeyResolver clone = this.MemberwiseClone() as KeyResolver;
			if (this._resolverData != null)
			{
				clone._resolverData = this._resolverData.Copy() as DSResolvers;
			}
			return clone;
		}

		/// <summary>
		/// Resolves a single key by name without any percent-sign text; an unknown key raises
		/// ArgumentException rather than KeyResolutionException.
		/// </summary>
		public string GetKeyValue(string keyName)
		{
			ThrowHelper.ThrowIfNullOrEmpty(keyName, "keyName", "Key name whose value needs to be obtained cannot be null or empty.");
			var resolvers = this.GetKeyResolverDataSet();
			var data = resolvers.ResolverInfo.FindByKeyName(keyName);
			ThrowHelper.ThrowArgumentExceptionIf(data == null, "keyName", "Key '{0}' whose value needs to be obtained is not defined in application configuration file.", keyName);
			return GetKeyValue(data);
		}
		#endregion
	}


	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class resConfig
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal resConfig()
		{
		}
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// The ResourceManager is created on first use and then reused for every lookup.
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.MassSpectrometry.Configuration.resConfig", typeof(resConfig).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				// A null culture makes ResourceManager use the current UI culture.
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		/// <summary>
		///   Looks up a localized string similar to Key resolver config file cannot have an empty 'Resolvers' config section..
		/// </summary>
		internal static string KeyResolver_ConfigFileHasNoKeyResolversDefined
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_ConfigFileHasNoKeyResolversDefined", resourceCulture);
			}
		}
		/// <summary>
		///   Looks up a localized string similar to Input cannot be null or empty..
		/// </summary>
		internal static string KeyResolver_FileOrFolderPathNullOrEmpty
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_FileOrFolderPathNullOrEmpty", resourceCulture);
			}
		}
		/// <summary>
		///   Looks up a localized string similar to Resolver '{0}': Type:'{1}' assembly '{2}'.  Please check the configuration file. 
		///  Key could have been specified in the configuration file at location:'{3}'.
		/// </summary>
		internal static string KeyResolver_KeyNotDefined
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_KeyNotDefined", resourceCulture);
			}
		}
		/// <summary>
		///   Looks up a localized string similar to (Resolver '{0}': Type:'{1}', Assembly:'{2}'): Resolver '{0}' failed to invoke method '{3}'. Reason: '{4}'.  Please check the configuration file. 
		///  Key could have been specified in the configuration file at location:'{5}'.
		/// </summary>
		internal static string KeyResolver_MethodInvocationFailed
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_MethodInvocationFailed", resourceCulture);
			}
		}
		/// <summary>
		///   Looks up a localized string similar to (Resolver '{0}': Type:'{1}' Assembly:'{2}'): Failed to find method '{3}' in type '{1}' found in Assembly '{2}'.  Please check the configuration file. 
		///  Key could have been specified in the configuration file at location:'{4}'.
		/// </summary>
		internal static string KeyResolver_MethodNotFound
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_MethodNotFound", resourceCulture);
			}
		}
		/// <summary>
		///   Looks up a localized string similar to (Resolver '{0}': Type:'{1}' Assembly:'{2}': Valid signature:get the value using method'&lt;XmlTypeNode&gt;.&lt;String|static String&gt;(String)'. However resolver '{0}' is configured with method '{3}'.  Please check the configuration file. 
		///  Key could have been specified in the configuration file at location:'{4}'.
		/// </summary>
		internal static string KeyResolver_MethodSignatureInvalid
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_MethodSignatureInvalid", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Value resolver of type '{0}' defined in '{1}' not found in directory '{2}'.  Please check the configuration file. 
		///  Key could have been specified in the configuration file at location:'{3}'.
		/// </summary>
		internal static string KeyResolver_NotFound
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_NotFound", resourceCulture);
			}
		}
		/// <summary>
		///   Looks up a localized string similar to KeyName value configured in application configuration file cannot be null or empty.
		/// </summary>
		internal static string KeyResolver_ResolverNameNullOrEmpty
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_ResolverNameNullOrEmpty", resourceCulture);
			}
		}
		/// <summary>
		///   Looks up a localized string similar to (Resolver '{0}': Signature type :'{1}' in Assembly:'{2}'): Failed to find configured type in the given assembly. Inner Exception: '{3}'.  Please check the configuration file. 
		///  Key could have been specified in the configuration file at location:'{4}'.
		/// </summary>
		internal static string KeyResolver_TypeNotFound
		{
			get
			{
				return ResourceManager.GetString("KeyResolver_TypeNotFound", resourceCulture);
			}
		}
	}
}
