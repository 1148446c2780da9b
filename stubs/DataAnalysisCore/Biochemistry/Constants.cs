// Stand-in for the data-analysis core libraries (outside code): physical constants.
namespace Biochemistry
{
    public static class Constants
    {
        public const double ElectronMass = 0.00054857990946;
    }
}
