// Stand-in for the LC driver framework's XML enumeration SpectrumTypeEnum (outside code).
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public enum SpectrumTypeEnum
    {
        Item2DSpectrum, Item3DSpectrum
    }
}
