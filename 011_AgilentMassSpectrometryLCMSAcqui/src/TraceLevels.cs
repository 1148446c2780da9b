namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    /// <summary>The trace levels the import page traces at, from the highest (fewest entries) to the most detailed.</summary>
    internal static class TryMe
    {
        internal enum TraceLevel
        {
            ID_HIGH_LEVEL = 1,
            ID_LOW_LEVEL = 2,
            ID_DETAILED = 3,
            ID_VERBOSE = 4
        }
    }

    /// <summary>The trace levels of the worklist quant page's code blocks, outermost first.</summary>
    internal static class Constants
    {
        public const int THISCODE_BLOCK = 1;
        public const int THISCODE_BLOCK_LEVEL_2 = 2;
        public const int THISCODE_BLOCK_LEVEL_3 = 3;
        public const int THISCODE_BLOCK_LEVEL_4 = 4;
        public const int THISCODE_BLOCK_LEVEL_5 = 5;
    }
}
