using System.Configuration;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Data;

namespace Agilent.DataStore
{
    /// <summary>
    /// The datastore provider configuration section handler.
    /// This section is used to specify the list of data store providers. Each data store provider is represented 
    /// using an add element, which contains the name of the data store provider 
    /// and the .NET assembly qualified name of the provider class's CreateStore method.
    /// </summary>
    public class DataStoreProvidersSection:IConfigurationSectionHandler
    {
        /// <summary>
        /// Instantiates a new instance of the DataStoreProvidersSection class.
        /// </summary>
        public DataStoreProvidersSection()
        {
        }

        /// <summary>
        /// Gets the collection of data store providers configured in the configuration file.
        /// </summary>
        /// <param name="xmlString">The datasource configuration section content.</param>
        /// <returns>Dataset instance containing data store provider information.</returns>
        private static DSStoreProviders GetRegisteredStoreProviders(string xmlString)
        {
            // The typed dataset is set to case-sensitive and constraint-enforcing before the
            // merge, so duplicate or conflicting provider rows fail as constraint errors.
            DSStoreProviders dataStoreConfigSection = new DSStoreProviders();

            //enforce the case sensitiveness of the datasource providers list
            dataStoreConfigSection.CaseSensitive = true;

            //enforce the constraint in the datasource providers list
            dataStoreConfigSection.EnforceConstraints = true;

            //set the remoting format to binary
            dataStoreConfigSection.RemotingFormat = SerializationFormat.Binary;

            //set the schema xml serialization mode to exclude schema
            dataStoreConfigSection.SchemaSerializationMode = SchemaSerializationMode.ExcludeSchema;

            //set the local to invariant culture
            dataStoreConfigSection.Locale = CultureInfo.InvariantCulture;

            using (StringReader readerDataStoreConfigSection = new StringReader(xmlString))
            {
                try
                {
                    //use dataset readXml, to load the dataset from the configuration section
                    DataSet storeConfigDataset = new DataSet();

                    //load the data in configuration section to the dataset
                    storeConfigDataset.ReadXml(readerDataStoreConfigSection);

                    //set the locale of the configuration dataset to same as config file instance
                    storeConfigDataset.Locale = dataStoreConfigSection.Locale;

                    //merge the schema of configuration dataset with the datasource providers list
                    dataStoreConfigSection.Merge(storeConfigDataset, false, MissingSchemaAction.Ignore);
                }
                catch (ConstraintException exp)
                {
                    // Only constraint violations are reported as a data store error; XML parse
                    // errors and other exceptions go to the caller unwrapped.
                    ThrowHelper.ThrowDataStoreException(exp, "Invalid configuration file. Please check whether it has some errorneous entries.");
                }
            }

            return dataStoreConfigSection;
        }

        /// <summary>
        /// Creates the specified section content by inflating it.
        /// </summary>
        /// <param name="parent">The parent configuration section.</param>
        /// <param name="configContext">Additional context, unused in this case.</param>
        /// <param name="section">The XML node for datasource provider configuration section
        /// , containing the different data store providers.</param>
        /// <returns>
        /// A dataset representing the datasource provider configuration.</returns>
        public object Create(object parent, object configContext, System.Xml.XmlNode section)
        {
            // OuterXml keeps the section element itself, so the root element read by ReadXml is
            // the section tag; the parent section is not merged in.
            return GetRegisteredStoreProviders(section.OuterXml);
        }
    }
}
