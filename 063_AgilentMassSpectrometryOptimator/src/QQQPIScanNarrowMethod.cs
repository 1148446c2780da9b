/*
 * Writes a narrow product-ion scan method with one scan segment per product ion, each scanning a
 * small m/z window around that ion at the ion's own collision energy. SetParameters copies the ion
 * table and stores the precursor, the fragmentor and the two column indices that say which column
 * holds the mass and which the energy. It then calls CreateSegments, which clones the template's
 * first scan segment as a prototype and empties the list. CreateSegments appends one filled clone
 * per row whose energy is not negative, then saves the method. Failures there surface as an
 * OptimizerException.
 */
using System;
using System.Globalization;
using System.Xml;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.MassSpectrometry;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    internal class QQQPIScanNarrowMethod : QQQMethod
    {

    
        /// <summary>
        /// Rows are ions; the columns named by Mass_Index and CE_Index hold each ion's m/z and
        /// collision energy, and other columns are not read here.
        /// </summary>
        private float[,] arrIons;
        private int Mass_Index;
        private int CE_Index;
        private float selectedPrecursor;
        private float selectedFragmentor;
        private CompoundInfo pCompInfo;


        /* In this mehod we are recreating method based on product-ion information for a given fragmentor and CE information*/
        public QQQPIScanNarrowMethod(OptimatorRunData pRunData, string templateMethod, string outDirPath) : base(pRunData, templateMethod, outDirPath)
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

                // The prototype is cloned before RemoveAll empties the scanSegments node, so it
                // survives as the base for every generated segment.
                ndScanSegment = tempNode.Clone();
                XmlNode ndElement = ndScanSegment.SelectSingleNode("segmentName"); ndElement.InnerText = pCmpdInfo.CompInfo.name;
                tempNode.ParentNode.RemoveAll();

                int _CESteps = 0;

                /* throughout code MZ and mass is used intergabely 
                 * Also the ndScanSegments are created with MZ and CE values. Therefore if we are doing Fine CE, then top do PIScanNarrow we need to replace these CE values
                 * with our Fine cE values, otherwise this scan segment will use a wrong CE value to do a PIScan Narrow*/
                
                for (int _massSteps = 0; _massSteps < arrIons.GetLength(0); _massSteps++)
                {
                    // Rows with a negative energy are skipped and do not advance the index;
                    // energies 20, -1, 35 give segments indexed 1 and 2 carrying 20 and 35.
                    if (!(arrIons[_massSteps, CE_Index] < 0))
                    {
                        _CESteps++; 
                        ndElement = ndScanSegment.SelectSingleNode("index"); ndElement.InnerText = _CESteps.ToString();
                        // The window can be asymmetric: mass 150 with a low window of 1 and a high
                        // window of 2 scans 149 to 152.
                        float lowmz = arrIons[_massSteps, Mass_Index] - Optimizer.pConfig.narrowProfileLowMassWindow;
                        float highmz = arrIons[_massSteps, Mass_Index] + Optimizer.pConfig.narrowProfileHighMassWindow;

                        // Every field is rewritten on each pass, since each row has its own range
                        // and energy.
                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/ms1LowMz");
                        ndElement.InnerText = selectedPrecursor.ToString(CultureInfo.InvariantCulture);

                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/ms2LowMz");
                        ndElement.InnerText = lowmz.ToString(CultureInfo.InvariantCulture);

                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/ms2HighMz");
                        ndElement.InnerText = highmz.ToString(CultureInfo.InvariantCulture);

                       
                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/fragmentor");
                        ndElement.InnerText = selectedFragmentor.ToString(CultureInfo.InvariantCulture);

                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/collisionEnergy");
                        ndElement.InnerText = arrIons[_massSteps, CE_Index].ToString(CultureInfo.InvariantCulture);

                        // A template without cellAccVoltage skips this setting.
                        ndElement = ndScanSegment.SelectSingleNode("scanElements/scanElement/cellAccVoltage");
                        if (ndElement != null)
                        {
                            ndElement.InnerText = pOptRunData.fixedCellAccelV.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }


                        ndElement = ndScanSegment.SelectSingleNode("scanTime");
                        // Scan time is a fixed configured value rather than one derived from the
                        // window width.
                        ndElement.InnerText = Optimizer.pConfig.PIScanNarrowTime.ToString();

                        // The appended node becomes part of the document; the next row edits a
                        // detached clone of it.
                        ndScanSegments.AppendChild(ndScanSegment);
                        ndScanSegment = ndScanSegment.Clone();
                    }

                }
                // The method is saved even when no row passes the filter, leaving an empty segment
                // list.
                optMethodDoc.Save(_MethodName);
            }
            catch (Exception ex)
            {
                throw new OptimizerException(ex.Message + " Failed to Create Narrow PI Scan segmens");
            }
        }


        /// <summary>
        /// Copies the table element by element so later changes to the caller's array don't reach
        /// the stored one. If the copy throws, for example on a null table, the exception is caught
        /// and arrIons keeps whatever it held before.
        /// </summary>
        public void SetProductIonsAndCEs(float[,] ions)
        {
            try
            {
                int row, col;
                int rows = ions.GetLength(0);
                int cols = ions.GetLength(1);
                arrIons = new float[rows, cols];


                for (row = 0; row < rows; row++)
                {
                    for (col = 0; col < cols; col++)
                    {
                        arrIons[row, col] = ions[row, col];

                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Both indices are stored before CreateSegments reads them; an index outside the table's
        /// column range makes CreateSegments fail with an OptimizerException.
        /// </summary>
        internal void SetParameters(ref CompoundInfo compInfo,float[,] prodCEIons, float selectedPrec, float selectedFrag, int massIndex, int ceIndex)
        {
            pCmpdInfo = compInfo;
            SetProductIonsAndCEs(prodCEIons);
            SetSelectedPrecursor(selectedPrec);
            SetSelectedFragmentor(selectedFrag);
            SetMassIndex(massIndex);
            SetCEIndex(ceIndex);
            CreateSegments();
        }

        void SetSelectedPrecursor(float prec)
        {
            selectedPrecursor = prec;
        }
        void SetSelectedFragmentor(float frag)
        {
            selectedFragmentor = frag;
        }
        void SetMassIndex(int massIndex)
        {
            Mass_Index = massIndex;
        }
        void SetCEIndex(int CEIndex)
        {
            CE_Index = CEIndex;
        }
    }
}
