// Stand-in for the mass spectrometer's shared types library (COM type library): a parameter's range (lowest, highest, step).
namespace AGTQQQSHAREDTYPESLib
{
    public struct SteppedRange
    {
        public float low;
        public float high;
        public float step;
    }
}
