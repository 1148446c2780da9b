using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Agilent.MSAcquisition.MethodExporter
{
	/// <summary>
	/// The GUID is this interface's COM identity, so changing it breaks clients built against the
	/// current value.
	/// </summary>
	[Guid("DA34714A-E811-456a-B910-10A28BB5A828")]
	/// <summary>
	/// Exports the method in an easy to read format
	/// </summary>
	public interface IAgtExportAcqMethod 
	{
		/// <summary>
		/// Callers bind to DispIds through IDispatch, so each number must stay fixed and unique
		/// within the interface.
		/// </summary>
		[DispId(1)]
		void ExportAcqMethod(Object typeIDList, string pathToMethod, string outputPath);

		[DispId(2)]
		void ExportAcqMethodFromIMOs(object setpointIMOList, string pathToMethod, string outputPath);

		/// <summary>
		/// Removes txt file from te export process
		/// </summary>
		[DispId(3)]
		void RemoveAcqMethodExportOutput(string pathToMethodOrFile);

		/// <summary>
		/// A special version of ExportAcqMethod that allows the validation step some "couple methods" leniency in the information in MethodInfo.
		/// </summary>
		[DispId(4)]
		void ExportAcqMethodEx(Object typeIDList, string pathToMethod, string outputPath, Boolean ignoreValidation);
	}
}
