// Stand-in for the mass spectrometer's shared types library (COM type library): a tune's scan settings.
namespace AGTQQQSHAREDTYPESLib
{
    public struct ScanSettings
    {
    }
}
