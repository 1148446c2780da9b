/*
 * Each nonzero member is a distinct power of two, so flags combine with OR and are tested with
 * AND.
 */
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public enum quality_bits
    {
        /// <summary>
        /// NoProblem equals zero, meaning no flag is set.
        /// </summary>
        NoProblem = 0,
        HeightProblem = 0x1,
        AreaProblem = 0x2,
        WidthProblem = 0x4,
        SymmetryProblem = 0x8,
        MergeProblem = 0x10,
        contaminated_merge = 0x20,
        Spiky = 0x40,
        ClaireButNotBiased = 0x80,
        ClaireOutsideCalib = 0x100,
        Thresholded = 0x200,
        SeriousProblem = 0x400
    }
}
