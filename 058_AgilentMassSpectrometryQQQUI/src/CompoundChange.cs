/*
 * Holds one compound's name with its retention time and window before and after a change.
 */
namespace Agilent.MassSpectrometry.QQQ.UI
{
    class CompoundChange
    {
        public string CompoundName;
        public double   OldRetentionTime;
        public double   NewRetentionTime;
        public double   OldRetentionTimeWindow;
        public double   NewRetentionTimeWindow;

    }
}
