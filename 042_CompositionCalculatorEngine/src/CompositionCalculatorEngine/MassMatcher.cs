/*
 * Searches for elemental compositions whose summed element masses match a neutral mass within a
 * tolerance. The constructor takes the element table's termini mass off, builds the element list
 * and sorts it so backbone elements come first, then splits the count range of the first element
 * into start points and hands them to EngineForGivenStartPoints. Each engine grows branches of
 * counts depth first. It prunes on remaining mass and on ranges derived for non-backbone elements,
 * and it registers hits through TryToRegister. AddToTheResult keeps every result list sorted by
 * absolute mass error and capped at the maximum formula count, and the merged list is exposed
 * through Compositions.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;

using Mathematics;

using Agilent.MassSpectrometry.DataAnalysis;

namespace CompositionCalculatorEngine
{
   internal class MassMatcher
   {
      //-----------------------------------------------------------------------------------------------------------------
      //-----------------------------------------------------------------------------------------------------------------

      #region [Parallel processing]

      private static readonly int CpuCount = Int32.Parse(Environment.GetEnvironmentVariable("NUMBER_OF_PROCESSORS"));

      #endregion [Parallel processing]

      //-----------------------------------------------------------------------------------------------------------------

      private const int STEP = 1000;
      /// <summary>
      /// STEP and this factor build the sort keys in Sort. STEP separates search priorities, and
      /// this factor lifts every non-backbone key above all backbone keys, which are negative.
      /// </summary>
      private const int NON_BACKBONE_FACTOR = 1000000;

      FormulaGenerationRules m_rules;
      int m_maxFormulaCount;

      /// <summary>
      /// Final compositions in ascending order of absolute mass error. It stays null when the
      /// constructor returns early because no mass is left after the termini are removed.
      /// </summary>
      List<IComposition> m_result;

      //-----------------------------------------------------------------------------------------------------------------
      //-----------------------------------------------------------------------------------------------------------------

      public MassMatcher(double neutralMass0, MassIsotopeChoice massChoice,
         float massTolerance, ElementBounds[] elementBounds,
         CompoundElectronState requiredElectronState,
         FormulaGenerationRules rules,
         ITargetFormulaTracker tracker,
         ISuperAtoms elementTable, int maxFormulaCount,
         bool findOneOnly = false)
      {
         m_maxFormulaCount = maxFormulaCount;

         m_rules = rules;

         // The tolerance is floored at 2.5e-3 in the units of the element masses, so a request of
         // 1e-4 is searched as 2.5e-3.
         if (massTolerance < 2.5e-3f) massTolerance = 2.5e-3f;

         // The engines match element masses only, so the termini mass for this mass choice is
         // removed first; when the difference is zero or below, there is nothing to match.
         neutralMass0 -= elementTable.GetTerminiMass(massChoice);
         if (neutralMass0 <= 0) return;

         // Element order matters: elements[0] supplies the start points, and backbone elements
         // sort before non-backbone ones, which CollectFromBranch relies on when it derives
         // dynamic ranges.
         IList<Element> elements =
            ConstructElementList(massChoice, elementBounds, elementTable);

         #region [Parallel processing]

         // Break the backbone element count range into CpuCount slices --
         // each slice get processed by a separate Mass Searcher thread:

         int count0 = elements[0].MaxCount - elements[0].MinCount + 1;
         // The slice count is limited by how many counts the first element can take, so no slice
         // would be left empty.
         int cpuCount = (CpuCount <= count0) ? CpuCount : count0;
         // The slice count is then fixed at one, so every start point lands in slice 0 and the
         // single-engine branch below runs.
         cpuCount = 1; // <-- single CPU

         List<int>[] startPointListBySlice = new List<int>[cpuCount];

         for (int i = 0; i < cpuCount; i++)
            startPointListBySlice[i] = new List<int>();

         int j = elements[0].MinCount;
         int lastOfMinZ = elements[0].MaxCount;
         int k;
         // Deals the first element's counts round robin across the slices. With 2 slices and
         // counts 0..4, slice 0 gets 0, 2 and 4, and slice 1 gets 1 and 3.
         while (true)
         {
            for (k = 0; k < cpuCount; k++)
            {
               startPointListBySlice[k].Add(j);
               j++;
               if (j > lastOfMinZ)
                  break;
            }
            if (j > lastOfMinZ)
               break;
         }

         SortedList<double, IComposition> result =
            new SortedList<double, IComposition>();

         if (cpuCount == 1)
         {
            // The single engine runs on this thread. Its sorted hits are then passed one by one
            // through AddToTheResult, which applies the same cap and duplicate-key handling as
            // inside the engine.
            EngineForGivenStartPoints sp0 =
               new EngineForGivenStartPoints(startPointListBySlice[0],
               elements, neutralMass0, massTolerance, requiredElectronState,
               elementTable, rules, tracker, m_maxFormulaCount, findOneOnly);

            sp0.Run();

            SortedList<double, IComposition> sp0Result = sp0.Result;

            // Copy sp0 result into composition row result list:
            for (int iSp = sp0Result.Count, jSp = 0; jSp < iSp; jSp++)
            {
               double absError = sp0Result.Keys[jSp];
               AddToTheResult(result, absError,
                  sp0Result.Values[jSp], tracker, m_maxFormulaCount);
            }
         }
         else // --> cpu > 1  start a mass searcher thread for each cpu
         {
            // Each slice gets its own engine and its own below-normal-priority thread. The engines
            // receive the same element list, table, rules and tracker references, and their
            // results are read only after every thread has been joined.
            EngineForGivenStartPoints[] startPointSearchers =
               new EngineForGivenStartPoints[cpuCount];

            Thread[] workerThreads = new Thread[cpuCount];

            for (k = 0; k < cpuCount; k++)
            {
               startPointSearchers[k] =
                  new EngineForGivenStartPoints(startPointListBySlice[k],
                  elements, neutralMass0, massTolerance, requiredElectronState,
                  elementTable, rules, tracker, m_maxFormulaCount, findOneOnly);

               ParameterizedThreadStart paraThreadDelegate =
                  new ParameterizedThreadStart(Worker);
               Thread thread = new Thread(paraThreadDelegate);
               thread.Priority = ThreadPriority.BelowNormal;
               thread.Name = "Mass Searcher No. " + k;
               thread.Start(startPointSearchers[k]);
               workerThreads[k] = thread;
            }

            // Wait until all threads are done:
            foreach (Thread thread in workerThreads)
               thread.Join();

            // Combine the slicer results, if any:
            foreach (EngineForGivenStartPoints engine in
               startPointSearchers)
            {
               SortedList<double, IComposition> engineResult =
                  engine.Result;

               // Copy engineResult into combinedResult:
               for (int resultCount = engineResult.Count, resultIndex = 0; resultIndex < resultCount; resultIndex++)
               {
                  double absError = engineResult.Keys[resultIndex];

                  // Merging through AddToTheResult keeps the combined list capped at
                  // m_maxFormulaCount, so the smallest errors across all engines survive.
                  AddToTheResult(result, absError,
                     engineResult.Values[resultIndex], tracker, m_maxFormulaCount);
               }
            } // <-- collect data from all engines
         } // <-- cpu > 1  start a mass searcher thread for each cpu

         #endregion [Parallel processing]

         // Copy result into final result list:

         m_result = new List<IComposition>();
         // SortedList values come out ordered by key, so the list runs from the smallest to the
         // largest absolute error.
         m_result.AddRange(result.Values);
      }

      public List<IComposition> Compositions
      {
         get { return m_result; }
      }

      /// <summary>
      /// Inserts a composition keyed by its absolute error while keeping at most maxFormulaCount
      /// entries. When the list is full, a new error equal to or above the current largest key is
      /// refused; otherwise the largest entry is dropped first. For example, with a cap of 3 and
      /// keys 0.001, 0.002 and 0.004, an error of 0.003 evicts 0.004, while 0.004 or 0.005 is
      /// refused.
      /// </summary>
      private static void AddToTheResult(SortedList<double, IComposition> result,
         double absError, IComposition composition, ITargetFormulaTracker tracker,
         int maxFormulaCount)
      {
         int count = result.Count;
         int lastIndex = count - 1;
         if (count >= maxFormulaCount)
         {
            if (absError >= result.Keys[lastIndex])
            {
               #region [Trace messages]

               // A tracker message is written only when the refused or evicted entry is the
               // tracked target, with errors converted to ppm against the lowest isotope mass of
               // the tracker's formula.
               if (tracker != null && composition.IsTarget)
               {
                  Molecule f = Molecule.Parse(tracker.FormulaString);

                  double mass0 = f.LowestIsotopeMass;
                  // For example, an error of 0.0005 against a mass of 500 gives 1e6 * 0.0005 / 500
                  // = 1 ppm.
                  double actualPPM = 1e6 * (absError) / mass0;
                  double maxPPM = 1e6 * result.Keys[lastIndex] / mass0;

                  tracker.AppendMessage(string.Format(
                     "Error {0:F4} ppm > max error {1:F4}", actualPPM, maxPPM));
               }
               #endregion [Trace messages]

               return;
            }

            // The key at lastIndex is the largest error, so this is the entry that gives way to
            // the new one.
            double key = result.Keys[lastIndex];

            #region [Trace messages]

            if (tracker != null && result[key].IsTarget)
            {
               Molecule f = Molecule.Parse(tracker.FormulaString);
               double mass0 = f.LowestIsotopeMass;
               double ppmError = 1e6 * key / mass0;

               tracker.AppendMessage(string.Format(
                  "Error = {0:F4} ppm not in top {1}",
                  ppmError, maxFormulaCount));
            }
            #endregion [Trace messages]

            result.RemoveAt(lastIndex);
         }

         // SortedList refuses duplicate keys, so two compositions with exactly the same error make
         // Add throw ArgumentException.
         try
         {
            result.Add(absError, composition);
         }
         catch (ArgumentException)
         {
            // The key is nudged down by a relative 1e-12 until it is free, so 0.002 becomes about
            // 0.001999999999998. A zero error cannot shrink, so it is moved to 1e-12 times the
            // entry count and checked again.
            const double relativeShift = 1e-12;
            do
            {
               absError *= 1.0 - relativeShift;
               if (absError == 0)
               {
                  absError += relativeShift * result.Count;
               }
            } while (result.ContainsKey(absError));
            result.Add(absError, composition);
         }
      }

      /// <summary>
      /// Thread entry point. The argument is the engine for one slice, and its Run fills that
      /// engine's own Result.
      /// </summary>
      private void Worker(object pickerThread)
      {
         EngineForGivenStartPoints r =
            (EngineForGivenStartPoints)pickerThread;

         r.Run();
      }

      /// <summary>
      /// Builds one Element per bound, taking its mass for the chosen isotope choice, its Z, its
      /// backbone flag and its search priority from the element table. It then marks multi-isotope
      /// elements and sorts the array.
      /// </summary>
      private IList<Element> ConstructElementList(MassIsotopeChoice massChoice,
         ElementBounds[] elementBounds, ISuperAtoms elementTable)
      {
         int n = elementBounds.Length;
         Element[] elements = new Element[n];

         List<string> multiIsotopeTypes =
            new List<string>();

         // Populate the element array:
         for (int i = 0; i < n; i++)
         {
            ElementBounds eb = elementBounds[i];
            string elementName = eb.Element;

            Element element = new Element();
            element.Symbol = elementName;
            // For an ElementaryAtoms table, the chemically equivalent symbol comes from
            // GetElementSymbol on the bound's name, and InitializeDynamicRanges later passes it to
            // GetMaxCount. Other tables use the name unchanged.
            if (elementTable is ElementaryAtoms)
            {
               element.ChemicallyEquivalentSymbol =
                  ElementaryAtoms.GetElementSymbol(elementName);
            }
            else
            {
               element.ChemicallyEquivalentSymbol = elementName;
            }

            element.MinCount = eb.MinCount;
            element.MaxCount = eb.MaxCount;
            element.Mass = elementTable.GetMass(elementName, massChoice);
            element.Z = elementTable.GetZ(elementName);
            element.IsBackboneElement =
               elementTable.IsBackboneElement(elementName);
            element.SearchPrioity =
               elementTable.GetSearchPrioity(elementName);

            // A bracketed name is an isotope form. When another bound maps to the same element
            // symbol, that symbol is recorded so that every bound of that element gets
            // MultiIsotopeForm below.
            if (elementName.StartsWith("["))
            {
               string symbol = ElementaryAtoms.GetElementSymbol(elementName);
               foreach (ElementBounds bounds in elementBounds)
               {
                  if (bounds.Element == elementName)
                     continue;
                  if (symbol != ElementaryAtoms.GetElementSymbol(bounds.Element))
                     continue;
                  multiIsotopeTypes.Add(symbol);
                  break;
               }
            }
            elements[i] = element;
         }

         // Flagged elements keep a minimum count of zero in InitializeDynamicRanges.
         foreach (string symbol in multiIsotopeTypes)
         {
            foreach (Element element in elements)
            {
               if (ElementaryAtoms.GetElementSymbol(element.Symbol) != symbol)
                  continue;
               element.MultiIsotopeForm = true;
            }
         }

         Sort(elements);
         return elements;
      }

      /// <summary>
      /// Backbone elements get the key -(1 + priority*STEP + span), so higher priority and then
      /// wider span come first. Non-backbone elements get NON_BACKBONE_FACTOR - priority*STEP +
      /// span, which puts them after all backbone elements, higher priority first and narrower span
      /// first within a priority. For example, backbone priority 2 with span 30 gives -2031 and
      /// sorts before priority 1 with span 5 at -1006.
      /// </summary>
      private static void Sort(Element[] elements)
      {
         int n = elements.Length;
         int[] sortKeys = new int[n];

         for (int i = 0; i < n; i++)
         {
            Element element = elements[i];
            int span = element.MaxCount - element.MinCount;

            if (element.IsBackboneElement)
            {
               sortKeys[i] =
                  -(1 +
                  (element.SearchPrioity * STEP) + span);
            }
            else
            {
               sortKeys[i] =
                  ((NON_BACKBONE_FACTOR) -
                  (element.SearchPrioity * STEP) + span);
            }
         }

         // Array.Sort gives equal keys no guaranteed relative order.
         Array.Sort(sortKeys, elements);
      }

      #region [class Element]

      internal class Element
      {
         public string Symbol;
         public string ChemicallyEquivalentSymbol;
         public double Mass;
         public ushort Z;
         public int MinCount, MaxCount;
         /// <summary>
         /// Elements default to backbone; ConstructElementList overwrites this from the table.
         /// </summary>
         public bool IsBackboneElement = true;
         public bool MultiIsotopeForm;
         public byte SearchPrioity;
      }

      #endregion [class Element]

      //-----------------------------------------------------------------------------------------------------------------
      //-----------------------------------------------------------------------------------------------------------------

      #region [class internal class EngineForGivenStartPoints]

      private class EngineForGivenStartPoints
      {
         int m_maxFormulaCount = 100;

         /// <summary>
         /// Counts of the first sorted element that this engine explores, one depth-first search
         /// per value.
         /// </summary>
         IList<int> m_startPoints; // --> for parallel processing
         IList<Element> m_sortedElements;
         /// <summary>
         /// Neutral mass left after removing the termini; all remaining-mass arithmetic starts from
         /// it.
         /// </summary>
         double m_mass;
         double m_tolerance;
         CompoundElectronState m_requiredElectronState;
         ISuperAtoms m_elementTable;
         /// <summary>
         /// Index of the last sorted element with a positive minimum count, or -1 when there is
         /// none. A branch may not stop early at or before this level, even when the mass already
         /// fits.
         /// </summary>
         int m_maxLevelRequired;
         FormulaGenerationRules m_rules; // <-- won't be used.

         ITargetFormulaTracker m_tracker;

         /// <summary>
         /// Limits CheckTargetFormulaLimits to a single message per engine.
         /// </summary>
         bool m_trackerMessageIssued;

         /// <summary>
         /// Created anew by each Run, so Result is null before the first Run.
         /// </summary>
         SortedList<double, IComposition> m_result;
         bool m_findOneOnly;

         //--------------------------------------------------------------------------------------------------------------

         public EngineForGivenStartPoints(IList<int> startPoints,
            IList<Element> sortedElements, double mass, double tolerance,
            CompoundElectronState requiredElectronState,
            ISuperAtoms elementTable,
            FormulaGenerationRules rules,
            ITargetFormulaTracker tracker,
            int maxFormulaCount, bool findOneOnly)
         {
            m_findOneOnly = findOneOnly;
            m_maxFormulaCount = maxFormulaCount;
            m_startPoints = startPoints;
            m_sortedElements = sortedElements;
            m_mass = mass;
            m_tolerance = tolerance;
            m_requiredElectronState = requiredElectronState;
            m_elementTable = elementTable;
            m_rules = rules;

            m_tracker = tracker;
            m_trackerMessageIssued = false;

            int n = m_sortedElements.Count;

            // For example, with minimum counts 1, 0, 2, 0 this ends at 2.
            m_maxLevelRequired = -1;
            for (int i = 0; i < n; i++)
            {
               Element element = m_sortedElements[i];
               if (element.MinCount <= 0) continue;
               m_maxLevelRequired = i;
            }
         }

         /// <summary>
         /// For each start count of element 0, subtracts its mass, seeds the proton count from its
         /// Z and descends from level 1. With findOneOnly, the remaining start points are skipped
         /// once a hit has been registered.
         /// </summary>
         public void Run()
         {
            m_result = new
               SortedList<double, IComposition>();

            foreach (int startPoint in m_startPoints)
            {
               Element element = m_sortedElements[0];
               double remainingMass = m_mass - startPoint * element.Mass;
               int nzBackbone = startPoint;
               int protonCount = startPoint * element.Z;
               List<int> composition = new List<int>();
               composition.Add(startPoint);

               CollectFromBranch(1,
                  nzBackbone, remainingMass, protonCount, null, composition);

               if (m_findOneOnly && m_result.Count > 0)
                  break; // <-- first solution found!
            } // <-- loop through the start points
         }

         public SortedList<double, IComposition> Result
         {
            get { return m_result; }
         }

         //--------------------------------------------------------------------------------------------------------------

         // The branch being grown. This is an array
         // of ints with length = number of elements.
         // The value at index [i] is the number of atoms
         // of element [sortedElements[i]], which means that
         // zero is a valid number.

         //--------------------------------------------------------------------------------------------------------------

         // May recurse -- adds work to the private member m_result.

         private void CollectFromBranch(int level,
            int backboneElementCount, double remainingMass, int protonCount,
            RangeInt[] dynamicRanges, List<int> growingBranch)
         {
            // If there are no remaining mass required elements:
            if (level > m_maxLevelRequired && remainingMass <= m_tolerance)
            {
               // If we are not in the negative:
               if (remainingMass >= -m_tolerance)
                  TryToRegister(growingBranch, protonCount, remainingMass);

               // Either way the branch stops here. Optional elements after this level are left
               // out, and a remainder below minus the tolerance is discarded without registering.
               return;
            }

            // Every element has a count, yet the mass still does not fit.
            if (level >= m_sortedElements.Count)
               return;

            Element element = m_sortedElements[level];
            int min = element.MinCount;
            int max = element.MaxCount;

            // Non-backbone counts are clamped to ranges computed once per branch, at the first
            // non-backbone level, from the backbone count reached so far. Backbone elements sort
            // first, so those counts are final by then. The ranges are handed to deeper levels,
            // and a null result prunes the branch.
            if (!element.IsBackboneElement)
            {
               if (dynamicRanges == null)
               {
                  dynamicRanges =
                     InitializeDynamicRanges(backboneElementCount, remainingMass);
                  if (dynamicRanges == null)
                     return;
               }

               if (min < dynamicRanges[level].Min)
                  min = dynamicRanges[level].Min;
               int dMax = (int)dynamicRanges[level].Max;
               if (max > dMax)
                  max = dMax;
            }

            // For the tracked target, reports when this level's allowed range already excludes the
            // target's count.
            if (m_tracker != null)
               CheckTargetFormulaLimits(min, max, growingBranch);

            // The last element is not looped over. Its count is the remaining mass divided by its
            // mass and rounded to nearest, so 32.0 / 15.9949 = 2.0006 gives 2. Only that count is
            // checked against the range and the tolerance.
            if (level == m_sortedElements.Count - 1) // <-- the last element
            {
               int expected = (int)((remainingMass / element.Mass) + 0.5);
               if (expected > max || expected < min)
                  return;

               double mass = remainingMass - expected * element.Mass;

               protonCount += expected * element.Z;
               // The list is extended in place because nothing else is appended to it after this
               // return.
               growingBranch.Add(expected);

               if (mass >= -m_tolerance && mass <= m_tolerance)
                  TryToRegister(growingBranch, protonCount, mass);

               return;
            }

            // Not in the last element:
            for (int i = min; i <= max; i++) // <-- for this element
            {
               // For a positive element mass the remainder shrinks as i grows. Once it falls below
               // minus the tolerance, every higher count would too, so the loop ends.
               double mass = remainingMass - i * element.Mass;
               if (mass < -m_tolerance)
                  return;

               int nzBackbone = backboneElementCount;
               if (element.IsBackboneElement)
                  nzBackbone += i;

               // Each child gets its own copy, so siblings in this loop do not share one list.
               List<int> nextBranch = new List<int>();
               nextBranch.AddRange(growingBranch);
               nextBranch.Add(i);

               CollectFromBranch(level + 1,
                  nzBackbone, mass, protonCount + i * element.Z,
                  dynamicRanges, nextBranch);

               // With findOneOnly, the first registered hit unwinds the search at every level.
               if (m_findOneOnly && m_result.Count > 0)
                  return;
            } // <-- for this element
         }

         //--------------------------------------------------------------------------------------------------------------

         private RangeInt[] InitializeDynamicRanges(int backboneElementCount,
            double remainingMass)
         {
            // One range per sorted element. Backbone entries stay 0..0 and are never read, because
            // only non-backbone levels consult the ranges.
            int count = m_sortedElements.Count;
            int[] maxCounts = new int[count];

            int[] minCounts = new int[count];

            double expectedMaxMass = 0;

            for (int i = 0; i < count; i++)
            {
               Element element = m_sortedElements[i];
               if (element.IsBackboneElement) continue;

               // The upper bound is the table's maximum for this element, given the backbone count
               // and the remaining mass, capped by how many atoms could fit at all; for example,
               // ceil(20.0 / 1.007825) = 20.
               maxCounts[i] = ((ElementaryAtoms)m_elementTable)
                  .GetMaxCount(element.ChemicallyEquivalentSymbol,
                  backboneElementCount, remainingMass);

               int localMax = (int)Math.Ceiling(remainingMass / element.Mass);
               if (localMax < maxCounts[i])
               {
                  maxCounts[i] = localMax;
               }

               // Sum of every non-backbone element at its maximum count, used below to find
               // elements that cannot be left short.
               expectedMaxMass += maxCounts[i] * element.Mass;
            }

            // If the other elements at their maximum fall short of the remaining mass, this
            // element must cover the gap less the tolerance. For example, remaining 20.0 with one
            // atom of mass 15.994915 as the only other maximum gives (20.0 - 15.994915 - 0.0025) /
            // 1.007825 = 3.97, truncated to 3.
            for (int i = 0; i < count; i++)
            {
               Element element = m_sortedElements[i];
               if (element.IsBackboneElement) continue;

               // Assume that we use maximum number of all elements but i-th:
               double otherElementsMass =
                  expectedMaxMass - maxCounts[i] * element.Mass;

               // The other elements can already reach the remaining mass, so this element may be
               // absent and its minimum stays zero.
               if (otherElementsMass >= remainingMass)
                  continue;

               // Elements present in more than one isotope form keep a minimum of zero.
               if (element.MultiIsotopeForm)
                  continue;

               // Leave at least one element of i-th type that is allowed to
               // be the heaviest in mass
               minCounts[i] = (int)((remainingMass -
                  otherElementsMass - m_tolerance) / element.Mass);
            }

            RangeInt[] retVal = new RangeInt[count];
            for (int i = 0; i < count; i++)
            {
               // A minimum above its maximum means no count can fit, so the whole branch is
               // dropped by returning null.
               if (minCounts[i] > maxCounts[i])
               {
                  retVal = null;
                  break;
               }
               retVal[i] = new RangeInt(minCounts[i], maxCounts[i]);
            }
            return retVal;
         }

         //--------------------------------------------------------------------------------------------------------------

         //--------------------------------------------------------------------------------------------------------------

         private IComposition CreateComposition(List<int> branch)
         {
            // Returns null for an empty element list or for one the table judges implausible, and
            // TryToRegister then drops the branch.
            SortedList<string, int> list = CreateElementList(branch);

            if (list.Count == 0) return null;

            if (!m_elementTable.CompositionIsPlausible(list))
               return null;

            IComposition composition = CreateComposition(list, m_elementTable);

            return composition;
         }

         private SortedList<string, int> CreateElementList(List<int> branch)
         {
            SortedList<string, int> result = new
               SortedList<string, int>();

            // Branch positions map to the sorted elements. Zero counts are skipped and elements
            // sharing a symbol are summed. A branch shorter than the element list, as left by the
            // early stop in CollectFromBranch, leaves the trailing elements at zero.
            for (int c = branch.Count, i = 0; i < c; i++)
            {
               int n = branch[i];

               // If this element is not present:
               if (n == 0) continue;

               Element element = m_sortedElements[i];
               string symbol = element.Symbol;

               if (result.ContainsKey(symbol))
               {
                  int old = result[symbol];
                  result[symbol] = old + n;
               }
               else
               {
                  result.Add(symbol, n);
               }
            }

            return result;
         }

         //--------------------------------------------------------------------------------------------------------------

         private static IComposition
            CreateComposition(SortedList<string, int> elementList,
             ISuperAtoms elementDictionary)
         {
            // An ElementaryAtoms table yields a Composition; any other table yields a
            // PolymerComposition that is also given the table.
            if (elementDictionary is ElementaryAtoms)
            {
               return new Composition(elementList);
            }
            else
            {
               return new PolymerComposition(elementList, elementDictionary);
            }
         }

         //--------------------------------------------------------------------------------------------------------------

         private void CheckTargetFormulaLimits(int min, int max,
            List<int> growingBranch)
         {
            // Acts only while the tracker has a parsed target and no message has been sent yet.
            if (m_tracker == null || m_tracker.ParsedFormula == null)
               return;
            if (m_trackerMessageIssued)
               return;

            Dictionary<string, int> parsedFormula = m_tracker.ParsedFormula;

            string symbol;

            // Continues only if the branch so far equals the target: each placed count must match
            // the target, and elements absent from the target must be zero.
            for (int i = 0; i < growingBranch.Count; i++)
            {
               symbol = m_sortedElements[i].Symbol;
               if (!parsedFormula.ContainsKey(symbol))
               {
                  if (growingBranch[i] > 0) return;
               }
               else if (parsedFormula[symbol] != growingBranch[i])
                  return;
            }

            // growingBranch.Count equals the current level, so this is the element whose min..max
            // range is being checked.
            symbol = m_sortedElements[growingBranch.Count].Symbol;
            if (!parsedFormula.ContainsKey(symbol))
               return;

            int t = parsedFormula[symbol];

            // For example, a target with 6 of this element and an allowed range of 8..12 reports
            // min = 8, and a range of 0..4 reports max = 4.
            if (min > t)
            {
               m_tracker.AppendMessage(string.Format(
                  "{0} min = {1}", symbol, min));
               m_trackerMessageIssued = true;
               return;
            }

            if (max < t)
            {
               m_tracker.AppendMessage(string.Format(
                  "{0} max = {1}", symbol, max));
               m_trackerMessageIssued = true;
            }
         }

         private bool IsTargetFormula(List<int> grownBranch)
         {
            if (m_tracker == null || m_tracker.ParsedFormula == null)
               return false;

            Dictionary<string, int> parsedFormula = m_tracker.ParsedFormula;

            // A target with more symbols than the branch has positions cannot match.
            if (parsedFormula.Count > grownBranch.Count)
               return false;

            bool result = true;

            int foundInFormula = 0;

            // Each nonzero count must equal the target's count for that symbol, and each zero
            // count must belong to a symbol outside the target. The final check then requires that
            // every target symbol was met with a nonzero count.
            for (int i = 0; i < grownBranch.Count; i++)
            {
               string symbol = m_sortedElements[i].Symbol;
               int n = grownBranch[i];
               if (n > 0)
               {
                  if (!parsedFormula.ContainsKey(symbol))
                  {
                     result = false;
                     break;
                  }
                  else
                  {
                     if (parsedFormula[symbol] != n)
                     {
                        result = false;
                        break;
                     }
                     foundInFormula++;
                  }
               }
               else // n == 0
               {
                  if (parsedFormula.ContainsKey(symbol))
                  {
                     result = false;
                     break;
                  }
               }
            }
            result &= foundInFormula == parsedFormula.Count;

            return result;
         }

         //--------------------------------------------------------------------------------------------------------------

         private void TryToRegister(List<int> growingBranch,
            int protonCount, double error)
         {
            // Counts each candidate whose mass fits, before the electron-state and plausibility
            // filters.
            if (m_tracker != null)
               m_tracker.EvaluatedFormulas++;

            bool isTarget = IsTargetFormula(growingBranch);
            bool stateIsPlausible = true;

            // The summed Z is the proton count. Even requires it to be even, Odd requires it to be
            // odd, and any other state accepts both. For example, C6H6 gives 6*6 + 6*1 = 42, which
            // is even.
            switch (m_requiredElectronState)
            {
            default:
               break;
            case CompoundElectronState.Even:
               stateIsPlausible = (protonCount % 2 == 0);
               break;
            case CompoundElectronState.Odd:
               stateIsPlausible = (protonCount % 2 != 0);
               break;
            }

            if (!stateIsPlausible)
            {
               // isTarget can be true only when a tracker exists, so the message call has one.
               if (isTarget)
                  m_tracker.AppendMessage(string.Format("Post: e state not {0}",
                     m_requiredElectronState));
               return;
            }

            IComposition composition = CreateComposition(growingBranch);

            if (composition != null)
            {
               if (m_tracker != null)
                  m_tracker.PlausibleFormulas++;

               composition.IsTarget = isTarget;
               // The signed remainder becomes an absolute value for the key, so results sort by
               // closeness regardless of sign.
               error = (error >= 0) ? error : -error; // <-- absoulte

               AddToTheResult(m_result, error, composition, m_tracker,
                  m_maxFormulaCount);
            }
         }
      }

      #endregion [class internal class EngineForGivenStartPoints]

      //-----------------------------------------------------------------------------------------------------------------
      //-----------------------------------------------------------------------------------------------------------------
   }
}
