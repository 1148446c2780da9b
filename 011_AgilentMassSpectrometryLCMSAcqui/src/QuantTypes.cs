namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    /// <summary>
    /// A compound column of the imported compound list: its place, its name and group, its
    /// concentrations by level, and whether it is an internal standard (one concentration throughout).
    /// </summary>
    internal struct CompoundColumn
    {
        public int ColumnIndex;
        public string CompoundName;
        public string CompoundGroup;
        public bool bIsISTD;
        public double[] Concs;
    }

    /// <summary>
    /// The quantitation batch of one sample group: its compounds, its internal standard, its
    /// calibration concentrations and its reference data file.
    /// </summary>
    internal struct QuantBatch
    {
        public string SampleGroup;
        public string QuantReferenceFile;
        public string ISTDCompoundName;
        public string[] Compounds;
        public double[] Concentrations;
    }

    /// <summary>The kinds of file the import page reads, by extension.</summary>
    internal enum ImportFileFormat
    {
        Unknown,
        Excel,
        CSV
    }
}
