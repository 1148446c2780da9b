namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    /// <summary>
    /// Represents an attribute declaration for a serialized XML node.
    /// </summary>
    internal class ReportXmlNodeAttribute : System.Attribute
    {
        private ReportXmlNodeType _nodeType;
        private string _nodeName;

        /// <summary>
        /// Initializes a new instance of the ReportXmlNodeAttribute class with the specified name and type of the XML representation for a report data object.
        /// </summary>
        /// <param name="nodeName">The name of the XML node used to represent an instance of the report data class.</param>
        /// <param name="nodeType">The type of the XML node used to represent an instance of the report data class.</param>
        public ReportXmlNodeAttribute(string nodeName, ReportXmlNodeType nodeType)
        {
            if (string.IsNullOrEmpty(nodeName))
            {
                throw new System.ArgumentException("Xml Node name cannot be null or empty.", "nodeName");
            }

            // Only plain spaces are rejected; tabs and other characters that are invalid in XML
            // names pass this check.
            if (nodeName.Contains(" "))
            {
                throw new System.ArgumentException("Xml Node name '" + nodeName + "' is not valid becauase it contains spaces.", "nodeName");
            }

            // IsDefined catches values cast from integers outside the enum; Unknown is defined but
            // still refused because a node needs a real type.
            if (!System.Enum.IsDefined(typeof(ReportXmlNodeType), nodeType) || nodeType == ReportXmlNodeType.Unknown)
            {
                throw new System.ArgumentException("Provided ReportXmlNodeType: '" + nodeType.ToString() + "' is not valid.", "nodeType");
            }

            _nodeName = nodeName;
            _nodeType = nodeType;
        }

        /// <summary>
        /// Gets a value representing the type of the XML node.
        /// </summary>
        public ReportXmlNodeType NodeType
        {
            get
            {
                return _nodeType;
            }
        }

        /// <summary>
        /// Gets a value representing the name of the XML node.
        /// </summary>
        public string NodeName
        {
            get
            {
                return _nodeName;
            }
        }
    }
}
