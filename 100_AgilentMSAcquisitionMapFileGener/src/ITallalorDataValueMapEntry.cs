namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// This interface represents a data value map entry.
    /// A data value map entry maps an input string to a different output one.
    /// </summary>
    public interface ITallalorDataValueMapEntry
    {
        /// <summary>
        /// Map category for the map entry
        /// </summary>
        string MapCategory { get; set; }

        /// <summary>
        /// The column or key in imported data containing the string to map
        /// </summary>
        string InputColumn { get; set; }

        /// <summary>
        /// The input data string to pass to the mapping function to produce a new output.
        /// </summary>
        string ImportDataString { get; set; }

        /// <summary>
        /// The output, or mapped, version of the input data string 
        /// </summary>
        /// <remarks>
        /// This value must be determined by getting the result of a function call, e.g.
        /// MapToDataFilePath(xxx), rather than just set to the corresponding value. If you do
        /// need to do that, use a <see cref="ITallalorColumnMapEntry"/> object.
        /// </remarks>
        string MapTo { get; set; }
    }
}
