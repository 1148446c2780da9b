using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
   using System.Runtime.InteropServices;

   /// <summary>
   /// This is main <b>operational</b> MassSpectrometry entry point class.  <p/>
   /// 
   /// All functions are static and stateless.
   /// Requests for calculations using <b>constant action parameters</b> are
   /// thread safe. <p/>
   /// 
   /// If you need to alter "constant action parameters" across  multiple 
   /// different operations, please create new instances of
   /// MSCalculator so that you can manage your API client threads correctly.
   /// </summary>
   /// <remarks>
   /// This class contains calculator methods relevant to mass spectrometry<p/>
   /// </remarks>
   [ComVisible(true)]
   [Guid("728860D0-BF4F-4b67-A37F-B4191B3374FA")]
   [ClassInterface(ClassInterfaceType.AutoDual)]
   public class MSCalculator
   {
      #region [COM Registration]

      internal const string ClassId = "728860D0-BF4F-4b67-A37F-B4191B3374FA";

      #endregion [COM Registration]

      #region [Static Methods]

      /// <summary>
      /// CONTROL: Validates the formula.
      /// </summary>
      /// <param name="formula">The formula.</param>
      /// <returns>true if given formula string is valid</returns>
      public static bool FormulaIsValid(string formula)
      {
         // Null or blank input counts as valid.
         if (formula == null) return true;
         formula = formula.Replace(" ", "");
         formula = formula.Trim();
         if (formula == string.Empty) return true;
         Molecule m = Molecule.Parse(formula);
         return (m != null);
      }

      /// <summary>
      /// Determines whether given symbol is an element.
      /// </summary>
      /// <param name="symbol">The symbol.</param>
      /// <returns>
      ///   <c>true</c> if [is symbol element] [the specified symbol]; otherwise, <c>false</c>.
      /// </returns>
      public static bool SymbolIsElement(string symbol)
      {
         symbol = symbol.Trim();
         if (PeriodicTable.Contains(symbol))
            return true;

         // D is read as the bracketed isotope [2H] before parsing.
         if (symbol == "D")
            symbol = "[2H]";

         if (!symbol.StartsWith("[") ||
            !symbol.EndsWith("]")) return false;

         Molecule m = Molecule.Parse(symbol);
         return (m != null && m.AtomCount == 1);
      }

      /// <summary>
      /// Determine Whether Formulas are compositionally same without considering ionic states.
      /// </summary>
      /// <param name="formula1">The formula1.</param>
      /// <param name="formula2">The formula2.</param>
      /// <returns>True if the parsed molecules are equal.</returns>
      public static bool FormulasAreCompositionallySame(string formula1, string formula2)
      {
         Molecule m1 = Molecule.Parse(formula1);
         Molecule m2 = Molecule.Parse(formula2);
         // Throws on null when formula1 does not parse.
         return m1.Equals(m2);
      }

      /// <summary>
      /// Calculates the monoisotopic mass.
      /// </summary>
      /// <param name="formula">The formula.</param>
      /// <returns>monoisotopyic mass value of formula</returns>
      public
         static
         double CalculateMonoisotopicMass(string formula)
      {
         Molecule m = Molecule.Parse(formula);
         return m.MonoisotopicMass;
      }

      /// <summary>
      /// Calculates the nominal monoisotopic mass.
      /// </summary>
      /// <param name="formula">The formula.</param>
      /// <returns>int nominal monoisotopyic mass value of formula</returns>
      public static int CalculateMonoisotopicNominalMass(string formula)
      {
         Molecule m = Molecule.Parse(formula);
         return m.MonoisotopicNominalMass;
      }

      /// <summary>
      /// Calculates the lowest isotope mass.
      /// </summary>
      /// <param name="formula">The formula.</param>
      /// <returns>lowest isotope mass value of formula</returns>
      public static double CalculateLowestIsotopeMass(string formula)
      {
         Molecule m = Molecule.Parse(formula);
         return m.LowestIsotopeMass;
      }

      /// <summary>
      /// Calculates the nominal lowest isotope mass.
      /// </summary>
      /// <param name="formula">The formula.</param>
      /// <returns>int lowest isotope nominal mass value of formula</returns>
      public static int CalculateLowestIsotopeNominalMass(string formula)
      {
         Molecule m = Molecule.Parse(formula);
         return m.LowestIsotopeNominalMass;
      }

      /// <summary>
      /// States whether ion species info is compatible with given formula.
      /// </summary>
      /// <param name="neutralMoleculeFormula">The formula.</param>
      /// <param name="ionSpeciesInfo">ion species info</param>
      /// <returns> true if compatible, otherwise false.</returns>
      public static bool IonSpeciesIsCompatible(string neutralMoleculeFormula,
         IIonSpeciesDetails ionSpeciesInfo)
      {
         bool result = true;
         try
         {
            GetIonMolecule(neutralMoleculeFormula,
               ionSpeciesInfo);
         }
         catch (MSDAApplicationException mae)
         {
            // Only the first user message decides; any other error id is rethrown.
            IUserMessage m = mae.UserMessages[0];
            MfeBaseMessage id = (MfeBaseMessage)Enum.ToObject(typeof(MfeBaseMessage), m.MessageId);
            if (id == MfeBaseMessage.IonSpeciesIsNotCompatibleWithFormula)
            {
               result = false;
            }
            else
            {
               throw;
            }
         }
         return result;
      }

      #region [Methods]

      /// <summary>
      /// Gets the ion molecule of the neutral molecule.
      /// </summary>
      /// <param name="neutralMoleculeFormula">The formula.</param>
      /// <param name="ionSpeciesInfo">The ion species info.</param>
      /// <returns>Molecule with ion species of neutral molecule.</returns>
      public
         static
         Molecule GetIonMolecule(string neutralMoleculeFormula,
         IIonSpeciesDetails ionSpeciesInfo)
      {
         Molecule molecule = Molecule.Parse(neutralMoleculeFormula);
         BasicTypes.IonSpecies ionSpecies = new BasicTypes.IonSpecies(ionSpeciesInfo);
         return ionSpecies.GetMoleculeOfTotalIon(molecule);
      }

      /// <summary>
      /// Calculates monoisotopic mass/[z||m/z].
      /// Note: If m/z state is specified z value is 1.
      /// </summary>
      /// <param name="neutralMoleculeFormula">The formula.</param>
      /// <param name="ionSpeciesInfo">ion species info</param>
      /// <returns>monoisotopic mass/m/z</returns>
      public static double CalculateMonoisotopicMZ(string neutralMoleculeFormula, IIonSpeciesDetails ionSpeciesInfo)
      {
         Molecule mol = Molecule.Parse(neutralMoleculeFormula);
         return CalculateMonoisotopicMZ(mol.MonoisotopicMass, ionSpeciesInfo);
      }

      /// <summary>
      /// Calculates monoisotopic mass/[z||m/z].
      /// Note: If m/z state is specified z value is 1.
      /// </summary>
      /// <param name="neutralMoleculeMass">The neutral molecule mass.</param>
      /// <param name="ionSpeciesInfo">ion species info</param>
      /// <returns>monoisotopic mass/m/z</returns>
      public static double CalculateMonoisotopicMZ(double neutralMoleculeMass, IIonSpeciesDetails ionSpeciesInfo)
      {
         BasicTypes.IonSpecies ionSpecies = new BasicTypes.IonSpecies(ionSpeciesInfo);
         return ionSpecies.CalculateMonoisotopicMZ(neutralMoleculeMass);
      }

      /// <summary>
      /// Calculates lowest isotope mass/[z||m/z].
      /// Note: If m/z state is specified z value is 1.
      /// </summary>
      /// <param name="neutralMoleculeFormula">The formula.</param>
      /// <param name="ionSpeciesInfo">ion species info</param>
      /// <returns>lowest isotope mass or 12C scle/[z||m/z]</returns>
      public static double CalculateLowestIsotopeMZ(string neutralMoleculeFormula, IIonSpeciesDetails ionSpeciesInfo)
      {
         Molecule mol = Molecule.Parse(neutralMoleculeFormula);
         return CalculateLowestIsotopeMZ(mol.LowestIsotopeMass, ionSpeciesInfo);
      }

      /// <summary>
      /// Calculates lowest isotope mass/[z||m/z].
      /// Note: If m/z state is specified z value is 1.
      /// </summary>
      /// <param name="neutralMoleculeMass">The neutral molecule mass.</param>
      /// <param name="ionSpeciesInfo">ion species info</param>
      /// <returns>lowest isotope mass or 12C scle/[z||m/z]</returns>
      public
         static
         double CalculateLowestIsotopeMZ(double neutralMoleculeMass,
         IIonSpeciesDetails ionSpeciesInfo)
      {
         BasicTypes.IonSpecies ionSpecies = new BasicTypes.IonSpecies(ionSpeciesInfo);
         return ionSpecies.CalculateLowestIsotopeMZ(neutralMoleculeMass);
      }

      /// <summary>
      /// Calculates isotope pattern of formula using specified parameters.
      /// </summary>
      /// <param name="neutralMoleculeFormula">The formula.</param>
      /// <param name="ionSpeciesInfo">ion species info</param>
      /// <param name="peakWidthModel">Peak width vs mass model</param>
      /// <returns>Isotope pattern</returns>
      public static IsotopePattern CalculateIsotopePattern(string neutralMoleculeFormula,
         IIonSpeciesDetails ionSpeciesInfo, IFunction peakWidthModel)
      {
         BasicTypes.IonSpecies ionSpecies = new BasicTypes.IonSpecies(ionSpeciesInfo);
         Molecule molecule = Molecule.Parse(neutralMoleculeFormula);
         molecule = ionSpecies.GetMoleculeOfTotalIon(molecule);
         IsotopePatternCalculator.IsotopePatternCalculatorParameters
            parameters = new IsotopePatternCalculator.IsotopePatternCalculatorParameters();
         parameters.PeakWidthFunction = peakWidthModel;
         // The pattern uses the total-ion molecule and the ion charge.
         IsotopePatternCalculator.IIsotopePattern result =
            new IsotopePatternCalculator.IsotopePatternCalculatorAlgebra(molecule,
            (Int16)ionSpecies.Z, parameters);
         return new IsotopePattern(result);
      }
      #endregion [Methods]

      #endregion [Static Methods]

      #region IFormManager Members

      /// <summary>
      /// CONTROL: Validates the formula.
      /// </summary>
      /// <param name="formula">The formula.</param>
      /// <returns>
      /// true if given formula string is valid
      /// </returns>
      public bool IsFormulaValid(string formula)
      {
         return MSCalculator.FormulaIsValid(formula);
      }

      #endregion IFormManager Members

      public static float CalculateDoubleBondEquivalent(string formula)
      {
         Molecule mol = Molecule.Parse(formula);
         return mol.DoubleBondEquivalent;
      }
   }
}
