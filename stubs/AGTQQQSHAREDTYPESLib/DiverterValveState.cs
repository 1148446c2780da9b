// Stand-in for the mass spectrometer's shared types library (COM type library): positions of the diverter valve, as the callers name them.
namespace AGTQQQSHAREDTYPESLib
{
    public enum DiverterValveState
    {
        MS,
        Waste,
    }
}
