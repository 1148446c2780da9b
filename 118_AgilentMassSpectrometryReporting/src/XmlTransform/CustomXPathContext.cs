/*
 * Supplies the XsltContext used to evaluate mapping XPath expressions. It resolves exactly one
 * extension function, replace, with three string arguments and a string result. Any other
 * function, and any variable reference, fails with an XPathException when the expression is
 * resolved. Whitespace is always preserved, and CreateCustomXsltContext returns a new context on
 * each call.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Agilent.MassSpectrometry.Reporting.XmlTransform
{
    /// <summary>
    /// XPath context of the mapping expressions ({EXP}/{KEY}): gives them the custom function replace(input, pattern, replacement).
    /// </summary>
    internal class CustomXPathContext : XsltContext
    {
        internal static XsltContext CreateCustomXsltContext()
        {
            return new CustomXPathContext();
        }

        public override bool Whitespace { get { return true; } }

        public override IXsltContextFunction ResolveFunction(string prefix, string name, XPathResultType[] ArgTypes)
        {
            // The match ignores case and prefix, so replace, REPLACE and x:replace all resolve.
            // ArgTypes is not checked here.
            if (string.Equals(name, "replace", StringComparison.OrdinalIgnoreCase))
            {
                return new CustomXPathFunction(name, 3, 3, new[] { XPathResultType.String, XPathResultType.String, XPathResultType.String }, XPathResultType.String);
            }

            throw new XPathException("Function '" + name + "' is not defined.");
        }

        public override IXsltContextVariable ResolveVariable(string prefix, string name)
        {
            throw new XPathException("Variable '$" + name + "' is not defined.");
        }

        public override bool PreserveWhitespace(XPathNavigator node)
        {
            return true;
        }

        public override int CompareDocument(string baseUri, string nextbaseUri)
        {
            // Orders documents by an ordinal comparison of their base URIs; equal URIs give 0.
            return string.CompareOrdinal(baseUri, nextbaseUri);
        }
    }
}
