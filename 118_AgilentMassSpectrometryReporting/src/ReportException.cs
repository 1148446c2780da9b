/*
 * Declares a serializable, COM-visible report exception with the standard constructors, so it can
 * carry a message and an inner cause.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Error raised while a report is configured, prepared or rendered.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class ReportException : Exception
    {
        public ReportException() { }

        public ReportException(string message) : base(message) { }

        public ReportException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// The base constructor rebuilds the message and inner exception from serialized data when
        /// a serializer restores the exception.
        /// </summary>
        protected ReportException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
