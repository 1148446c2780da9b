namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMethodDADefinitions
{
    /// <summary>
    /// Reader of a method's data-analysis settings: a DA operation's plug-in (named in the
    /// Configuration\DA_Operations files) implements it, and the automation loads it by reflection.
    /// </summary>
    public interface IAgtMethodDARW
    {
        /// <summary>Loads the DA settings of the method folder.</summary>
        void LoadMethodInfo(string methodPath);

        /// <summary>Reads one setting of the loaded method by name.</summary>
        void GetMethodInfoField(string fieldName, ref string fieldValue);
    }
}
