#region Using Directives
#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.BralaLix
{
    /// <summary>
    /// The current context of the run is acting as an extended lockable collection of 
    /// parameters that can be read, updated or cleared with each call to the acquisition engine.
    /// 
    /// Client distributors can provide additional properties or methods, or a custom 
    /// implementation of this class to support advanced peripheral integration scenarios. If so
    /// the custom instance should be assinged to the static RunContext.Current property before 
    /// executing the RunAcquisition method on the engine.
    /// </summary>
    public abstract class RunContext
    {
        /// <summary>
        /// Only code in this assembly or a derived class can set it. Readers should allow for null
        /// until one of them does.
        /// </summary>
        public string SampleInfoXml { get; protected internal set; }

        /// <summary>
        /// This is a single static slot shared by all callers, with no locking. It is null until
        /// assigned, so a custom instance must be set before the engine reads it.
        /// </summary>
        public static RunContext Current { get; set; }
    }
}
