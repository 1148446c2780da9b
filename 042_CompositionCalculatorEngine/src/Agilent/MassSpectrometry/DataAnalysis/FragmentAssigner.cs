/*
 * Assigns formulas to singly charged, deisotoped product m/z values from a known precursor
 * formula. Candidates come from FormulaGenerator2.FindProductCompositions, bounded by the
 * precursor's element counts under a single-H charge-carrier species. The candidate whose
 * predicted m/z is closest is kept if it lies within the polynomial tolerance. Outputs are indexed
 * like the inputs: a predicted m/z and formula, or NaN and null.
 */
#region

using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis.MassHunter;

#endregion

namespace Agilent.MassSpectrometry.DataAnalysis;

public class FragmentAssigner
{
    /// <summary>
    /// Polynomial in m/z giving the absolute tolerance; it is both each product's search accuracy
    /// and the final acceptance limit.
    /// </summary>
    private readonly IFunction m_massAccuracy;
    private readonly bool m_keepPrecursor;
    private readonly string m_precursorFormula;

    public FragmentAssigner(string precursorFormula, double[] massAccuracyCoefficients, bool keepPrecursor)
    {
        m_keepPrecursor = keepPrecursor;
        m_precursorFormula = precursorFormula;
        m_massAccuracy = new FunctionPolynomial(massAccuracyCoefficients);
    }

    /// <summary>
    /// Observations and heights are read by index, so heights needs at least as many entries; any z
    /// other than 1 or -1 throws.
    /// </summary>
    public double[] GetPredictedMzForSinglyChargedDeisotopedData(int z, IList<double> mzSortedObservations,
        IList<double> heights, out string?[] predictedFormulas)
    {
        if (z != 1 && z != -1) throw new Exception("z must be either 1 or -1");

        var productCount = mzSortedObservations.Count;
        // Offset from a formula's lowest isotope mass to its m/z: one electron mass removed for z
        // = 1, added for z = -1. Product mass is m/z minus this offset, and predicted m/z is
        // formula mass plus it.
        var protonMZOfNeutral = -Biochemistry.Constants.ElectronMass;
        if (z < 0) protonMZOfNeutral = -protonMZOfNeutral;

        var hp = new BasicTypes.ChargeCarrier("H", 1, z);
        var singleProtonIonSpecies = new BasicTypes.IonSpecies(1, hp);
        var products = new CompositionCalculatorEngine.Product[productCount];
        for (var i = 0; i < productCount; i++)
        {
            var mz = mzSortedObservations[i];
            var massAccuracy = (float)m_massAccuracy.Y(mz);
            var product = new CompositionCalculatorEngine.Product(massAccuracy);
            product.LowestIsotopeMass = mz - protonMZOfNeutral;
            product.ObservedMZ = mz;
            product.Z = (short)(z > 0 ? 1 : -1);
            product.Abundance = 1;
            product.Relevant = true;
            products[i] = product;
        }

        var precursorComp = Molecule.Parse(m_precursorFormula);
        var maxElementCountsOfPrecursors = new Dictionary<string, short>();
        foreach (var element in precursorComp.Elememts)
            maxElementCountsOfPrecursors.Add(element, (short)precursorComp.GetAtomCountOf(element));

        FormulaGenerator2.FindProductCompositions(products, maxElementCountsOfPrecursors, singleProtonIonSpecies);
        double lowestMZ = double.MaxValue;
        // Observations above the cutoff are rejected: the precursor formula's lowest isotope mass
        // less 0.02, shifted by one electron mass, e.g. 300.1000 at z = 1 gives 300.0800 minus an
        // electron mass.
        if (!m_keepPrecursor)
        {
            var precursorMZ = precursorComp.LowestIsotopeMass - 0.02;
            if (z >= 0)
                precursorMZ -= Biochemistry.Constants.ElectronMass;
            else
                precursorMZ += Biochemistry.Constants.ElectronMass;
            lowestMZ = precursorMZ;
        }

        var fragmentMasses = new double[productCount];
        predictedFormulas = new string?[productCount];
        for (var i = 0; i < productCount; ++i)
        {
            var fromProduct = products[i].PossibleFormulae;
            // On this skip and the cutoff skip, predictedFormulas[i] stays at its default null.
            if (fromProduct == null || fromProduct.Count == 0)
            {
                fragmentMasses[i] = double.NaN;
                continue;
            }

            double observedMZ = mzSortedObservations[i];
            if (!m_keepPrecursor && observedMZ > lowestMZ)
            {
                fragmentMasses[i] = double.NaN;
                continue;
            }

            var minPMProtonDiff = double.MaxValue;
            var bestFrgPMass = double.NaN;
            string? bestFrgMolecule = null;

            // Strict < keeps the first candidate on ties; e.g. predicted 150.0550 and 150.0590
            // against observed 150.0560 differ by 0.0010 and 0.0030, so the first wins.
            foreach (var frgMolecule in fromProduct)
            {
                var frgPMass = Molecule.Parse(frgMolecule).LowestIsotopeMass + protonMZOfNeutral;
                var pmProtonDiff = frgPMass - observedMZ;
                if (pmProtonDiff < 0) pmProtonDiff = -pmProtonDiff;

                if (pmProtonDiff < minPMProtonDiff)
                {
                    minPMProtonDiff = pmProtonDiff;
                    bestFrgPMass = frgPMass;
                    bestFrgMolecule = frgMolecule;
                }
            }

            var massErr = m_massAccuracy.Y(observedMZ);
            if (minPMProtonDiff <= massErr)
            {
                fragmentMasses[i] = bestFrgPMass;
                predictedFormulas[i] = bestFrgMolecule;
            }
            else
            {
                fragmentMasses[i] = double.NaN;
                predictedFormulas[i] = null;
            }
        }

        // Handle duplicated formulas.
        float[] heightF = new float[productCount];
        for (int i = 0; i < productCount; ++i)
            heightF[i] = (float)heights[i];

        // Indices the checker finds from the predicted m/z values and heights are cleared to NaN
        // and null.
        var duplicated =
            CommonAlgorithms.DuplicatedPeakChecker.Find(fragmentMasses, heightF);
        foreach (var index in duplicated)
        {
            fragmentMasses[index] = double.NaN;
            predictedFormulas[index] = null;
        }

        return fragmentMasses;
    }
}
