/*
 * Declares what callers can ask of the chemical data dictionary. Results come back as data sets,
 * typed items, or out and ref parameters rather than as return values.
 */
using System;
using System.Collections;
using System.Data;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// The chemical data dictionary as its users reach it: the merged data set, item lookups and formula and mass arithmetic.
	/// </summary>
	public interface IChemDataDictionary
	{
		DataSet GetDataDictionary();
		DataSet GetCustomDataDictionary();
		/// <summary>
		/// The target list is passed by ref, so an implementation may replace it as well as change
		/// its counts. The gain or loss list is passed by value.
		/// </summary>
		void AddElementCountsList(ref SortedList targetElementCountsList, SortedList gainElementCountsList);
		void SubtractElementCountsList(ref SortedList targetElementCountsList, SortedList lossElementCountsList);
		void ComputeDeltaMass(string strLossFormula, string strGainFormula, out double dDeltaMonoM, out double dDeltaAvgM, out double dDeltaApexM);
		String[] GetAllFmoc();
		String[] GetAllTboc();
		IModification[] GetAllModification();
		IAminoAcid GetAminoAcid(String symbolSingleLetter);
		/// <summary>
		/// Returns a bool alongside the out list that carries the formula's element counts.
		/// </summary>
		bool GetElementCountsList(string formula, out SortedList elementCountsList);
		void GetFormulaMass(string strFormula, out double dMonoMass, out double dAvgMass, out double dApexMass);
		ILink GetLink(String linkName);
		IModification GetModification(String modName);
		IPredictedModificationMaxLimit GetPredictedModificationMaxLimit();
		void GetSequenceFormula(E_SEQUENCE_TYPE seqType, string[] sequence, bool bAddNCTerm, out string formula);
		IDNANucleotide GetDNANucleotide(String symbol);
		IDNAPointMutation[] GetAllDNAMutation();
	}
}
