/*
 * Declares the shared types for comparing acquisition methods: the two kinds of change entry, the
 * four change operations, the shape of one recorded modification with its old and new values, and
 * the comparator contract. Both comparator calls return a success flag and hand the differences
 * back as an XML string through an out parameter.
 */
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Agilent.MSAcquisition.MethodComparator
{
    public enum ModEntryType
    {
        Parameter,
        Table
    };

    public enum Operations
    {
        Added,
        Deleted,
        Changed,
        UnChanged
    };

    public interface IModificationEntry
    {
        string      DeviceName          {get;set;}
        Operations  Operation           {get;set;}
        string      FormatString        {get;set;}
        string      Setpoint            {get;set;}
        object      OldValue            {get;set;}
        object      NewValue            {get;set;}
        bool        EncloseInQuote      {get;set;}
        ModEntryType EntryType          {get;set;}
        string      TableIDString       {get;set;}
    }

    /* Defines the required Interface of the AcqMethodComparator class.  */

    public interface IAcqMethodComparator
    {
        /// <summary>
        /// Compares two separate method files given by path.
        /// </summary>
        bool CompareMethods(bool online,
                            string oldMethodPath, 
                            string newMethodPath, 
                            out string diffXml);

        /// <summary>
        /// Compares two versions of one method, where the versions are named by strings.
        /// </summary>
        bool CompareMethodVersions(bool online,
                                    string methodPath, 
                                    string version1,
                                    string version2,
                                    out string diffXml);
    }
}
