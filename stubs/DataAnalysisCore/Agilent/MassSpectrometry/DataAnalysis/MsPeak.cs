// Stand-in for the data-analysis core libraries (outside code): a peak of a mass spectrum: m/z, height, and optionally its charge and isotope cluster.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class MsPeak : IMsPeak
    {
        int? chargeState, isotopeCluster;

        public MsPeak() { }

        public MsPeak(int id, double centerX, double height)
        {
            ID = id;
            CenterX = centerX;
            Height = height;
        }

        public int ID { get; set; }
        public double CenterX { get; set; }
        public double Height { get; set; }
        public int ChargeState { get { return chargeState ?? 0; } set { chargeState = value; } }
        public int IsotopeCluster { get { return isotopeCluster ?? -1; } set { isotopeCluster = value; } }

        public bool HasValue(ResultAttribute attribute)
        {
            switch (attribute)
            {
                case ResultAttribute.ChargeState: return chargeState.HasValue;
                case ResultAttribute.IsotopeCluster: return isotopeCluster.HasValue;
                default: return true;
            }
        }

        public object Clone() { return MemberwiseClone(); }
    }
}
