using System;
using System.Text.RegularExpressions;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace Agilent.MassSpectrometry.Reporting.XmlTransform
{
    /// <summary>
    /// <para>A class that handles custom functions that cannot be handled natively in XSLT v1.0.
    /// </para>
    /// <para>An example of a custom function that CANNOT be implemented without this class is:
    /// replace (regex support)
    /// </para>
    /// <para>The reason these can't be done in the XSLT directly is because; either that they won't work at all, or
    /// having to develop the functionality within C# is much more efficient, with respect to processing time.
    /// </para>
    /// </summary>
    class CustomXPathFunction : IXsltContextFunction
    {
        /// <summary>
        /// The argument types, which are the valid .NET XML argument types could be:
        /// String, Node Set, Boolean, Number, RTF (result tree fragment)
        /// </summary>
        private XPathResultType[] _argTypes;

        /// <summary>
        /// The return type
        /// </summary>
        private XPathResultType _returnType;

        /// <summary>
        /// The name of the function
        /// </summary>
        private string _functionName;
        
        /// <summary>
        /// Minimum arguments that should be passed into the function
        /// </summary>
        private int _minArgs;

        /// <summary>
        /// Maximum arguments that should be passed into the function
        /// </summary>
        private int _maxArgs;

        /// <summary>
        /// Initializes a custom XPath function that handles non-native functions
        /// </summary>
        /// <param name="name">The function name</param>
        /// <param name="minArgs">The minimum arguments</param>
        /// <param name="maxArgs">The maximum arguments</param>
        /// <param name="argTypes">Function argument types</param>
        /// <param name="returnType">Function return type</param>
        public CustomXPathFunction(string name, int minArgs, int maxArgs, XPathResultType[] argTypes, XPathResultType returnType)
        {
            this._functionName = name;
            this._minArgs = minArgs;
            this._maxArgs = maxArgs;
            this._argTypes = argTypes;
            this._returnType = returnType;
        }

        /// <summary>
        /// Gets the argument types
        /// </summary>
        /// <value>Type: XPathResultType[]</value>
        public XPathResultType[] ArgTypes
        {
            get { return this._argTypes; }
        }

        /// <summary>
        /// Invokes the single method that handles the custom XPath function
        /// </summary>
        /// <param name="xsltContext">Type: XsltContext - the XSLT context</param>
        /// <param name="args">Type: Object[] - the function arguments</param>
        /// <param name="docContext">Type: XPathNavigator - the XML document context</param>
        /// <returns>The function result, or null for an unknown function</returns>
        public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
        {
            string result = null;

            // Only "replace" is implemented; any other name returns null.
            if (string.Equals("replace", this._functionName, StringComparison.OrdinalIgnoreCase))
            {
                // Arguments are (input, pattern, replacement); a fresh Regex is built on every
                // call, and an invalid pattern throws ArgumentException into the transform.
                Regex r = new Regex(args[1].ToString());
                // The replacement follows .NET substitution rules, so "$1" inserts the first
                // captured group.
                string tempResult = r.Replace(args[0].ToString(), args[2].ToString());
                result = tempResult;
            }

            return result;
        }

        /// <summary>
        /// Gets the maximum number of arguments
        /// </summary>
        /// <value>Type: Integer</value>
        public int Maxargs
        {
            get { return this._maxArgs; }
        }

        /// <summary>
        /// Gets the minimum number of arguments
        /// </summary>
        /// <value>Type: Integer</value>
        public int Minargs
        {
            get { return this._minArgs; }
        }

        /// <summary>
        /// Gets the return type
        /// </summary>
        /// <value>Type: XPathResultType</value>
        public XPathResultType ReturnType
        {
            get { return this._returnType; }
        }
    }
}
