namespace Agilent.MassSpectrometry.Reporting.XmlTransform {
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM clients bind to this Guid with IRdlXmlTrasformationDataProvider as the default
    /// interface.
    /// </summary>
    [Guid("ADA9E5C3-42A0-4b7c-9C9A-4E33977B35F7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IRdlXmlTrasformationDataProvider))]
    [ComVisible(true)]

    /// <summary>
    /// 
    /// <para>[Arg] ConfigXmlPath: specifies config xml file path [Read/Mandt] </para>
    /// <para>[Arg] InputXmlPath:  specifies input xml path (de-facto source xml)[Read/Mandt] </para>
    /// <para>[Arg] OutPutXmlPath: specifies output xml path (result of transformation) [Read/Mandt] </para>
    /// 
    /// </summary>
    /// <seealso cref="Agilent.MassSpectrometry.Reporting.XmlTransform.IRdlXmlTrasformationDataProvider" />
    public class RdlXmlTrasformationDataProvider : IRdlXmlTrasformationDataProvider {
        /// <summary>
        /// Config and input paths are never null or empty once constructed; output and temp paths
        /// may be null.
        /// </summary>
        private string _configXmlFilePath;
        private string _inputXmlFilePath;
        private string _outPutXmlFilePath;
        private string _tempFolderPath;

        /// <exception cref="ArgumentException" />
        public RdlXmlTrasformationDataProvider(string configXmlFilePath, string inputXmlFilePath) : this(configXmlFilePath, inputXmlFilePath, null, null) { }

        /// <exception cref="ArgumentException" />
        public RdlXmlTrasformationDataProvider(string configXmlFilePath, string inputXmlFilePath, string outputXmlFilePath) : this(configXmlFilePath, inputXmlFilePath, outputXmlFilePath, null) {
            // Runs after the four-argument constructor has finished, so config and input are
            // checked before the output path.
            if (string.IsNullOrEmpty(outputXmlFilePath)) {
                throw new ArgumentException(String.Empty, "outputXmlFilePath");
            }
        }

        /// <exception cref="ArgumentException" />
        /// <param name="configXmlFilePath">(READ/SET) config xml file path</param>
        /// <param name="inputXmlFilePath">(READ/SET) input (source) xml (de-facto source xml) file path</param>
        /// <param name="outputXmlFilePath">(READ/SET) output xml file path</param>
        /// <param name="tempFolderPath">(READ/SET) path to temporary folder</param>
        public RdlXmlTrasformationDataProvider(string configXmlFilePath, string inputXmlFilePath, string outputXmlFilePath, string tempFolderPath) {
            // The exception carries only the parameter name; the message is empty.
            if (string.IsNullOrEmpty(configXmlFilePath)) {
                throw new ArgumentException(String.Empty, "configXmlFilePath");
            }
            if (string.IsNullOrEmpty(inputXmlFilePath)) {
                throw new ArgumentException(String.Empty, "inputXmlFilePath");
            }

            _configXmlFilePath = configXmlFilePath;
            _inputXmlFilePath = inputXmlFilePath;
            _outPutXmlFilePath = outputXmlFilePath;
            _tempFolderPath = tempFolderPath;
        }

        public string GetConfigXmlPath() {
            return _configXmlFilePath;
        }

        public string GetInputXmlPath() {
            return _inputXmlFilePath;
        }

        public string GetOutputXmlPath() {
            return _outPutXmlFilePath;
        }


        /// <summary>
        /// Returns the temporary folder path, falling back to a default one when none was set.
        /// </summary>
        public string GetTempFolderPath() {
            // A fallback temp folder is stored when none was set; the folder is created when
            // missing.
            if (string.IsNullOrEmpty(_tempFolderPath)) {
                var tempPath = Utility.GetDefaultTempPath();
                // The result is cached in the field, so later calls return the same folder without
                // touching the default path again.
                _tempFolderPath = Path.Combine(tempPath, "ConfigXmlDataProvider");
            }
            if (!Directory.Exists(_tempFolderPath)) {
                Directory.CreateDirectory(_tempFolderPath);
            }
            return _tempFolderPath;
        }

        public override string ToString() {
            // The constructors reject an empty config path, so the invalid text can only show if
            // the field is cleared some other way.
            return string.IsNullOrEmpty(_configXmlFilePath) ? "[Invalid RdlXmlTrasformationDataProvider object]" : _configXmlFilePath;
        }
    }
}
