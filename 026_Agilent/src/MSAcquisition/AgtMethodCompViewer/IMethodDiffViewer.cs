namespace Agilent.MSAcquisition.AgtMethodCompViewer
{
    /// <summary>
    /// Implemented by the viewer that performs a comparison: either two methods, or two versions of
    /// one method.
    /// </summary>
    public interface IMethodDiffViewer
    {
        /// <summary>
        /// Compares methods.
        /// </summary>
        /// <param name="onLine">The on line.</param>
        /// <param name="firstMethod">The first method.</param>
        /// <param name="secondMethod">The second method.</param>
        void CompareMethods(bool onLine, string firstMethod, string secondMethod);

        /// <summary>
        /// Compares method versions.
        /// </summary>
        /// <param name="onLine">Is on line.</param>
        /// <param name="methodPath">The method path.</param>
        /// <param name="version1">Version1.</param>
        /// <param name="version2">Version2.</param>
        void CompareMethodVersions(bool onLine, string methodPath, string version1, string version2);

        /// <summary>
        /// True while a comparison is running; callers can check it before starting another.
        /// </summary>
        bool IsComparing { get;}
    }
}
