// Stand-in for the LC driver framework's state machine states of a module (outside code).
using LabDeviceToolkit.IO;

namespace Agilent.LCDrivers.Common.ModuleAccess
{
    public class CommonStateMachines
    {
        public CommonStateMachines(LC1100AnalysisSTM analysisSTM)
        {
            AnalysisSTM = analysisSTM;
        }

        public LC1100AnalysisSTM AnalysisSTM { get; private set; }
    }
}
