using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
	/// <summary>
	/// Summary description for PlateAssignmentException.
	/// </summary>
	[Serializable()]
	[ComDefaultInterface(typeof(_Exception))]
	[Guid("9DBF568E-FD34-4803-B2B5-5233FD364EFB")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public sealed class PlateAssignmentException : System.Exception
	{

		/// <summary>
		/// Default constructor for PlateAssignmentException
		/// </summary>
		public PlateAssignmentException()
			: base()
		{
		}

		/// <summary>
		/// Constructor for PlateAssignmentException
		/// </summary>
		/// <param name="message"></param>
		public PlateAssignmentException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Constructor for PlateAssignmentException
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public PlateAssignmentException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Deserialization constructor for PlateAssignmentException
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		private PlateAssignmentException(SerializationInfo info,
			StreamingContext context): base(info,context)
		{
		}
	}
}
