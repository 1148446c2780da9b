/*
 * Writes a product-ion scan method that repeats one scan segment per collision energy.
 * SetParameters stores the compound, a copy of the energies, the precursor and the fragmentor,
 * then calls CreateSegments, which reads all of them, so the setters must run first.
 * CreateSegments loads the template and the method and keeps a clone of the first scan segment as
 * a prototype. It then empties the segment list, appends one filled-in clone per energy and saves
 * the method to the path LoadOptimatorMethod returned. Any failure along the way surfaces as an
 * OptimizerException.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Xml;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry;


namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    internal class QQQPIScanMethod : QQQMethod
    {
        /// <summary>
        /// Private copy of the collision energies; its length sets how many segments are appended.
        /// </summary>
        private float[] ceSteps;
        private float selectedPrecursor;
        private float selectedFragmentor;
        private CompoundInfo  pCompInfo;

        public QQQPIScanMethod(OptimatorRunData pRunData, string templateMethod, string outDirPath)
            : base(pRunData, templateMethod, outDirPath)
        {

        }



        private void CreateSegments()
        {
            try
            {
                LoadTemplateMethod("TallalorOptPIScan_Template.xml");
                string _MethodName = LoadOptimatorMethod();
                ReplaceScanSegmentsNode(templateDoc, optMethodDoc);
                XmlNode ndScanSegments = optMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");

                XmlNode ndScanSegment = null;
                XmlNode tempNode = ndScanSegments.FirstChild;

                // The prototype is cloned before its parent is emptied, so it survives the
                // RemoveAll below.
                ndScanSegment = tempNode.Clone();
                XmlNode ndElement = ndScanSegment.SelectSingleNode("segmentName");
                ndElement.InnerText = pCmpdInfo.CompInfo.name;
                // RemoveAll clears every child and attribute of the scanSegments node, leaving it
                // to receive only the generated segments.
                tempNode.ParentNode.RemoveAll();

                int _CESteps = 0;

                // The product scan starts at an absolute mass when the percent setting is zero or
                // less, otherwise at that percent of the precursor; precursor 500 at 10 percent
                // gives 50.
                float lowMass = 0.0f;
                if (pOptRunData.MinimumScanMassPercent <= 0)
                {
                    lowMass = pOptRunData.MinimumScanMassAbsolute;
                }
                else
                {
                    lowMass = selectedPrecursor * pOptRunData.MinimumScanMassPercent / 100;
                }

                float scanTime = 0.0f;

                // An empty energy array appends nothing, and the method is still saved with an
                // empty segment list.
                for (int _scanSteps = 0; _scanSteps < ceSteps.Length; _scanSteps++)
                {
           
                    _CESteps++;

                    // The index is 1-based and grows by one per appended segment.
                    ndElement = ndScanSegment.SelectSingleNode("index"); ndElement.InnerText = _CESteps.ToString();

                    // Mass range, step, fragmentor, voltage and scan time are written only on the
                    // first pass; later segments are clones of the previous one, so they inherit
                    // these values and only the index and collision energy change.
                    if (_scanSteps == 0)
                    {
                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/ms1LowMz");
                        ndElement.InnerText = selectedPrecursor.ToString(CultureInfo.InvariantCulture);

                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/ms2LowMz");
                        ndElement.InnerText = lowMass.ToString(CultureInfo.InvariantCulture);

                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/ms2HighMz");


                        // The upper limit covers whichever is larger, the compound m/z or the
                        // chosen precursor, plus a configured delta; m/z 300, precursor 320 and
                        // delta 10 give 330.
                        if (pCmpdInfo.CompInfo.mz > selectedPrecursor)
                        {
                            ndElement.InnerText = (pCmpdInfo.CompInfo.mz + Optimizer.pConfig.PIScanHighMassDelta).ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            ndElement.InnerText = (selectedPrecursor + Optimizer.pConfig.PIScanHighMassDelta).ToString(CultureInfo.InvariantCulture);
                        }

                        // Scan time is the width of the product range, read back from the text
                        // just written; with 330 and a low mass of 50 it is 280, rounded to whole
                        // units below.
                        scanTime =  Math.Abs( Convert.ToSingle( ndElement.InnerText) - lowMass );

                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/ms2Stepsize");
                        ndElement.InnerText = Optimizer.pConfig.PIScanStepSize.ToString(CultureInfo.InvariantCulture);

                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/fragmentor");
                        ndElement.InnerText = selectedFragmentor.ToString(CultureInfo.InvariantCulture);

                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/cellAccVoltage");
                        // Templates without a cellAccVoltage element skip this setting instead of
                        // failing.
                        if (ndElement != null)
                        {
                            ndElement.InnerText = pOptRunData.fixedCellAccelV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }


                        ndElement = ndScanSegment.SelectSingleNode("scanTime");
                        ndElement.InnerText =Math.Round(scanTime,0).ToString();

                    }

                    ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/collisionEnergy");
                    ndElement.InnerText = ceSteps[_scanSteps].ToString(CultureInfo.InvariantCulture);

                    

                    // Appending puts the current node into the document; cloning it afterwards
                    // gives a detached copy for the next energy, so edits there leave the appended
                    // segments unchanged.
                    ndScanSegments.AppendChild(ndScanSegment);
                    ndScanSegment = ndScanSegment.Clone();
                }
                optMethodDoc.Save(_MethodName);
            }
            catch (Exception ex)
            {
                // Errors such as a missing element (a null node) are rethrown carrying the
                // original message plus a suffix.
                throw new OptimizerException(ex.Message+" Failed to Create PI Scan segmens");
            }
        }

        /// <summary>
        /// compInfo is taken by reference but only read; the setters must precede CreateSegments,
        /// which builds and saves the method at once.
        /// </summary>
        internal void SetParameters(ref CompoundInfo compInfo, float[] ceSteps, float selectedPrec, float selectedFrag)
        {
            pCmpdInfo = compInfo;
            SetCESteps(ceSteps);
            SetSelectedPrecursor(selectedPrec);
            SetSelectedFragmentor(selectedFrag);
            CreateSegments();
        }

        void SetCESteps(float []steps)
        {
            try
            {
                // Copying keeps the stored energies apart from later changes to the caller's
                // array; a null array fails here.
                ceSteps = new float[steps.Length];
                steps.CopyTo(ceSteps, 0);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        void SetSelectedPrecursor(float prec)
        {
            selectedPrecursor = prec;
        }
        void SetSelectedFragmentor(float frag)
        {
            selectedFragmentor = frag;
        }

    }
}
