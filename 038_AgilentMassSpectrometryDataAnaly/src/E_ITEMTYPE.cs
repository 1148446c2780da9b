namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Who defined a dictionary entry: shipped with the preset dictionary (0) or added by the user (1).
	/// The dictionary tables keep it as an integer in their Type column.
	/// </summary>
	public enum E_ITEMTYPE
	{
		ITEMTYPE_UNKNOWN = -1,
		E_SYSTEM_DEFINE = 0,
		E_USER_DEFINE = 1
	}
}
