// Stand-in for the mass spectrometer's shared types library (COM type library): the quadrupole stages; no caller names a value.
namespace AGTQQQSHAREDTYPESLib
{
    public enum MassFilterStage
    {
    }
}
