/*
 * A serializable, COM-visible exception type for xml transformation errors. Its constructors only
 * forward to Exception.
 */
namespace Agilent.MassSpectrometry.Reporting.XmlTransform {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("03B0583E-2B16-4096-A923-8BFECCB03057")]
    [ComVisible(true)]

    public class XmlTransformationException : Exception {
        public XmlTransformationException() : base() { }

        public XmlTransformationException(string message) : base(message) { }

        public XmlTransformationException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Lets a [Serializable] exception be rebuilt from serialized data.
        /// </summary>
        protected XmlTransformationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    }
}
