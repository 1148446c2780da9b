/*
 * Wraps a scored precursor composition together with its product ions, passing every IComposition
 * property through to the wrapped object and adding product scores. GetCompatibleProducts builds
 * the precursor's total ion molecule. For each product it keeps only the candidate formulas that
 * ParentProductRelationshipHolds accepts and returns screened copies in input order.
 * PercetageProductExplained counts a product as explained when its screened copy still has at
 * least one formula.
 */
using System;
using System.Collections.Generic;

namespace CompositionCalculatorEngine
{
   using Agilent.MassSpectrometry.DataAnalysis;

   class PrecursorComposition : IPrecursor, IComposition
   {
      IComposition m_composition;
      IProduct[] m_products;

      float m_productFittingScore;
      float m_totalProductAbundance;
      float m_overallScore;

      /// <summary>
      /// Every input product yields one copy in the result, and a product not marked Relevant gets
      /// an empty formula list.
      /// </summary>
      internal static IList<IProduct>
         GetCompatibleProducts(
         IList<Product> products,
         string precursorFormula, BasicTypes.IonSpecies precursorIonSpecies)
      {
         Molecule parentMolecule = Molecule.Parse(precursorFormula);
         // Product formulas are compared with the total ion molecule of the precursor, not with
         // its neutral formula.
         Molecule m = precursorIonSpecies.GetMoleculeOfTotalIon(parentMolecule);

         List<IProduct> result = new List<IProduct>();

         List<string> viableProduct;
         foreach (Product p in products)
         {
            viableProduct = new List<string>();
            if (p.Relevant)
            {
               foreach (string f in p.PossibleFormulae)
               {
                  Molecule productMolecule = Molecule.Parse(f);
                  if (ParentProductRelationshipHolds(
                     m, productMolecule))
                     viableProduct.Add(f);
               }
            }
            Product viableProductScreen = new Product(p);
            // tag invalid products as invalid!:
            viableProductScreen.PossibleFormulae = viableProduct;
            viableProductScreen.TrimPooreFormulae();
            result.Add(viableProductScreen);
         }

         return result;
      }

      /// <summary>
      /// A product must be an atom subset of the parent, and its double bond equivalent may exceed
      /// the parent's by at most 2. A parent at 4 with a product at 6 gives a difference of -2 and
      /// passes; a product at 6.5 gives -2.5 and fails.
      /// </summary>
      private static bool ParentProductRelationshipHolds(Molecule parent, Molecule product)
      {
         bool nuclearSubset = product.IsSubsetOf(parent);
         if (!nuclearSubset)
            return false;
         float parentDBE = parent.DoubleBondEquivalent;
         float productDBE = product.DoubleBondEquivalent;
         float diff = parentDBE - productDBE;
         if (diff < -2)
            return false;
         return true;
      }

      public PrecursorComposition(IComposition precursorComposition,
         IList<IProduct> products, float totalProcductAbundance,
         float productFittingScore)
      {
         m_composition = precursorComposition;
         // An array argument is kept by reference, so later changes to it show through
         // FragmentList. A null or empty list becomes an empty array, and any other list is
         // copied.
         if (products is IProduct[])
            m_products = products as IProduct[];
         else if (products == null || products.Count == 0)
            m_products = new IProduct[0];
         else
         {
            m_products = new IProduct[products.Count];
            products.CopyTo(m_products, 0);
         }
         m_totalProductAbundance = totalProcductAbundance;
         m_productFittingScore = productFittingScore;
      }

      /// <summary>
      /// Scores can be changed after construction, while the wrapped composition and the products
      /// stay fixed.
      /// </summary>
      public void SetOverallScore(float score)
      {
         m_overallScore = score;
      }

      public void SetProductFittingScore(float score)
      {
         m_productFittingScore = score;
      }

      #region [IPrecursor Members]

      public IProduct[] FragmentList
      {
         get { return m_products; }
      }

      public float ProductFittingScore
      {
         get { return m_productFittingScore; }
      }

      public float TotalProductAbundance
      {
         get { return m_totalProductAbundance; }
      }

      public float OverallScore
      {
         get { return m_overallScore; }
      }

      public float PercetageProductExplained
      {
         get
         {
            // For no product case we assume that all product are explained:
            if (m_totalProductAbundance == 0) return 100;
            // Otherwise explain incrementally:
            float perc = 0;
            // Every entry must be a Product for the cast, and products whose screened formula list
            // is empty add nothing. For example, an explained abundance of 150 out of a total of
            // 200 gives 75.
            foreach (IProduct p in m_products)
            {
               Product product = (Product)p;
               if (product.PossibleFormulae.Count > 0)
                  perc += product.Abundance;
            }
            return 100 * perc / m_totalProductAbundance;
         }
      }

      #endregion [IPrecursor Members]

      public float DoubleBondEquivalent
      {
         get { return m_composition.DoubleBondEquivalent; }
      }

      public string Formula
      {
         get { return m_composition.Formula; }
      }

      public double MonoisotopicMass
      {
         get { return m_composition.MonoisotopicMass; }
      }

      public double LowestIsotopeMass
      {
         get { return m_composition.LowestIsotopeMass; }
      }

      public double LowestIsotopeMassFromData
      {
         get { return m_composition.LowestIsotopeMassFromData; }
      }

      public float MatchingScore
      {
         get { return m_composition.MatchingScore; }
      }

      public float MassScore
      {
         get { return m_composition.MassScore; }
      }

      public float IsotopeIntensityScore
      {
         get { return m_composition.IsotopeIntensityScore; }
      }

      public float IsotopeSpacingScore
      {
         get { return m_composition.IsotopeSpacingScore; }
      }

      public IsotopePattern IsotopePattern
      {
         get { return m_composition.IsotopePattern; }
      }

      public IIonSpeciesDetails IsotopePatternIonSpecies
      {
         get { return m_composition.IsotopePatternIonSpecies; }
      }

      public bool IsTarget
      {
         get { return m_composition.IsTarget; }
         // Setting IsTarget writes through to the wrapped composition.
         set { m_composition.IsTarget = value; }
      }
   }
}
