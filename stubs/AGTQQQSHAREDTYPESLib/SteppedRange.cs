// Stand-in for the mass spectrometer's shared types library (COM type library): a parameter's range (lowest, highest, step).
namespace AGTQQQSHAREDTYPESLib
{
    public struct SteppedRange
    {
        public double low;
        public double high;
        public double step;
    }
}
