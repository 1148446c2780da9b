/*
 * Presents a static ribonucleotide set as super atoms. Mass, membership and electron count are
 * looked up in that set. Every symbol counts as backbone, has a count limit of 32767 and a search
 * priority of 0, and any composition is accepted as plausible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.MassSpectrometry.DataAnalysis;

namespace CompositionCalculatorEngine
{
	class RnaAtoms : ISuperAtoms
	{
		#region ISuperAtoms Members
		private static Biochemistry.Ribonucleotides m_rnas = new Biochemistry.Ribonucleotides();

		public double GetMass(string symbol, MassIsotopeChoice massChoice)
		{
			return ((Biochemistry.SuperAtomSet)m_rnas).GetMass(symbol, massChoice);
		}

		public byte GetSearchPrioity(string symbol)
		{
			return 0;
		}

		public bool Contains(string symbol)
		{
			return ((Biochemistry.SuperAtomSet)m_rnas).Contains(symbol);
		}

		public ushort GetZ(string symbol)
		{
			return ((Biochemistry.SuperAtomSet)m_rnas).GetElectronCount(symbol);
		}

		public bool CompositionIsPlausible(SortedList<string, int> elementList)
		{
			return true;
		}

		/// <summary>
		/// The result is two hydrogen masses plus one oxygen mass taken at isotope index 0, and
		/// massChoice does not change it.
		/// </summary>
		public double GetTerminiMass(MassIsotopeChoice massChoice)
		{
			return (2 * PeriodicTable.GetMass((byte)1, (byte)0) + PeriodicTable.GetMass((byte)8, (byte)0)); //PeriodicTable.H + OHTerminus monoisotopic mass;
		}


		public bool IsBackboneElement(string symbol)
		{
			return true;
		}

		public int GetMaxCount(string symbol, int backboneElementCount)
		{
			return 32767;
		}
		#endregion


	}
}
