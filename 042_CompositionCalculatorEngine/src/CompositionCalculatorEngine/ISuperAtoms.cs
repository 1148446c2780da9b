/*
 * Declares what the engine asks of a set of super atoms: symbol lookup, masses, electron counts,
 * terminus mass, backbone membership, per-symbol count limits, plausibility checks and search
 * priority.
 */
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace CompositionCalculatorEngine
{
	interface ISuperAtoms
	{
		double GetMass(string symbol, MassIsotopeChoice massChoice);
		bool Contains(string symbol);
		ushort GetZ(string symbol);

		bool CompositionIsPlausible(SortedList<string, int> elementList);
		double  GetTerminiMass(MassIsotopeChoice massChoice);
		bool IsBackboneElement(string symbol);
		int GetMaxCount(string symbol, int backboneElementCount);

		byte GetSearchPrioity(string symbol);
	}
} 
