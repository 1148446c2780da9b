// Stand-in for the data-analysis core libraries (outside code): an integer range [Min, Max].
namespace Mathematics
{
    public struct RangeInt
    {
        public RangeInt(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min;
        public int Max;

        public int Span { get { return Max - Min; } }

        /// <summary>The range that stands for "no range".</summary>
        public static readonly RangeInt InvalidValue = new RangeInt(int.MaxValue, int.MinValue);

        public static bool operator ==(RangeInt a, RangeInt b) { return a.Min == b.Min && a.Max == b.Max; }
        public static bool operator !=(RangeInt a, RangeInt b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is RangeInt && this == (RangeInt)obj; }
        public override int GetHashCode() { return Min * 397 ^ Max; }
    }
}
