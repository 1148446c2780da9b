/*
 * Extends a column data type with a settable volume and read-only unit, input mask, format and
 * display text.
 */
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
	public interface IEnrichmentColumnType : IColumnDataType
	{
		#region Volume (Double)
		double Volume
		{
			get;
			set;
		}

		string Volume_Unit
		{
			get;
		}

		string Volume_InputMask
		{
			get;
		}

		string Volume_FormatString
		{
			get;
		}

		string VolumeWithUnit
		{
			get;
		}
		#endregion
	}
}
