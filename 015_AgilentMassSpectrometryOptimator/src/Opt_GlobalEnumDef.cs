namespace Agilent.MassSpectrometry.Optimator.Shared
{
    /// <summary>
    /// Exclusion type
    /// </summary>
    public enum ExclusionType
    {
        /// <summary>
        /// No explicit values are set, so the numbers are 0 to 4 in the order written; putting a
        /// new member in the middle changes the stored values.
        /// </summary>
        PrecursorIonMz,
        ProductIonMz,
        PrecursorIonAbd,
        ProductIonAbd,
        NeutralLosses,
    }

    // The method scan type, METHOD_SCANTYPE, stands in MethodImporter.cs (a second, shorter copy stood here).

    /// <summary>
    /// Optimisation mode
    /// </summary>
    public enum OPTIMATOR_MODE
    {
        /// <summary>
        /// ONLINE is 0, so it is the default value.
        /// </summary>
        ONLINE = 0,
        OFFLINE
    };

    /// <summary>
    /// Compound Polarity
    /// </summary>
	public enum IonPolarity { Positive, Negative, Both, UNSPECIFIED };

    /// <summary>
    /// Optimiser application modes
    /// </summary>
    public enum OPTIMIZER_APPMODE
    {
        /// <summary>
        /// NONE is 0, so it is the default value.
        /// </summary>
        NONE = 0,
        PEPTIDE,
        SMALL_MOLECULE
    }
}
