namespace Agilent.MassSpectrometry.LCMSAcquisition.TormeZa
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Throw helper methods.
    /// </summary>
    internal static class ThrowHelper
    {
        /// <summary>
        /// Throwes a new RCDataStoreException.
        /// </summary>
        /// <param name="msg">Message text.</param>
        /// <param name="innerException">Inner exception.</param>
        public static void ThrowRCStoreException(string msg, Exception innerException)
        {
            // Always throws, so callers that add a bare throw after it never reach that line. A
            // null inner exception gets the message-only constructor.
            throw innerException == null ? new RCDataStoreException(msg) : new RCDataStoreException(msg, innerException);
        }
    }
}
