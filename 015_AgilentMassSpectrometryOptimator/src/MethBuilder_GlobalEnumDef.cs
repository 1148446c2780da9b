namespace Agilent.MassSpectrometry.Optimator.Shared
{
    /// <summary>
    /// Optimator databae static table
    /// </summary>
    public enum OPTIMIZER_DATABASE_TABLE
    {
        /// <summary>
        /// Values run 0 to 4 in the order written.
        /// </summary>
        COMPOUND,
        PROJECT,
        ADDUCT,
        EXCLUSION,
        METHOD
    };
    /// <summary>
    /// Flags iondentify compound type
    /// </summary>
    public enum OPTIMIZER_PROJECT_TYPE : byte
    {
        /// <summary>
        /// Bit flags that can be combined; ALL equals 7, which is NORMAL, PEPTIDE and STUDY
        /// together.
        /// </summary>
        NORMAL = 1,
        PEPTIDE = 2,
        STUDY = 4,
        ALL = 7,
        BIOMARKER_DISCOVERY = 8
    };
}
