// Stand-in for the data-analysis core libraries (outside code): a peak of a two-dimensional (m/z, height) spectrum.
namespace BasicTypes
{
    public class Peak2D : Peak
    {
        public Peak2D(double location, float height) : base(location, height) { }
    }
}
