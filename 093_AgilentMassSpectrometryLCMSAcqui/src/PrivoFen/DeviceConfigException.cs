/*
 * Exception raised by the device configuration control for load, cast and missing-handler
 * failures; each constructor calls Init, which sets HResult to InstrumentFailureHResult.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
    [Serializable]
    public class DeviceConfigException : Exception
    {
        private const int InstrumentFailureHResult = 0x9998;

        public DeviceConfigException() { Init(); }

        public DeviceConfigException(string message) : base(message) { Init(); }

        public DeviceConfigException(string message, Exception inner) : base(message, inner) { Init(); }

        /// <summary>
        /// Runs Init after the base restores the serialized state, so a deserialized instance also
        /// carries InstrumentFailureHResult rather than the stored HResult.
        /// </summary>
        protected DeviceConfigException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Init();
        }

        private void Init()
        {
            HResult = InstrumentFailureHResult;
        }
    }
}
