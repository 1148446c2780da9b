/*
 * Finds candidate elemental formulas for a precursor ion and ranks them by how well its MS/MS
 * product ions can be explained. The public overloads only normalize their inputs and converge on
 * GetPrecursors. GetPrecursors converts the precursor m/z to a neutral mass, asks the composition
 * finder for MS1 candidates, turns product peaks into Product objects, and searches product
 * formulas bounded by the largest element counts seen across all candidates. Each candidate is
 * then paired with its compatible products through ParallelMachine tasks that all share one
 * Product list. The candidates are scored, filtered and returned in descending order of overall
 * score.
 */
#region

using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis.MassHunter;

#endregion

namespace Agilent.MassSpectrometry.DataAnalysis;

public class FormulaGenerator2
{
    /// <summary>
    /// Takes the first isotope peak's centroid as the lowest isotope m/z, passes a default
    /// isolation window, and passes the negated ElectronCount of the species details as the
    /// precursor charge; the cleaned-product output of GetPrecursors is discarded.
    /// </summary>
    public static IPrecursor[] FindPrecursorCompositions(SpectralPeak[] precursorIsotopes,
        IIonSpeciesDetails? precursorIonSpeciesInfo, FormulaGenerator.UserParameters parametersForPrecursor,
        IsotopeCharacteristics isotopeCharacteristics, SpectralPeak[] productPeaks, int maxProductIsotopeClusterCount,
        double[] productMassAccuracyCoeffients, out double precursorNeutralLowestIsotopeMass)
    {
        BasicTypes.IonSpecies? pi = null;
        if (precursorIonSpeciesInfo != null) pi = new BasicTypes.IonSpecies(precursorIonSpeciesInfo);

        return GetPrecursors(precursorIsotopes, pi, precursorIsotopes[0].CentroidMZ,
            -precursorIonSpeciesInfo!.ElectronCount,
            parametersForPrecursor, isotopeCharacteristics, default(IsolationWindow), productPeaks,
            maxProductIsotopeClusterCount,
            productMassAccuracyCoeffients, out precursorNeutralLowestIsotopeMass, out var _);
    }

    /// <summary>
    /// Passes a null peak array, so candidates are searched on mass alone and the product step
    /// groups product peaks into isotope clusters itself.
    /// </summary>
    public static IPrecursor[] FindPrecursorCompositions(double precursorlowestIsotopeMZ,
        IIonSpeciesDetails? precursorIonSpeciesInfo, FormulaGenerator.UserParameters parametersForPrecursor,
        IsotopeCharacteristics isotopeCharacteristics, SpectralPeak[] productPeaks, int maxProductIsotopeClusterCount,
        double[] productMassAccuracyCoeffients, out double precursorNeutralLowestIsotopeMass)
    {
        BasicTypes.IonSpecies? pi = null;
        if (precursorIonSpeciesInfo != null) pi = new BasicTypes.IonSpecies(precursorIonSpeciesInfo);

        return GetPrecursors(null, pi, precursorlowestIsotopeMZ, -precursorIonSpeciesInfo!.ElectronCount,
            parametersForPrecursor, isotopeCharacteristics, default(IsolationWindow), productPeaks,
            maxProductIsotopeClusterCount, productMassAccuracyCoeffients, out precursorNeutralLowestIsotopeMass,
            out _);
    }

    /// <summary>
    /// Peak-based overload that puts the caller's isolation window into the product-processing
    /// parameters instead of a default one.
    /// </summary>
    public static IPrecursor[] FindPrecursorCompositions(SpectralPeak[] precursorIsotopes,
        IIonSpeciesDetails? precursorIonSpeciesInfo, FormulaGenerator.UserParameters parametersForPrecursor,
        IsotopeCharacteristics isotopeCharacteristics, IsolationWindow isolationWindow, SpectralPeak[] productPeaks,
        int maxProductIsotopeClusterCount, double[] productMassAccuracyCoeffients,
        out double precursorNeutralLowestIsotopeMass)
    {
        BasicTypes.IonSpecies? pi = null;
        if (precursorIonSpeciesInfo != null) pi = new BasicTypes.IonSpecies(precursorIonSpeciesInfo);

        return GetPrecursors(precursorIsotopes, pi, precursorIsotopes[0].CentroidMZ,
            -precursorIonSpeciesInfo!.ElectronCount,
            parametersForPrecursor, isotopeCharacteristics, isolationWindow, productPeaks, maxProductIsotopeClusterCount,
            productMassAccuracyCoeffients, out precursorNeutralLowestIsotopeMass, out var _);
    }

    /// <summary>
    /// With no precursor peaks, the caller's isolation window reaches MS2IsotopeGrouper.Run when
    /// product peaks are clustered.
    /// </summary>
    public static IPrecursor[] FindPrecursorCompositions(double precursorlowestIsotopeMZ,
        IIonSpeciesDetails? precursorIonSpeciesInfo, FormulaGenerator.UserParameters parametersForPrecursor,
        IsotopeCharacteristics isotopeCharacteristics, IsolationWindow isolationWindow, SpectralPeak[] productPeaks,
        int maxProductIsotopeClusterCount, double[] productMassAccuracyCoeffients,
        out double precursorNeutralLowestIsotopeMass)
    {
        BasicTypes.IonSpecies? pi = null;
        if (precursorIonSpeciesInfo != null) pi = new BasicTypes.IonSpecies(precursorIonSpeciesInfo);

        return GetPrecursors(null, pi, precursorlowestIsotopeMZ, -precursorIonSpeciesInfo!.ElectronCount,
            parametersForPrecursor, isotopeCharacteristics, isolationWindow,
            productPeaks, maxProductIsotopeClusterCount, productMassAccuracyCoeffients,
            out precursorNeutralLowestIsotopeMass,
            out _);
    }

    /// <summary>
    /// Only an electron-charged species with odd Z counts as a radical, e.g. Z = 1 or Z = -1 (since
    /// -1 % 2 is -1); everything else is EvenElectron, and ionSpecies must not be null.
    /// </summary>
    private static RadicalCationOrAnion GetChargeType(BasicTypes.IonSpecies? ionSpecies)
    {
        var result = RadicalCationOrAnion.EvenElectron;
        if (ionSpecies!.IsElectronCharged && ionSpecies.Z % 2 != 0) result = RadicalCationOrAnion.RadicalCation;

        return result;
    }

    /// <summary>
    /// Order matters: the neutral mass is computed first because the candidate search depends on
    /// it. cleanedProductPeaks is assigned before the early return, so callers still get the
    /// processed products when no precursor formula is found.
    /// </summary>
    internal static IPrecursor[] GetPrecursors(SpectralPeak[]? precursorPeaks,
        BasicTypes.IonSpecies? precursorSpecies, double precursorLowestIsotopeMZ, int precursorZ,
        FormulaGenerator.UserParameters? parameters,
        IsotopeCharacteristics isotopeCharacteristics, IsolationWindow isolationWindow, SpectralPeak[]? productPeaks,
        int maxProductIsotopeClusterCount, double[] productMassAccuray, out double precursorNeutralMass,
        out IList<IProduct> cleanedProductPeaks)
    {
        GetChargeType(precursorSpecies);
        // An explicit lowest isotope m/z wins; the first peak is used only when the value is NaN.
        if (precursorPeaks is { Length: > 0 } && double.IsNaN(precursorLowestIsotopeMZ))
            precursorLowestIsotopeMZ = precursorPeaks[0].CentroidMZ;

        CalculatePrecursorMassAndTolerance(precursorLowestIsotopeMZ, precursorZ, precursorSpecies,
            parameters!.MassAccuracyCoeffients, out precursorNeutralMass, out var massTolerance);

        // Weight of the MS/MS score relative to the three MS1 weights, e.g. MsMs 50 over mass 50 +
        // intensity 30 + spacing 20 gives 0.5.
        var msmsEffectiveWt = float.NaN;
        if (parameters.DoAbsoluteScoring)
            msmsEffectiveWt = parameters.MsMsScoreWeight / (parameters.MassScoreWeight +
                                                            parameters.IntensityScoreWeight +
                                                            parameters.SpacingScoreWeight);

        // Lowest MS1 score that a product score of 100 could still lift to MinMatchingScore under
        // the weighted mean used in CalculateOverallScoreAndFilter: with weight 0.5 and
        // MinMatchingScore 60, minScore = 60 × 1.5 − 50 = 40, and (40 + 0.5 × 100) / 1.5 = 60.
        var minScore = 0f;
        if (parameters.DoAbsoluteScoring)
            minScore = parameters.MinMatchingScore * (1 + msmsEffectiveWt) - msmsEffectiveWt * 100;

        var precursors = GetPrecursorCompositions(precursorPeaks, precursorSpecies, precursorNeutralMass,
            parameters, minScore);
        // totalProductAbundance sums only products marked Relevant, and it is the denominator of
        // every candidate's product score.
        var products = ProcessProducts(productPeaks, productMassAccuray, isolationWindow, precursorPeaks,
            precursorLowestIsotopeMZ, precursorZ, parameters.MassAccuracyCoeffients,
            isotopeCharacteristics, maxProductIsotopeClusterCount, out var totalProductAbundance);

        var count = products.Count;
        var productsInResult = new IProduct[count];
        // Each product is passed through the Product constructor that takes a Product before being
        // exposed as IProduct.
        for (var i = 0; i < count; i++) productsInResult[i] = new CompositionCalculatorEngine.Product(products[i]);

        cleanedProductPeaks = productsInResult;
        if (precursors == null || precursors.Count == 0) return new IPrecursor[0];

        // Fills PossibleFormulae on the relevant products before they are handed to the
        // association tasks.
        FindProductCompositions(products, precursors, precursorSpecies);
        var assocations =
            AssociateProductsAndPrecursors(precursors, precursorSpecies, products,
                totalProductAbundance);
        var validPrecursors = CalculateOverallScoreAndFilter(assocations, parameters, msmsEffectiveWt);

        var num = validPrecursors.Count;
        var compositions = new IPrecursor[num];
        validPrecursors.CopyTo(compositions, 0);
        // Sorting the negated scores ascending puts the highest overall score first;
        // Array.Sort(keys, items) moves compositions in step with their keys.
        var compareArray = new float[num];
        for (var i = 0; i < num; ++i) compareArray[i] = -compositions[i].OverallScore;
        Array.Sort(compareArray, compositions);
        return compositions;
    }

    /// <summary>
    /// Packs the accuracy coefficients, isolation window and cluster limit into one parameter
    /// object; maxProductIsotopeClusterCount becomes MaxProductIonCount, and the minimum neutral
    /// loss mass is fixed here.
    /// </summary>
    private static IList<CompositionCalculatorEngine.Product> ProcessProducts(SpectralPeak[]? productPeaks,
        double[] productMassAccuray,
        IsolationWindow isolationWindow,
        SpectralPeak[]? precursorPeaks,
        double precursorMZ, int precursorZ,
        double[] precursorMassAccuray,
        IsotopeCharacteristics isotopeCharacteristics, int maxProductIsotopeClusterCount,
        out float totalProductAbundance)
    {
        var productParams = new BasicTypes.ParentFragmentData.Parameter();
        productParams.FragmentMassAccurancyCoefficients = productMassAccuray;
        productParams.IsotopeCharacteristics = isotopeCharacteristics;
        productParams.MinNeutralLossMass = 1.00782503190d;
        productParams.ParentMassAccurancyCoefficients = precursorMassAccuray;
        productParams.IsolationWindow = isolationWindow;
        productParams.MaxProductIonCount = maxProductIsotopeClusterCount;
        var products = ProcessProducts(productPeaks, productMassAccuray, precursorPeaks, precursorMZ, precursorZ,
            productParams, out totalProductAbundance);
        return products;
    }

    /// <summary>
    /// Runs a bounded formula search on each relevant product's lowest isotope mass, using that
    /// product's own mass accuracy. Products that are not relevant, or whose bounds come back null,
    /// keep their previous PossibleFormulae.
    /// </summary>
    internal static void FindProductCompositions(IList<CompositionCalculatorEngine.Product> products,
        Dictionary<string, short> maxElementCountsOfPrecursors, BasicTypes.IonSpecies? precursorSpecies)
    {
        foreach (var product in products)
            if (product.Relevant)
            {
                var bounds = GetFragmentElementBounds(maxElementCountsOfPrecursors, precursorSpecies,
                    (ushort)Math.Abs(product.Z));
                if (bounds != null)
                {
                    var matcher = new CompositionCalculatorEngine.MassMatcher(product.LowestIsotopeMass,
                        MassIsotopeChoice.LowestIsotopeMass,
                        product.MassAccuracy, bounds,
                        CompoundElectronState.DoubleBond,
                        FormulaGenerationRules.Target, null,
                        new CompositionCalculatorEngine.ElementaryAtoms(FormulaGenerationRules.Target),
                        int.MaxValue);
                    var undifidCompositions = matcher.Compositions;
                    // A null composition list gives an empty array, so every searched product ends
                    // with a non-null PossibleFormulae.
                    var count = undifidCompositions == null ? 0 : undifidCompositions.Count;
                    product.PossibleFormulae = new string[count];
                    for (var i = 0; i < count; i++) product.PossibleFormulae[i] = undifidCompositions[i].Formula;
                }
            }
    }

    private static void FindProductCompositions(IList<CompositionCalculatorEngine.Product> products,
        IList<IComposition> precursors,
        BasicTypes.IonSpecies? precursorSpecies)
    {
        var maxElementCountsOfPrecursors = GetMaxElementCountsOfPrecursors(precursors);
        FindProductCompositions(products, maxElementCountsOfPrecursors, precursorSpecies);
    }

    /// <summary>
    /// Takes the largest count of each element over all candidate formulas, e.g. C6H12O6 and C7H8N
    /// give C7, H12, O6, N1; precursors must not be null.
    /// </summary>
    private static Dictionary<string, short> GetMaxElementCountsOfPrecursors(IList<IComposition>? precursors)
    {
        var maxElementCountsOfPrecursorsThus = new Dictionary<string, short>();
        foreach (var comp in precursors!)
        {
            Molecule composition = Molecule.Parse(comp.Formula);
            foreach (var element in composition.Elememts)
            {
                var countThisTime = (short)composition.GetAtomCountOf(element);
                if (!maxElementCountsOfPrecursorsThus.ContainsKey(element))
                    maxElementCountsOfPrecursorsThus.Add(element, countThisTime);
                else if (maxElementCountsOfPrecursorsThus[element] < countThisTime)
                    maxElementCountsOfPrecursorsThus[element] = countThisTime;
            }
        }

        return maxElementCountsOfPrecursorsThus;
    }

    /// <summary>
    /// Returns null when there are no precursor element counts, so no search is run. Otherwise
    /// every element ranges from 0 up to its precursor maximum, widened by the charge-carrier gains
    /// and narrowed by the charge-carrier losses. For example, an H maximum of 12, with one H per
    /// gain compound at fragment charge 2, becomes 14; a loss of one H per charge then brings it
    /// back to 12.
    /// </summary>
    private static ElementBounds[]? GetFragmentElementBounds(
        Dictionary<string, short> maxElementCountsOfPrecursors, BasicTypes.IonSpecies? precusorIonSpecies,
        ushort fragmentChargeCount)
    {
        if (maxElementCountsOfPrecursors == null || maxElementCountsOfPrecursors.Count == 0) return null;

        // Without an ion species no charge-carrier adjustment is possible, so the plain precursor
        // maxima are used.
        if (precusorIonSpecies == null) return GetFragmentElementBounds(maxElementCountsOfPrecursors);

        var maxElementCounts = new Dictionary<string, Mathematics.RangeInt>();
        foreach (var element in maxElementCountsOfPrecursors.Keys)
        {
            var maxCount = maxElementCountsOfPrecursors[element];
            maxElementCounts.Add(element, new Mathematics.RangeInt(0, maxCount));
        }

        var maxChargeElements =
            GetMaxChargingElementCounts(precusorIonSpecies, fragmentChargeCount);
        foreach (var element in maxChargeElements.Keys)
        {
            var count = maxChargeElements[element];
            if (maxElementCounts.ContainsKey(element))
            {
                var rangeInt = maxElementCounts[element];
                var max = rangeInt.Max + count;
                maxElementCounts[element] = new Mathematics.RangeInt(0, max);
            }
            else
            {
                var rangeInt = new Mathematics.RangeInt(0, count);
                maxElementCounts.Add(element, rangeInt);
            }
        }

        var minLosses = GetMinLossForFragments(precusorIonSpecies, fragmentChargeCount);
        if (minLosses != null)
            foreach (var element in minLosses.Keys)
                if (maxElementCounts.ContainsKey(element))
                {
                    var rangeInt = maxElementCounts[element];
                    var max = rangeInt.Max - minLosses[element];
                    maxElementCounts[element] = new Mathematics.RangeInt(0, max);
                }

        // Minimum counts are always 0; range ends are narrowed to short when copied into
        // ElementBounds.
        var cl = maxElementCounts.Count;
        var result = new ElementBounds[cl];
        var i = 0;
        foreach (var element in maxElementCounts.Keys)
        {
            var ele = new ElementBounds();
            ele.MinCount = (short)maxElementCounts[element].Min;
            ele.MaxCount = (short)maxElementCounts[element].Max;
            ele.Element = element;
            result[i++] = ele;
        }

        return result;
    }

    private static ElementBounds[] GetFragmentElementBounds(Dictionary<string, short> maxElementCountsOfPrecursors)
    {
        var count = maxElementCountsOfPrecursors.Count;
        var result = new ElementBounds[count];
        var i = 0;
        foreach (var element in maxElementCountsOfPrecursors.Keys)
        {
            var ele = new ElementBounds();
            ele.Element = element;
            ele.MinCount = 0;
            ele.MaxCount = maxElementCountsOfPrecursors[element];
            result[i++] = ele;
        }

        return result;
    }

    /// <summary>
    /// For each element, takes the atom count in a gain compound times the fragment charge, keeping
    /// the largest value over all gain compounds; e.g. gains H and Na at charge 2 give H 2 and Na
    /// 2.
    /// </summary>
    private static Dictionary<string, int> GetMaxChargingElementCounts(BasicTypes.IonSpecies? precusorIonSpecies,
        ushort fragmentChargeCount)
    {
        var mass = precusorIonSpecies!.GetChargeCarrierGains();
        var result = new Dictionary<string, int>();

        foreach (var compound in mass.Keys)
        foreach (var element in compound.Elememts)
        {
            var oneOfFragmentCount = compound.GetAtomCountOf(element) * fragmentChargeCount;
            if (result.ContainsKey(element))
            {
                var old = result[element];
                if (oneOfFragmentCount > old) result[element] = oneOfFragmentCount;
            }
            else
            {
                result.Add(element, oneOfFragmentCount);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns null, meaning no reduction, when there is no species, when the species is not a
    /// single kind with a simple charge unit, when the product charge is 0, or when there are no
    /// losses.
    /// </summary>
    private static Dictionary<string, ushort>? GetMinLossForFragments(BasicTypes.IonSpecies? precursorSpecies,
        int procductChargeCount)
    {
        if (precursorSpecies == null) return null;

        if (!precursorSpecies.HasSingleKindAndSimpleChargeUnit) return null;

        if (procductChargeCount == 0) return null;

        var mass = precursorSpecies.GetChargeCarrierLosses();
        if (mass == null || mass.Count == 0) return null;

        var result = new Dictionary<string, ushort>();
        foreach (var compound in mass.Keys)
        foreach (var element in compound.Elememts)
        {
            var minLossCount = (ushort)(compound.GetAtomCountOf(element) * procductChargeCount);
            result.Add(element, minLossCount);
        }

        return result;
    }

    /// <summary>
    /// Without precursor peaks the product peaks are first grouped into isotope clusters and the
    /// fragment data is built from the precursor m/z; with precursor peaks the raw product peaks go
    /// straight to the peak-based fragment data.
    /// </summary>
    private static IList<CompositionCalculatorEngine.Product> ProcessProducts(SpectralPeak[]? productPeaks,
        double[]? productMassAccuray,
        SpectralPeak[]? precursorPeaks,
        double precursorMZ, int precursorZ, BasicTypes.ParentFragmentData.Parameter? parameter,
        out float totalProductAbundance)
    {
        BasicTypes.ParentFragmentData? fragData = null;
        if (precursorPeaks == null)
        {
            var clusters = MS2IsotopeGrouper.Run(productPeaks, precursorZ, productMassAccuray,
                parameter!.IsotopeCharacteristics, parameter.IsolationWindow);
            var count = clusters.Count;

            var peaks = new SpectralPeak[count];
            var zs = new int[count];

            for (var i = 0; i < count; i++)
            {
                var cluster = clusters[i] as BasicTypes.IsotopeCluster;
                // Each cluster is represented by one peak at its lowest isotope m/z, carrying the
                // intensity of its first peak.
                peaks[i] = new SpectralPeak(cluster!.LowestIsotopeMZ, (float)cluster.Peaks[0].Intensity);
                var ptZ = cluster.Z;
                // An uncharged cluster inherits the precursor charge only when the precursor is
                // singly charged; otherwise it stays at 0.
                if (ptZ == 0 && Math.Abs(precursorZ) == 1) ptZ = precursorZ;

                zs[i] = ptZ;
            }

            fragData = new BasicTypes.ParentFragmentData(precursorMZ, precursorZ, peaks, zs, parameter);
        }
        else
        {
            fragData = new BasicTypes.ParentFragmentData(precursorPeaks, precursorZ, productPeaks, parameter);
        }

        var fragmentIons = fragData.FragmentIons;
        var num = fragmentIons.Count;
        totalProductAbundance = 0f;
        var products = new CompositionCalculatorEngine.Product[num];

        for (var i = 0; i < num; ++i)
        {
            var product = fragmentIons[i];
            // Tolerance comes from the product coefficients, evaluated at the neutralized fragment
            // mass rather than at its m/z.
            var massAccuracy = (float)CompositionCalculatorEngine.CompositionFinder.CalculateMassAccuray(
                productMassAccuray, product.NeutralizedMass);
            var newProduct = new CompositionCalculatorEngine.Product(massAccuracy);
            newProduct.LowestIsotopeMass = product.NeutralizedMass;
            newProduct.ObservedMZ = product.SpectralPeaks[0].CentroidMZ;
            newProduct.Z = product.Z;
            newProduct.Abundance = product.Intensity;
            newProduct.Relevant = product.TrueFragment;
            if (newProduct.Relevant) totalProductAbundance += newProduct.Abundance;
            products[i] = newProduct;
        }

        return products;
    }

    /// <summary>
    /// Builds one association task per candidate and flattens their result lists, in the order
    /// ParallelMachine returns them, into one list.
    /// </summary>
    private static IList<CompositionCalculatorEngine.PrecursorComposition>
        AssociateProductsAndPrecursors(IList<IComposition> precursors, BasicTypes.IonSpecies? precursorSpecies,
            IList<CompositionCalculatorEngine.Product> products, float totalProcductAbundance)
    {
        var count = precursors.Count;
        var enginees = new PrecursorProductAssociationEngine[count];
        for (var i = 0; i < count; ++i)
            enginees[i] = new PrecursorProductAssociationEngine(precursors[i], precursorSpecies, products,
                totalProcductAbundance);

        var result = ParallelMachine<IList<CompositionCalculatorEngine.PrecursorComposition>>.CalculateResult(enginees);
        var assocations = new List<CompositionCalculatorEngine.PrecursorComposition>();
        foreach (var associationList in result)
            foreach (var precursorComposition in associationList)
                assocations.Add(precursorComposition);

        return assocations;
    }

    /// <summary>
    /// Read once when the class is first initialized; NUMBER_OF_PROCESSORS must hold an integer,
    /// because int.Parse throws otherwise and the failure surfaces during type initialization.
    /// </summary>
    private static readonly int CpuCount = int.Parse(Environment.GetEnvironmentVariable("NUMBER_OF_PROCESSORS")!);

    /// <summary>
    /// With a species, the species converts m/z to the monomer lowest isotope mass. Without one,
    /// only z electron masses are added, e.g. m/z 500.0 at z = 2 gives 1000.0 plus two electron
    /// masses. The tolerance is the coefficient function evaluated at the neutral mass.
    /// </summary>
    private static void CalculatePrecursorMassAndTolerance(double precursorLowestIsotopeMZ, int precursorZ,
        BasicTypes.IonSpecies? precursorSpecies, double[] massErrorCoefficients, out double precursorNeutralMass,
        out float massTolerance)
    {
        precursorNeutralMass = -1.0;
        if (precursorSpecies != null)
            precursorNeutralMass = precursorSpecies.CalculateMonomerLowestIsotopeMass(precursorLowestIsotopeMZ);
        else
            precursorNeutralMass = precursorLowestIsotopeMZ * Math.Abs(precursorZ) +
                                   precursorZ * Biochemistry.Constants.ElectronMass;

        massTolerance =
            (float)CompositionCalculatorEngine.CompositionFinder.CalculateMassAccuray(massErrorCoefficients,
                precursorNeutralMass);
    }

    /// <summary>
    /// With precursor peaks an MS1 isotope cluster is built and the precursor is marked reliable,
    /// which requires a non-null species. Without peaks the search uses the neutral mass alone,
    /// with no cluster.
    /// </summary>
    private static IList<IComposition>? GetPrecursorCompositions(SpectralPeak[]? precursorPeaks,
        BasicTypes.IonSpecies? precursorSpecies, double precursorNeutralMass,
        FormulaGenerator.UserParameters? parameters,
        float minMS1Score)
    {
        CompositionCalculatorEngine.ClusterInfo? mS1Cluster = null;
        var msReliablePrecursor = false;
        if (precursorPeaks != null)
        {
            mS1Cluster = FormulaGenerator.CreateCluster(precursorPeaks, precursorSpecies!);
            msReliablePrecursor = true;
        }

        // The two int.MaxValue arguments impose no count limit; minMS1Score removes candidates
        // that cannot reach the overall threshold.
        return CompositionCalculatorEngine.CompositionFinder.FindCompositions(precursorNeutralMass,
            MassIsotopeChoice.LowestIsotopeMass,
            mS1Cluster,
            parameters, parameters!.RequiredElectronState, msReliablePrecursor, int.MaxValue, int.MaxValue,
            minMS1Score);
    }

    private static IList<IPrecursor> CalculateOverallScoreAndFilter(
        IList<CompositionCalculatorEngine.PrecursorComposition>? precursors,
        FormulaGenerator.UserParameters? parameters, float msMsEffectiveWt)
    {
        // Absolute scoring takes the weighted mean, e.g. matching 80 and product 60 at weight 0.5
        // give (80 + 30) / 1.5 ≈ 73.3. Relative scoring multiplies the two scores and is judged
        // against the best product.
        var maxScore = 0f;
        var maxProductScore = 0f;
        foreach (var association in precursors!)
        {
            var productFittingScore = association.ProductFittingScore;
            var matchingScore = association.MatchingScore;
            var overallScore = 0f;
            if (parameters!.DoAbsoluteScoring)
                overallScore = (matchingScore + msMsEffectiveWt * productFittingScore) / (1 + msMsEffectiveWt);
            else
                overallScore = productFittingScore * matchingScore;

            // Both maxima span every candidate, including those filtered out below, so relative
            // scores are normalized to the best candidate overall.
            maxProductScore = maxProductScore >= productFittingScore ? maxProductScore : productFittingScore;
            maxScore = maxScore >= overallScore ? maxScore : overallScore;
            association.SetOverallScore(overallScore);
        }

        // Relative threshold example: overall scores 4000, 3000 and 1000 with MinMatchingScore 50
        // give a cutoff of 2000.
        var minAcceptableScore = float.NaN;
        if (parameters!.DoAbsoluteScoring)
            minAcceptableScore = parameters.MinMatchingScore;
        else
            minAcceptableScore = maxScore * parameters.MinMatchingScore / 100f;
        var list = new List<IPrecursor>();
        foreach (var association in precursors)
        {
            if (association.OverallScore < minAcceptableScore) continue;

            // Survivors are rescaled so the best becomes 100, e.g. 4000 → 100 and 3000 → 75;
            // product scores are likewise expressed as a percentage of the best product score.
            if (!parameters.DoAbsoluteScoring)
            {
                association.SetOverallScore(100f * association.OverallScore / maxScore);
                association.SetProductFittingScore(100f * association.ProductFittingScore /
                                                   maxProductScore);
            }

            list.Add(association);
        }

        return list;
    }

    /// <summary>
    /// Work item for one candidate precursor; it holds references to the shared product list and
    /// the total relevant abundance, and only reads them.
    /// </summary>
    private class PrecursorProductAssociationEngine
        : ParallelMachine<IList<CompositionCalculatorEngine.PrecursorComposition>>.ITask
    {
        private readonly IComposition m_precursor;
        private readonly BasicTypes.IonSpecies? m_precursorSpecies;
        private readonly IList<CompositionCalculatorEngine.Product> m_products;
        private readonly float m_totalProcductAbundance;

        public PrecursorProductAssociationEngine(IComposition precursor, BasicTypes.IonSpecies? precursorSpecies,
            IList<CompositionCalculatorEngine.Product> products, float totalProcductAbundance)
        {
            m_precursor = precursor;
            m_precursorSpecies = precursorSpecies;
            m_products = products;
            m_totalProcductAbundance = totalProcductAbundance;
        }

        /// <summary>
        /// Returns a one-element list so its results can be flattened alongside those of the other
        /// tasks.
        /// </summary>
        public IList<CompositionCalculatorEngine.PrecursorComposition> Run()
        {
            var products = CompositionCalculatorEngine.PrecursorComposition.GetCompatibleProducts(m_products,
                m_precursor.Formula,
                m_precursorSpecies);
            var association = new CompositionCalculatorEngine.PrecursorComposition[1];
            var productsScore = AssignProductScore(m_totalProcductAbundance, products);
            association[0] = new CompositionCalculatorEngine.PrecursorComposition(m_precursor, products,
                m_totalProcductAbundance, productsScore);
            return association;
        }

        /// <summary>
        /// Abundance-weighted fitting score of the compatible products, divided by the total
        /// relevant abundance, so unmatched abundance lowers it. It is mapped through exp(−((100 −
        /// s) / 30)²), e.g. abundances 600 at fitting 100 and 200 at fitting 50 over a total of
        /// 1000 give s = 70, so the score is 100 × e⁻¹ ≈ 36.8. Each item must be a
        /// CompositionCalculatorEngine.Product for the foreach cast.
        /// </summary>
        private static float AssignProductScore(float totalProcductAbundance, IList<IProduct> products)
        {
            // With no relevant product abundance, nothing can count against a candidate, so it
            // gets the full score.
            if (totalProcductAbundance == 0.0) return 100f;

            var productsScoreSum = 0f;
            foreach (CompositionCalculatorEngine.Product product in products)
                productsScoreSum += product.Abundance * product.FittingScore;
            var scorePercent = productsScoreSum / totalProcductAbundance;
            var devFromPerfect = (100f - scorePercent) / 30f;
            var basicScore = (float)Math.Exp(-devFromPerfect * devFromPerfect);
            return 100f * basicScore;
        }
    }
}
