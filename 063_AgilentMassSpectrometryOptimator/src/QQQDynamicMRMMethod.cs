/*
 * Turns one compound's optimization choices into dynamic MRM rows in the method XML. SetParameters
 * copies the product ions, collision energy grid, precursor, fragmentor, cell accelerator voltage,
 * scheduled time and window into fields, then calls CreateSegments. For compound index 0, the scan
 * segments are rebuilt from the dynamic MRM template and the shared scan-number map in the run
 * data is cleared. For any other index, rows are appended after the last existing index. Each call
 * reloads the method file, adds one scanSegment per usable energy step and saves it, so the index
 * 0 call has to come first.
 */
using System;
using System.Xml;
using System.Globalization;

using Agilent.MassSpectrometry.Optimator.Optimizer;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
   internal class QQQDynamicMRMMethod : QQQMethod
   {
      /// <summary>
      /// Collision energies are indexed as [product ion, step], and a negative entry marks a step
      /// that produces no row. The first dimension must be at least as long as arrProductIons,
      /// since the row loop indexes it by ion.
      /// </summary>
      private float[,] arrCESteps;
      private float[] arrProductIons;

      /// <summary>
      /// These hold -1 until SetParameters assigns the values that are written into every generated
      /// row.
      /// </summary>
      private float selectedPrecursor = -1;
      private float selectedFragmentor = -1;
      private float selectedCellAccelVoltage = -1;

      /// <summary>
      /// Both are written, in invariant culture, into every row of the current compound.
      /// </summary>
      private float scheduledTime;
      private float timeWindow;

      public QQQDynamicMRMMethod(OptimatorRunData pRunData, string templateMethod, string outDirPath) : 
         base(pRunData, templateMethod, outDirPath)
      {
      }// className

      /// <summary>
      /// Builds and saves the rows for the current compound. With createNodeStructure true, it
      /// empties the scan segments and keeps the template's first scanSegment as the pattern.
      /// Otherwise it uses the method's first existing row as the pattern and continues numbering
      /// from the last row's index. Example: a method ending at index 7, with ions [a, b] and steps
      /// [[10, 20], [15, -1]], gains rows 8, 9 and 10.
      /// </summary>
      private void CreateSegments(bool createNodeStructure)
      {
         try
         {
            string currentFileName = "";
            XmlNode scanSegmentListNode = null;
            XmlNode scanSegment = null;
            int rowCounter = 0;

            if(createNodeStructure)
            {
               // load a "template method" for base structure for scanSegments node structure
               LoadTemplateMethod("AgtOptDynamicMRM_Template.xml");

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

               // The map restarts together with the emptied row list, so its keys again begin at
               // 1.
               pOptRunData.m_mapScanNoVsCmpdID.Clear();
            }// if
            else
            {
               // it is NOT a template method that was just loaded
               currentFileName = LoadOptimatorMethod();

               // get first "scanSegment" from "scanSegments" node
               scanSegmentListNode = optMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");
               // The existing first row becomes the pattern, so values the loop never overwrites,
               // such as ionMode, carry into the new rows.
               XmlNode scanSegmentNode = scanSegmentListNode.FirstChild;
               // copy it to a local variable
               scanSegment = scanSegmentNode.Clone();

               //cmd-1-2 load all rows from <index> node
               XmlNode lastIndexNode = scanSegmentListNode.LastChild.SelectSingleNode("index");
               // get effective row count
               Int32.TryParse(lastIndexNode.InnerText, out rowCounter);
            }// else

            // Invariant culture keeps a period as the decimal separator in the XML, whatever the
            // machine's locale.
            string inputPrecIon = selectedPrecursor.ToString(CultureInfo.InvariantCulture);
            string inputFragmentor = selectedFragmentor.ToString(CultureInfo.InvariantCulture);
            string scheduledTimeString = scheduledTime.ToString(CultureInfo.InvariantCulture);
            string timeWindowString = timeWindow.ToString(CultureInfo.InvariantCulture);

            // Get nodes from template in which to substitute
            XmlNode pElement;

            string dwellTimeToUse = string.Empty;

            // A positive run-level dwell constant overrides the configured dwell time, and zero or
            // negative falls back to the configuration.
            if (pOptRunData.DwellTimeConstant > 0)
               dwellTimeToUse = pOptRunData.DwellTimeConstant.ToString(CultureInfo.InvariantCulture);
            else
               dwellTimeToUse = Optimizer.pConfig.dwellTime.ToString(CultureInfo.InvariantCulture);

            //cmd-3-2
            int length = arrCESteps.GetLength(1);

            for (int i = 0; i < arrProductIons.Length; i++)
            {
               for (int j = 0; j < length; j++)
               {
                  // Negative energies are skipped without using up a row number, so indices stay
                  // contiguous.
                  if (arrCESteps[i, j] >= 0)
                  {
                     rowCounter++;
                     // Records which compound owns this row number in the map shared through the
                     // run data.
                     pOptRunData.m_mapScanNoVsCmpdID.Add(rowCounter, this.pCmpdInfo.CompInfo.Key);

                     // make copy of "scanSegment" node and replace values in it
                     pElement = scanSegment.SelectSingleNode("index");
                     pElement.InnerText = rowCounter.ToString(CultureInfo.InvariantCulture);

                     pElement = scanSegment.SelectSingleNode("scheduledTime");
                     pElement.InnerText = scheduledTimeString;

                     pElement = scanSegment.SelectSingleNode("timeWindow");
                     pElement.InnerText = timeWindowString;

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/compoundName");
                     pElement.InnerText = pCmpdInfo.CompInfo.name;

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/ms1LowMz");
                     pElement.InnerText = inputPrecIon;

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/ms2LowMz");
                     pElement.InnerText = arrProductIons[i].ToString(CultureInfo.InvariantCulture);

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/fragmentor");
                     pElement.InnerText = inputFragmentor;

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/collisionEnergy");
                     pElement.InnerText = arrCESteps[i, j].ToString(CultureInfo.InvariantCulture);

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/cellAccVoltage");
                     // cellAccVoltage is optional in the template; when it is absent, the selected
                     // voltage is not written.
                     if (pElement != null)
                     {
                        pElement.InnerText = selectedCellAccelVoltage.ToString(CultureInfo.InvariantCulture);
                     }

                     pElement = scanSegment.SelectSingleNode("scanElements/scanElement/dwell");
                     pElement.InnerText = dwellTimeToUse;

                     // When the model string contains 6490, ms1Res and ms2Res are set to LowRes
                     // wherever the template has those elements.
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

            // Saved once after all rows are added, to the 192_1.xml path returned by
            // LoadOptimatorMethod.
            optMethodDoc.Save(currentFileName);
         }// try
         catch (OptimizerException)
         {
            // Already the optimizer's exception type, so it is rethrown unchanged.
            throw;
         }// catch
         catch (Exception ex)
         {
            // Any other failure, such as a missing element giving a null node, is wrapped with
            // only its message kept.
            throw new OptimizerException(ex.Message);
         }// catch
      }// CreateSegments()


      /// <summary>
      /// Copies the arrays so later changes by the caller do not alter the rows built here, then
      /// builds segments immediately. compoundIndex 0 selects the fresh rebuild, and any other
      /// value appends.
      /// </summary>
      internal void SetParameters(ref CompoundInfo compInfo, float[] prodIons, float[,] ceSteps, 
                                    float selectedPrecursor, float selectedFragmentor, float selectedCellAccelVoltage, 
                                    int compoundIndex, float scheduledTime, float timeWindow)
      {
         this.pCmpdInfo = compInfo;

         arrProductIons = new float[prodIons.Length];
         prodIons.CopyTo(arrProductIons, 0);

         arrCESteps = new float[ceSteps.GetLength(0), ceSteps.GetLength(1)];
         for(int i = 0; i < arrCESteps.GetLength(0); i++)
         {
            for(int j = 0; j < arrCESteps.GetLength(1); j++)
            {
               arrCESteps[i,j] = ceSteps[i,j];
            }
         }

         this.selectedFragmentor = selectedFragmentor;
         this.selectedPrecursor = selectedPrecursor;
         this.selectedCellAccelVoltage = selectedCellAccelVoltage;
         this.scheduledTime = scheduledTime;
         this.timeWindow = timeWindow;
        
         if(compoundIndex == 0)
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
      }// SetProductIons()
						
      /// <summary>
      /// Copies element by element into a new array with the caller's dimensions.
      /// </summary>
      private void SetCESteps(float[,] steps)
      {
         arrCESteps = new float[steps.GetLength(0), steps.GetLength(1)];
         for(int i = 0; i < arrCESteps.GetLength(0); i++)
         {
            for(int j = 0; j < arrCESteps.GetLength(1); j++)
            {
               arrCESteps[i,j] = steps[i,j];
            }
         }
      }// SetCESteps()

      private void SetSelectedPrecursor(float prec)
      {
         this.selectedPrecursor = prec;
      }// SetSelectedPrecursor()

      private void SetSelectedFragmentor(float frag)
      {
         this.selectedFragmentor = frag;
      }// SetSelectedFragmentor()

      private void SetScheduledTime(float rTime)
      {
         this.scheduledTime = rTime;
      }

      private void SetTimeWindow(float rtWindow)
      {
         this.timeWindow = rtWindow;
      }
   }// class QQQDynamicMRMMethod
}// namespace Agilent.MassSpectrometry.Optimator.Optimizer
