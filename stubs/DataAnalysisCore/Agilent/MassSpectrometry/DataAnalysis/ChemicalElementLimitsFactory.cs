// Stand-in for the data-analysis core libraries (outside code): the element count limits of a set of chemistry rules.
using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public static class ChemicalElementLimitsFactory
    {
        sealed class ContentLimits : IChemicalElementLimits
        {
            readonly ElementMassCalculator calculator;
            readonly bool limited;

            public ContentLimits(MassIsotopeChoice choice, bool limited)
            {
                calculator = new ElementMassCalculator(choice);
                this.limited = limited;
            }

            public int MinCount(string element, double mass)
            {
                if (!limited) return 0;
                if (element == "C") return ElementContentLimits.MinCCount(mass);
                if (element == "H") return ElementContentLimits.MinHCount(mass);
                return 0;
            }

            public int MaxCount(string element, double mass)
            {
                if (!limited || !PeriodicTable.Contains(element)) return -1;
                double fraction;
                switch (element)
                {
                    case "C": fraction = ElementContentLimits.MaxC(mass); break;
                    case "H": fraction = ElementContentLimits.MaxH(mass); break;
                    case "O": fraction = ElementContentLimits.MaxO(mass); break;
                    case "N": fraction = ElementContentLimits.MaxN(mass); break;
                    case "S": fraction = ElementContentLimits.MaxS(mass); break;
                    case "F": fraction = ElementContentLimits.MaxF(mass); break;
                    case "Na": fraction = ElementContentLimits.MaxNa(mass); break;
                    default: return -1;
                }
                return (int)Math.Floor(mass * fraction / calculator.GetMass(element));
            }
        }

        /// <summary>The content limits under the small-molecule rules; none otherwise.</summary>
        public static IChemicalElementLimits ChemicalElementLimits(MassIsotopeChoice choice, FormulaGenerationRules rules)
        {
            bool limited = rules == FormulaGenerationRules.SmallMoleculeAndCompoundIdentification;
            return new ContentLimits(choice, limited);
        }
    }
}
