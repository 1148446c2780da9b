// Stand-in for the data-analysis core libraries (outside code): a charge carrier: a formula taken count times, charging the ion by z.
namespace BasicTypes
{
    public class ChargeCarrier
    {
        public ChargeCarrier(string formula, int count, int z)
        {
            Formula = formula;
            Count = count;
            Z = z;
        }

        public string Formula { get; private set; }
        public int Count { get; private set; }
        public int Z { get; private set; }
    }
}
