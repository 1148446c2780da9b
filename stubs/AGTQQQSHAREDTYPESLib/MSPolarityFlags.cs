// Stand-in for the mass spectrometer's shared types library (COM type library): ion polarity flags, as the callers name them.
namespace AGTQQQSHAREDTYPESLib
{
    public enum MSPolarityFlags
    {
        MS_POLARITY_POSITIVE,
    }
}
