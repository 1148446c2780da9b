using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    /// <summary>
    /// COM-visible contract for the shared helper. Its Guid equals the implementing class's Guid,
    /// so COM registration depends on both staying as they are.
    /// </summary>
    [ComVisible(true)
    ,Guid("CA8DADC1-85D2-4de2-A10A-D5C1CCDB572B")]
    public interface IPelriBex
    {
        /// <summary>
        /// Install folder read from the Acq registry key's "Home" value. The other paths are built
        /// by appending to it, so it is expected to end in a backslash.
        /// </summary>
        string GetAcqHome();      
        /// <summary>
        /// Creates the data folder if it is absent, so it can write to disk.
        /// </summary>
        string GetDefaultAcqDataPath();      
        /// <summary>
        /// Returns null when no install home is registered. Throws if the config file or its
        /// HelpFile node is missing.
        /// </summary>
        string GetAcqHelpFile();

        /// <summary>
        /// CustomerHome registry value, the root for report output folders.
        /// </summary>
        string GetCustomerHome();
        /// <summary>
        /// The customer home is concatenated directly, so it must end in a backslash.
        /// </summary>
        string GetDefaultReportOutputFolder();
        /// <summary>
        /// Unlike the Default and Core variants, this returns null when no install home is set.
        /// </summary>
        string GetSchemasFolder();
        string GetSchemasDefaultFolder();
        string GetSchemasCoreFolder();

        /// <summary>
        /// Throws if the registry value cannot be converted to a boolean.
        /// </summary>
        bool IsComplianceOn();

        /// <summary>
        /// With keys, returns one entry per key in the same order, using "NothingFound" where a key
        /// is absent. Without keys, returns "key=value" for every entry. Returns null if the file
        /// does not exist.
        /// </summary>
        string[] ReadApplicationKeys(string filePath, string[] keys);
        /// <summary>
        /// Does nothing when the arrays are null or differ in length. Existing keys are
        /// overwritten, new ones appended, and the file is created with an
        /// Application_Keys/AppSettings root if absent.
        /// </summary>
        void WriteApplicationKeys(string filePath, string[] sKeys, string[] sValues);
        /// <summary>
        /// Also removes the AppSettings node once it becomes empty.
        /// </summary>
        void DeleteApplicationKeys(string filePath, string[] sKeys);
        /// <summary>
        /// Gets the current Process id
        /// </summary>
        /// <returns>integer representing current acqui process id</returns>
        long GetPID();
        /// <summary>
        /// Checks operation mode
        /// </summary>
        /// <returns>Reads the operation mode from the license file.</returns>
        bool GetOperationMode(string operationMode);

        /// Gets the value corresponding to the Key from the XML string.
        /// <param name="XmlString">XML in which the Key has to be searched</param>
        /// <param name="Key">Key to be search</param>
        /// <param name="Value">output value corresponding to the key</param>
        /// <value>None</value>
        void GetValueFromXmlString(string XmlString, string Key, out string Value);

        /// Gets the value corresponding to the Key from the XML file path supplied.
        /// <param name="XmlFilePath">Path of the XML file</param>
        /// <param name="Key">Key to be search</param>
        /// <param name="Value">output value corresponding to the key</param>
        /// <value>None</value>
        void GetValueFromXmlFile(string XmlFilePath, string Key, out string Value);

        // To dump out a source (parent) control with all children controls & their IDs into a file
        void CreateHelpXml(Control parentControl, string helpXmlPath);

        // To enable F1 for all children controls. Assigns IDs to controls that have non-empty IDs. 
        // Function gets called upon F1 click with resp help ID
        Dictionary<Control, string> AssignHelpIds(Control parentControl, XmlElement parentElement, HelpEventHandler helpFunction);

        /// <summary>This method is used to check whether the method selected is a Voyager method or not.
        /// This method tells whether the method is a Voyager method.
        /// </summary>
        /// <param name="methodPath">Method path for which you need the check</param>
        /// <returns>If the method is voyager method will return true else return false</returns>
        /// <example> This sample shows how to call the <see cref="IPelriBex.IsVoyagerMethod"/> method.
        /// <code>
        ///bool IsVoyagerMethod(string methodPath);
        /// </code>
        /// </example>
        bool IsVoyagerMethod(string methodPath);

        /// <summary>This method gets the configured MS technique name.
        /// </summary>
        /// <value>MS technique name</value>
        string GetMSTechnique();

        /// <summary>This method is used to get the default method path.
        /// </summary>
        /// <returns>The default method path</returns>
        /// <example> This sample shows how to call the <see cref="IPelriBex.GetDefaultMethodPath"/> method.
        /// <code>
        ///public string GetDefaultMethodPath();
        /// </code>
        /// </example>
        string GetDefaultMethodPath();

        /// <summary>This method is used to determine if security is supported.
        /// <para>
        /// This method tells us whether some security elements are supported 
        /// in this software build.  Security may be supported but turned off.
        /// </para>
        /// </summary>
        /// <returns>True when the security elements are supported otherwise False</returns>
        /// <example> This sample shows how to call the <see cref="IPelriBex.IsComplianceSupported"/> method.
        /// <code>
        ///public bool IsComplianceSupported();
        /// </code>
        /// </example>
        bool IsComplianceSupported();

        /// <summary>This method is used to get the data from registry.
        /// <para>
        /// This method gives us the registry key values for the 
        /// registry data type string, int and binary.
        /// </para>
        /// </summary>
        /// <returns>The registry key values determined from the input</returns>
        /// <param name="keyPath">Defines the parameter that is key path</param>
        /// <param name="value">Defines the parameter that is a value in the registry key</param>
        /// <example> This sample shows how to call the <see cref="IPelriBex.GetRegistryKeyValueData"/> method.
        /// <code>
        ///public object GetRegistryKeyValueData(string keyPath, string value);
        /// </code>
        /// </example>
        object GetRegistryKeyValueData(string keyPath, string value);

        /// <summary>This method is used to get the data from registry.
        /// <para>
        /// This method gives us the registry key values for the 
        /// registry data type string, int and binary.
        /// </para>
        /// </summary>
        /// <returns>The registry key values determined from the input</returns>
        /// <param name="keyPath">Defines the parameter that is key path</param>
        /// <param name="value">Defines the parameter that is a value in the registry key</param>
        /// <param name="regCalOpt">Defines the parameter that is path where to search for MasshunterBaseKey</param>
        /// <example> This sample shows how to call the <see cref="IPelriBex.GetRegistryKeyValueDataEx"/> method.
        /// <code>
        ///public object GetRegistryKeyValueDataEx(string keyPath, string value, RegistryCallOptions regCalOpt);
        /// </code>
        /// </example>
        object GetRegistryKeyValueDataEx(string keyPath, string value, PelriBex.RegistryCallOptions regCalOpt);

        /// <summary>
        /// Cast to string, so a registry value of another type throws.
        /// </summary>
        string GetConfiguredMSModelNo();
        
        /// <summary>
        /// Returns a Bitmap copy of the file in the install Images folder, or null if it is absent.
        /// </summary>
        System.Drawing.Image GetImage(string fileName);


        /// <summary>
        /// Throws when the Quant Home value is missing, because ToString is called on the result.
        /// </summary>
        string GetQuantHome();

    }
}
