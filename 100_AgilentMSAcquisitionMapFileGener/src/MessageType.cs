namespace Agilent.MSAcquisition.MapFileGenerator
{
    /// <summary>
    /// Specifies the type of a message that may be displayed to a user.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// An information message
        /// </summary>
        Information, 

        /// <summary>
        /// A warning message
        /// </summary>
        Warning, 

        /// <summary>
        /// An error message
        /// </summary>
        Error, 

        /// <summary>
        /// A question message
        /// </summary>
        Question  
    }
}
