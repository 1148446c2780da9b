using CEM = Agilent.MassSpectrometry.DataAnalysis.EventManipulator;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// Describes a compound change which will be made in a dynamic method based on quantitation data
    public class CompoundChange
    {
        /// Name of the compound
        public string CompoundName;

        /// Old retention time of the compound
        public double OldRetentionTime;

        /// New retention time of the compound
        public double NewRetentionTime;

        /// Old retention window of the compound
        public double OldRetentionTimeWindow;

        /// New retention window of the compound
        public double NewRetentionTimeWindow;
    }
}
