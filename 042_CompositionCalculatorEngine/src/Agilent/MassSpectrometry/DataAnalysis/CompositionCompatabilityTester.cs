/*
 * Checks whether any elemental formula can explain a cluster of isotope peaks within the given
 * element bounds and tolerances. It fills a set of generation parameters, wraps the peaks and ion
 * species into a ClusterInfo, converts the first peak's centroid m/z to the monomer's
 * lowest-isotope mass, and passes all of it to CompositionFinder.FindCompositions.
 */
using System;
using System.Collections.Generic;
using BasicTypes;
using CompositionCalculatorEngine;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class CompositionCompatabilityTester
    {
        public static bool CanFindFormulaForIsotopes(IList<SpectralPeak> isotopes
            , IIonSpeciesDetails clusterIonSpeciesInfo            
            , double[] massToleranceCoefficients
            , float heightAccuracy
            , ICollection<ElementBounds> elementLimits)
        {
            FormulaGenerator.UserParameters parameters = new  FormulaGenerator.UserParameters();
            // Database confirmation is off and the minimum matching score is 0, so any candidate
            // the finder returns counts as a match.
            parameters.ApplyDBConfirming = false;
            parameters.ElementCategory = FormulaGenerator.ElementCategory.ChemicalElement;
            parameters.FormulaGenerationRules = FormulaGenerationRules.LowerBoundsAllUpperBounds;
            parameters.MinMatchingScore = 0;
            parameters.RequiredElectronState = CompoundElectronState.Any;
            parameters.MassAccuracyCoeffients = massToleranceCoefficients;
            parameters.RelativeIntensityAccuracy = heightAccuracy;
            // The bounds are copied into a new array because the parameters take an array, while
            // the caller passes any collection.
            int numberOfBounds = elementLimits.Count;
            ElementBounds[] bounds = new ElementBounds[numberOfBounds];
            elementLimits.CopyTo(bounds, 0);
            parameters.ElementBounds = bounds;

            IonSpecies ionSpecies = new IonSpecies(clusterIonSpeciesInfo);

            ClusterInfo ci = new ClusterInfo();
            ci.Peaks = new PeakList(isotopes);
            ci.IonSpecies = ionSpecies;
            // Only the first peak is used as the mass anchor, so an empty peak list fails here.
            double monomerLowestIsotopeMz = ionSpecies.CalculateMonomerLowestIsotopeMass(isotopes[0].CentroidMZ);
            IList<IComposition> comps = CompositionFinder.FindCompositions(
                monomerLowestIsotopeMz
                , MassIsotopeChoice.LowestIsotopeMass
                , ci
                , parameters
                , CompoundElectronState.Any
                , true
                , 2
                , 2
                , 0
                , true);

            // A null result and an empty result both mean that no formula was found.
            return comps != null && comps.Count > 0;
        }
    }
}
