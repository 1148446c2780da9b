// Stand-in for the mass spectrometer's shared types library (COM type library): scan types of captured data; no caller names a value.
namespace AGTQQQSHAREDTYPESLib
{
    public enum QQQScanType
    {
    }
}
