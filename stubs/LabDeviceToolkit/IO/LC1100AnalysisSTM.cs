// Stand-in for the lab device toolkit's analysis state machine states of an LC module (outside code).
namespace LabDeviceToolkit.IO
{
    public enum LC1100AnalysisSTM
    {
        UNKNOWN,
        RUNREADY,
        PRERUN,
        RUN,
        POSTRUN
    }
}
