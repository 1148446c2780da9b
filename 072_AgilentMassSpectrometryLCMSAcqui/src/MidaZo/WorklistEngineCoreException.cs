using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MidaZo
{
    /// <summary>
    /// Serializable with the protected serialization constructor lets this exception cross remoting
    /// or AppDomain boundaries. Any fields added later must also be written and restored there, or
    /// they are lost on deserialization.
    /// </summary>
    [Serializable]
    public class WorklistEngineCoreException : Exception
    {
        /// <summary>
        /// WorklistEngineCoreException default constructor
        /// </summary>
        public WorklistEngineCoreException()
        {
        }

        /// <summary>
        /// WorklistEngineCoreException with particular message
        /// </summary>
        /// <param name="message">message</param>
        public WorklistEngineCoreException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// WorklistEngineCoreException with particular message and inner exception
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="inner">inner exception</param>
        public WorklistEngineCoreException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Constructor for serialization. Recommended in FxCop guidelines
        /// </summary>
        /// <param name="info">Info object for serialization</param>
        /// <param name="context">StreamingContext for serialization</param>
        protected WorklistEngineCoreException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
