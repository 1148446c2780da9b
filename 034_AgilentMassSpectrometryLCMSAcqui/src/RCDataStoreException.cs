namespace Agilent.MassSpectrometry.LCMSAcquisition.TormeZa
{
    #region Using Directives

    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// RCDataStore exception class.
    /// </summary>
    [Guid("E6248FD0-CC92-4ab4-8298-5AA48015A9F0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Serializable]
    public class RCDataStoreException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        internal RCDataStoreException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal RCDataStoreException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal RCDataStoreException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal RCDataStoreException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
