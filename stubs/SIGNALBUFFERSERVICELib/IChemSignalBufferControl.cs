// Stand-in for the signal buffer service's type library (COM): the control side of the service (the end of an instrument run).
namespace SIGNALBUFFERSERVICELib
{
    public interface IChemSignalBufferControl
    {
        void StopInstrumentRun();
    }
}
