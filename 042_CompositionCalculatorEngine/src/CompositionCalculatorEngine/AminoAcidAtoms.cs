/*
 * Supplies amino-acid residues to the composition search through ISuperAtoms, taking masses and
 * electron counts from one shared AminoAcids table. The symbol "X" is accepted and looked up as
 * "L". Each of the other rules accepts everything: every composition is plausible, every symbol is
 * a backbone element, every search priority is 0, and every count is capped at 0x7fff (32767).
 */
namespace CompositionCalculatorEngine
{
    using Agilent.MassSpectrometry.DataAnalysis;
    using Biochemistry;
    using System;
    using System.Collections.Generic;
    internal class AminoAcidAtoms : ISuperAtoms
    {
        private static AminoAcids m_aminoAcids = new AminoAcids();
        public double GetMass(string symbol, MassIsotopeChoice massChoice)
        {
            if (symbol == "X")
            {
                symbol = "L";
            }
            return m_aminoAcids.GetMass(symbol, massChoice);
        }

        public byte GetSearchPrioity(string symbol)
        {
            return 0;
        }

        public bool Contains(string symbol)
        {
            if (symbol == "X")
            {
                return true;
            }
            return m_aminoAcids.Contains(symbol);
        }

        public ushort GetZ(string symbol)
        {
            if (symbol == "X")
            {
                symbol = "L";
            }
            return m_aminoAcids.GetElectronCount(symbol);
        }

        public bool CompositionIsPlausible(SortedList<string, int> elementList)
        {
            return true;
        }

        public double GetTerminiMass(MassIsotopeChoice massChoice)
        {
            // Adds the masses of two atoms of element 1 and one atom of element 8, which together
            // make water. The sum is the same whatever massChoice is passed.
            return ((2.0 * PeriodicTable.GetMass(1, 0)) + PeriodicTable.GetMass(8, 0));
        }

        public bool IsBackboneElement(string symbol)
        {
            return true;
        }

        public int GetMaxCount(string symbol, int backboneElementCount)
        {
            return 0x7fff;
        }
    }
}
