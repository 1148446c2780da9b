// Stand-in for the mass spectrometer's shared types library (COM type library): one quadrupole's mass-axis calibration.
namespace AGTQQQSHAREDTYPESLib
{
    public struct MSQCalibration
    {
    }
}
