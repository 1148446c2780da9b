using System;

using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Method part for the carry-over reduction function.
    /// </summary>
    public interface IMethodCarryOverReduction : IMethodPart
	{
		#region Enabled (Boolean)
		/// <summary>
		/// Enable carry over reduction function.
		/// </summary>
		bool Enabled
		{
			get;
			set;
		}

		#endregion

		#region SolventComposition (IReadOnlyBindingList<ISolventCompositionElement>)
		/// <summary>
		/// Read-only list; elements are edited in place rather than added or removed here.
		/// </summary>
		IReadOnlyBindingList<ISolventCompositionElement> SolventComposition
		{
			get;
		}

		/// <summary>
		/// False means no composition is set and the list is to be ignored.
		/// </summary>
		bool SolventCompositionSpecified
		{
			get;
		}

		#endregion

		#region NumberOfWashCycles (Integer)
		/// <summary>
		/// Number of additional injections with the clean solvents (solvent composition).
		/// </summary>
		int NumberOfWashCycles
		{
			get;
			set;
		}

		/// <summary>
		/// False means NumberOfWashCycles is to be ignored.
		/// </summary>
		bool NumberOfWashCyclesSpecified
		{
			get;
		}
		#endregion
	}
}
