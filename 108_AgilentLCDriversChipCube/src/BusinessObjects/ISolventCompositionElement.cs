/*
 * Method part holding one solvent composition entry: settable channel, selected solvent channel
 * and percentage, plus read-only unit, input mask and format strings for the percentage.
 */
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public interface ISolventCompositionElement : IMethodPart
	{
		#region Channel (Integer)
		int Channel
		{
			get;
			set;
		}
		#endregion

		#region SelectedSolventChannel (Integer)
		int SelectedSolventChannel
		{
			get;
			set;
		}
		#endregion
		
		#region Percentage (Double)
		double Percentage
		{
			get;
			set;
		}

		string Percentage_Unit
		{
			get;
		}

		string Percentage_InputMask
		{
			get;
		}

		string Percentage_FormatString
		{
			get;
		}
		#endregion
	}
}
