using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using Agilent.MassSpectrometry.DataAnalysis;
using Agilent.ProteinTools.DataDictionary_Sequence;
using Agilent.MassSpectrometry.DataAnalysis.Tools;

using System.IO;

namespace Agilent.ProteinTools.PeptideServer
{
	public partial class PeptideMatch : IMatchMgr
	{
		#region IMatchMgr Members

		//Calculate the formula, monoisotopic and average masses for an input sequence list
		public void ComputeAllSequenceInfo(SequenceInformation seqInfo, out string strFormula, out double dMonoMass, out double dAvgMass, out double dApexMass)
		{
			Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Start);

			//initialize all the out variables
			strFormula = "";
			dMonoMass = 0.0;
			dAvgMass = 0.0;
			dApexMass = 0.0;
			if (seqInfo == null)
			{
				Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, "seqInfo is null");
				throw new ArgumentNullException("seqInfo object is null or empty");
			}

            // Passed as the name-formula flag to GetSequenceFormula. GetSeqInfoElementList passes
            // the same true, so both methods start from the same base formula.
            const bool nameFormulaOnly = true;
            
			try
			{
				//get the formula for the sequence without modifications
				string seqFormula;
				double dSeqMonoMass = 0.0;
				double dSeqAvgMass = 0.0;
				double dSeqApexMass = 0.0;

                _dataDictionary.GetSequenceFormula(seqInfo.SequenceType, seqInfo.Sequences, nameFormulaOnly, out seqFormula);

				seqFormula = seqFormula.Trim();
				// An empty or blank sequence formula leaves the base masses at 0, so the totals
				// are just the modification and link deltas.
				if (seqFormula != string.Empty)
				{
					_dataDictionary.GetFormulaMass(seqFormula, out dSeqMonoMass, out dSeqAvgMass, out dSeqApexMass);
				}

				//loop through the modifications
				//get the formula for each modification - get the loss and gain and then
				// compute the loss - gain to get the change in formula.

				double dModMonoMass = 0.0;
				double dModAvgMass = 0.0;
				double dModApexMass = 0.0;

				SequenceModificationCollection seqModCol = seqInfo.Modifications;
				int count = seqModCol.Count;
                for (int i = 0; i < count; i++)
                {
                    double gainMonoMass = 0.0;
                    double gainAvgMass = 0.0;
                    double gainApexMass = 0.0;
                    string lossFormula = "";
                    string gainFormula = "";

                    string modificationName = seqModCol[i].ModificationName;
                    // Oligonucleotides never look up the modification table, so the modification
                    // name is ignored. Each modification, whatever it is called, counts as the
                    // loss of one HPO3 with no gain, so n modifications take n HPO3 off the
                    // sequence masses.
                    if (seqInfo.SequenceType == E_SEQUENCE_TYPE.Oligonucleotide)
                    {
                        lossFormula = "HPO3";
                        gainFormula = "";

                        _dataDictionary.ComputeDeltaMass(lossFormula, gainFormula, out gainMonoMass, out gainAvgMass, out gainApexMass);

                        dModMonoMass += gainMonoMass;
                        dModAvgMass += gainAvgMass;
                        dModApexMass += gainApexMass;
                    }
                    else
                    {
                        // For other sequence types, an unknown modification name throws
                        // ArgumentOutOfRangeException and no out value is set beyond the zero
                        // defaults. GetSeqInfoElementList instead skips unknown names, so the mass
                        // and the formula can be built from different sets.
                        DataRow dr = _dataDictionary.GetDataDictionary().Tables["ModificationTable"].Rows.Find(modificationName);
                        if (dr != null)
                        {
                            lossFormula = (string)dr["LossFormula"];
                            gainFormula = (string)dr["GainFormula"];


                            _dataDictionary.ComputeDeltaMass(lossFormula, gainFormula, out gainMonoMass, out gainAvgMass, out gainApexMass);

                            dModMonoMass += gainMonoMass;
                            dModAvgMass += gainAvgMass;
                            dModApexMass += gainApexMass;
                        }
                        else
                        {
                            string mesg = string.Format(BaseUtilities.GetResourceString("Modification_Not_Exist", true), modificationName);
                            Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, mesg);
                            throw new ArgumentOutOfRangeException(mesg);
                        }
                    }
                } // for each modification
				
				//get the formula for each link and add it to the sequence formula
				
				double dLinkMonoMass = 0.0;
				double dLinkAvgMass = 0.0;
				double dLinkApexMass = 0.0;


				SequenceLinkCollection seqLinkCol = seqInfo.Links;
				int count1 = seqLinkCol.Count;
				for(int i = 0; i < count1; i++)
				{
                    string linkName = seqLinkCol[i].LinkName;
                    // Links are resolved by name against LinkTable. A name that is not found
                    // throws, the same as for modifications.
                    DataRow dr = _dataDictionary.GetDataDictionary().Tables["LinkTable"].Rows.Find(linkName);
                    if (dr != null)
                    {
                        string lossFormula = (string)dr["LossFormula"];
                        string gainFormula = (string)dr["GainFormula"];

                        double gainMonoMass = 0.0;
                        double gainAvgMass = 0.0;
                        double gainApexMass = 0.0;

                        _dataDictionary.ComputeDeltaMass(lossFormula, gainFormula, out gainMonoMass, out gainAvgMass, out gainApexMass);

                        dLinkMonoMass += gainMonoMass;
                        dLinkAvgMass += gainAvgMass;
                        dLinkApexMass += gainApexMass;
                    }
                    else
                    {
                        string mesg = string.Format(BaseUtilities.GetResourceString("Link_Not_Exist", true), linkName);
                        Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, mesg);
                        throw new ArgumentOutOfRangeException(mesg);
                    }
				} // for each link
				
				//get element list and accumulate the element counts
				SortedList elementList;
				// The formula string is built from the element counts, separate from the mass
				// sums, so the formula and the masses are each derived on their own path.
				GetSeqInfoElementList(seqInfo, out elementList);
				
				//make the formula in the string format appropriate for the sequence type

				if (elementList != null)
				{
                    // Elements are written in the SortedList key order, and a count of 1 is
                    // written without a digit, so C6 H12 O1 gives "C6H12O".
                    if (seqInfo.SequenceType != E_SEQUENCE_TYPE.Oligonucleotide)
                    {
                        for (int i = 0; i < elementList.Count; i++)
                        {
                            int count2 = (int)elementList.GetByIndex(i);
                            string element = (string)(elementList.GetKey(i));
                            string elementFormula;
                            if (count2 == 1)
                            {
                                elementFormula = element;
                            }
                            else
                            {
                                elementFormula = element + count2.ToString();
                            }

                            strFormula += elementFormula;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < elementList.Count; i++)
                        {
                            int count2 = (int)elementList.GetByIndex(i);
                            string element = (string)(elementList.GetKey(i));

                            // Oligo formula text always drops one H, one P and three O, which is
                            // one HPO3, however many modifications there are. This changes only
                            // the printed formula; the masses come from the deltas above. For
                            // example, an element list of C10 H14 N5 O7 P prints as C10H13N5O4.
                            if (element == "H" || element == "P")
                            {
                                // The guards keep counts from going negative. An element whose
                                // count reaches zero is left out of the string rather than printed
                                // with a 0.
                                if (count2 >= 1)
                                    count2--;
                            }
                            else
                            {
                                if (element == "O")
                                {
                                    if (count2 >= 3)
                                        count2 -= 3;
                                }
                            }
                            string elementFormula;
                            if (count2 == 1)
                            {
                                elementFormula = element;
                            }
                            else if (count2 == 0)
                            {
                                elementFormula = "";
                            }
                            else
                            {
                                elementFormula = element + count2.ToString();
                            }

                            strFormula += elementFormula;

                        }
                    }
				}

				//accumulate all the masses to come up with the total compound masses.
				//seq + modification deltas + link deltas
				dMonoMass = dSeqMonoMass + dModMonoMass + dLinkMonoMass;
				dAvgMass = dSeqAvgMass + dModAvgMass + dLinkAvgMass;
				dApexMass = dSeqApexMass + dModApexMass + dLinkApexMass;
				
			}
			catch
			{
				throw;
			}
			finally
			{
				Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Finish);
			}
			
		
		}

		/// <summary>
		/// Builds the element counts for the sequence with every modification and link applied.
		/// Gains are added before losses are subtracted. It stays null when the base formula is
		/// empty; from then on, AddElementCountsList and SubtractElementCountsList get it by ref.
		/// </summary>
		public void GetSeqInfoElementList(SequenceInformation seqInfo, out SortedList elementList)
		{
			Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Start);
			
			//initialize all the out variables
			elementList = null;
			if (seqInfo == null)
			{
				Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, "seqInfo is null");
				throw new ArgumentNullException("seqInfo object is null or empty");
			}
			
			try
			{
				//get the base sequence element list.
				string seqFormula;
				SortedList seqElementList;

                _dataDictionary.GetSequenceFormula(seqInfo.SequenceType, seqInfo.Sequences, true, out seqFormula);

				seqFormula = seqFormula.Trim();
				if (seqFormula != string.Empty)
				{
					_dataDictionary.GetElementCountsList(seqFormula, out seqElementList);
					elementList = seqElementList;
				}
				
				//accumulate the deltas for the modifications and links
				SortedList deltasElementList;
				
				//get the info for each modification and accumulate gains and losses in the seqElementList

				SequenceModificationCollection seqModCol = seqInfo.Modifications;
				int count = seqModCol.Count;
				for(int i = 0; i < count; i++)
				{
					string modificationName = seqModCol[i].ModificationName;
					DataRow dr = _dataDictionary.GetDataDictionary().Tables["ModificationTable"].Rows.Find(modificationName);
					
					// Modifications and links missing from their tables are skipped here without
					// an error. For oligonucleotides the table entries apply here as well, unlike
					// the HPO3 rule used for the masses.
					if (dr != null)
					{
						string gainFormula = (string)dr["GainFormula"];
						gainFormula = gainFormula.Trim();
						if (gainFormula != string.Empty)
						{
							_dataDictionary.GetElementCountsList(gainFormula, out deltasElementList);
							_dataDictionary.AddElementCountsList(ref elementList, deltasElementList);
						}
						
						string lossFormula = (string)dr["LossFormula"];
						lossFormula = lossFormula.Trim();
						if (lossFormula != string.Empty)
						{
							_dataDictionary.GetElementCountsList(lossFormula, out deltasElementList);
							_dataDictionary.SubtractElementCountsList(ref elementList, deltasElementList);
						}
					}
				} // for each modification

				//get the info for each link and accumulate gains and losses in the seqElementList
				SequenceLinkCollection seqLinkCol = seqInfo.Links;
				int count1 = seqLinkCol.Count;
				for(int i = 0; i < count1; i++)
				{
					string linkName = seqLinkCol[i].LinkName;
					DataRow dr = _dataDictionary.GetDataDictionary().Tables["LinkTable"].Rows.Find(linkName);
					
					if (dr != null)
					{
						string gainFormula = (string)dr["GainFormula"];
						gainFormula = gainFormula.Trim();
						if (gainFormula != string.Empty)
						{
							_dataDictionary.GetElementCountsList(gainFormula, out deltasElementList);
							_dataDictionary.AddElementCountsList(ref elementList, deltasElementList);
						}
						
						string lossFormula = (string)dr["LossFormula"];
						lossFormula = lossFormula.Trim();
						if (lossFormula != string.Empty)
						{
							_dataDictionary.GetElementCountsList(lossFormula, out deltasElementList);
							_dataDictionary.SubtractElementCountsList(ref elementList, deltasElementList);
						}
					}
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Finish);
			}
		
		}

        #region Export routines
        /// <summary>
        /// Writes one CSV row per fragment detail, with the precursor columns repeated on every
        /// row. A fragment with no details writes no row. The values are not quoted, so a comma
        /// inside a name or comment shifts the columns.
        /// </summary>
        private void ExportToCSVFile(string fileLocation, FragmentIonInformationCollection arrFragmentIonInfo)
        {
            FileStream fs = null;
            StreamWriter writer = null;

            string delim = ",";

            // An empty path falls back to the fixed default file. FileMode.Create replaces any
            // existing file at the path.
            if (fileLocation == "")
            {
                fileLocation = @"C:\temp\PeptideServerExportFile.csv";
            }

            fs = new FileStream(fileLocation, FileMode.Create, FileAccess.Write);
            writer = new StreamWriter(fs);
            string headerStr = "";
            headerStr = "Compound Name" + delim +
                         "Formula" + delim +
                         "Nominal Mass" + delim +
                         "Precursor Ion" + delim +
                         "Precursor Ion Charge" + delim +
                         "Product Ion" + delim +
                         "Product Ion Charge" + delim +
                         "Product Ion Name" + delim +
                         "AA N-term" + delim +
                         "AA C-term" + delim +
                         "Comment";
            writer.WriteLine(headerStr);
            string outStr = "";

            foreach (FragmentIonInformation fi in arrFragmentIonInfo)
            {

                string precursorStr = fi.precursorIon.SequenceName + delim;
                precursorStr += fi.precursorIon.Sequence + delim;
                // Numbers use ToString with the current culture. A culture whose decimal separator
                // is a comma would split these fields.
                precursorStr += fi.precursorIon.PrecursorMonoMass.ToString() + delim;
                precursorStr += fi.precursorIon.PrecursorMZ.ToString() + delim;
                precursorStr += fi.precursorIon.PrecursorZ.ToString() + delim;

                FragmentIonInfoDetailsCollection arrFragDetails = fi.FragmentIonDetails;
                foreach (FragmentIonInfoDetails fragD in arrFragDetails)
                {
                    string detailsSTr =  fragD.FragmentIonMZ  + delim + 
                                fragD.FragmentIonZ + delim + 
                                fi.FragmentIonName + delim + 
                                fi.AAonNTerm + delim +
                                fi.AAonCTerm + delim +
                                fragD.Comments;
                    outStr = precursorStr + detailsSTr;
                    writer.WriteLine(outStr);
                }
            }

            // The writer is closed before the stream it wraps. If an exception is thrown earlier,
            // neither is closed here.
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
        }

        /// <summary>
        /// Writes one row per peak in list order, with the m/z and height of each.
        /// </summary>
        private void ExportTop25PeaksToCSVFile(string fileLocation, List<IMsPeak> top25Peaks)
        {
            FileStream fs = null;
            StreamWriter writer = null;

            string delim = ",";

            if (fileLocation == "")
            {
                fileLocation = @"C:\temp\top25Peaks.csv";
            }

            fs = new FileStream(fileLocation, FileMode.Create, FileAccess.Write);
            writer = new StreamWriter(fs);
            string headerStr = "";
            headerStr = "PeakMZ" + delim +
                         "Height" ;
            writer.WriteLine(headerStr);
            string outStr = "";

            foreach (IMsPeak msp in top25Peaks)
            {
                outStr = msp.CenterX.ToString() + delim + msp.Height.ToString() + delim;
                writer.WriteLine(outStr);
            }

            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
        }

        /// <summary>
        /// The same output as the List overload, for an IPeakList enumerated as IMsPeak.
        /// </summary>
        private void ExportTop25PeaksToCSVFile(string fileLocation, IPeakList top25Peaks)
        {
            FileStream fs = null;
            StreamWriter writer = null;

            string delim = ",";

            if (fileLocation == "")
            {
                fileLocation = @"C:\temp\top25Peaks.csv";
            }

            fs = new FileStream(fileLocation, FileMode.Create, FileAccess.Write);
            writer = new StreamWriter(fs);
            string headerStr = "";
            headerStr = "PeakMZ" + delim +
                         "Height";
            writer.WriteLine(headerStr);
            string outStr = "";

            foreach (IMsPeak msp in top25Peaks)
            {
                outStr = msp.CenterX.ToString() + delim + msp.Height.ToString() + delim;
                writer.WriteLine(outStr);
            }

            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
        }
        #endregion

		public SyntheticMatchInformationCollection MatchOligonucleotide(SequenceInformation seqInfo, CompoundInformation[] arrCompList, MatchParameters matchParams, MatchSetCollection arrEnumMassMatchSets)
		{
			Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Start);

            SyntheticMatchInformationCollection arrMatchList = new SyntheticMatchInformationCollection();
			try
			{
				//Validate the input seqInfo and compList objects
				if (seqInfo == null || arrCompList == null)
				{
					arrMatchList = null;
					Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, "Error - seqInfo or arrCompList is null");
					throw new ArgumentNullException ("seqInfo or arrCompList object is null");
				}
				
				//For oligonucleotide the 5' end is unprotected by default
				//chain end protection is not yet implemented in the infrastructure.
				//so fake the 5' end unprotected by adding a variable 5'-OH modification.

                seqInfo.Modifications = new SequenceModificationCollection();
                // This overwrites any modifications the caller set on seqInfo with a single
                // variable 5'-OH entry at "^", so the caller's object is changed by this call.
                SequenceModification seqMod = new SequenceModification("5'-OH", "^", true);
                seqInfo.Modifications.Add(seqMod);
				
				//Base sequence formula and mass calcs
				string seqFormula = "";
				double dSeqMonoMass = 0;
				double dSeqAvgMass = 0;
				double dSeqApexMass = 0;
				
				this.ComputeAllSequenceInfo(seqInfo, out seqFormula, out dSeqMonoMass, out dSeqAvgMass, out dSeqApexMass);
				
				//set the seqMonoMass in the input seqInfo object
				seqInfo.SequenceMonoMass = dSeqMonoMass;

				//Create a comp list to pass to oligo match
				CompoundInformationCollection finalCompInfoList = new CompoundInformationCollection();
		
				foreach(CompoundInformation ci in arrCompList)
				{
					finalCompInfoList.Add(ci);
				}

				//get the intact seq info with the applicable modification states
				SyntheticInformationCollection intactOligoCol;
                GetIntactOligoInfo(seqInfo, out intactOligoCol);

				//match each requested mass set in order
				int setCount = arrEnumMassMatchSets.Count;
				// Sets run in the given order and share finalCompInfoList by ref, so whatever one
				// set's match leaves in the list is what the next set sees. Reordering the sets
				// can change the results. A set listed twice is matched twice.
				for (int i = 0; i < setCount; i++)
				{
					//if match intact oligo
					if (arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.Intact)
					{
						Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, "Match intact oligonucleotide.");
						const bool matchTruncations = true;
						// Each match is tagged with the set that produced it before it is added to
						// the combined result.
						SyntheticMatchInformationCollection matchList = this.DoSyntheticMatch(intactOligoCol, ref finalCompInfoList, matchParams, matchTruncations);
						foreach (SyntheticMatchInformation syn in matchList)
						{
							syn.Description = E_MATCH_MASS_SETS.Intact;
							arrMatchList.Add(syn);
						}
					}
					
					//if match protein modifications
					if (arrEnumMassMatchSets[i] == E_MATCH_MASS_SETS.Protein_Modifications)
					{
						Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, "Match predicted protein modifications.");
						//for a given sequence like ATGC* with variable mods on A, T, G, C
						//the match atleast should match the combinations of ATGC, ATG, AT, and A.

						//the intactOligoCol has the entire sequence with all the mods that are possible.
						//for this synInfo, create variations to truncate each and everyone of the
						//individual nucleotides one at a time and get the possible states for the 
						//truncated nucleotide sequences.

						SyntheticInformationCollection intactTruncations = new SyntheticInformationCollection();

						// Each intact variant is expanded into its front truncations. The pooled
						// list is checked with Contains, so a truncation reached from two variants
						// is matched once.
						foreach(SyntheticInformation synInfo in intactOligoCol)
						{
							SyntheticInformationCollection truncations;
							GetOligoTruncations(seqInfo, synInfo, out truncations);
							foreach (SyntheticInformation synInfoTrunc in truncations)
							{
								//Adding these truncations into a synInfoCol
								//Not allowng any duplicates - dups, means that we have the same modified
								//precursor from different sources, but each one of them also maps to
								//the preferred order of modifications, so we need to keep just one
								if(!intactTruncations.Contains(synInfoTrunc))
								{
									intactTruncations.Add(synInfoTrunc);
								}
							}
						}
						
						const bool matchTruncations1 = true;
						SyntheticMatchInformationCollection matchList = this.DoSyntheticMatch(intactTruncations, ref finalCompInfoList, matchParams, matchTruncations1);
						foreach (SyntheticMatchInformation syn in matchList)
						{
							syn.Description = E_MATCH_MASS_SETS.Protein_Modifications;
							arrMatchList.Add(syn);
						}
					}
				}
			}
			finally
			{
				Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Finish);
			}

            return arrMatchList;
		}

		/// <summary>
		/// Fills the out list with the intact sequence in each of its variable modification states.
		/// A null seqInfo throws, leaving the out value null.
		/// </summary>
		public void GetIntactOligoInfo(SequenceInformation seqInfo, out SyntheticInformationCollection arrOligoMatchList)
		{
			Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Start);
			
			//initialize the out variable
            arrOligoMatchList = new SyntheticInformationCollection();
			try
			{
				//validate the input seqInfo object
				if (seqInfo == null)
				{
                    arrOligoMatchList = null;
					Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, "seqInfo is null");
					throw new System.ArgumentNullException("seqInfo object is null");
				}

				GetIntactInfoWithVariableModifications(seqInfo, ref arrOligoMatchList);
			}
			catch
			{
				throw;
			}
			finally
			{
				Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Finish);
			}
		}

		/// <summary>
        /// For each synInfo in which each synLoc has more than 1 nucleotide, create a set of new synInfo objects, which each have truncations
        /// of the original. For example a synInfo with ChainName, subsequence ATGCauAGt*P will result in synInfo objects with the following:
        /// Synthetic locations: TGCauAGt*P, GCauAGt*P, CauAGt*P, auAGt*P, uAGt*P, AGt*P, Gt*P, t*P, ...
        /// The monoisotopic mass and the avg mass and the actual mod composition is recalculated for each
        /// of the new synInfo objects.
        /// </summary>
		public void GetOligoTruncations(SequenceInformation seqInfo, SyntheticInformation synInfo, out SyntheticInformationCollection arrOligoTruncationList)
		{
			Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Start);
			
			//initialize the out variable
			arrOligoTruncationList = new SyntheticInformationCollection();
			try
			{
				//validate the input synInfo object
				if (synInfo == null)
				{
					arrOligoTruncationList = null;
					Trace.WriteLineIf(PeptideMatch.ts.TraceVerbose, "synInfo is null");
					throw new ArgumentNullException("synInfo object is null");
				}
				
				//create the truncated targets
				int synLocCount = synInfo.SyntheticLocations.Count;
				// Only subsequences of at least two residues are truncated. A location with one
				// residue produces nothing, and a synInfo with no such location returns an empty
				// list.
				for (int i = 0; i < synLocCount; i++)
				{
					string sequence = synInfo.SyntheticLocations[i].SubSequence;
					int seqLen1 = sequence.Length;
					if (seqLen1 > 1)
					{
						// j + 1 residues are stripped from the front. For ATGC, j = 0..3 gives
						// TGC, GC, C and, on the last pass, an empty subsequence.
						for (int j = 0; j < seqLen1; j++)
						{
							SyntheticInformation sn = new SyntheticInformation();
							
							//make defaults from the untruncated synInfo
							sn.TheoreticalMass = synInfo.TheoreticalMass;
							sn.TheoreticalAvgMass = synInfo.TheoreticalAvgMass;
							sn.Description = E_MATCH_MASS_SETS.Protein_Modifications;
							//copy all fields
							foreach (SyntheticSeqLocation synLoc in synInfo.SyntheticLocations)
							{
								SyntheticSeqLocation sl = new SyntheticSeqLocation();
								sl.ChainName = synLoc.ChainName;
								sl.SubSequence = synLoc.SubSequence;
								sn.SyntheticLocations.Add(sl);
							}

							sn.Modifications = new SequenceModificationCollection();
							SequenceModificationCollection m = synInfo.Modifications;
							// Modifications are copied with their original positions and flags.
							// Each truncation carries the full modification list of the source.
							foreach (SequenceModification sm in m)
							{
								SequenceModification sm1 = new SequenceModification();
								sm1.ModificationPosition = sm.ModificationPosition;
								sm1.ModificationName = sm.ModificationName;
								sm1.IsVariableModification = sm.IsVariableModification;
								sn.Modifications.Add(sm1);
							}

                            double deletedMonoMass = 0.0;
                            double deletedAvgMass = 0.0;

							// This is the number of residues removed, not the number left.
							int remainingNucleotideLen = j + 1;

							string nucleotide = sequence.Substring(0, remainingNucleotideLen);
							sn.PredictedModification = "";
							string[] arrNucleotide = new string[remainingNucleotideLen];
							for (int k = 0; k < remainingNucleotideLen; k++)
							{
								IChemDataDictionary dataDictionary = _dataDictionary;
								// Each character is looked up as a single DNA nucleotide, so every
								// character in the removed prefix must be one GetDNANucleotide
								// knows. A nucleotide with a blank formula adds 0 to the removed
								// mass.
								arrNucleotide[k] = nucleotide.Substring(k, 1);
								IDNANucleotide dnaNucleotide = dataDictionary.GetDNANucleotide(arrNucleotide[k]);
								
                                double dmono = 0.0;
								double davg = 0.0;
								double dApex = 0.0;
								string dnaNucleotideFormula = dnaNucleotide.DNANucleotideFormula.Trim();
								if (dnaNucleotideFormula != string.Empty)
								{
									dataDictionary.GetFormulaMass(dnaNucleotideFormula, out dmono, out davg, out dApex);
								}
								deletedMonoMass += dmono;
                                deletedAvgMass += davg;
							}

							//recompute the sn target monoisotopic mass and the avgMass.
							sn.TheoreticalMass -= deletedMonoMass;
                            sn.TheoreticalAvgMass -= deletedAvgMass;

                            //now remove the truncated part of the nucleotide sequence from synInfo.

                            sn.SyntheticLocations[i].SubSequence = sn.SyntheticLocations[i].SubSequence.Substring(remainingNucleotideLen);

                            // Contains is used to drop duplicate truncations within this synInfo,
                            // for instance when two locations hold the same subsequence.
                            if (!arrOligoTruncationList.Contains(sn))
                            {
                                arrOligoTruncationList.Add(sn);
                            }
						} //for each nucleotide
					} //if atleast 2 nucleotides
				} //for each synthetic location
			}
			catch
			{
				throw;
			}
			finally
			{
				Trace.WriteLineIf(PeptideMatch.ts.TraceInfo, Tm.Finish);
			}
		}

		#endregion
    }
}
