using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
    /// <summary>
    /// Default exception thrown by <see cref="Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin"/> methods.
    /// </summary>
    [Serializable]
    public class MethodReportPluginException : Exception
    {
        #region ctors
        /// <summary>
        /// Initializes a new instance of <see cref="MethodReportPluginException"/>.
        /// </summary>
        protected internal MethodReportPluginException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="MethodReportPluginException"/> with specific message.
        /// </summary>
        /// <param name="message"> message detailing the exception. </param>
        protected internal MethodReportPluginException(String message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="MethodReportPluginException"/> with specific inner exception and message.
        /// </summary>
        /// <param name="message"> message detailing the exception. </param>
        /// <param name="inner"> inner exception that caused this exeption to occur. </param>
        protected internal MethodReportPluginException(String message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="MethodReportPluginException"/> from serialization info and streaming context.
        /// </summary>
        /// <param name="info"> serialization info. </param>
        /// <param name="context"> streaming context. </param>
        protected MethodReportPluginException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion
    }

    /// <summary>
    /// Exception thrown by <see cref="Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin.DataFileMethodReportGenerator"/>.
    /// </summary>
    [Serializable]
    public sealed class DataFileMethodReportException : MethodReportPluginException
    {
        #region ctros
        ///<summary>
        /// Initializes a new instance of <see cref="DataFileMethodReportException"/>.
        ///</summary>
        internal DataFileMethodReportException() : base()
        {
        }

        ///<summary>
        /// Initializes a new instance of <see cref="DataFileMethodReportException"/> with specific message.
        /// </summary>
        /// <param name="message"> message detailing the exception </param>
        internal DataFileMethodReportException(String message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DataFileMethodReportException"/> with specific inner exception and message.
        /// </summary>
        /// <param name="message"> message detailing the exception. </param>
        /// <param name="inner"> inner exception that caused this exeption to occur. </param>
        internal DataFileMethodReportException(String message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DataFileMethodReportException"/> from serialization info and streaming context.
        /// </summary>
        /// <param name="info"> serialization info. </param>
        /// <param name="context"> streaming context. </param>
        private DataFileMethodReportException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion
    }
   
}
