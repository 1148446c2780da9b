namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>Setpoint enumerations of the LC modules.</summary>
    internal static class E
    {
        /// <summary>A module's UseMasterTime setpoint: its own stop time, the master (pump) time, or no limit.</summary>
        internal enum MasterTimeType
        {
            intvNorm = 0,
            intvMaster = 1,
            intvNoLimit = 2
        }

        /// <summary>A sampler's Injectmode setpoint: a direct injection or an injection program.</summary>
        internal enum InjectModeType
        {
            intvDirectInjection = 0,
            intvProg = 1
        }

        /// <summary>Function codes of an injection program row (the standard injection step).</summary>
        internal enum ACQIMOType
        {
            eStandardInjectionCode = 1
        }

        /// <summary>Where a sampler washes its needle (WashLocation setpoint).</summary>
        internal enum WPSWashLocationType
        {
            intvWashVial = 1,
            intvWashPort = 2
        }
    }
}
