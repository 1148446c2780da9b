using System;
using System.Runtime.Serialization;

namespace Agilent.DataStore {
    ///<summary>
    /// Represents an exception that is thrown when there are errors trying to load a store.
    ///</summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StoreProviderException: Communication.WCFServiceProviderException {
        #region .ctor
        /// <summary>
        ///  Initializes a new instance of the <seealso cref="StoreProviderException"/> class.  
        ///  An exception that occurs when trying to resolve DataStore Providers.
        /// </summary>
        public StoreProviderException() {
        }
        /// <summary>
        /// Initializes a new instance of the <seealso cref="StoreProviderException"/> class with a specified error message. 
        ///  An exception that occurs when trying to resolve DataStore Providers.
        /// </summary>
        ///
        /// <param name="message">A message that describes the error.</param>
        public StoreProviderException(string message)
            : base(message) {
        }

        /// <summary>
        /// Initializes a new instance of the <seealso cref="StoreProviderException"/> class with a specified error message 
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        ///
        /// <param name="message">A message that describes the error.</param>
        /// <param name="innerException">The exception that caused this exception.</param>
        public StoreProviderException(string message, Exception innerException)
            : base(message, innerException) {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="StoreProviderException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source ode destination.</param>
        protected StoreProviderException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion
    }
}
