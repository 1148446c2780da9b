using System;
using System.Runtime.Serialization;
using Agilent.Communication;

namespace Agilent.DataStore
{
    /// <summary>
    /// The data store service exception class, is used to throw any exception that is thrown
    /// by the data store service classes or methods.
    /// </summary>
    [Serializable]
    public class DataStoreServiceException:WCFServiceException
    {
        /// <summary>
        /// Instantiates a new instance of the DataStoreServiceException class.
        /// </summary>
        public DataStoreServiceException()
            : base()
	    {
	    }

        /// <summary>
        /// Instantiates a new DataStoreServiceException instance using the given message.
        /// </summary>
        /// <param name="message">A user friendly string message, suggesting the possible 
        /// solutions.</param>
        public DataStoreServiceException(string message)
            : base(message)
	    {
	    }

        /// <summary>
        /// Instantiates a new DataStoreServiceException instance using the given message and the inner exception.
        /// </summary>
        /// <param name="message">A user friendly English message, which suggests the probable solution or work around.</param>
        /// <param name="innerException">The exception instance that caused the current exception to be raised.</param>
        public DataStoreServiceException(string message, Exception innerException)
            : base(message, innerException)
	    {
	    }

        /// <summary>
        /// This constructor is used to support deserialization of this exception instance while crossing appdomain boundaries.
        /// </summary>
        /// <param name="info">The SerializationInfo data</param>
        /// <param name="context">The StreamingContext data</param>
        protected DataStoreServiceException(SerializationInfo info, StreamingContext context)
            : base (info, context)
        {
        }
    }
}
