/*
 * Exposes to COM two read-only paths: a source xml file and its xsd file.
 */
namespace Agilent.MassSpectrometry.Reporting {
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("903F1DBA-760E-4ede-A39B-15F9AF3B3DB9")]
    [ComVisible(true)]
    public interface ISourceXmlInfo {
        string XsdFilePath { get; }
        string XmlSourceFilePath { get; }
    }
}
