using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Comparer used to compare two ISorceXmlInfo instances.
    /// ISourceXmlInfo refers to the SourceXML file and Xsd file for a specific report template used in 
    /// generating a report.
    /// 
    /// </summary>
    internal class SourceXmlInfoComparer : IEqualityComparer<ISourceXmlInfo>
    {
        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>
        ///   <c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ISourceXmlInfo x, ISourceXmlInfo y)
        {
            // This also covers the case where both arguments are null.
            if (object.ReferenceEquals(x, y))
                return true;

            if (x != null && y == null)
                return false;

            if (x == null && y != null)
                return false;

            // Paths are compared ignoring case, so "A.xml" and "a.xml" count as the same source.
            return string.Equals(x.XmlSourceFilePath, y.XmlSourceFilePath,
                StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(x.XsdFilePath, y.XsdFilePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public int GetHashCode(ISourceXmlInfo obj)
        {
            // A null argument gets a fixed hash so that GetHashCode never throws on null.
            if (obj == null)
                return -1;

            // The string hash here ignores case, as Equals does, so two keys that
            // are equal land in the same hash bucket.
            int hash1 = obj.XmlSourceFilePath != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(obj.XmlSourceFilePath) : -2;
            int hash2 = obj.XsdFilePath != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(obj.XsdFilePath) : -3;
            // XOR makes the hash symmetric, so swapping the XML and XSD paths gives the same
            // value.
            return hash1 ^ hash2;
        }
    }
}
