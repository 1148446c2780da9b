/*
 * Exception type the run-time estimator throws for its own failures, such as a missing worklist or
 * method folder or a bad batch ID; it adds nothing beyond the standard constructors.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    [SerializableAttribute, ComVisible(true), Guid("5499EFB2-1E98-4549-B15B-969577AC878C"), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_Exception))]
    public sealed class SampleRuntimeEstException : System.Exception
    {
        public SampleRuntimeEstException()
        {
        }

        public SampleRuntimeEstException(string message)
            : base(message)
        {
        }
                
        public SampleRuntimeEstException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Private because the class is sealed; serialization finds it by reflection when
        /// rebuilding the exception from a stream.
        /// </summary>
        private SampleRuntimeEstException(
            SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
