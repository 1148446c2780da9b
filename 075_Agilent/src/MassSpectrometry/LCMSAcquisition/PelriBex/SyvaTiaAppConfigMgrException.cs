using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    /// <summary/>
    [Serializable]
    public class SyvaTiaAppConfigMgrException : Exception
    {
        #region Constructor ( SyvaTiaAppConfigMgrException )
        /// <summary>
        /// Initializes a new instance of the <see cref="SyvaTiaAppConfigMgrException" /> class.
        /// </summary>
        internal SyvaTiaAppConfigMgrException(): base()
        {

        }
        
        /// <summary>
        /// <para>Initializes a new instance of the <see cref="SyvaTiaAppConfigMgrException" /> class.</para>
        /// </summary>
        /// <param name="message">
        /// <para>The error message.</para>
        /// </param>
        internal SyvaTiaAppConfigMgrException(string message):base(message)
        {
        }
        
        /// <summary>
        /// <para>Initializes a new instance of the <see cref="SyvaTiaAppConfigMgrException" /> class.</para>
        /// </summary>
        /// <param name="message">
        /// <para>The error message.</para>
        /// </param>
        /// <param name="inner">
        /// <para>The exception that caused this exception.</para>
        /// </param>
        internal SyvaTiaAppConfigMgrException(string message, Exception inner) : base(message, inner)
        {
        }


        /// <summary>
        /// <para>Initializes a new instance of the <see cref="SyvaTiaAppConfigMgrException" /> class.</para>
        /// </summary>
        /// <param name="info">
        /// <para>The serialized object data.</para>
        /// </param>
        /// <param name="context">
        /// <para>The source and destination context.</para>
        /// </param>
        internal SyvaTiaAppConfigMgrException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion Constructor ( SyvaTiaAppConfigMgrException )
    }
}
