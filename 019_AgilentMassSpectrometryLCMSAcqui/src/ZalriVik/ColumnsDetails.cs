namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>
    /// Name, id and visibility of a column shown in the column chooser.
    /// </summary>
    public class ColumnsDetails
    {
        /// <summary>
        /// Get/ Set Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        public bool IsVisible { get; set; }
    }
}
