/*
 * Supplies element-level knowledge to a formula generator through the ISuperAtoms interface:
 * masses, atomic numbers, which atoms form the backbone (C and Si), search priority, per-element
 * upper counts scaled by backbone size, and a final plausibility filter on a finished composition.
 * A candidate arrives as a SortedList of symbol to count. CompositionIsPlausible turns it into a
 * formula string, parses it as a NaturalMolecule and runs the B0201 rule set. That rule set in
 * turn calls GetMaxCount on a fresh small-molecule instance to apply mass-extended element caps.
 * Rejection reasons go to the ITargetFormulaTracker only when the candidate equals the tracker's
 * target formula, and the FormulaGenerationRules fixed at construction decide which caps
 * GetMaxCount applies.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Agilent.MassSpectrometry.DataAnalysis;
using Biochemistry;

namespace CompositionCalculatorEngine
{
    /// <summary>
    /// Every limit and rule helper is static. Of the instance members, only the GetMaxCount
    /// overloads, CompositionIsPlausible and IsTargetFormula read the instance fields, so several
    /// instances with different rules can coexist.
    /// </summary>
    internal class ElementaryAtoms : ISuperAtoms
    {
        #region Static variables
        /// <summary>
        /// Monoisotopic hydrogen mass
        /// </summary>
        private static double m_H_mass = PeriodicTable.GetMass(1,0);
        /// <summary>
        /// Monoisotopic C mass
        /// </summary>
        private static double m_C_mass = PeriodicTable.GetMass(6, 0);
        /// <summary>
        /// Monoisotopic N mass
        /// </summary>
        private static double m_N_mass = PeriodicTable.GetMass(7, 0);
        /// <summary>
        /// Monoisotopic O mass
        /// </summary>
        private static double m_O_mass = PeriodicTable.GetMass(8, 0);
        /// <summary>
        /// Monoisotopic F mass
        /// </summary>
        private static double m_F_mass = PeriodicTable.GetMass(9, 0);
        /// <summary>
        /// Monoisotopic Si mass
        /// </summary>
        private static double m_Si_mass = PeriodicTable.GetMass(14, 0);
        /// <summary>
        /// Monoisotopic P mass
        /// </summary>
        private static double m_P_mass = PeriodicTable.GetMass(15, 0);
        /// <summary>
        /// Monoisotopic Cl mass
        /// </summary>
        private static double m_Cl_mass = PeriodicTable.GetMass(17, 0);
        /// <summary>
        /// Monoisotopic Br mass
        /// </summary>
        private static double m_Br_mass = PeriodicTable.GetMass(35, 0);
        /// <summary>
        /// Monoisotopic I mass
        /// </summary>
        private static double m_I_mass = PeriodicTable.GetMass(53, 0);
        /// <summary>
        /// Monoisotopic PO3 mass
        /// </summary>
        private static double m_PO3_mass = PeriodicTable.GetMass(15,0) + 3.0 * PeriodicTable.GetMass(8, 0);
        /// <summary>
        /// Monoisotopic OPN2 mass
        /// </summary>
        private static double m_OPN2_mass = PeriodicTable.GetMass(15, 0) + PeriodicTable.GetMass(8, 0)+ 2.0 * PeriodicTable.GetMass(7, 0);
        /// <summary>
        /// Monoisotopic NH mass
        /// </summary>
        private static double m_NH_mass = PeriodicTable.GetMass(1, 0) + PeriodicTable.GetMass(7, 0);
        /// <summary>
        /// Monoisotopic NF mass
        /// </summary>
        private static double m_NF_mass = PeriodicTable.GetMass(9, 0) + PeriodicTable.GetMass(7, 0);
        /// <summary>
        /// Monoisotopic NCl mass
        /// </summary>
        private static double m_NCl_mass = PeriodicTable.GetMass(17, 0) + PeriodicTable.GetMass(7, 0);
        /// <summary>
        /// Monoisotopic NBr mass
        /// </summary>
        private static double m_NBr_mass = PeriodicTable.GetMass(35, 0) + PeriodicTable.GetMass(7, 0);
        /// <summary>
        /// Monoisotopic NI mass
        /// </summary>
        private static double m_NI_mass = PeriodicTable.GetMass(53, 0) + PeriodicTable.GetMass(7, 0);
        #endregion
        #region Instance variables
        /// <summary>
        /// Receives rejection messages, but only for a candidate that IsTargetFormula matches
        /// against its ParsedFormula; when null, no candidate matches and no message is ever
        /// written.
        /// </summary>
        private ITargetFormulaTracker m_tracker;
        /// <summary>
        /// Picks the cap scheme in GetMaxCount. Small-molecule rules use the B0201 caps, peptide
        /// rules leave every element at short.MaxValue, and any other value makes GetMaxCount
        /// throw.
        /// </summary>
        private FormulaGenerationRules m_rules;
        private bool m_useDBConfirmation;
        #endregion


        #region Constructors
        /// <summary>
        /// Defaults to small-molecule rules with no tracker, so this instance never produces
        /// messages and the DB-confirmation flag keeps its false default.
        /// </summary>
        public ElementaryAtoms()
        {
            m_rules = FormulaGenerationRules.SmallMoleculeAndCompoundIdentification;
            m_tracker = null;
        }
        /// <summary>
        /// Optional arguments give the same no-tracker, no-confirmation state as the parameterless
        /// constructor when only rules are passed.
        /// </summary>
        public ElementaryAtoms(FormulaGenerationRules rules, bool useDBConfirmation = false, ITargetFormulaTracker tracker = null)
        {
            m_rules = rules;
            m_useDBConfirmation = useDBConfirmation;
            m_tracker = tracker;
        }
        #endregion
        #region Public methods
        /// <summary>
        /// removes "[" and "]" and also a number (possible due to 15N; 15N7H3, but not [15N7]H3)
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public static string GetElementSymbol(string symbol)
        {
            // Whitespace is trimmed first so padded and unpadded keys normalize alike.
            symbol = symbol.Trim();
            // "D" is rewritten to the bracketed isotope form so the next step reduces it to plain
            // "H".
            if (symbol == "D")
                symbol = "[2H]";

            // Only bracketed symbols are reduced; an unbracketed "15N" comes back unchanged.
            if (symbol.Contains("["))
            {
                // Trim removes the outer brackets, then the loop drops leading characters up to
                // the first uppercase letter: "[13C]" becomes "13C", then "C", and "[2H]" becomes
                // "H". Input such as "[]", or any bracketed text with no uppercase letter, empties
                // the string, and the symbol[0] index then throws IndexOutOfRangeException.
                symbol = symbol.Trim(new char[] { '[', ']' });
                while (symbol[0] < 'A' || symbol[0] > 'Z')
                    symbol = symbol.Remove(0,1);
            }
            return symbol;
        }
        /// <summary>
        /// Counts the oxygen that phosphorus in a partial composition ties up, three per P.
        /// branchPath[i] is the count chosen for elements[i], so the two lists are read in parallel
        /// and elements must hold at least branchPath.Count entries. With two P atoms the result is
        /// (int)(6.0 + 0.5) = 6.
        /// </summary>
        public static int ODueToPAndS(IList<int> branchPath, IList<MassMatcher.Element> elements)
        {
            int pCount = 0;
            int sCount = 0;
            
            for (int i = 0, count = branchPath.Count; i < count; i++ )
            {
                string symbol = elements[i].ChemicallyEquivalentSymbol;
                if (symbol == "P")
                    pCount += branchPath[i];
                if (symbol == "S")
                    sCount += branchPath[i];
            }
            // Adding 0.5 before truncation rounds the float product to the nearest integer, the
            // same rounding IsChemicallyPossible_B0201 uses for its required oxygen.
            return (int)(3.0f * pCount + 0.5f);
        }
        /// <summary>
        /// Builds the formula in the SortedList's key order, normalizing each key through
        /// GetElementSymbol. A count above 1 is appended as digits and any smaller count writes the
        /// bare symbol, so {C:6, H:12, O:6} gives "C6H12O6" and an isotope key such as "[13C]" is
        /// written as plain "C".
        /// </summary>
        private static string GetChemicalFormula(SortedList<string, int> elementList)
        {
            string chemicalFormula = string.Empty;
            foreach (string elementSymbol in elementList.Keys)
            {
                int count = elementList[elementSymbol];
                chemicalFormula += GetElementSymbol(elementSymbol);
                if (count > 1)
                    chemicalFormula += count.ToString();
            }
            return chemicalFormula;
        }
        /// <summary>
        /// Upper hydrogen count for n backbone atoms (C plus Si). Fixed values 6, 8, 10 and 12
        /// apply up to four atoms, the quadratic 3.442n − 0.05447n² applies from 5 to 24, and 2.08n
        /// applies from 25 on. For n = 10: 34.42 − 5.447 = 28.97, truncated to 28; for n = 25: 52.
        /// Zero or negative n falls into the first branch and gives 6, so the chain covers every
        /// integer and short.MaxValue is never returned. B0201 also uses this cap for F, Cl and Br,
        /// and the B02 rules use it for N.
        /// </summary>
        private static int GetHMax(int backboneElementCount)
        {
            int maxHCount = short.MaxValue;
            if (backboneElementCount < 2)
                maxHCount = 6;
            else if (backboneElementCount == 2)
                maxHCount = 8;
            else if (backboneElementCount == 3)
                maxHCount = 10;
            else if (backboneElementCount == 4)
                maxHCount = 12;
            else if (backboneElementCount > 4 && backboneElementCount < 25)
                maxHCount = (int)(3.442f * backboneElementCount - 0.05447143f * backboneElementCount * backboneElementCount);
            else if (backboneElementCount >= 25) // no chemical foundation, derived from empirical observation
                maxHCount = (int)(2.08f * backboneElementCount);
            return maxHCount;
        }

        // for some reason N max values for B0201 are bigger than the ones from B0103.
        private static int GetNMax2(int backboneElementCount)
        {
            int maxNCount = 2 * backboneElementCount + 2;
            if (maxNCount < 3)
                maxNCount = 3;
            return maxNCount;
        }
        /// <summary>
        /// Nitrogen cap used by GetB02MaxCount: 1.625n truncated, at least 5, and at least 6 once n
        /// reaches 3. So n = 2 gives 5, n = 3 gives 6 and n = 10 gives 16.
        /// </summary>
        private static int GetNMax(int backboneElementCount)
        {
            int maxNCount = (int)(1.625 * backboneElementCount);
            if (maxNCount < 5)
                maxNCount = 5;
            if (backboneElementCount >= 3 && maxNCount < 6)
                maxNCount = 6;
            return maxNCount;
        }
        /// <summary>
        /// Oxygen cap for the B0201 rules: 2n + 1 with a floor of 4, so n = 1 gives 4 and n = 10
        /// gives 21.
        /// </summary>
        private static int GetOMax2(int backboneElementCount)
        {
            int maxOCount = 2 * backboneElementCount + 1;
            if (maxOCount < 4)
                maxOCount = 4;
            return maxOCount;
        }
        /// <summary>
        /// Oxygen cap for the B02 rules: 1.2n truncated with a floor of 7, so anything up to n = 6
        /// gives 7 and n = 10 gives 12.
        /// </summary>
        private static int GetOMax(int backboneElementCount)
        {
            int maxOCount = (int)(1.2f * backboneElementCount);
            if (maxOCount < 7)
                maxOCount = 7;
            return maxOCount;
        }
        /// <summary>
        /// Sulfur cap shared by both rule sets. It is n, plus 0.3n rounded once n reaches 6, with a
        /// floor of 4: n = 2 gives 4, n = 5 gives 5 and n = 10 gives 10 + 3 = 13.
        /// </summary>
        private static int GetSMax(int backboneElementCount)
        {
            int maxSCount = (int)(1.0 * backboneElementCount);
            if (backboneElementCount >= 6)
                maxSCount += (int)(0.3 * backboneElementCount + 0.5);
            if (maxSCount < 4)
                maxSCount = 4;
            return maxSCount;
        }
        /// <summary>
        /// Fluorine cap for the B02 rules: 2n rounded with a floor of 10, so n = 10 gives 20. B0201
        /// caps F with GetHMax instead.
        /// </summary>
        private static int GetFMax(int backboneElementCount)
        {
            int maxFCount = (int)(2.0f * backboneElementCount + 0.5f);
            if (maxFCount < 10)
                maxFCount = 10;
            return maxFCount;
        }
        /// <summary>
        /// Phosphorus cap in steps: 2 up to three backbone atoms, 3 up to six, 4 up to ten, then
        /// 0.375n truncated (n = 11 gives 4, n = 20 gives 7). Every branch assigns, so the
        /// short.MaxValue start value never survives.
        /// </summary>
        private static int GetPMax(int backboneElementCount)
        {
            int maxPCount = short.MaxValue;
            if (backboneElementCount <= 3)
                maxPCount = 2;
            else if (backboneElementCount <= 6)
                maxPCount = 3;
            else if (backboneElementCount <= 10)
                maxPCount = 4;
            else
                maxPCount = (int)(0.375 * backboneElementCount);
            return maxPCount;
        }
        /// <summary>
        /// Chlorine cap for the B02 rules: n with a floor of 4.
        /// </summary>
        private static int GetClMax(int backboneElementCount)
        {
            int maxClCount = (int)(1.0f * backboneElementCount);
            if (maxClCount < 4)
                maxClCount = 4;
            return maxClCount;
        }
        /// <summary>
        /// Single entry to the plausibility rules. It always runs the B0201 set;
        /// IsChemicallyPossible_B02 is not reached through this path.
        /// </summary>
        private static bool IsChemicallyPossible(NaturalMolecule molecule, ITargetFormulaTracker tracker, FormulaGenerationRules rules)
        {
            return IsChemicallyPossible_B0201(molecule,tracker, rules);
        }
        #endregion

        #region ISuperAtoms Members

        /// <summary>
        /// The symbol is parsed as a Molecule. MolecularWeight returns its LowestIsotopeMass,
        /// Monoisotopic returns its MonoisotopicMass, and any other choice falls through the switch
        /// and returns 0.0.
        /// </summary>
        public double GetMass(string symbol, MassIsotopeChoice massChoice)
        {
            Molecule molecule = Molecule.Parse(symbol);
            double mass = 0.0;
            switch (massChoice)
            {
                case MassIsotopeChoice.MolecularWeight: mass = molecule.LowestIsotopeMass; break;
                case MassIsotopeChoice.Monoisotopic: mass = molecule.MonoisotopicMass; break;
            }
            return mass;
        }

        public bool Contains(string symbol)
        {
            // The symbol goes to MSCalculator.SymbolIsElement as given, without the
            // GetElementSymbol normalization that GetZ applies.
            return MSCalculator.SymbolIsElement(symbol);
        }

        public ushort GetZ(string symbol)
        {
            // Brackets and a leading mass number are stripped first, so "[13C]" is looked up as
            // "C".
            string elementSymbol = GetElementSymbol(symbol);
            return PeriodicTable.GetAtomicNumber(elementSymbol);
        }
        /// <summary>
        /// Both branches apply the same rules with m_rules, so the verdict itself never depends on
        /// the target match; the match only decides whether the tracker sees the rejection reason.
        /// Every non-target candidate is filtered silently.
        /// </summary>
        public bool CompositionIsPlausible(SortedList<string, int> elementList)
        {
            string chemicalFormula = GetChemicalFormula(elementList);
            NaturalMolecule molecule = NaturalMolecule.Parse(chemicalFormula);
            bool plausible = false;
            if (IsTargetFormula(elementList))
            {
                plausible = IsChemicallyPossible(molecule, m_tracker, m_rules);
            }
            else
            {
                plausible = IsChemicallyPossible(molecule, null, m_rules);
            }
            return plausible;
        }
        public double GetTerminiMass(MassIsotopeChoice massChoice)
        {
            // No termini exist for single elements, so zero is returned for either mass choice.
            return 0.0;
        }
        public bool IsBackboneElement(string symbol)
        {
            // Only C and Si are backbone. The normalization means isotope-labelled forms such as
            // "[13C]" count too, and these backbone counts are the n that every Get...Max helper
            // scales by.
            string s = GetElementSymbol(symbol);
            return s == "C" || s == "Si";
        }
        public byte GetSearchPrioity(string symbol)
        {
            // S and P get priority 1 and every other element 0, after the same bracket and
            // mass-number normalization as GetZ.
            string elementSymbol = GetElementSymbol(symbol);
            byte searchOrder = 0;
            if (elementSymbol == "S" || elementSymbol == "P")
                searchOrder = 1;
            return searchOrder;
        }
        /// <summary>
        /// Peptide rules apply no cap and return short.MaxValue. Any rules value other than the two
        /// listed throws a bare Exception, so callers must construct with one of them.
        /// </summary>
        public int GetMaxCount(string symbol, int backboneElementCount)
        {
            int maxCount = short.MaxValue;
            switch (m_rules)
            {
                case FormulaGenerationRules.SmallMoleculeAndCompoundIdentification:
                    maxCount = GetB0201MaxCount(symbol, backboneElementCount);
                    break;
                case FormulaGenerationRules.MSPeptideIntactIdentification:
                    break;
                default:
                    throw new Exception();
            }
            return maxCount;
        }
        /// <summary>
        /// Extends the base cap when the mass still to be explained is too large for it. For O, N,
        /// H, F, Cl, Br and I, the mass left after filling the cap with that element is divided by
        /// the mass of a companion unit: PO3, OPN2, NH, NF, NCl, NBr or NI. The rounded-up quotient
        /// q becomes extra atoms, damped to 4 + 0.1(q − 4) when q exceeds 4. Peptide rules return
        /// the base unchanged, and other symbols get no extension.
        /// </summary>
        public int GetMaxCount(string symbol, int backboneElementCount, double remainingMass)
        {
            int baseMaxCount = GetMaxCount(symbol, backboneElementCount);
            switch (m_rules)
            {
                case FormulaGenerationRules.MSPeptideIntactIdentification:
                    return baseMaxCount;
                default:
                    const int THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT = 4;    // if we need more than THRESHOLD(4) additional atoms, we should extrapolate
                    const double ADDITIONAL_ATOM_COUNT_REDUCTION_COEFFICIENT = 0.1; // in this case, only 0.1 times REDUCTION atoms : 1 without REDUCTION atoms
                    // Stays zero unless the leftover mass exceeds one companion unit, so the
                    // result is never below the base cap.
                    int additionalAtomCount = 0;
                    double additionalMass;
                    switch (symbol)
                    {
                        case "O":
                            // Example: with a base O cap of 21 (n = 10) and remainingMass 500, the
                            // leftover is 500 − 21 × 15.995 ≈ 164.1. Divided by the PO3 mass of
                            // about 78.96 that is 2.08, rounded up to 3, which gives 9 extra O and
                            // a cap of 30.
                            additionalMass = remainingMass - (double)baseMaxCount * m_O_mass;
                            if (additionalMass > m_PO3_mass)
                            {
                                // if maxCount of O is insufficient (resulting in remainingMass > n * PO3_mass)
                                int maxP2 = (int)Math.Ceiling(additionalMass / m_PO3_mass); // maximum virtual count of P assuming one P associated with 3 O
                                // Damping makes very large leftovers grow the cap slowly: a
                                // quotient of 14 becomes 4 + 10 × 0.1 = 5, and one of 24 becomes
                                // 6.
                                if (maxP2 > THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT)   // it is likely that we should extrapolate
                                    maxP2 = (int)(THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT + ((double)(maxP2 - THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT) * ADDITIONAL_ATOM_COUNT_REDUCTION_COEFFICIENT));
                                // Each virtual PO3 unit adds three oxygen atoms.
                                additionalAtomCount = 3 * maxP2;
                            }
                            break;
                        case "N":
                            additionalMass = remainingMass - (double)baseMaxCount * m_N_mass;
                            if (additionalMass > m_OPN2_mass)
                            {
                                // if maxCount of N is not sufficient (resulting in remainingMass > n * OPN2_mass)
                                int maxP3 = (int)Math.Ceiling(additionalMass / m_OPN2_mass); // maximum virtual count of P(HPO3) assuming one P(HPO3) associated with 2 N
                                if (maxP3 > THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT)   // it is likely that we should extrapolate
                                    maxP3 = (int)(THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT + ((double)(maxP3 - THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT) * ADDITIONAL_ATOM_COUNT_REDUCTION_COEFFICIENT));
                                // Each virtual OPN2 unit adds two nitrogen atoms.
                                additionalAtomCount = 2 * maxP3;
                            }
                            break;
                        case "H":
                            additionalMass = remainingMass - (double)baseMaxCount * m_H_mass;
                            if (additionalMass > m_NH_mass)
                            {
                                // if maxCount of H is not sufficient (resulting in remainingMass > n * NH_mass)
                                int maxP4 = (int)Math.Ceiling(additionalMass / m_NH_mass); // maximum virtual count of NH assuming that a NH is relpacing each H
                                if (maxP4 > THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT)   // it is likely that we should extrapolate
                                    maxP4 = (int)(THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT + ((double)(maxP4 - THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT) * ADDITIONAL_ATOM_COUNT_REDUCTION_COEFFICIENT));
                                // Each virtual NH unit adds one hydrogen; the halogen cases below
                                // likewise add one atom per unit.
                                additionalAtomCount = maxP4;
                            }
                            break;
                        case "F":
                            additionalMass = remainingMass - (double)baseMaxCount * m_F_mass;
                            if (additionalMass > m_NF_mass)
                            {
                                // if maxCount of F is insufficient (resulting in remainingMass > n * NF_mass)
                                int maxP5 = (int)Math.Ceiling(additionalMass / m_NF_mass); // maximum virtual count of NF assuming that a NF is relpacing each F
                                if (maxP5 > THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT)   // it is likely that we should extrapolate
                                    maxP5 = (int)(THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT + ((double)(maxP5 - THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT) * ADDITIONAL_ATOM_COUNT_REDUCTION_COEFFICIENT));
                                additionalAtomCount = maxP5;
                            }
                            break;
                        case "Cl":
                            additionalMass = remainingMass - (double)baseMaxCount * m_Cl_mass;
                            if (additionalMass > m_NCl_mass)
                            {
                                // if maxCount of Cl is insufficient (resulting in remainingMass > n * NCl_mass)
                                int maxP6 = (int)Math.Ceiling(additionalMass / m_NCl_mass); // maximum virtual count of NCl assuming that a NCl is relpacing each Cl
                                if (maxP6 > THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT)   // it is likely that we should extrapolate
                                    maxP6 = (int)(THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT + ((double)(maxP6 - THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT) * ADDITIONAL_ATOM_COUNT_REDUCTION_COEFFICIENT));
                                additionalAtomCount = maxP6;
                            }
                            break;
                        case "Br":
                            additionalMass = remainingMass - (double)baseMaxCount * m_Br_mass;
                            if (additionalMass > m_NBr_mass)
                            {
                                // if maxCount of Br is insufficient (resulting in remainingMass > n * NBr_mass)
                                int maxP7 = (int)Math.Ceiling(additionalMass / m_NBr_mass); // maximum virtual count of NBr assuming that a NBr is relpacing each Br
                                if (maxP7 > THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT)   // it is likely that we should extrapolate
                                    maxP7 = (int)(THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT + ((double)(maxP7 - THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT) * ADDITIONAL_ATOM_COUNT_REDUCTION_COEFFICIENT));
                                additionalAtomCount = maxP7;
                            }
                            break;
                        case "I":
                            // Under B0201, iodine has no base cap (short.MaxValue), so this
                            // leftover is hugely negative and the cap gains nothing unless
                            // remainingMass is enormous. The same holds for every element when the
                            // backbone count is zero.
                            additionalMass = remainingMass - (double)baseMaxCount * m_I_mass;
                            if (additionalMass > m_NI_mass)
                            {
                                int maxP8 = (int)Math.Ceiling(additionalMass / m_NI_mass); // maximum virtual count of NI assuming that a NI is relpacing each I
                                if (maxP8 > THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT)   // it is likely that we should extrapolate
                                    maxP8 = (int)(THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT + ((double)(maxP8 - THRESHOLD_FOR_EXTRAPOLATING_MAX_ATOM_COUNT) * ADDITIONAL_ATOM_COUNT_REDUCTION_COEFFICIENT));
                                additionalAtomCount = maxP8;
                            }
                            break;
                        default: break;
                    }
                    // For small-molecule rules this is the base cap plus the extension, which
                    // stays 0 when no threshold was crossed.
                    return baseMaxCount + additionalAtomCount;
            }
        }

        private static int GetB0201MaxCount(string symbol, int backboneElementCount)
        {
            int maxCount = short.MaxValue;
            if (backboneElementCount > 0)
            {
                switch (symbol.Trim())
                {
                    case "H":
                        maxCount = GetHMax(backboneElementCount);
                        break;
                    case "O":
                        maxCount = GetOMax2(backboneElementCount);
                        break;
                    case "N":
                        maxCount = GetNMax2(backboneElementCount);
                        break;
                    case "P":
                        maxCount = GetPMax(backboneElementCount);
                        break;
                    case "S":
                        maxCount = GetSMax(backboneElementCount);
                        break;
                    case "F":
                    case "Cl":
                    case "Br":
                        maxCount = GetHMax(backboneElementCount);
                        break;
                    default: break;
                }
            }
            return maxCount;
        }
        private static int GetB02MaxCount(string symbol, int backboneElementCount)
        {
            int maxCount = short.MaxValue;
            switch (symbol.Trim())
            {
                case "H":
                    maxCount = GetHMax(backboneElementCount);
                    break;
                case "N":
                    maxCount = GetNMax(backboneElementCount);
                    break;
                case "O":
                    maxCount = GetOMax(backboneElementCount);
                    break;
                case "S":
                    maxCount = GetSMax(backboneElementCount);
                    break;
                case "F":
                    maxCount = GetFMax(backboneElementCount);
                    break;
                case "P":
                    maxCount = GetPMax(backboneElementCount);
                    break;
                case "Cl":
                    maxCount = GetClMax(backboneElementCount);
                    break;
                default: break;
            }
            return maxCount;
        }

        /// <summary>
        /// looks up if an element combination corresponds to the target formula
        /// </summary>
        /// <param name="elementList"></param>
        /// <returns></returns>
        private bool IsTargetFormula(SortedList<string, int> elementList)
        {
            // Without a tracker there is no target, so nothing is treated as the target formula.
            if (m_tracker == null)
                return false;
            Dictionary<string, int> elements = m_tracker.ParsedFormula;
            // Equal element counts plus the per-key checks below mean the two key sets are
            // identical and every count matches. Keys are compared as written, without
            // normalization, so the tracker's ParsedFormula must spell isotopes the same way as
            // the candidate list.
            if (elements.Count != elementList.Count)
                return false;
            bool status = true;
            foreach (string element in elementList.Keys)
            {
                if (!elements.ContainsKey(element))
                {
                    status = false;
                    break;
                }
                if (elements[element] != elementList[element])
                {
                    status = false;
                    break;
                }
            }
            return status;
        }
        /// <summary>
        /// This is all according to the hyper model design specification, as of 21 March 2008
        /// </summary>
        /// <param name="molecule"></param>
        /// <param name="tracker"></param>
        /// <param name="rules"></param>
        /// <returns></returns>
        private static bool IsChemicallyPossible_B02(NaturalMolecule molecule, ITargetFormulaTracker tracker, FormulaGenerationRules rules)
        {
            float dbe = molecule.DoubleBondEquivalent;
            // A NaN DBE skips this and every later DBE-based test.
            if (!float.IsNaN(dbe) && dbe < -0.5)
            {
                /// dbe < 0 does not cause a problem since the c lower limit for const negative dbe > 0 is 
                /// already negative.
                if (tracker != null) tracker.AppendMessage(string.Format("Post: DBE = {0:F1}", dbe));
                return false;
            }

            // not targeted
            if (molecule.Formula == "CH2")
            {
                if (tracker != null) tracker.AppendMessage(string.Format("Post: CH2"));
                return false;
            }
            int cCount = molecule.GetAtomCountOf(6);
            // A formula with six carbons may have a DBE of at most 7.
            if (!float.IsNaN(dbe) && dbe > cCount + 1)
            {
                if (tracker != null) tracker.AppendMessage(string.Format("Post: DBE({0:F1}) > CCount({1})+1", dbe, cCount));
                return false;
            }
            // For more than 20 carbons, DBE per carbon may not exceed 0.85; C25 fails once DBE
            // passes 21.25.
            if (!float.IsNaN(dbe) && cCount > 20 && dbe / cCount > 0.85f)
            {
                if (tracker != null) tracker.AppendMessage(string.Format("Post: dbe({0:F1})/CCount({1}) > 0.85", dbe, cCount));
                return false;
            }
            int siCount = molecule.GetAtomCountOf(14);
            // Silicon is counted with carbon from here on, which affects the ratios, the
            // heteroatom budget and the element caps.
            cCount += siCount;
            float numNonSi2 = (float)cCount;
            int hCount = molecule.GetAtomCountOf(1);
            // Each ratio is divided by its threshold (H/C 3.1, N/C 1.3, O/C 1.2), so it equals 1
            // at the threshold. They are computed before the cCount > 3 guard; with no C or Si the
            // float divisions give infinity or NaN, but the values are then never tested.
            float hsPerC = hCount / numNonSi2 / 3.1f;
            int nCount = molecule.GetAtomCountOf(7);
            float nsPerC = nCount / numNonSi2 / 1.3f;
            int pCount = molecule.GetAtomCountOf(15);
            int oCount = molecule.GetAtomCountOf(8);
            // Oxygen bound to phosphorus (three per P, as in ODueToPAndS) is removed before the
            // oxygen tests, floored at zero; C6H13O9P keeps 9 − 3 = 6.
            oCount -= (int)(3.0f * pCount + 0.5f);
            if (oCount < 0)
                oCount = 0;
            float osPerC = oCount / numNonSi2 / 1.2f;
            if (cCount > 3)
            {
                // Glucose, C6H12O6, gives an H term of 12/6/3.1 ≈ 0.65, an O term of 6/6/1.2 ≈
                // 0.83 and an N term of 0, so every product stays below its limit and it passes.
                if (hsPerC * nsPerC > 1 || hsPerC * osPerC > 1 ||
                    nsPerC * osPerC > 1 || hsPerC * nsPerC * osPerC > 0.95f)
                {
                    if (tracker != null)
                    {
                        if (hsPerC * nsPerC > 1)
                        {
                            tracker.AppendMessage(string.Format("Post: H:C({0:F2}) * N:C({1:F2}) > {2:F2}", hsPerC, nsPerC, 1.0f));
                        }
                        else if (hsPerC * osPerC > 1)
                        {
                            tracker.AppendMessage(string.Format("Post: H:C({0:F2}) * O:C({1:F2}) > {2:F2}", hsPerC, osPerC, 1.0f));
                        }
                        else if (nsPerC * osPerC > 1)
                        {
                            tracker.AppendMessage(string.Format("Post: N:C({0:F2}) * O:C({1:F2}) > {2:F2}", nsPerC, osPerC, 1.0f));
                        }
                        else if (hsPerC * nsPerC * osPerC > 0.95f)
                        {
                            tracker.AppendMessage(string.Format("Post H:C({0:F2}) * N:C({1:F2}) * O:C({2:F2})  > {3:F2}", hsPerC, nsPerC, osPerC, 0.95f));
                        }
                    }
                    return false;
                }
            }
            int sCount = molecule.GetAtomCountOf(16);

            // relaxed for !IsRelativeDBEAvailable
            if (!float.IsNaN(dbe) && dbe > cCount && nCount >= cCount && nCount > 6)
            {
                if (tracker != null) tracker.AppendMessage(string.Format("Post: DBE({0:F2}) > C({1}) && N({2}) >= C && N > 6", dbe, cCount, nCount));
                return false;
            }
            // A DBE of exactly 0 with more free oxygen than C plus S is rejected.
            if (!float.IsNaN(dbe) && dbe == 0 && oCount > cCount + sCount)
            {
                if (tracker != null) tracker.AppendMessage(string.Format("Post: DBE == 0.0 && O({0}) > C({1}) + S({2})", oCount, cCount, sCount));
                return false;
            }
            // Heteroatoms N + O + S may exceed C + P by at most 6.
            if (nCount + oCount + sCount > cCount + pCount + 6.0)
            {
                if (tracker != null)
                    tracker.AppendMessage(string.Format("Post: N({0}) + O({1}) + S({2}) > C({3}) + P({4}) + MaxNonCBonds({5})",
                        nCount, oCount, sCount, cCount, pCount, 6));
                return false;
            }
            int fCount = molecule.GetAtomCountOf(9);
            int clCount = molecule.GetAtomCountOf(17);
            // Per-element caps use the combined C plus Si count as the backbone size; nitrogen is
            // checked against the hydrogen cap here.
            if (hCount > GetHMax(cCount))
            {
                if (tracker != null)
                    tracker.AppendMessage(string.Format("Post: H max = {0} ) for C{1}", hCount, GetHMax(cCount), cCount));
                return false;
            }
            if (nCount > GetHMax(cCount))
            {
                if (tracker != null)
                    tracker.AppendMessage(string.Format("Post: N > HMax({0}) (sic!) for C{1}", nCount, GetHMax(cCount),cCount));
                return false;
            }
            if (oCount > GetOMax(cCount))
            {
                if (tracker != null)
                    tracker.AppendMessage(string.Format("Post: O max = {0} for C{1}", oCount, GetOMax(cCount), cCount));
                return false;
            }
            if (sCount > GetSMax(cCount))
            {
                if (tracker != null)
                    tracker.AppendMessage(string.Format("Post: S max ={0} for C{1}", sCount, GetSMax(cCount), cCount));
                return false;
            }
            if (fCount > GetFMax(cCount))
            {
                if (tracker != null)
                    tracker.AppendMessage(string.Format("Post: F max ={0} for C{1}", fCount, GetFMax(cCount), cCount));
                return false;
            }
            if (pCount > GetPMax(cCount))
            {
                if (tracker != null)
                    tracker.AppendMessage(string.Format("Post: P max ={0} for C{1}", pCount, GetPMax(cCount), cCount));
                return false;
            }
            if (clCount > GetClMax(cCount))
            {
                if (tracker != null)
                    tracker.AppendMessage(string.Format("Post: Cl max ={0} for C{1}", clCount, GetClMax(cCount), cCount));
                return false;
            }
            return true;
        }
        /// <summary>
        /// This is according to the B0201 method design specification, as of 26 May 2008
        /// </summary>
        /// <param name="molecule"></param>
        /// <param name="tracker"></param>
        /// <param name="rules"></param>
        /// <returns></returns>
        private static bool IsChemicallyPossible_B0201(NaturalMolecule molecule, ITargetFormulaTracker tracker, FormulaGenerationRules rules)
        {
            // Any rules value except peptide counts as small-molecule here, including values
            // GetMaxCount would reject.
            bool isSmallMoleculeIdentification = rules != FormulaGenerationRules.MSPeptideIntactIdentification;
            bool isDimer = false;

            float dbe = molecule.DoubleBondEquivalent;
            bool dbeIsAvailable = !float.IsNaN(dbe);
            /// dbe < 0 does not cause a problem since the c lower limit for const negative dbe > 0 is 
            /// already negative.
            NaturalMolecule dimer;
            float dbeDimer;
            bool dbeIsAvailable2;
            if (dbeIsAvailable)
            {
                // MonomerFromDimer is attempted only for a DBE of exactly −1, and it returns null
                // unless every atom count is even; C2H8, for example, halves to C1H4. If the
                // halved formula's DBE is at least −0.01, the molecule is flagged as a dimer and
                // escapes both the DBE rejection below and a valence deficit of exactly −2.
                if (dbe == -1 && (dimer = MonomerFromDimer(molecule)) != null)
                {
                    // if it is a purely hydrocarbon monomer that is to be examined, this might be a dimer incorrectly calculated to have a DBE of -1
                    dbeDimer = dimer.DoubleBondEquivalent;  // calculate the dbe of the monomer
                    dbeIsAvailable2 = !float.IsNaN(dbeDimer);
                    
                    if (dbeIsAvailable2 && dbeDimer >= -0.01)
                    {
                        // if the monomer dbe is not below 0, the molecule is considered to be really a dimer of the monomer
                        isDimer = true;
                        if (tracker != null)
                            tracker.AppendMessage(string.Format("Post: DBE = {0:F1} (dimer?)", dbe));
                    }
                }
                // Below −0.5 a non-dimer is rejected; a NaN DBE skips this whole block.
                if (dbe < -0.5 && !isDimer)
                {
                    if (tracker != null) tracker.AppendMessage(string.Format("Post: DBE = {0:F1}", dbe));
                    return false;
                }
            }
            int cCount = molecule.GetAtomCountOf(6);
            int siCount = molecule.GetAtomCountOf(14);
            int backboneElementCount = cCount + siCount;
            int hCount = molecule.GetAtomCountOf(1);
            int nCount = molecule.GetAtomCountOf(7);
            int oCount = molecule.GetAtomCountOf(8);
            int fCount = molecule.GetAtomCountOf(9);
            int pCount = molecule.GetAtomCountOf(15);
            int sCount = molecule.GetAtomCountOf(16);
            int clCount = molecule.GetAtomCountOf(17);
            int brCount = molecule.GetAtomCountOf(35);
            int iCount = molecule.GetAtomCountOf(53);
            // Counts only the nine listed elements. Any other atom in AtomCount, such as a metal,
            // ends up in genericElementsCount.
            int nonCBBAtoms = hCount + nCount+oCount+fCount+pCount+sCount+clCount+brCount+iCount;
            int genericElementsCount = molecule.AtomCount - nonCBBAtoms - backboneElementCount;
            // Three O per P, rounded. oCount2 is the oxygen not bound to P and drives most oxygen
            // tests below, but the S + O test in the valence branch uses the full oCount.
            int requiredOCount = (int)(3.0f * pCount + 0.5f);   // P binded with 3 O
            int oCount2 = oCount - requiredOCount;
            if (oCount2 < 0)
                oCount2 = 0;    // when there is an excess O due to P, the number of required O should be zero
            int valenceElectronDifference = 0;
            // Valence balance, only when every atom is a known element. It totals 2, plus 2 per C,
            // Si and S, 1 per N and 3 per P, minus 1 per H and halogen; oxygen adds nothing.
            // C6H12O6 gives 2 + 12 − 12 = 2 and passes, while CH6 gives 2 + 2 − 6 = −2 and fails.
            if (genericElementsCount == 0)
            {
                valenceElectronDifference = 2;  // assuming carton dioxide
                valenceElectronDifference += 2 * cCount;   // C is tetravalent
                valenceElectronDifference += 2 * siCount;  // Si is tetravalent
                valenceElectronDifference += 2 * sCount;   // S is divalent
                valenceElectronDifference += nCount;   // N is trivalent
                valenceElectronDifference += 3 * pCount;   // P is pentavalent
                valenceElectronDifference -= hCount;   // H is univalent
                valenceElectronDifference -= fCount;   // F is univalent
                valenceElectronDifference -= clCount;  // also univalent
                valenceElectronDifference -= brCount;  // also univalent
                valenceElectronDifference -= iCount;  // also univalent

                // Adds 1 when the electron count is odd and nitrogen is present.
                valenceElectronDifference += ExtraValenceForIonForm(molecule);  // extra valence for odd counts of electrons in nitrogen containing molecules

                if (valenceElectronDifference < 0)
                {
                    // A deficit is tolerated only for a flagged dimer with a deficit of exactly
                    // −2, as C2H8 gives: 2 + 4 − 8 = −2.
                    if (!isDimer || valenceElectronDifference != -2)
                    {
                        if (tracker != null)
                            tracker.AppendMessage(string.Format("Post: valence e deficit {0}", valenceElectronDifference));
                        return false;
                    }
                }
                else
                {
                    // valence test was negative. 
                    // if (terminal groups == 0) then
                    //     if (S+O) > 2*Cbb then
                    //          candidate is no good.
                    int soCount = sCount + oCount;
                    int cCount2 = nonCBBAtoms - soCount;
                    if (cCount2 == 0 && soCount > 2 * backboneElementCount)
                    {
                        if (tracker != null)
                            tracker.AppendMessage(string.Format("Post: S+O ({0}) > 2*C ({1})", soCount, 2 * backboneElementCount));
                        return false;
                    }
                }
            }
            // Every backbone-scaled test sits inside this block, so a molecule without C or Si
            // skips them all.
            if (backboneElementCount > 0)
            {
                if (cCount > 0)
                {
                    if (dbeIsAvailable)
                    {
                        // With six carbons, a DBE above 7 is rejected.
                        // RelativeDoubleBondEquivalent is consulted only for more than 20 carbons.
                        if (dbe > cCount + 1)
                        {
                            if (tracker != null) tracker.AppendMessage(string.Format("Post: DBE({0:F1}) > CCount({1})+1", dbe, cCount));
                            return false;
                        }
                        if (cCount > 20 && molecule.RelativeDoubleBondEquivalent > 1)
                        {
                            if (tracker != null) tracker.AppendMessage(string.Format("Post: relative DBE({0:F2}) > 1.0", molecule.RelativeDoubleBondEquivalent));
                            return false;
                        }
                    }
                }
                if (isSmallMoleculeIdentification)
                {
                    const float THRESHOLD_NIT_HYDR = 3.1f;  // allows for dinitro toulene, cysteine, thiosulfate.
                    const float THRESHOLD_NONCARBONATOMS_PER_CARBON = 1.3f; // avoids premature bailing on rarely used metal acetates
                    const float THRESHOLD_NONCARBONOXYGEN_PER_CARBON = 1.20f;   // allows for kaempferol-O-glucoside, pyruvate adenylate
                    const float THRESHOLD_NONCARBONNONHYDROGEN_PER_CARBON = 0.95f;
                    // niPerC is the scaled hydrogen ratio; each ratio equals 1 at its threshold
                    // and uses C plus Si as the denominator. For example, C4H12N6 gives 12/4/3.1 ≈
                    // 0.97 and 6/4/1.3 ≈ 1.15, whose product of about 1.12 exceeds 1 and fails
                    // this test.
                    float niPerC = (float)hCount / (float)backboneElementCount / THRESHOLD_NIT_HYDR;
                    float nPerC = (float)nCount / (float)backboneElementCount / THRESHOLD_NONCARBONATOMS_PER_CARBON;
                    float oPerC = (float)oCount2 / (float)backboneElementCount / THRESHOLD_NONCARBONOXYGEN_PER_CARBON;
                    if (backboneElementCount > 3)     // because of Co(CO3)2(H2O)4
                    {
                        if ((niPerC * nPerC > 1 || niPerC * oPerC > 1 || nPerC * oPerC > 1 || niPerC * nPerC * oPerC > THRESHOLD_NONCARBONNONHYDROGEN_PER_CARBON))
                        {
                            if (tracker != null)
                            {
                                if (niPerC * nPerC > 1)
                                    tracker.AppendMessage(string.Format("Post: H:C({0:F2}) * N:C({1:F2}) > {2:F2}", niPerC, nPerC, 1.0f));
                                else if (niPerC * oPerC > 1)
                                    tracker.AppendMessage(string.Format("Post: H:C({0:F2}) * O:C({1:F2}) > {2:F2}", niPerC, oPerC, 1.0f));
                                else if (nPerC * oPerC > 1)
                                    tracker.AppendMessage(string.Format("Post: N:C({0:F2}) * O:C({1:F2}) > {2:F2}", nPerC, oPerC, 1.0f));
                                else if (niPerC * nPerC * oPerC > THRESHOLD_NONCARBONNONHYDROGEN_PER_CARBON)
                                    tracker.AppendMessage(string.Format("Post H:C({0:F2}) * N:C({1:F2}) * O:C({2:F2})  > {3:F2}", niPerC, nPerC, oPerC, THRESHOLD_NONCARBONNONHYDROGEN_PER_CARBON));
                            }
                            return false;
                        }
                    }
                }
                if (genericElementsCount == 0)
                {
                    if (isSmallMoleculeIdentification)
                    {
                        if (dbeIsAvailable)
                        {
                            // Rejects a DBE above the backbone count when N is at least the
                            // backbone count and more than 6.
                            if (dbe > backboneElementCount && nCount >= backboneElementCount && nCount > 6)
                            {
                                if (tracker != null)
                                    tracker.AppendMessage(string.Format("Post: DBE({0:F2}) > BB({1}) && N({2}) >= BB && N > 6", dbe, backboneElementCount, nCount));
                                return false;
                            }
                            // For a saturated DBE of 0 without sulfur, free O beyond 2n + 1 is
                            // rejected, except that n = 1 allows up to 4 (n = 2 with six free O
                            // fails). With sulfur, free O beyond n + S and above 3 is rejected.
                            if (dbe == 0)
                            {
                                if (sCount == 0 && oCount2 > 2 * backboneElementCount + 1)
                                {
                                    if (backboneElementCount > 1 || oCount2 > 4)
                                    {
                                        if (tracker != null) tracker.AppendMessage(string.Format("Post: DBE == 0.0 && O({0}) > 2*C({1}) + 1", oCount2, backboneElementCount, sCount));
                                        return false;
                                    }
                                }
                                if (sCount > 0 && oCount2 > backboneElementCount + sCount && oCount2 > 3)
                                {
                                    if (tracker != null)
                                        tracker.AppendMessage(string.Format("Post: DBE == 0.0 && O({0}) > C({1}) + S({2} && O>3)", oCount2, backboneElementCount, sCount));
                                    return false;
                                }
                            }
                        }
                        // Heteroatom budget: N + free O + S may exceed backbone plus P by at most
                        // 6. This applies even when the DBE is NaN.
                        if (nCount + oCount2 + sCount > backboneElementCount + pCount + 6.0)
                        {
                            if (tracker != null)
                                tracker.AppendMessage(string.Format("Post: N({0}) + O({1}) + S({2}) > C({3}) + P({4}) + MaxNonCBonds({5})",
                                    nCount, oCount2, sCount, backboneElementCount, pCount, 6));
                            return false;
                        }
                    }
                }
            }
            if (isSmallMoleculeIdentification)
            {
                if (genericElementsCount == 0)
                {
                    string[] elementSymbols = new string[] { "H", "N", "O", "S", "P", "F", "Cl", "Br", "I" };
                    byte[] elementZs = new byte[] { 1, 7, 8, 16, 15, 9, 17, 35, 53 };
                    double carbonMass = cCount * m_C_mass + siCount * m_Si_mass;
                    bool reactionSwitch = false;
                    // A fresh small-molecule instance makes GetMaxCount use the B0201 caps
                    // whatever rules reached this method, so the call never throws, and no tracker
                    // is attached to it.
                    ElementaryAtoms atoms = new ElementaryAtoms(FormulaGenerationRules.SmallMoleculeAndCompoundIdentification, reactionSwitch, null);
                    // Mass left after removing the C and Si masses, passed as remainingMass so the
                    // caps grow for heavy, heteroatom-rich formulas.
                    double massWithoutCCts = molecule.LowestIsotopeMass - carbonMass;

                    for (int i = 0; i < elementSymbols.Length; i++)
                    {
                        int maxCount = atoms.GetMaxCount(elementSymbols[i], backboneElementCount, massWithoutCCts);
                        int count = molecule.GetAtomCountOf(elementZs[i]);
                        // Oxygen is compared as the P-free count, matching the rest of the oxygen
                        // tests.
                        if (elementZs[i] == 8)
                            count = oCount2;
                        if (count > maxCount)
                        {
                            if (tracker != null)
                                tracker.AppendMessage(string.Format("Post: {0} max = {1} for BB{2}", elementSymbols[i], maxCount, backboneElementCount));
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns 1 only for an odd electron count with nitrogen present; every other case returns
        /// 0.
        /// </summary>
        private static int ExtraValenceForIonForm(NaturalMolecule molecule)
        {
            bool hasUnevenNumberOfElectrons = ((molecule.ElectronCount % 2) != 0);
            if (!hasUnevenNumberOfElectrons)
                return 0;
            else if (molecule.GetAtomCountOf(7) > 0)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Parses the formula as a Molecule to enumerate its symbols (the Elememts property), then
        /// returns null at the first odd count. Otherwise the counts array is halved in place, and
        /// every symbol is written with an explicit count, so C2H8 yields "C1H4", which is parsed
        /// as a NaturalMolecule.
        /// </summary>
        private static NaturalMolecule MonomerFromDimer(NaturalMolecule molecule)
        {
            NaturalMolecule monomer = null;
            Molecule molecule2 = Molecule.Parse(molecule.Formula);
            string[] elementSymbols = molecule2.Elememts;
            int[] counts = new int[elementSymbols.Length];
            bool isDimer = true;
            for (int i = 0; i < elementSymbols.Length; i++)
            {
                counts[i] = molecule2.GetAtomCountOf(elementSymbols[i]);
                if (counts[i] % 2 != 0)
                {
                    isDimer = false;
                    break;
                }
            }
            if (isDimer)
            {
                StringBuilder formula = new StringBuilder();
                for (int i = 0; i < elementSymbols.Length; i++)
                {
                    counts[i] /= 2;
                    formula.AppendFormat("{0}{1}", elementSymbols[i], counts[i]);
                }
                monomer = NaturalMolecule.Parse(formula.ToString());
            }
            return monomer;
        }
        #endregion
    }
}
