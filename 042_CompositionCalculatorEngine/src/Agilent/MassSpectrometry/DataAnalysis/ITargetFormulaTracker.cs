using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// Follows one known formula through a formula generation: how far it got (evaluated, plausible,
    /// fully scored) and why it was excluded.
    /// </summary>
    public interface ITargetFormulaTracker
    {
        string FormulaString { get; set; }
        Dictionary<string, int> ParsedFormula { get; }
        int EvaluatedFormulas { get; set; }
        int PlausibleFormulas { get; set; }
        int FullyScoredFormulas { get; set; }
        int MessageCount { get; }
        void AppendMessage(string message);
        string GetMessage(int index);
    }
}
