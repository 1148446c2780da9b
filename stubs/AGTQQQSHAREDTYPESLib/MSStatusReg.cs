// Stand-in for the mass spectrometer's shared types library (COM type library): the instrument's status (shutdown mask) register; no caller reads a field.
namespace AGTQQQSHAREDTYPESLib
{
    public struct MSStatusReg
    {
    }
}
