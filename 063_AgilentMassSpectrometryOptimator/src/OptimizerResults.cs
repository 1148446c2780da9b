#region Using directives

using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.InteropServices;

using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry;
using Agilent.MassSpectrometry.Optimator;

using Microsoft.Office.Interop.Excel;
using System.Globalization;


#endregion

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
	/// <summary>
	/// Objects of this class provide access to results data sets.
	/// </summary>
	public class OptimizerResults : IOptimizerResults
	{
		private string dirLog = string.Empty;
		private string dirOutXml = string.Empty;

		private string m_optimatorRunDataDirectory = string.Empty;
		private float[] m_arrFragmentorFineSteps = new float[0];
		private float[] m_arrFragmentorSteps = new float[0];
		private float[] m_arrCESteps = new float[0];
		private float[,] m_arrCEFineSteps = new float[0,0];

		#region Constants

		internal const int MASS_INDEX = 0;
		internal const int CE_INDEX = 1;
		internal const int ABUND_INDEX = 2;

		#endregion

		#region Class member variables
		
		internal float[] arrPrecursorIons;
		internal float selectedPrecursor;
		internal float selectedFragmentor;
		internal float[,] arrFragRamp;
		internal float[,] arrCERamp;
		internal float[,] arrCEFineRamp;

		internal float[,] arrFragRampWithMetaData;
		internal float[,] arrCERampWithMetaData;
        
		private OptimatorRunData pOptRunData;
		internal float[,] arrSelectedProductIons;
		internal float[,] arrIBPSelectedProductIons;
		internal float[,] arrFinalresults;
		private float finalFragmentor;

		private string cmpdResultsXML;
		internal XmlNode resultsRootNode;
		
		
		#endregion

		#region Class member variables.  Public for performance

	    public float[] tempArrProductIons;
		public float[,] tempArrCERamp;
		public int currMaxIonsIndex;

		public Dictionary<float, float>[] pArrMap;
		private CompoundInfo pParentCompound;

		private bool m_enableFineFragOptimization;
		private bool m_enableFineCEOptimization;

		public bool EnableFineFragOptimization
		{
			get { return m_enableFineFragOptimization; }
			set { m_enableFineFragOptimization = value; }
		}
		public bool EnableFineCEOptimization
		{
			get { return m_enableFineCEOptimization; }
			set { m_enableFineCEOptimization = value; }
		}

		public string OptimatorRunDataDirectory
		{
			get { return m_optimatorRunDataDirectory; }
			set {
				m_optimatorRunDataDirectory = value;

				if(System.IO.Directory.Exists(m_optimatorRunDataDirectory))
				{
					dirLog = System.IO.Path.Combine(m_optimatorRunDataDirectory, Optimizer.DIR_LOG);
					dirOutXml = System.IO.Path.Combine(m_optimatorRunDataDirectory, Optimizer.DIR_OUTXML);
				}
			}
		}
		#endregion

		#region class properties
		internal CompoundInfo ParentCompoundInfo
		{
			set { pParentCompound = value; }
		}

		internal float SelectedPrecursor
		{
			get { return selectedPrecursor; }
			set { selectedPrecursor = value; }
		}

		internal float SelectedFragmentor
		{
			get { return selectedFragmentor; }
			set { selectedFragmentor = value; }
		}

		internal float FinalFragmentor
		{
			get { return finalFragmentor; }
			set { finalFragmentor = value; }
		}
		#endregion

		public OptimizerResults()
		{}

		/// <summary>
		/// sets array of fragmentor steps used (used for reporting and CE ramp handling).
		/// </summary>
		/// <param name="arrFragmentorSteps">The array of Fragmentor Steps.</param>
		public void SetParameter(float[] arrFragmentorSteps, float[] arrFragmentorFineSteps, float[] arrCESteps, float[,] arrCEFineSteps)
		{
			if (arrFragmentorFineSteps != null)
			{
				m_arrFragmentorFineSteps = new float[arrFragmentorFineSteps.Length];
				arrFragmentorFineSteps.CopyTo(m_arrFragmentorFineSteps, 0);
			}

			if (arrFragmentorSteps != null)
			{
				m_arrFragmentorSteps = new float[arrFragmentorSteps.Length];
				arrFragmentorSteps.CopyTo(m_arrFragmentorSteps, 0);
			}
			if (arrCESteps != null)
			{
				m_arrCESteps = new float[arrCESteps.Length];
				arrCESteps.CopyTo(m_arrCESteps, 0);
			}
			if(arrCEFineSteps != null)
			{
				m_arrCEFineSteps = new float[arrCEFineSteps.GetLength(0), arrCEFineSteps.GetLength(1)];
				for (int i = 0; i < arrCEFineSteps.GetLength(0); i++)
				{
					for (int j = 0; j < arrCEFineSteps.GetLength(1); j++)
					{
						m_arrCEFineSteps[i, j] = arrCEFineSteps[i, j];
					}
				}
			}
		}

		#region Methods to access results
		/// <summary>
		/// Returns the optimization results as Xml string representation and as array.
		/// </summary>
		/// <param name="cmpdResultsXMLString">The optimization results as Xml string return argument.</param>
		/// <param name="precIonRamps">
		/// The optimization results as array of precursor ions and fragmentors used return argument.
		/// The first row represebts the ions, first column holds the fragmentor steps, remainder of the array holds
		/// the abundances.</param>
		/// <param name="productIonRamps">
		/// The optimization results as array of product ions and collision energies.
		/// The first row represebts the ions, first column holds the collision steps, remainder of the array holds
		/// the abundances.</param>
		public void GetResults(out string cmpdResultsXMLString, out float[,] precIonRamps, out float[,] productIonRamps)
		{
			// The whole owner document is returned, so any nodes appended earlier by
			// GenerateResultsForCurrentCompound or GenerateIBProfileResults are included.
			// resultsRootNode must be set before this is called.
			cmpdResultsXMLString = resultsRootNode.OwnerDocument.InnerXml;

			#region Save results to XML
			// The file name is compound name, method file name without extension, and selected
			// precursor, so a second run of the same compound, method and precursor overwrites the
			// earlier file. dirOutXml stays empty unless OptimatorRunDataDirectory was set to an
			// existing directory, and then the file lands in the working directory.
			resultsRootNode.OwnerDocument.Save(System.IO.Path.Combine(dirOutXml, pParentCompound.CompInfo.name + "_" + System.IO.Path.GetFileNameWithoutExtension(pParentCompound.CompInfo.methodName) + "_" + pParentCompound.OptResults.selectedPrecursor.ToString() + "_Results.xml"));
			#endregion
			int rows = -1;
			int cols = -1;

			#region Get results as array
			
			precIonRamps = null; 
			// The precursor ramp is built unless the compound was flagged as MSMS_HIGH_MASS. Other
			// flags still get the ramp.
			if(!pParentCompound.CompInfo.bFlagged || (pParentCompound.CompInfo.bFlagged && (int)pParentCompound.CompInfo.flagID != (int)OPT_ERROR_FLAG_ID.MSMS_HIGH_MASS ) ) 
			{
				if(arrFragRamp != null) 
				{
					rows = arrFragRamp.GetLength(0);
					cols = arrFragRamp.GetLength(1);

					// There is one extra row and one extra column. Row 0 holds the fragmentor
					// steps, column 0 holds the precursor ions, and cell [0,0] stays 0. For
					// example, 2 ions by 5 steps gives a 3 x 6 array.
					precIonRamps = new float[rows+1, cols+1]; 
					for(int i=1;i<=rows;i++) 
					{ 
						precIonRamps[i, 0] = arrPrecursorIons[i-1]; 
						for(int j=1;j<=cols;j++) 
						{ 
							// The header row comes from the fine or coarse step list, depending on
							// which fragmentor pass produced arrFragRamp. Its length must be at
							// least cols.
							if( m_enableFineFragOptimization )
							{
								if( m_arrFragmentorFineSteps.GetLength(0) > 0 )
									precIonRamps[0, j] = m_arrFragmentorFineSteps[j - 1];
								else
									continue;
							}
							else
							{
								if( m_arrFragmentorSteps.GetLength(0) > 0 )
									precIonRamps[0, j] = m_arrFragmentorSteps[j - 1];
								else
									continue;
							} 
							precIonRamps[i, j] = arrFragRamp[i-1, j-1]; 
						}
					}
				}
			}
			else
			{
				if((int)pParentCompound.CompInfo.flagID == (int)OPT_ERROR_FLAG_ID.MSMS_HIGH_MASS ) 
					precIonRamps = new float[1,1];
			}

			productIonRamps = null;
			// The product ramp is built unless the flag is NO_PRODUCT or MSMS_HIGH_MASS.
			// arrSelectedProductIons must have at least as many rows as the chosen CE ramp.
			if(!pParentCompound.CompInfo.bFlagged || (pParentCompound.CompInfo.bFlagged && (pParentCompound.CompInfo.flagID != OPT_ERROR_FLAG_ID.NO_PRODUCT && (int)pParentCompound.CompInfo.flagID != (int)OPT_ERROR_FLAG_ID.MSMS_HIGH_MASS ) )) 
			{
				if( !m_enableFineCEOptimization)
				{
					rows = arrCERamp.GetLength(0);
					cols = arrCERamp.GetLength(1);
				}
				else
				{
					rows = arrCEFineRamp.GetLength(0);
					cols = arrCEFineRamp.GetLength(1);
				}
				productIonRamps = new float[rows+1, cols+1]; 
				if( !m_enableFineCEOptimization)
				{
					for(int i=1;i<=rows;i++) 
					{ 
						productIonRamps[i, 0] = arrSelectedProductIons[i-1, 0]; 
						for(int j=1;j<=cols;j++) 
						{ 
							// Coarse CE steps are shared by all ions, so row 0 is rewritten with
							// the same values on every pass over i.
							productIonRamps[0, j] = m_arrCESteps[j - 1]; 
							productIonRamps[i, j] = arrCERamp[i-1, j-1]; ; 
						}
					}
				}
				else
				{
					for(int i=1;i<=rows;i++) 
					{ 
						productIonRamps[i, 0] = arrSelectedProductIons[i-1, 0]; 
						for(int j=1;j<=cols;j++) 
						{ 
							// Fine CE steps differ per ion, but the array has only one header row,
							// so each ion overwrites it. Row 0 ends up holding the steps of the
							// last ion.
							productIonRamps[0, j] = m_arrCEFineSteps[i-1, j-1]; 
							productIonRamps[i, j] = arrCEFineRamp[i-1, j-1];
						}
					}
				}
			}
			else
			{
				if(pParentCompound.CompInfo.flagID == OPT_ERROR_FLAG_ID.NO_PRODUCT)
					productIonRamps = new float[1,1];
			}

			#endregion
		}
		#endregion

		#region Generate Results 

		/// <summary>
		/// This picks, for each of the first maxIons product ions, the CE step with the highest
		/// abundance in tempArrCERamp. It stores the ions, their CEs and abundances through
		/// SetPhase3Results and returns how many ions got a CE. tempArrCERamp rows are laid out as
		/// [ion, abundance at step 1..n]. ceFineSteps is [ion, step], offset by one column against
		/// the ramp.
		/// </summary>
		public int FindOptimumIons(int maxIons, float[,] ceFineSteps, string optimatorRunDataDirectory)
		{
			int resultSize = maxIons;
			try
			{
				float[] newMaxIonsList = new float[resultSize];
				float[] newMaxCEList = new float[resultSize];
				long[] newMaxAbundList = new long[resultSize];
		
				#region Initialise result arrays
				for(int i = 0; i < resultSize; i++)
				{
					// -1 marks "not found". Any entry still holding -1 in newMaxCEList is left out
					// of the count returned at the end.
					newMaxIonsList[i] = -1;
					newMaxCEList[i] = -1;
					newMaxAbundList[i] = -1;
				}
				#endregion

				#region Log CE Ramps
				Utilities.OpenDebugFile(OPTIMATOR_PHASE.MRM_PHASE, pParentCompound.CompInfo.name, dirLog);
				Utilities.WriteDebugString("CE Ramps ");
				for (int i=0; i < tempArrCERamp.GetLength(0); i++)
				{
					// Rows with a zero or negative ion mass are unused rows and are not logged.
					if (tempArrCERamp[i,0] > 0)
					{
						Utilities.WriteDebugString("Ion = " + tempArrCERamp[i,0].ToString() );
						for(int j = 1; j< tempArrCERamp.GetLength(1) ; j++)
						{
							Utilities.WriteDebugString( ceFineSteps[i,j-1].ToString() + "," + tempArrCERamp[i,j] );
						}
					}
				}
				Utilities.CloseDebugFile();
				//Only use as many ions as we need for this compound
				for (int i = 0; i < resultSize; i++)
				{
					// The ion is rounded to 0.1 before the window match, for example 152.46
					// becomes 152.5.
					newMaxIonsList[i] = (float)Math.Round(pParentCompound.OptResults.tempArrProductIons[i],1);
				}
				#endregion


				#region Main loop
				for(int i = 0; i < newMaxIonsList.Length; i++)
				{
					Utilities.OpenDebugFile(OPTIMATOR_PHASE.MRM_PHASE, pParentCompound.CompInfo.name, dirLog);
					Utilities.WriteDebugString("MaxIonList[i] = " + newMaxIonsList[i].ToString());

					// The first ramp row within amuWindowProductIon of the ion is taken. When two
					// rows fall inside the window, the earlier one wins.
					int ionIndex = 0;
					//find ion index within the applicable amu window
					for (; ionIndex < tempArrCERamp.GetLength(0); ionIndex++)
					{
						// Tolerance Windoe
						if(Math.Abs(tempArrCERamp[ionIndex,0] - newMaxIonsList[i]) < Optimizer.pConfig.amuWindowProductIon)
							break;				
					}
					// When no row matches, the ion keeps -1 for its CE and abundance.
					if(ionIndex < tempArrCERamp.GetLength(0))
					{
						Utilities.WriteDebugString("Found ion index = " + ionIndex.ToString());
						Utilities.WriteDebugString("ion = " + tempArrCERamp[ionIndex,0].ToString() );
						int optCE = -1;
						// maxAbund starts at 0, so a ramp with no positive abundance leaves optCE
						// at -1 and the ion counts as not found.
						long maxAbund = 0;
						// Find the CE that yields the highest abundance (the results of CE Optimization)
						for(int k = 1; k <= pParentCompound.CompInfo.cntCESteps; k++)
						{
							if (tempArrCERamp[ionIndex,k] > maxAbund)
							{
								// An abundance that is chosen could be less than the selected threshold (chromatogram) 
								//   because of the abundance of the surrounding spectrum (i.e. Low Background)
								maxAbund = Convert.ToInt32(tempArrCERamp[ionIndex,k]); 
								optCE = k;
							}
						}
						Utilities.WriteDebugString("Found Max CE index = " + optCE.ToString());
						if(optCE >= 0)
						{
							newMaxAbundList[i] = Convert.ToInt32(maxAbund);
							// optCE counts from 1 because column 0 of the ramp is the ion, so the
							// step index is optCE-1. Note that CE steps are read from row i of the
							// ion list, not from the matched ionIndex row.
							newMaxCEList[i] = ceFineSteps[i, optCE-1];
						}
					}
					Utilities.CloseDebugFile();
				}
				#endregion
				// The ramp is copied without its ion column. This assumes tempArrCERamp has at
				// least resultSize rows and noOfSteps+1 columns.
				int noOfSteps = ceFineSteps.GetLength(1);
				// Copy temparray to  array with correct size before SetPhase3Results
				arrCEFineRamp = new float[resultSize, noOfSteps];
				for (int i = 0; i < resultSize; i++)
				{
					for (int k = 0; k < noOfSteps; k++)
					{
						arrCEFineRamp[i, k] = tempArrCERamp[i, k + 1];
					}
				}
				SetPhase3Results(newMaxIonsList, newMaxCEList, newMaxAbundList);
				// Cull out all the unfound ions
				maxIons = 0;
				// This only counts how many ions were found. The arrays passed to SetPhase3Results
				// still hold the -1 entries, and the XML output filters them out.
				for(int i = newMaxCEList.Length - 1; i >= 0; i--)
				{
					if (newMaxCEList[i] < 0)
						continue;
					else
						maxIons++;	
				}

				return maxIons;
			}
			catch (Exception Exc)
			{
				Console.WriteLine(Exc.Message);
				// Rethrowing with "throw Exc" resets the stack trace to this line.
				throw Exc;
			}
		}

		/// <summary>
		/// Cleanup result arrays.
		/// </summary>
		internal void CleanupArrays()
		{
			// This keeps the precursor ions, the selections and arrFinalresults, unlike
			// ClearCompoundResults.
			arrFragRamp = null;
			arrCERamp = null;
			arrCEFineRamp = null;
			arrSelectedProductIons = null;
			arrIBPSelectedProductIons = null;
		}

		/// <summary>
		/// Clear the false optimation results
		/// </summary>
		internal void ClearCompoundResults()
		{
			arrPrecursorIons = null;
			// -1 is the "nothing selected" value for the precursor and the fragmentors.
			selectedPrecursor = -1;
			selectedFragmentor = -1;
			arrFragRamp = null;
			arrCERamp = null;
			arrCEFineRamp = null;
			arrSelectedProductIons = null;
			arrIBPSelectedProductIons = null;
			arrFinalresults = null;
			finalFragmentor = -1;
		}

		/// <summary>
		/// set precursor Ion
		/// </summary>
		/// <param name="ions">array of ions</param>
		internal void SetPrecursorIons(float[] ions)
		{
			arrPrecursorIons = new float[ions.Length];
			ions.CopyTo(arrPrecursorIons, 0);
		}

		/// <summary>
		/// Get array of selected product Ions from Phase 2 results.
		/// </summary>
		/// <param name="arrIons">An array of selected product ions returned by reference.</param>
		internal void GetSelectedProductIons(out float[] arrIons)
		{
			arrIons = new float[arrSelectedProductIons.GetLength(0)];
			for(int i = 0; i < arrSelectedProductIons.GetLength(0); i++)
			{
				arrIons[i] = arrSelectedProductIons[i, 0];
			}
		}

		/// <summary>
		/// Copies the results to an array.
		/// </summary>
		/// <param name="arrResults">The results array returned by reference.</param>
		internal void GetResultArray(out float[,] arrResults)
		{
			try
			{
				// With DO_PROFILE set, the results come from arrFinalresults, the phase 3 set.
				// Otherwise they come from the phase 2 selected ions. Both are [n, 3] as mass, CE,
				// abundance.
				if(!Utilities.DO_PROFILE)
				{
					int rows = arrSelectedProductIons.GetLength(0);
					int cols = arrSelectedProductIons.GetLength(1);
					arrResults = new float[rows, cols];

					for(int i = 0; i < rows; i++)
					{
						for(int j = 0; j < cols; j++)
						{
							arrResults[i, j] = arrSelectedProductIons[i, j];
						}
					}
				}
				else
				{
					int rows = arrFinalresults.GetLength(0);
					int cols = arrFinalresults.GetLength(1);
					arrResults = new float[rows, cols];

					for(int i = 0; i < rows; i++)
					{
						for(int j = 0; j < cols; j++)
						{
							arrResults[i, j] = arrFinalresults[i, j];
						}
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Generate the phase 2 results.
		/// </summary>
		/// <param name="arrIons">The set of selected ions.</param>
		/// <param name="arrCEValues">THe Collision Energy values corresponding to the ions.</param>
		/// <param name="arrAbundValues">The Abundance values corresponding to the ions.</param>
		/// <param name="size">Merged count of product ions in results.</param>
		internal void SetPhase2Results(float[] arrIons, float[] arrCEValues, long[] arrAbundValues, int size)
		{
			try
			{
				// Only emptiness is checked. size must not exceed the length of any of the three
				// arrays, or the loop throws IndexOutOfRangeException.
				if(arrIons.Length <= 0 || arrCEValues.Length <= 0 || arrAbundValues.Length <= 0)
				{
					throw new ArgumentException("Cannot set Phase 2 results. one of the arrays is invalid");
				}

				arrSelectedProductIons = new float[size, 3];
				for(int i = 0; i < size; i++)
				{
					arrSelectedProductIons[i, MASS_INDEX] = arrIons[i];
					arrSelectedProductIons[i, CE_INDEX] = arrCEValues[i];
					arrSelectedProductIons[i, ABUND_INDEX] = arrAbundValues[i];
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Generate the IBP results.
		/// </summary>
		/// <param name="arrIons">An array containing the Ion Values.</param>
		/// <param name="arrCEValues">An array containing the CE Values.</param>
		/// <param name="arrAbundValues">An array containing the corresponding abundance values for the ions and CEs.</param>
		internal void SetIBPResults(float[] arrIons, float[] arrCEValues, long[] arrAbundValues)
		{
			try
			{
				if(arrIons.Length <= 0 || arrCEValues.Length <= 0 || arrAbundValues.Length <= 0)
				{
					throw new ArgumentException("Cannot set Phase 2 results. one of the arrays is invalid");
				}

				int size = arrIons.Length;
				// The IBP values go into the final results, which the caller then writes out, and
				// into arrIBPSelectedProductIons; the phase 2 selection is left as it is.
				arrIBPSelectedProductIons = new float[size, 3];
				for(int i = 0; i < size; i++)
				{
					arrFinalresults[i, MASS_INDEX] = arrIons[i];
					arrFinalresults[i, CE_INDEX] = arrCEValues[i];
					arrFinalresults[i, ABUND_INDEX] = arrAbundValues[i];
					arrIBPSelectedProductIons[i, MASS_INDEX] = arrIons[i];
					arrIBPSelectedProductIons[i, CE_INDEX] = arrCEValues[i];
					arrIBPSelectedProductIons[i, ABUND_INDEX] = arrAbundValues[i];
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// Update the ion selected in selected products ions array.  
		/// This is used after the Narrow scan is completed and new values are retrieved after purity check
		/// </summary>
		/// <param name="newIonValues">New Ion values after purity check.  These replace the current ion values.</param>
		/// <param name="newAbundances">New Abundance values corresponding to the new Ion values.</param>
		internal void SetNarrowPIScanResults(float[] newIonValues, float[] newAbundances)
		{
			try
			{			
				// The number of ions to replace comes from newIonValues. The target array must
				// have at least that many rows, and newAbundances at least as many entries.
				int numIons = newIonValues.Length;
				// Update the masses and abundances for the selected product ions
				// Replace this result set with the one returned and use this set to call rest of profiling
				for(int i=0;i<numIons;i++)
				{
					// With DO_PROFILE set, only the mass in the final results is replaced, and
					// abundance is left as it was.
					if(!Utilities.DO_PROFILE)
					{
						arrSelectedProductIons[i, MASS_INDEX] = newIonValues[i];		
						arrSelectedProductIons[i, ABUND_INDEX] = newAbundances[i];
					}
					else
					{
						arrFinalresults[i, MASS_INDEX] = newIonValues[i];
					}
				}
			}
			catch (Exception Exc)
			{
				throw Exc;
			}
		}

		/// <summary>
		/// Generate the phase 3 results.  The set consists of product ions, CEs and Abundances.
		/// </summary>
		/// <param name="arrIons">An array containing the Ion Values.</param>
		/// <param name="arrCEValues">An array containing the CE Values.</param>
		/// <param name="arrAbundValues">An array containing the corresponding abundance values for the ions and CEs.</param>
		internal void SetPhase3Results(float[] arrIons, float[] arrCEValues, long[] arrAbundValues)
		{
			try
			{
				if(arrIons.Length <= 0 || arrCEValues.Length <= 0 || arrAbundValues.Length <= 0)
				{
					throw new ArgumentException("Cannot set Phase 3 results. one of the arrays is invalid");
				}

				int size = arrIons.Length;
				// Rows with CE -1 are ions that were not found. They are kept here and skipped
				// when the XML is generated.
				arrFinalresults = new float[size, 3];
				for(int i = 0; i < size; i++)
				{
					arrFinalresults[i, MASS_INDEX] = arrIons[i];
					arrFinalresults[i, CE_INDEX] = arrCEValues[i];
					arrFinalresults[i, ABUND_INDEX] = arrAbundValues[i];
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				throw e;
			}
		}

		/// <summary>
		/// Generate results in XML format for currently optimized compound.
		/// </summary>
		internal string GenerateIBProfileResults()
		{
			try
			{
				// Clone the compound XML node so that it can be used as a basis for creating
				// the results node.
				XmlNode cmpdXMLNode = this.pParentCompound.CompInfo.cmpdXMLNode.Clone();

				// Import the cloned node into the results root node.
				cmpdXMLNode = resultsRootNode.OwnerDocument.ImportNode(cmpdXMLNode, true);

				// create csv results file.

				//      build csv file file path
				string csvPath = Path.Combine(dirLog, "Results.csv");

				//      create the csv file or open it for appending.
				StreamWriter sw = new StreamWriter(csvPath, true);

				sw.WriteLine(DateTime.Now.ToString());
				sw.WriteLine("Ion Breakdown Profile Results");
				sw.WriteLine("Compound, Precursor,Fragmentor,Product Ion,CE,User Selected CE,Abundance");
				string strResults = "";

				// Each IBP row is paired by index with arrSelectedProductIons for the
				// user-selected CE column. That array needs at least as many rows.
				for(int i = 0; i < arrIBPSelectedProductIons.GetLength(0); i++)
				{
					//clone the compound data and place it in the results export.
					XmlNode resultsExportNode = cmpdXMLNode.Clone();
					strResults = pParentCompound.CompInfo.name + ",";

					// project method ids are capitalised by libqq, so set it correctly.
					XmlNode cmpdProjectMethodID =  resultsExportNode.SelectSingleNode("ProjectMethodID");
					// The ProjectMethodID and the other named child nodes must exist in the
					// compound XML, or SelectSingleNode returns null and the assignment throws.
					cmpdProjectMethodID.InnerText = pParentCompound.CompInfo.projectMethodID;

					XmlNode node =  resultsExportNode.SelectSingleNode("PrecursorIon");
					node.InnerText = selectedPrecursor.ToString();
					strResults += node.InnerText;
					// Change fragmentor to selected fragmentor
					node =  resultsExportNode.SelectSingleNode("Fragmentor");
					node.InnerText = selectedFragmentor.ToString();
					strResults += "," + node.InnerText;
					node =  resultsExportNode.SelectSingleNode("ProductIon");
					node.InnerText = arrIBPSelectedProductIons[i, MASS_INDEX].ToString();
					strResults += ","+node.InnerText;
					// Added the selected CE in its own column for reference
					strResults += "," +  arrSelectedProductIons[i, CE_INDEX].ToString();
					node =  resultsExportNode.SelectSingleNode("CollisionEnergy");
					node.InnerText = arrIBPSelectedProductIons[i, CE_INDEX].ToString();
					strResults += "," + node.InnerText;

					node =  resultsExportNode.SelectSingleNode("Abundance");
					node.InnerText = arrIBPSelectedProductIons[i, ABUND_INDEX].ToString();
					strResults += "," + node.InnerText;

					sw.WriteLine(strResults);
					strResults = "";
					// Unlike the MRM path, the root is not cleared first, so IBP nodes add to
					// whatever is already there.
					resultsRootNode.AppendChild(resultsExportNode);
				}
				// The writer is closed only on success. An exception inside the loop leaves
				// Results.csv open until finalisation.
				sw.Close();

				// return string representation of results node.
				string retVal = resultsRootNode.OwnerDocument.InnerXml;
			
				return retVal;
			}
			catch (XmlException xmlExc)
			{
				// re-throw the XML error as a micro-method specific error.
				throw new OptimizerException(xmlExc.Message + "Could not generate results with XML exception.");
			}
			catch (Exception exc)
			{
				throw exc;
			}	
		}
		/// <summary>
		/// Generate results into XML format for currently optimized compound (For MRMs).
		/// </summary>
		internal string GenerateResultsForCurrentCompound()
		{
			try
			{
				// Clone the compound XML node so that it can be used as a basis for creating
				// the results node.
				XmlNode cmpdXMLNode = this.pParentCompound.CompInfo.cmpdXMLNode.Clone();

				// Import the cloned node into the results root node.
				cmpdXMLNode = resultsRootNode.OwnerDocument.ImportNode(cmpdXMLNode, true);

				// create csv results file.
				
				resultsRootNode.RemoveAll();

				//      build csv file file path
				string csvPath = Path.Combine(dirLog, "Results.csv");

				//      create the csv file or open it for appending.
				StreamWriter sw = new StreamWriter(csvPath, true);

				sw.WriteLine(DateTime.Now.ToString());
				sw.WriteLine("Compound, Precursor,Fragmentor,Product Ion,CE,Abundance");
				string strResults = "";

				// If the compound is flagged write its results and don't bother with the rest.
				if(pParentCompound.CompInfo.bFlagged)
				{
					//clone the compound data and place it in the results export.
					XmlNode resultsExportNode = cmpdXMLNode.Clone();
					strResults = pParentCompound.CompInfo.name + ",";

					// project method ids are capitalised by libqq, so set it correctly.
					XmlNode cmpdProjectMethodID =  resultsExportNode.SelectSingleNode("ProjectMethodID");
					cmpdProjectMethodID.InnerText = pParentCompound.CompInfo.projectMethodID;

					// For MSMS_HIGH_MASS and NO_RESULT there is no usable precursor, so every
					// value is written as 0.
					if((int)pParentCompound.CompInfo.flagID == (int)OPT_ERROR_FLAG_ID.MSMS_HIGH_MASS || pParentCompound.CompInfo.flagID == OPT_ERROR_FLAG_ID.NO_RESULT)
					{
						XmlNode node =  resultsExportNode.SelectSingleNode("PrecursorIon");
						node.InnerText = "0";	// There's no precursor, so set it to 0
						strResults += node.InnerText;
						node =  resultsExportNode.SelectSingleNode("Fragmentor");
						node.InnerText = "0";	// There's no fragmentor, so set it to 0
						strResults += "," + node.InnerText;
						node =  resultsExportNode.SelectSingleNode("ProductIon");
						node.InnerText = "0";	// There's no product ion, so set it to 0
						strResults += ","+node.InnerText;
						node =  resultsExportNode.SelectSingleNode("CollisionEnergy");
						node.InnerText = "0";	// There's no CE, so set it to 0
						strResults += "," + node.InnerText;
					}
					// For NO_PRODUCT the precursor and fragmentor are real, but the product ion
					// and CE are 0.
					if(pParentCompound.CompInfo.flagID == OPT_ERROR_FLAG_ID.NO_PRODUCT)
					{
						XmlNode node =  resultsExportNode.SelectSingleNode("PrecursorIon");
						node.InnerText = selectedPrecursor.ToString();
						strResults += node.InnerText;
						// Change fragmentor to selected fragmentor
						node =  resultsExportNode.SelectSingleNode("Fragmentor");
						node.InnerText = selectedFragmentor.ToString();
						strResults += "," + node.InnerText;
						node =  resultsExportNode.SelectSingleNode("ProductIon");
						node.InnerText = "0";	// There's no product ion, so set it to 0
						strResults += ","+node.InnerText;
						node =  resultsExportNode.SelectSingleNode("CollisionEnergy");
						node.InnerText = "0";	// There's no CE, so set it to 0
						strResults += "," + node.InnerText;
					}
					#region Get results from node and subnodes
					// Abundance
					XmlNode Node =  resultsExportNode.SelectSingleNode("Abundance");
					Node.InnerText = "0";	// There's no abundance because there is no product ion, so make sure it is zero
					strResults += "," + Node.InnerText;

					// Date Last Optimated
					Node =  resultsExportNode.SelectSingleNode("DateOptimized");
					DateTime now = DateTime.Now;
					Node.InnerText = now.ToString();

					// Instrument ID Last Optimated
					Node =  resultsExportNode.SelectSingleNode("InstrumentID");
					Node.InnerText = Optimizer.pAdapter.InstrumentID;

					// Instrument Model Last Optimated
					Node =  resultsExportNode.SelectSingleNode("InstrumentModel");
					// We digitise it because Optimized Instrument Model is single character instead of 2
					Node.InnerText = Optimizer.pAdapter.MSModel.Substring(0, Optimizer.pAdapter.MSModel.Length - 1);

					// Selected
					Node =  resultsExportNode.SelectSingleNode("Selected");
					Node.InnerText = false.ToString();

					// Flagged
					Node =  resultsExportNode.SelectSingleNode("Flagged");
					Node.InnerText = true.ToString();

					// CellAcceleratorVoltage
					Node =  resultsExportNode.SelectSingleNode("CellAcceleratorVoltage");
					// CellAcceleratorVoltage is optional in the compound XML. When present but
					// unknown, it is blanked rather than left at the input value. InvariantCulture
					// keeps the decimal point fixed across locales.
					if ((Node != null) && pParentCompound.CompInfo.bKnownCellAccelV)
					{
						Node.InnerText = pParentCompound.CompInfo.cellAccelV.ToString(CultureInfo.InvariantCulture);
					} 
					else if (Node != null)
					{
						Node.InnerText = string.Empty;
					}
	
					#endregion

					sw.WriteLine(strResults);
					strResults = "";
					resultsRootNode.AppendChild(resultsExportNode);
				}

				// If the compound is not flagged, write all these results.
				if(!pParentCompound.CompInfo.bFlagged)
				{
					// With no phase 3 results, the output is the phase 2 selection, using
					// selectedFragmentor. Otherwise it uses arrFinalresults and finalFragmentor.
					if( arrFinalresults == null ) 
					{
						//build results per product ion
						for(int i = 0; i < arrSelectedProductIons.GetLength(0); i++) 
						{
							// -----------------------XML serializer code---------------//
							// We need to check for -1.  In the result of a MSU, the result may be -1
							// And this is used to flag ions that were not found
							if( arrSelectedProductIons[i, CE_INDEX] >= 0 )
							{
								//clone the compound data and place it in the results export.
								XmlNode resultsExportNode = cmpdXMLNode.Clone();
								strResults = pParentCompound.CompInfo.name + ",";

								// project method ids are capitalised by libqq, so set it correctly.
								XmlNode cmpdProjectMethodID =  resultsExportNode.SelectSingleNode("ProjectMethodID");
								cmpdProjectMethodID.InnerText = pParentCompound.CompInfo.projectMethodID;

								XmlNode node =  resultsExportNode.SelectSingleNode("PrecursorIon");
								node.InnerText = selectedPrecursor.ToString();
								strResults += node.InnerText;
								// Change fragmentor to selected fragmentor
								node =  resultsExportNode.SelectSingleNode("Fragmentor");
								node.InnerText = selectedFragmentor.ToString();
								strResults += "," + node.InnerText;
								node =  resultsExportNode.SelectSingleNode("ProductIon");
								node.InnerText = arrSelectedProductIons[i, MASS_INDEX].ToString();
								strResults += ","+node.InnerText;
								node =  resultsExportNode.SelectSingleNode("CollisionEnergy");
								node.InnerText = arrSelectedProductIons[i, CE_INDEX].ToString();
								strResults += "," + node.InnerText;

								#region Get results from node and subnodes
								// Abundance
								XmlNode Node =  resultsExportNode.SelectSingleNode("Abundance");
								Node.InnerText = arrSelectedProductIons[i, ABUND_INDEX].ToString();
								strResults += "," + Node.InnerText;

								// Date Last Optimated
								Node =  resultsExportNode.SelectSingleNode("DateOptimized");
								DateTime now = DateTime.Now;
								Node.InnerText = now.ToString();

								// Instrument ID Last Optimated
								Node =  resultsExportNode.SelectSingleNode("InstrumentID");
								Node.InnerText = Optimizer.pAdapter.InstrumentID;

								// Instrument Model Last Optimated
								Node =  resultsExportNode.SelectSingleNode("InstrumentModel");
								// We digitise it because Optimized Instrument Model is single character instead of 2
								Node.InnerText = Optimizer.pAdapter.MSModel.Substring(0, Optimizer.pAdapter.MSModel.Length - 1);

								// Selected
								Node =  resultsExportNode.SelectSingleNode("Selected");
								Node.InnerText = true.ToString();

								// Flagged
								Node =  resultsExportNode.SelectSingleNode("Flagged");
								Node.InnerText = false.ToString();

								// CellAcceleratorVoltage
								Node =  resultsExportNode.SelectSingleNode("CellAcceleratorVoltage");
								if ((Node != null) && pParentCompound.CompInfo.bKnownCellAccelV)
								{
									Node.InnerText = pParentCompound.CompInfo.cellAccelV.ToString(CultureInfo.InvariantCulture);
								} 
								else if (Node != null)
								{
									Node.InnerText = string.Empty;
								}
						
								#endregion

								sw.WriteLine(strResults);
								strResults = "";
								resultsRootNode.AppendChild(resultsExportNode);
							}
						}
					}
					else 
					{
						for(int i = arrFinalresults.GetLength(0), j = 0; j < i; j++)
						{
							// Skip ions that were not found
							if( arrFinalresults[j, CE_INDEX] >= 0 )
							{
								//clone the compound data and place it in the results export.
								XmlNode resultsExportNode = cmpdXMLNode.Clone();
								strResults = pParentCompound.CompInfo.name + ",";

								// project method ids are capitalised by libqq, so set it correctly.
								XmlNode cmpdProjectMethodID =  resultsExportNode.SelectSingleNode("ProjectMethodID");
								cmpdProjectMethodID.InnerText = pParentCompound.CompInfo.projectMethodID;

								XmlNode node =  resultsExportNode.SelectSingleNode("PrecursorIon");
								node.InnerText = selectedPrecursor.ToString();
								strResults += node.InnerText;
								// Final fragmentor changes if dynamic profile is on, else it's the same
								node =  resultsExportNode.SelectSingleNode("Fragmentor");
								node.InnerText = finalFragmentor.ToString();
								strResults += "," + node.InnerText;
								node =  resultsExportNode.SelectSingleNode("ProductIon");
								node.InnerText = arrFinalresults[j, MASS_INDEX].ToString();
								strResults += ","+node.InnerText;
								node =  resultsExportNode.SelectSingleNode("CollisionEnergy");
								node.InnerText = arrFinalresults[j, CE_INDEX].ToString();
								strResults += "," + node.InnerText;

								#region Get results from node and subnodes
								// Abundance
								XmlNode Node =  resultsExportNode.SelectSingleNode("Abundance");
								Node.InnerText = arrFinalresults[j, ABUND_INDEX].ToString();
								strResults += "," + Node.InnerText;

								// Date Last Optimated
								Node =  resultsExportNode.SelectSingleNode("DateOptimized");
								DateTime now = DateTime.Now;
								Node.InnerText = now.ToString();

								// Instrument ID Last Optimated
								Node =  resultsExportNode.SelectSingleNode("InstrumentID");
								Node.InnerText = Optimizer.pAdapter.InstrumentID;

								// Instrument Model Last Optimated
								Node =  resultsExportNode.SelectSingleNode("InstrumentModel");
								// We digitise it because Optimized Instrument Model is single character instead of 2
								Node.InnerText = Optimizer.pAdapter.MSModel.Substring(0, Optimizer.pAdapter.MSModel.Length - 1);

								// Selected - We select this for backwards compatibility
								Node =  resultsExportNode.SelectSingleNode("Selected");
								Node.InnerText = true.ToString();

								// Flagged
								Node =  resultsExportNode.SelectSingleNode("Flagged");
								Node.InnerText = false.ToString();

								// CellAcceleratorVoltage
								Node =  resultsExportNode.SelectSingleNode("CellAcceleratorVoltage");
								if ((Node != null) && pParentCompound.CompInfo.bKnownCellAccelV)
								{
									Node.InnerText = pParentCompound.CompInfo.cellAccelV.ToString(CultureInfo.InvariantCulture);
								} 
								else if (Node != null)
								{
									Node.InnerText = string.Empty;
								}
								#endregion
						
								sw.WriteLine(strResults);
								strResults = "";
								resultsRootNode.AppendChild(resultsExportNode);
							}
						}
					}
				}

				sw.Close();

				// return string representation of results node.
				string retVal = resultsRootNode.OwnerDocument.InnerXml;

				return retVal;
			}
			catch (XmlException xmlExc)
			{
				// re-throw the XML error as a micro-method specific error.
				throw new OptimizerException(xmlExc.Message + "Could not generate results with XML exception.");
			}
			catch (Exception exc)
			{
				throw exc;
			}	
		}

		/// <summary>
		/// Save  optimation results to csv file after each phase
		/// </summary>
		/// <param name="arrPrecIons">Precursor ions array for Phase 1</param>
		/// <param name="phase">Optimization phase</param>
		internal void SaveResultsToCSV(float[] arrPrecIons, OPTIMATOR_PHASE phase, float[] arrFragmentorSteps, float[] arrFragmentorFineSteps)
		{
			try
			{
				//      build csv file file path
				string csvPath = System.IO.Path.Combine(dirLog, "Results.csv");
				// These replace the step arrays copied in SetParameter, by reference, so
				// GetResults later uses whatever arrays were passed here.
				m_arrFragmentorSteps = arrFragmentorSteps;
				m_arrFragmentorFineSteps = arrFragmentorFineSteps;

				//      create the csv file or open it for appending.
				StreamWriter sw = new StreamWriter(csvPath, true);
				sw.WriteLine("-----------------");
				sw.WriteLine();
				sw.WriteLine();
				sw.WriteLine(DateTime.Now.ToString());
				sw.WriteLine("Phase 1 Results");

				sw.WriteLine(" Selected Precuror, Selected Fragmentor");
				sw.WriteLine(selectedPrecursor.ToString() + "," + selectedFragmentor.ToString());
				sw.WriteLine("Precursor Details");
				if(!pParentCompound.CompInfo.bFlagged || (pParentCompound.CompInfo.bFlagged && (int)pParentCompound.CompInfo.flagID != (int)OPT_ERROR_FLAG_ID.MSMS_HIGH_MASS ) ) 
				{
					// The fragmentor ramp is written only for ALL_PHASES, using the coarse steps,
					// and for MS2SIM_FINE_PHASE, using the fine steps. arrPrecIons and the step
					// array must cover the dimensions of arrFragRamp.
					if ((phase == OPTIMATOR_PHASE.ALL_PHASES) || (phase == OPTIMATOR_PHASE.MS2SIM_FINE_PHASE))
					{
						for (int i = 0; i < arrFragRamp.GetLength(0); i++)
						{
							sw.WriteLine("Precursor Ion = " + arrPrecIons[i].ToString());
							for(int j = 0; j < arrFragRamp.GetLength(1); j++)
							{
								if(phase == OPTIMATOR_PHASE.ALL_PHASES)
								{
									sw.WriteLine(arrFragmentorSteps[j].ToString() + "," + arrFragRamp[i, j].ToString());
								}

								if(phase == OPTIMATOR_PHASE.MS2SIM_FINE_PHASE)
								{
									sw.WriteLine(arrFragmentorFineSteps[j].ToString() + "," + arrFragRamp[i, j].ToString());
								}                                       
							}
						}
					}
				}

				if(!pParentCompound.CompInfo.bFlagged || (pParentCompound.CompInfo.bFlagged && (pParentCompound.CompInfo.flagID != OPT_ERROR_FLAG_ID.NO_PRODUCT && (int)pParentCompound.CompInfo.flagID != (int)OPT_ERROR_FLAG_ID.MSMS_HIGH_MASS) ) ) 
				{
					if(phase == OPTIMATOR_PHASE.PISCAN_PHASE)
					{
						sw.WriteLine("Product Ion Phase 2 Results");
						sw.WriteLine("Mass,Collision Energy,Abundance");
						for(int i = 0; i < arrSelectedProductIons.GetLength(0); i++)
                                                {
                                                    sw.WriteLine(arrSelectedProductIons[i, 0].ToString() + "," + arrSelectedProductIons[i, 1].ToString() + "," + arrSelectedProductIons[i, 2]);
                                                }

					}

					if(phase == OPTIMATOR_PHASE.PISCAN_NARROW_PHASE)
					{
						sw.WriteLine("Product Ion Phase 4 Results");
						sw.WriteLine("Mass,Collision Energy,Abundance");
						for(int i = 0; i < arrSelectedProductIons.GetLength(0); i++)
                                                {
                                                    sw.WriteLine(arrSelectedProductIons[i, 0].ToString() + "," + arrSelectedProductIons[i, 1].ToString() + "," + arrSelectedProductIons[i, 2]);
                                                }

					}

					if(phase == OPTIMATOR_PHASE.MRM_PHASE)
					{
						// The MRM and DynamicMRM sections check arrFinalresults but print
						// arrSelectedProductIons.
						if( arrFinalresults != null )
						{
							sw.WriteLine("MRM Phase 3 Results");
							sw.WriteLine("Mass,Collision Energy,Abundance");
							for(int i = 0; i < arrSelectedProductIons.GetLength(0); i++)
                                                         {
                                                            sw.WriteLine(arrSelectedProductIons[i, 0].ToString() + "," + arrSelectedProductIons[i, 1].ToString() + "," + arrSelectedProductIons[i, 2]);
                                                         }

						}
					}

					if(phase == OPTIMATOR_PHASE.DYNAMICMRM_PHASE)
					{
						if( arrFinalresults != null )
						{
							sw.WriteLine("DynamicMRM Phase 3 Results");
							sw.WriteLine("Mass,Collision Energy,Abundance");
							for(int i = 0; i < arrSelectedProductIons.GetLength(0); i++)
                                                        {
                                                            sw.WriteLine(arrSelectedProductIons[i, 0].ToString() + "," + arrSelectedProductIons[i, 1].ToString()+ "," + arrSelectedProductIons[i, 2]);
                                                        }

						}
					}
				}

				sw.Close();
			}
			catch (Exception e)
			{
				// A message box is shown before the rethrow, so this method needs a UI thread
				// context.
				System.Windows.Forms.MessageBox.Show(e.Message);
				throw e;
			}
		}
		#endregion
	}
}
