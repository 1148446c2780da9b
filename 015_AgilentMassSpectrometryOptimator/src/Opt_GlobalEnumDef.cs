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

    /// <summary>
    /// Method scan type
    /// </summary>
    public enum METHOD_SCANTYPE
    {
        /// <summary>
        /// None is 0, the default value for a field of this type.
        /// </summary>
        None,
        MS1Scan,
        MS2Scan,
        MS1SIM,
        MS2SIM,
        ProductIon,
        PrecursorIon,
        MRM,
        DynamicMRM
    }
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
	public enum IonPolarity { Positive, Negative, Both };

    /// <summary>
    /// Optimiser application modes
    /// </summary>
    public enum OPTIMIZER_APPMODE
    {
        /// <summary>
        /// NONE is 0, so it is the default value.
        /// </summary>
        NONE = 0,
        PEPTIDE
    }
}
