using System;
using System.Xml;
using System.Globalization;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
	/// <summary>
	/// class for MS2SIM optimization
	/// </summary>
	internal class QQQMS2SIMMethod : QQQMethod
	{
		/// <summary>
		/// Writes one MS2 SIM row per precursor ion and fragmentor step. CE is not set here.
		/// </summary>
		private int numPrecIons;
		private float[] arrPrecIons;
		private float[] frSteps;
		private CompoundInfo pCompInfo;

      private float selectedCellAccelVoltage = -1;

		public QQQMS2SIMMethod(OptimatorRunData pRunData, string templateMethod, string outDirPath) : 
			base(pRunData, templateMethod, outDirPath)
		{
		}// className

		private void CreateSegments(bool bCreateNodeStructure, ref CompoundInfo compInfo)
		{
			string currentFileName = "";
			XmlNode scanSegmentListNode = null;
			XmlNode scanSegment = null;
			int rowCounter = 0;

			try
			{
				if (bCreateNodeStructure)
				{
					LoadTemplateMethod("AgtOptMS2SIM_Template.xml");

					// the current file is not a template method that was just loaded
					currentFileName = LoadOptimatorMethod();
					                                         
					// create whole node structure first under "scanSegments" node in template method
					ReplaceScanSegmentsNode(templateDoc, optMethodDoc);
					scanSegmentListNode = optMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");
					scanSegment = null;
               // get first "scanSegment" from  "scanSegments" node
					XmlNode scanSegmentNode = scanSegmentListNode.FirstChild;
               // copy it to a local variable
					scanSegment = scanSegmentNode.Clone();
					// remove all "scanSegment nodes" from doc since they are template scanSegment nodes
					scanSegmentNode.ParentNode.RemoveAll();
					                                  
					// Clears the map so scan numbers starting again at 1 can be added without
					// duplicate-key errors.
					pOptRunData.m_mapScanNoVsCmpdID.Clear();

				}// if
				else
				{
					currentFileName = LoadOptimatorMethod();

					// get first "scanSegment" from "scanSegments" node
					scanSegmentListNode = optMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");
					XmlNode scanSegmentNode = scanSegmentListNode.FirstChild;
					// copy it to a local variable
					scanSegment = scanSegmentNode.Clone();

					//cmd-1-2 load all rows from <index> node
					XmlNode lastIndexNode = scanSegmentListNode.LastChild.SelectSingleNode("index");
					// get effective row count
					rowCounter = Convert.ToInt32(lastIndexNode.InnerText);

				}// else

				int k = 0;

				string dwellTimeToUse = string.Empty;
			
				if(pOptRunData.DwellTimeConstant > 0)
					dwellTimeToUse = pOptRunData.DwellTimeConstant.ToString();
				else
					dwellTimeToUse = Optimizer.pConfig.dwellTime.ToString();
		
					
				// Get nodes from template in which to substitute
				XmlNode pElement;

				for(k = 0; k < numPrecIons; k++)
				{
					for(int i = 0; i < frSteps.Length; i++)
					{
						rowCounter++;
						// The map key is the compound passed by ref, not pCmpdInfo, though both
						// are set from the same argument.
						pOptRunData.m_mapScanNoVsCmpdID.Add(rowCounter, compInfo.CompInfo.Key);
						// make copy of "scanSegment" node and replace values in it
						pElement = scanSegment.SelectSingleNode("index");
						pElement.InnerText = rowCounter.ToString();

						pElement = scanSegment.SelectSingleNode("scanElements/scanElement/compoundName");
						pElement.InnerText = compInfo.CompInfo.name;

						pElement = scanSegment.SelectSingleNode("scanElements/scanElement/ms2LowMz");
						pElement.InnerText = arrPrecIons[k].ToString(CultureInfo.InvariantCulture);

						pElement = scanSegment.SelectSingleNode("scanElements/scanElement/dwell");
						pElement.InnerText = dwellTimeToUse;

						pElement = scanSegment.SelectSingleNode("scanElements/scanElement/fragmentor");
						// Each fragmentor step becomes its own row for the same precursor. For
						// example, 2 precursors × 5 steps gives 10 rows.
						pElement.InnerText = frSteps[i].ToString(CultureInfo.InvariantCulture);

						pElement = scanSegment.SelectSingleNode("scanElements/scanElement/cellAccVoltage");
						if (pElement != null)
						{
							pElement.InnerText = selectedCellAccelVoltage.ToString(CultureInfo.InvariantCulture);
						}

						if (is6490Inst)
						{
							pElement = scanSegment.SelectSingleNode("scanElements/scanElement/ms1Res");
							if (pElement != null)
							{
								pElement.InnerText = "LowRes";
							}

							pElement = scanSegment.SelectSingleNode("scanElements/scanElement/ms2Res");
							if (pElement != null)
							{
								pElement.InnerText = "LowRes";
							}
						}

						// append modified and cloned scan segment node
						scanSegmentListNode.AppendChild(scanSegment);
						// get new clone and save it again for next iteration
						scanSegment = scanSegment.Clone();

					}// for
				}// for
				
				optMethodDoc.Save(currentFileName);
			}// try
			catch(Exception ex)
			{
				// Also wraps OptimizerExceptions from the load helpers, so their message is kept
				// but their original type is lost.
				throw new OptimizerException(ex.Message);
			}
		}// CreateSegments()

      internal void SetParameters(ref CompoundInfo compInfo, float[] precIons, float[] fragSteps, float selectedCellAccelVoltage,
         int compoundIndex)
      {
						
         this.pCmpdInfo = compInfo;

         // Arrays are replaced only when their contents differ. An identical array keeps the
         // existing copy.
         if(!IsPrecursorIonSame(precIons))
         {
            arrPrecIons = new float[precIons.Length];
            precIons.CopyTo(arrPrecIons, 0);
            numPrecIons = arrPrecIons.Length;
         }
         if(!IsFragStepsSame(fragSteps))
         {
            frSteps = new float[fragSteps.Length];
            fragSteps.CopyTo(frSteps, 0);
         }

         this.selectedCellAccelVoltage = selectedCellAccelVoltage;
         if (compoundIndex == 0)
         {
            CreateSegments(true, ref compInfo);
         }
         else
         {
            CreateSegments(false, ref compInfo);
         }
      }// SetParameters()

      /// <summary>
      /// This overload always rebuilds the structure and clears the scan map, so it can only be
      /// used for the first or only compound.
      /// </summary>
      internal void SetParameters(ref CompoundInfo compInfo, float[] precIons, float[] fragSteps, float selectedCellAccelVoltage)
      {
						
         this.pCmpdInfo = compInfo;

         if(!IsPrecursorIonSame(precIons))
         {
            arrPrecIons = new float[precIons.Length];
            precIons.CopyTo(arrPrecIons, 0);
            numPrecIons = arrPrecIons.Length;
         }
         if(!IsFragStepsSame(fragSteps))
         {
            frSteps = new float[fragSteps.Length];
            fragSteps.CopyTo(frSteps, 0);
         }
         this.selectedCellAccelVoltage = selectedCellAccelVoltage;
         CreateSegments(true, ref compInfo);
      }// SetParameters()


		private void SetPrecursorIons(float[] precIons)
		{
			if(!IsPrecursorIonSame(precIons))
			{
				arrPrecIons = new float[precIons.Length];
				precIons.CopyTo(arrPrecIons, 0);
				numPrecIons = arrPrecIons.Length;
			}
		}

		private void SetFragmentorSteps(float[] fragSteps)
		{
			if(!IsFragStepsSame(fragSteps))
			{
				frSteps = new float[fragSteps.Length];
				fragSteps.CopyTo(frSteps, 0);
			}
		}

		/// <summary>
		/// Returns false when either array is null, so a first call always copies.
		/// </summary>
		private bool IsPrecursorIonSame(float[] arrIons)
		{
			// if either the array is empty or their length differs then return false
			if(this.arrPrecIons == null || arrIons == null)
				return false;
			else if(arrPrecIons.Length != arrIons.Length)
				return false;

			for(int i = arrPrecIons.Length - 1; i >= 0; i--)
			{
				if(arrPrecIons[i] != arrIons[i])
					return false;
			}

			return true;
		}// IsPrecursorIonSame()

		private bool IsFragStepsSame(float[] arrIons)
		{
         if(this.frSteps == null || arrIons == null)
            return false;
         else if(frSteps.Length != arrIons.Length)
            return false;

         for(int i = frSteps.Length - 1; i >= 0; i--)
         {
            if(frSteps[i] != arrIons[i])
               return false;
         }

         return true;
		}// IsFragStepsSame()

	}// Class QQQMS2SIMMethod
}// namespace Agilent.MassSpectrometry.Optimator.Optimizer
