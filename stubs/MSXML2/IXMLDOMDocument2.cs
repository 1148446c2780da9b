// Stand-in for the XML DOM type library (COM): the document interface that configuration documents travel as between the configuration control, the XML handler server and their callers.
namespace MSXML2
{
    public interface IXMLDOMDocument2
    {
        /// <summary>The whole document as XML text.</summary>
        string xml { get; }

        /// <summary>Replaces the document with the XML text given; false where the text is not well-formed.</summary>
        bool loadXML(string bstrXML);

        /// <summary>Replaces the document with the XML file given (a path); false where it can't be read or parsed.</summary>
        bool load(object xmlSource);

        /// <summary>Writes the document to the file given (a path).</summary>
        void save(object destination);
    }
}
