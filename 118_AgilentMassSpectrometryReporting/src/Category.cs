namespace Agilent.MassSpectrometry.Reporting
{
    /// <summary>
    /// Trace level of the report form's traces (Category.Report).
    /// </summary>
    internal static class Category
    {
        public const int Report = 4;
    }
}
