// Stand-in for the mass spectrometer's shared types library (COM type library): ids of the instrument's settable parameters (and their ranges), as the callers name them; the range ids of 063 are the same parameters as the ids of 047.
namespace AGTQQQSHAREDTYPESLib
{
    public enum MSParameterType
    {
        PARAM_FRAGMENTOR,
        PARAM_COLLENERGY,
        PARAM_DELTAEMV,
        MP_FRAG_R = PARAM_FRAGMENTOR,
        MP_CE_R = PARAM_COLLENERGY,
    }
}
