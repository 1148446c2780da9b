using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using System.Reflection;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyExceptionHandler;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoySystemNames;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    [ComVisible(true)
    , Guid("CA8DADC1-85D2-4de2-A10A-D5C1CCDB572B")
    , ClassInterface(ClassInterfaceType.None)
    , ProgId("PelriBex.PelriBex")
    ]
    public partial class PelriBex : IPelriBex
    {
        #region Constructor
        public PelriBex()
        {
#if _DEBUG
            if (System.Diagnostics.Debugger.IsAttached == true)
                System.Diagnostics.Debugger.Break();
#endif
        }
        #endregion

        #region Public Methods

        public string GetAcqHome()
        {
            return Utilities.GetDirectoryPath(Globals.MASSHUNTER_WORKSTATION_ACQ, Globals.INSTALL_HOME);
        }
        public string GetDefaultAcqDataPath()
        {
            string appDataPath = Path.Combine(GetAcqHome(), GlobalConstants.AGTVOY_SYS_DATA_DIR);

            if (!Directory.Exists(appDataPath))
            {
                Directory.CreateDirectory(appDataPath);
            }
            return appDataPath;
        }
        public string GetAcqHelpFile()
        {
            XmlDocument xmlFile = new XmlDocument();

            string installHome = GetAcqHome();

            if (string.IsNullOrEmpty(installHome))
            {
                return null;
            }

            string appConfigPath = installHome + Globals.CONFIGURATION_FOLDER + Globals.APPLICATION_CONFIGURATION_FILE;

            xmlFile.Load(appConfigPath);

            XmlNode ApplicationNode = xmlFile.SelectSingleNode(Globals.KEY_NAME);
            XmlNodeList helpFilenodes = ApplicationNode.SelectNodes(Globals.HELP_FILE);

            return installHome + helpFilenodes.Item(0).InnerText;
        }
        public string GetCustomerHome()
        {
            return Utilities.GetDirectoryPath(Globals.MASSHUNTER_WORKSTATION_ACQ, Globals.CUSTOMER_HOME);
        }
        public string GetDefaultReportOutputFolder()
        {
            string customerHome = GetCustomerHome();

            return customerHome + Globals.REPORTOUTPUTFOLDER + Globals.DEFAULT_FOLDER;
        }
        public string GetSchemasFolder()
        {
            string installFolder = GetAcqHome();

            if (!string.IsNullOrEmpty(installFolder))
            {
                string schemasFolder = installFolder + Globals.CONFIGURATION_FOLDER + Globals.SCHEMAFOLDER;

                return schemasFolder;
            }
            else
            {
                return null;
            }
        }
        public string GetSchemasDefaultFolder()
        {
            string installFolder = GetAcqHome();

            string defaultFolder = installFolder + Globals.CONFIGURATION_FOLDER +
                                   Globals.SCHEMAFOLDER + Globals.DEFAULT_FOLDER;
            return defaultFolder;
        }
        public string GetSchemasCoreFolder()
        {
            string installFolder = GetAcqHome();

            string defaultFolder = installFolder + Globals.CONFIGURATION_FOLDER +
                                   Globals.SCHEMAFOLDER + Globals.CORE_FOLDER;
            return defaultFolder;
        }
        public bool IsComplianceOn()
        {
            return Convert.ToBoolean(Utilities.GetDataByValue(Globals.MASSHUNTER_WORKSTATION_ACQ, Globals.COMPLIANCE_ON));
        }
        public bool IsComplianceSupported()
        {
            return Convert.ToBoolean(Utilities.GetDataByValue(Globals.MASSHUNTER_WORKSTATION_ACQ, Globals.COMPLIANCE_SUPPORTED));
        }
        public string GetMSTechnique()
        {
            return (string)Utilities.GetDataByValue(Globals.MASSHUNTER_WORKSTATION_ACQ, Globals.MSTechniqueKey);
        }
        public void DeleteApplicationKeys(string filePath, string[] sKeys)
        {
            XmlDocument xmlFile = new XmlDocument();
            XmlNode AppNode;

            if (!File.Exists(filePath))
            {
                return;
            }
            xmlFile.Load(filePath);

            XmlNode AppSettingsNode = GetAppSettingsNode(xmlFile);

            if (sKeys != null)
            {
                foreach (string key in sKeys)
                {
                    string keyAttribute = String.Format("//add[@key='{0}']", key);

                    AppNode = AppSettingsNode.SelectSingleNode(keyAttribute);

                    if (AppNode != null)
                    {
                        AppSettingsNode.RemoveChild(AppNode);
                    }
                }
            }
            if (AppSettingsNode.ChildNodes.Count == 0)
            {
                xmlFile.ChildNodes[1].RemoveChild(AppSettingsNode);
            }
            xmlFile.Save(filePath);
        }
        public string[] ReadApplicationKeys(string filePath, string[] keys)
        {
            Int32 index = 0, indexCounter = 0;
            string[] sValues = null;
            XmlDocument xmlFile = new XmlDocument();

            if (!File.Exists(filePath))
            {
                return sValues;
            }

            xmlFile.Load(filePath);

            XmlNode AppSettingsNode = GetAppSettingsNode(xmlFile);

            if (keys != null)
            {
                sValues = new string[keys.Length];

                foreach (string key in keys)
                {
                    string keyAttribute = String.Format("//add[@key='{0}']", key);

                    XmlNode AppNode = AppSettingsNode.SelectSingleNode(keyAttribute);

                    if (AppNode != null)
                    {
                        sValues[index] = AppNode.Attributes[1].Value;
                    }
                    else
                    {
                        sValues[index] = Globals.REGISTRY_DEFAULT_VALUE;
                    }
                    index++;
                }
            }
            else if (AppSettingsNode.ChildNodes.Cast<XmlNode>().Any())
            {
                sValues = new string[AppSettingsNode.ChildNodes.Count];
                foreach (XmlNode AppNode in AppSettingsNode.ChildNodes)
                {
                    sValues[indexCounter] = AppNode.Attributes[0].Value + '=' + AppNode.Attributes[1].Value;
                    indexCounter++;
                }
            }
            return sValues;
        }
        public void WriteApplicationKeys(string filePath, string[] sKeys, string[] sValues)
        {
            string keyAttribute;
            XmlNode AppSettingsNode;
            XmlElement AppSettings;

            if (sKeys == null || sValues == null || sKeys.Length != sValues.Length)
            {
                return;
            }
            int index = 0;

            XmlDocument xmlFile = new XmlDocument();
            XmlNode AppKeyXmlNode;
            XmlNode AppNode;

            if (File.Exists(filePath))
            {
                xmlFile.Load(filePath);
                AppSettingsNode = GetAppSettingsNode(xmlFile);
                foreach (string key in sKeys)
                {
                    keyAttribute = String.Format("//add[@key='{0}']", key);

                    AppNode = AppSettingsNode.SelectSingleNode(keyAttribute);

                    if (AppNode != null)
                    {
                        AppNode.Attributes[1].Value = sValues[index];
                    }
                    else
                    {
                        AppKeyXmlNode = xmlFile.CreateNode(XmlNodeType.Element, "", "add", "");
                        XmlAttribute attribKey = xmlFile.CreateAttribute(Globals.KEY);
                        attribKey.Value = key;
                        AppKeyXmlNode.Attributes.Append(attribKey);

                        XmlAttribute attribValue = xmlFile.CreateAttribute(Globals.VALUE);
                        attribValue.Value = sValues[index];
                        AppKeyXmlNode.Attributes.Append(attribValue);
                        AppSettingsNode.AppendChild(AppKeyXmlNode);
                    }
                    index++;
                }
            }
            else
            {
                XmlNode VersionNode = xmlFile.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlFile.AppendChild(VersionNode);
                AppSettings = xmlFile.CreateElement(Globals.APPLICATION_KEYS);
                xmlFile.AppendChild(AppSettings);
                AppSettingsNode = xmlFile.CreateElement(string.Empty, "AppSettings", string.Empty);
                AppSettings.AppendChild(AppSettingsNode);

                foreach (string key in sKeys)
                {
                    AppKeyXmlNode = xmlFile.CreateNode(XmlNodeType.Element, "", "add", "");

                    XmlAttribute attribKey = xmlFile.CreateAttribute(Globals.KEY);
                    attribKey.Value = key;
                    AppKeyXmlNode.Attributes.Append(attribKey);

                    XmlAttribute attribValue = xmlFile.CreateAttribute(Globals.VALUE);
                    attribValue.Value = sValues[index];
                    AppKeyXmlNode.Attributes.Append(attribValue);

                    AppSettingsNode.AppendChild(AppKeyXmlNode);
                    index++;
                }
            }

            xmlFile.Save(filePath);

        }
        public long GetPID()
        {
            System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();
            return process.Id;
        }
        public bool GetOperationMode(string operationMode)
        {
            string licenseFilePath = Assembly.GetEntryAssembly().Location;
            string licenseFileName = Path.GetFileNameWithoutExtension(licenseFilePath) + ".xml";
            string licenseFileFullPath = Path.GetDirectoryName(licenseFilePath) + "\\" + licenseFileName;
            if (File.Exists(licenseFileFullPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(licenseFileFullPath);
                string xPath = String.Format("LicenseFile/ACQUISITION/{0}", operationMode);
                XmlNode node = doc.SelectSingleNode(xPath);
                if (node != null && node.FirstChild != null)
                {
                    string nodeValue = node.FirstChild.Value;
                    if (XmlConvert.ToBoolean(nodeValue) == true)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
        public bool IsVoyagerMethod(string methodPath)
        {

            if (File.Exists(methodPath))
            {
                if (string.Compare(Path.GetFileName(Path.GetDirectoryName(methodPath)), GlobalConstants.AGTVOY_SYS_METHODS_DIR.Split('\\')[0], true) == 0)
                {
                    return true;
                }
                else
                {
                    string infoFile = Path.Combine(Path.GetDirectoryName(methodPath), GlobalConstants.AGTVOY_SYS_METHOD_INFORMATION_FILE);

                    if (File.Exists(infoFile) &&
                        string.Compare(Path.GetFileName(methodPath), GlobalConstants.AGTVOY_SYS_DEFAULT_METHOD.Split('\\')[1], true) == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }
        /// <example> This sample shows how to call the <see cref="GetDefaultMethodPath"/> method.
        /// <code>
        ///public string GetDefaultMethodPath();
        /// </code>
        /// </example>
        public string GetDefaultMethodPath()
        {
            return Path.Combine(this.GetAcqHome(), GlobalConstants.AGTVOY_SYS_DEFAULT_METHOD);
        }

        /// <example> This sample shows how to call the <see cref="GetRegistryKeyValueData"/> method.
        /// <code>
        ///public object GetRegistryKeyValueData(string keyPath, string value);
        /// </code>
        /// </example>
        public object GetRegistryKeyValueData(String keyPath, String value)
        {
            object retValue; 
            try
            {
                retValue = Utilities.GetDataByValue(keyPath, value, RegistryCallOptions.USE_LOCALMACHINE_ONLY); 
            }
            catch(Exception e)
            {
                TallalorVoyErrorHandler.HandleException(e);
                retValue = null;
            }
            return retValue;
        }

        /// <example> This sample shows how to call the <see cref="GetRegistryKeyValueDataEx"/> method.
        /// <code>
        ///public object GetRegistryKeyValueDataEx(string keyPath, string value, RegistryCallOptions regCalOpt);
        /// </code>
        /// </example>
        public object GetRegistryKeyValueDataEx(String keyPath, String value, RegistryCallOptions regCalOpt)
        {
            object retValue;
            try
            {
                retValue = Utilities.GetDataByValue(keyPath, value, regCalOpt);
            }
            catch (Exception e)
            {
                TallalorVoyErrorHandler.HandleException(e);
                retValue = null;
            }
            return retValue;
        }

        public string GetConfiguredMSModelNo()
        {
            return (string) Utilities.GetDataByValue(Globals.MASSHUNTER_WORKSTATION_ACQ, Globals.MSModelKey);
        }

        public System.Drawing.Image GetImage(string fileName)
        {
            string acqHome = GetAcqHome();
            if(string.IsNullOrEmpty(acqHome))
            {
                return null;
            }
            string imageFolder = Path.Combine(acqHome, Globals.BACKSLASH);
            imageFolder = Path.Combine(imageFolder, Globals.IMAGES_PATH);
            string imagePath = Path.Combine(imageFolder,fileName);
            if(!File.Exists(imagePath))
            {
                return null;
            }
            System.Drawing.Image image = System.Drawing.Image.FromFile(imagePath);
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(image);
            return bitmap;
        }

        public string GetQuantHome()
        {
            return Utilities.GetDataByValue(Globals.QuantRegPath, Globals.QuantHome).ToString();
        }


        #endregion

        #region Methods

        /// <example> This sample shows how to call the <see cref="GetValueFromXmlString"/> method.
        /// <code>
        /// public void GetValueFromXmlString(string XmlString, string Key, out string Value);
        /// </code>
        /// </example>
        public void GetValueFromXmlString(string XmlString, string Key, out string Value)
        {
            Value = null;
            if (Key == null || XmlString == null || Key.Length == 0 || XmlString.Length == 0)
            {
                return;
            }

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(XmlString);
                foreach (XmlNode node in xmlDocument.ChildNodes)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if(childNode.Attributes["Key"].InnerXml == Key)
                        {
                            Value = childNode.Attributes["Value"].InnerXml;
                        }
                    }
                }
        }

        /// <example> This sample shows how to call the <see cref="GetValueFromXmlFile"/> method.
        /// <code>
        /// public void GetValueFromXmlFile(string XmlFilePath, string Key, out string Value);
        /// </code>
        /// </example>
        public void GetValueFromXmlFile(string XmlFilePath, string Key, out string Value)
        {
            Value = null;
            if (Key == null || XmlFilePath == null || Key.Length == 0 || XmlFilePath.Length == 0)
            {
                return;
            }

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(XmlFilePath);
            foreach (XmlNode node in xmlDocument.ChildNodes)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Attributes["Key"].InnerXml == Key)
                    {
                        Value = childNode.Attributes["Value"].InnerXml;
                    }
                }
            }
        }

        public void CreateHelpXml(Control parentControl, string helpXmlPath)
        {
            XmlDocument document = new XmlDocument();
            XmlElement parentElement = document.CreateElement(Globals.STR_DIALOG_NODE);

            XmlAttribute nameAttribute = GetNewAttribute(Globals.STR_NAME_NODE, parentControl.Name, document);
            parentElement.SetAttributeNode(nameAttribute);

            AssignHelpIds(parentControl, parentElement, null);
            SetXmlContents(document, parentElement, helpXmlPath);
        }

        public Dictionary<Control, string> AssignHelpIds(Control parentControl, XmlElement parentElement, HelpEventHandler helpFunction)
        {
            Dictionary<Control, string> dict = new Dictionary<Control, string>();

            foreach (Control child in parentControl.Controls)
            {
                if (child is GroupBox || child is Panel || child is TabControl || child is TabPage || child is SplitContainer ||
                    child is SplitterPanel)
                {
                    XmlElement childElement;
                    if (child is Panel)
                    {
                        childElement = parentElement.OwnerDocument.CreateElement(Globals.STR_PANE);
                    }
                    else
                    {
                        childElement = parentElement.OwnerDocument.CreateElement(child.GetType().Name);
                    }
                    parentElement.AppendChild(childElement);

                    XmlAttribute nameAttribute = GetNewAttribute(Globals.STR_NAME_NODE, child.Name, parentElement.OwnerDocument);
                    childElement.SetAttributeNode(nameAttribute);

                    dict.AddRange(AssignHelpIds(child, childElement, helpFunction));
                }
                else if (!(child is Label || child is NumericUpDown || child is PictureBox || child is Label || child is LinkLabel))
                {
                    XmlElement childElement;

                    childElement = parentElement.OwnerDocument.CreateElement(Globals.STR_CHILDCONTROL_NODE);
                    parentElement.AppendChild(childElement);

                    XmlAttribute nameAttribute = GetNewAttribute(Globals.STR_NAME_NODE, child.Name, parentElement.OwnerDocument);
                    childElement.SetAttributeNode(nameAttribute);

                    if (child.HasChildren)
                    {
                        dict.AddRange(AssignHelpIds(child, childElement, helpFunction));
                    }
                    else
                    {
                        dict.Add(child, null);
                    }
                }
            }

            return dict;
        }

        private XmlAttribute GetNewAttribute(string htmlAttributeName, string value, XmlDocument document)
        {
            XmlAttribute attribute = document.CreateAttribute(htmlAttributeName);

            attribute.Value = value;

            return attribute;
        }

        private XmlNode GetAppSettingsNode(XmlDocument xmlFile)
        {
            XmlNode node = xmlFile.ChildNodes[1].ChildNodes[0];
            if (node == null)
            {
                node = xmlFile.CreateElement(string.Empty, "AppSettings", string.Empty);
                xmlFile.ChildNodes[1].AppendChild(node);
            }
            return node;
        }

        private void SetXmlContents(XmlDocument document, XmlElement parentElement,
                                   string helpXmlPath)
        {
            using (StreamWriter textWriter = new StreamWriter(helpXmlPath, false))
            {
                StringBuilder stringBuilder = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                {
                    document.AppendChild(parentElement);
                    parentElement.WriteTo(xmlWriter);
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
            }
        }

        #endregion

    }
}
