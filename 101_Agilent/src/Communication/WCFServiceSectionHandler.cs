using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using Agilent.DataStore;

namespace Agilent.Communication
{
	/// <summary>
	/// Reads the custom configuration Section WCFServiceProviders in the applicaiton Configuration file and converts it into a DataSet.
	/// </summary>
	public class WCFServiceSectionHandler : IConfigurationSectionHandler
	{
		#region IConfigurationSectionHandler Members

		/// <summary>
		/// Creates a dataset of registered WCF service providers from config.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="configContext">Configuration context.</param>
		/// <param name="section">Section node</param>
		/// <returns>
		/// DataSet containing registered WCF service providers.
		/// </returns>
		public object Create(object parent, object configContext, XmlNode section)
		{
			// The whole section element, including its own tag, is handed over as text so it can
			// be read as XML into a DataSet.
			return GetRegisteredWCFServiceProviders(section.OuterXml);
		}

		#endregion IConfigurationSectionHandler Members

		#region Private Methods

		/// <summary>
		/// Gets a DataSet of registered WCF service providers from a XmlString containing information regarding them.
		/// </summary>
		/// <param name="xmlString">XmlString containing information regarding registered WCF service providers.</param>
		/// <returns>DataSet containing registered WCF service providers.</returns>
		/// <exception cref="DataStoreException">Thrown if one or more errors are encountered while processing input XML.</exception>
		private static DSWCFServiceProviders GetRegisteredWCFServiceProviders(string xmlString)
		{
			DSWCFServiceProviders dsWCFServiceProviders = new DSWCFServiceProviders();

			// Settings match the typed DataSet used elsewhere, so names compare case-sensitively
			// and culture-independently.
			dsWCFServiceProviders.CaseSensitive = true;
			dsWCFServiceProviders.EnforceConstraints = true;
			dsWCFServiceProviders.RemotingFormat = SerializationFormat.Binary;
			dsWCFServiceProviders.SchemaSerializationMode = SchemaSerializationMode.ExcludeSchema;
			dsWCFServiceProviders.Locale = CultureInfo.InvariantCulture;

			using (StringReader textReader = new StringReader(xmlString))
			{
				try
				{
					// Read into an untyped DataSet first; with MissingSchemaAction.Ignore the
					// merge keeps only tables and columns the typed schema already knows.
					DataSet dsTemp = new DataSet();
					dsTemp.ReadXml(textReader);
					// Locales must match before merging, otherwise Merge rejects the source
					// DataSet.
					dsTemp.Locale = dsWCFServiceProviders.Locale;

					dsWCFServiceProviders.Merge(dsTemp, false, MissingSchemaAction.Ignore);
				}
				catch (ConstraintException e)
				{
					// Duplicate or invalid entries break a constraint of the typed DataSet and are
					// reported as a configuration error.
					ThrowHelper.ThrowDataStoreException(e, "Invalid configuration file. Please check whether it has some errorneous entries.");
				}
			}

			return dsWCFServiceProviders;
		}

		#endregion Private Methods

		#region Internal Methods

		/// <summary>
		/// Gets <see cref="DSWCFServiceProviders"/> from the config disregarding any validations if performed elsewhere.
		/// </summary>
		/// <returns>Returns the config settings.</returns>
		internal static DSWCFServiceProviders GetServiceProvidersFromConfig()
		{
			// Returns null when the section is absent or is not handled by this class.
			DSWCFServiceProviders settings = ConfigurationManager.GetSection("WCFServiceProviders") as DSWCFServiceProviders;
			return settings;
		}

		#endregion Internal Methods
	}
}
