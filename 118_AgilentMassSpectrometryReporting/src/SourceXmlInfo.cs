using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Holds information about an XML data source for a report document.
    /// </summary>
    [Serializable]
    [Guid("CC17D224-1EF3-40f4-87D3-CD59344EA9D9")]
    [ComVisible(true)]
    public class SourceXmlInfo : ISourceXmlInfo
    {
        /// <summary>
        /// Both paths stay null after the parameterless constructor until assigned; the setters
        /// never store null or empty.
        /// </summary>
        private string _xsdFilePath;
        private string _xmlSourceFilePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceXmlInfo"/> class.
        /// </summary>
        public SourceXmlInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceXmlInfo"/> class.
        /// </summary>
        /// <param name="xsdFilePath">The XSD file path.</param>
        /// <param name="sourceXmlPath">The source XML file path.</param>
        public SourceXmlInfo(string xsdFilePath, string sourceXmlPath)
        {
            // Each setter checks that its file exists, so this constructor throws
            // ArgumentException for a missing XSD or XML file.
            XsdFilePath = xsdFilePath;
            XmlSourceFilePath = sourceXmlPath;
        }

        /// <summary>
        /// Gets or sets the XSD file path.
        /// </summary>
        public string XsdFilePath
        {
            get
            {
                return _xsdFilePath;
            }
            set
            {
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(value),
                    nameof(value), "XSD file path cannot be null or empty.");
                // The file must exist when the value is set; it can be deleted later without the
                // stored path changing.
                ThrowHelper.ThrowArgumentExceptionIf(!File.Exists(value), nameof(value),
                    "XSD file does not exists. Path:" + value);
                this._xsdFilePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the XML file path for source data.
        /// </summary>
        public string XmlSourceFilePath
        {
            get
            {
                return _xmlSourceFilePath;
            }
            set
            {
                ThrowHelper.ThrowArgumentExceptionIf(string.IsNullOrEmpty(value), nameof(value),
                    "Source XML file path cannot be null or empty.");
                ThrowHelper.ThrowArgumentExceptionIf(!File.Exists(value), nameof(value),
                    "Source XML file does not exists. Path:" + value);
                this._xmlSourceFilePath = value;
            }
        }

        /// <summary>
        /// Gets a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            try
            {
                // Only the file name of the source XML is shown, but the XSD is shown as a full
                // path.
                string xmlFile = string.IsNullOrEmpty(XmlSourceFilePath)
                    ? "[No Source XML]"
                    : Path.GetFileName(XmlSourceFilePath);

                string xsdFile = string.IsNullOrEmpty(XsdFilePath)
                    ? "[No XSD]"
                    : XsdFilePath;

                return $"Source:{xmlFile}, Xsd:{xsdFile}";
            }
            catch (ArgumentException)
            {
                // This catches only ArgumentException; any other exception from the block still
                // escapes ToString.
                return "#Error";
            }
        }
    }
}
