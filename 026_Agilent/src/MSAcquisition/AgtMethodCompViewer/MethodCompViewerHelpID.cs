namespace Agilent.MSAcquisition.AgtMethodCompViewer
{
    /// <summary>
    /// Topic ids passed to the help system; they must match the ids compiled into the help file.
    /// </summary>
    static class MethodCompViewerHelpID
    {
        /// <summary>
        /// Method Comparator
        /// </summary>
        public const string METHOD_COMPARATOR = "57122";

        /// <summary>
        /// Select Method Dialog
        /// </summary>
        public const string SelectMethodDialogHelpId = "57123";
    }
}
