using System;
using System.Runtime.Serialization;

namespace Agilent.Communication
{
    /// <summary>
    /// An exception class that encapsulates the exceptions raised by the WCF service classes.
    /// </summary>
    [Serializable]
    public class WCFServiceException:Exception
    {
        /// <summary>
        /// Instantiates a new WCFServiceException class.
        /// </summary>
        public WCFServiceException()
            : base()
	    {
	    }

        /// <summary>
        /// Instantiates a new WCFServiceException class using the specified error message.
        /// </summary>
        /// <param name="message">System supplied error message.</param>
        public WCFServiceException(string message)
            : base(message)
	    {
	    }

        /// <summary>
        /// Instantiates a new WCFServiceException class using the specified error message and the inner exception.
        /// </summary>
        /// <param name="message">System supplied error message.</param>
        /// <param name="innerException">The Exception instance which caused current exception to be raised.</param>
        public WCFServiceException(string message, Exception innerException)
            : base(message, innerException)
	    {
	    }

        /// <summary>
        /// This constructor is used to support deserialization of this exception instance while crossing appdomain boundaries.
        /// </summary>
        /// <param name="info">The SerializationInfo data</param>
        /// <param name="context">The StreamingContext data</param>
        protected WCFServiceException(SerializationInfo info, StreamingContext context)
            : base (info, context)
        {
        }
    }
}
