// Stand-in for the mass spectrometer's shared types library (COM type library): how a run is stopped; no caller names a value.
namespace AGTQQQSHAREDTYPESLib
{
    public enum MSStopMode
    {
    }
}
