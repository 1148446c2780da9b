// Stand-in for the mass spectrometer's shared types library (COM type library): what a data capture takes; no caller sets a field.
namespace AGTQQQSHAREDTYPESLib
{
    public struct CaptureParameters
    {
    }
}
