// Stand-in for the data-analysis core libraries (outside code): a peak: its location (m/z or mass) and height.
namespace BasicTypes
{
    public class Peak
    {
        public Peak(double location, float height)
        {
            Location = location;
            Height = height;
        }

        public double Location { get; set; }
        public float Height { get; set; }
        public double Intensity { get { return Height; } }
    }
}
