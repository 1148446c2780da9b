namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// The generic Acquisition Help topic ID constants.
    /// </summary>
    internal static class MapFileGeneratorHelpID
    {
        /// <summary>
        /// The generic Acquisition Help topic ID for STD configuration.
        /// </summary>
        public const long MAP_FILE_GENERATOR_STD = 57088;

        /// <summary>
        /// The generic Acquisition Help topic ID for ADME configuration.
        /// </summary>
        public const long MAP_FILE_GENERATOR_ADME = 57088;
    }
}
