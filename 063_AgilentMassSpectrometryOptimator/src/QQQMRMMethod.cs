using System;
using System.Xml;
using System.Globalization;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
   /// <summary>
   /// Writes one MRM scan segment per product ion and collision-energy step into the copied
   /// method's 192_1.xml.
   /// </summary>
   internal class QQQMRMMethod : QQQMethod
   {
      private float[,] arrCESteps;
      private float[] arrProductIons;

      private float selectedPrecursor = -1;
      private float selectedFragmentor = -1;
      private float selectedCellAccelVoltage = -1;
		
      private CompoundInfo pCompInfo;

      public QQQMRMMethod(OptimatorRunData pRunData, string templateMethod, string outDirPath) : 
         base(pRunData, templateMethod, outDirPath)
      {
      }// className

      /// <summary>
      /// When bCreateNodeStructure is true, the scan list is rebuilt from the MRM template and the
      /// scan-to-compound map is cleared. When false, rows are appended after the last existing
      /// index, so compound 0 must be written first.
      /// </summary>
      private void CreateSegments(bool bCreateNodeStructure)
      {
         try
         {
            string currentFileName = "";
            XmlNode scanSegmentListNode = null;
            XmlNode scanSegment = null;
            int rowCounter=0;

            if(bCreateNodeStructure)
            {
               // load a "template method" for base structure for scanSegments node structure
               LoadTemplateMethod("AgtOptMRM_Template.xml");

               // the current file is not a template method that was just loaded
               currentFileName = LoadOptimatorMethod();
               
               // create whole node structure first under "scanSegments" node in template method
               ReplaceScanSegmentsNode(templateDoc, optMethodDoc);

               // now get "scanSegments" node from template
               scanSegmentListNode = null;
               scanSegmentListNode = optMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");

               // get first "scanSegment" from  "scanSegments" node
               XmlNode scanSegmentNode = scanSegmentListNode.FirstChild;
               // copy it to a local variable
               scanSegment = scanSegmentNode.Clone();
               // remove all "scanSegment nodes" from doc since they are template scanSegment nodes
               scanSegmentNode.ParentNode.RemoveAll();
					
               // Scan numbers restart at 1 for a new method, so old keys would collide with the
               // new ones on Add.
               pOptRunData.m_mapScanNoVsCmpdID.Clear();
            }// if
            else
            {
               // it is NOT a template method that was just loaded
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

            // Get snodes from template in which to substitute
            XmlNode pElement;
               
            // These use the invariant culture, like cellAccVoltage below, so the decimal separator
            // in the XML does not depend on the machine's locale.
            string inputPrecIon = selectedPrecursor.ToString(CultureInfo.InvariantCulture);
            string inputFragmentor = selectedFragmentor.ToString(CultureInfo.InvariantCulture);
            string dwellTimeToUse = string.Empty;
            
            // A positive per-run constant overrides the configured dwell time. Zero or a negative
            // value falls back to the config.
            if(pOptRunData.DwellTimeConstant > 0)
               dwellTimeToUse = pOptRunData.DwellTimeConstant.ToString(CultureInfo.InvariantCulture);
            else
               dwellTimeToUse = Optimizer.pConfig.dwellTime.ToString(CultureInfo.InvariantCulture);

            //cmd-3-2
            int length = arrCESteps.GetLength(1);

            for(int i=0; i<arrProductIons.Length; i++)
            {
               for(int j=0; j<length; j++)
               {
                  // A negative CE entry marks an unused slot in the jagged CE grid, and no row is
                  // written for it.
                  if(arrCESteps[i,j] >= 0)
                  {
                     rowCounter++;
                     // Throws if rowCounter is already a key. This relies on the map being cleared
                     // when the structure is rebuilt and on indexes staying in sync with it.
                     pOptRunData.m_mapScanNoVsCmpdID.Add(rowCounter, this.pCmpdInfo.CompInfo.Key);
                     
                     // make copy of "scanSegment" node and replace values in it
                     pElement = scanSegment.SelectSingleNode("index");
                     pElement.InnerText = rowCounter.ToString();

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/compoundName");
                     pElement.InnerText = pCmpdInfo.CompInfo.name;

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/ms1LowMz");
                     pElement.InnerText = inputPrecIon;
							
                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/ms2LowMz");
                     pElement.InnerText = arrProductIons[i].ToString(CultureInfo.InvariantCulture);

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/fragmentor");
                     pElement.InnerText = inputFragmentor;

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/collisionEnergy");
                     pElement.InnerText = arrCESteps[i,j].ToString(CultureInfo.InvariantCulture);

                     // Older templates may have no cellAccVoltage element, so it is only set when
                     // present.
                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/cellAccVoltage");
                     if (pElement != null)
                     {
                        pElement.InnerText = selectedCellAccelVoltage.ToString(CultureInfo.InvariantCulture);
                     }

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/dwell");
                     pElement.InnerText = dwellTimeToUse;

                     // Resolution elements are forced to LowRes only for 6490 models, and only
                     // where the template has them.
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

                  }// if
               }// for
            }// for
            
            optMethodDoc.Save(currentFileName);
         }// try
         catch(OptimizerException)
         {
            throw;
         }// catch
         catch(Exception ex)
         {
            throw new OptimizerException(ex.Message);
         }// catch
      }// CreateSegments()

        
      /// <summary>
      /// Takes copies of the arrays so later caller changes don't affect the output. A
      /// compoundIndex of 0 starts a fresh method; any other value appends to the existing one.
      /// </summary>
      internal void SetParameters(ref CompoundInfo compInfo, float[] prodIons, float[,] ceSteps, 
                                    float selectedPrecursor, float selectedFragmentor, float selectedCellAccelVoltage, int compoundIndex)
      {
         this.pCmpdInfo = compInfo;

         arrProductIons = new float[prodIons.Length];
         prodIons.CopyTo(arrProductIons, 0);

         arrCESteps = new float[ceSteps.GetLength(0), ceSteps.GetLength(1)];
         int i = 0, j = 0;
         for(i = 0; i < arrCESteps.GetLength(0); i++)
         {
            for(j = 0; j < arrCESteps.GetLength(1); j++)
            {
               arrCESteps[i,j] = ceSteps[i,j];
            }
         }

         this.selectedFragmentor = selectedFragmentor;
         this.selectedPrecursor = selectedPrecursor;
         this.selectedCellAccelVoltage = selectedCellAccelVoltage;

         if (compoundIndex == 0)
         {
            CreateSegments(true);
         }
         else
         {
            CreateSegments(false);
         }
      }// SetParameters()

      private void SetProductIons(float[] ions)
      {
         arrProductIons = new float[ions.Length];
         ions.CopyTo(arrProductIons, 0);
      }
						
      private void SetCESteps(float[,] steps)
      {
         arrCESteps = new float[steps.GetLength(0), steps.GetLength(1)];
         int i = 0, j = 0;
         for(i = 0; i < arrCESteps.GetLength(0); i++)
         {
            for(j = 0; j < arrCESteps.GetLength(1); j++)
            {
               arrCESteps[i,j] = steps[i,j];
            }
         }
      }

      private void SetSelectedPrecursor(float prec)
      {
         this.selectedPrecursor = prec;
      }

      private void SetSelectedFragmentor(float frag)
      {
         this.selectedFragmentor = frag;
      }
   }// class QQQMRMMethod
}// namespace Agilent.MassSpectrometry.Optimator.Optimizer
