// Stand-in for the mass spectrometer's shared types library (COM type library): a tune's profile settings.
namespace AGTQQQSHAREDTYPESLib
{
    public struct ProfileSettings
    {
    }
}
