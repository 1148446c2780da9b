namespace Agilent.MassSpectrometry.LCMSAcquisition.Actual
{
    /// <summary>
    /// Represent any data with Id,title, Value and Units.
    /// </summary>
    public interface IData
	{
		/// <summary>
		/// Unique Id of the data.
		/// </summary>
		string Id
		{
			get;
		}
		/// <summary>
		/// Title of the actual/Parameter.
		/// </summary>
		string Title
		{
			get;
		}
		/// <summary>
		/// Value of the actual.
		/// </summary>
		object Value
		{
			// May be null; the grid then shows an empty cell whatever the unit.
			get;
		}
		/// <summary>
		/// Unit of the parameter.
		/// </summary>
		string Unit
		{
			// Null or empty means no unit is appended after the value.
			get;
		}
	}
}
