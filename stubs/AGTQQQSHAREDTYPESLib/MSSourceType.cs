// Stand-in for the mass spectrometer's shared types library (COM type library): ion source types, as the callers name them.
namespace AGTQQQSHAREDTYPESLib
{
    public enum MSSourceType
    {
        ChipSource,
        ESI_TBA_Source,
        MSSourceType_APPI,
    }
}
