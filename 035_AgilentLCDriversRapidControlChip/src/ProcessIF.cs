using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.DriverBase.DriverLibrary;

namespace Agilent.LCDrivers.RapidControl.ChipCube
{
	public class ProcessIF : LCProcessIFBase<ChipCubeConfigBO, ChipCubeMethodBO>, IRCProcessIFExpectedTrace, IRCProcessIFMethod
	{
		protected override IBOService BOService {
			get { return Agilent.LCDrivers.ChipCube.BusinessObjects.Services.Service; }
		}

		/// <summary>
		/// Post-processing after a Config BO has change.
		/// </summary>
		/// <param name="firstSetConfigSettings">flag indicating that this is the first Config BO been set to this process interface</param>
		protected override void OnConfigChanged(bool firstSetConfigSettings)
		{
			base.OnConfigChanged(firstSetConfigSettings);
		}

		#region IRCProcessIFExpectedTrace Members

		public bool GetExpectedTraceData(int traceNumber, out double[] dTime, out double[] dData)
		{
			// The read lock keeps Config and MethodBO from changing while the trace is built.
			using (new LockedReadAccess(DataLock)) 
			{
			    // traceNumber is 1-based, so trace 1 reads ExpectedTraces[0]; 0 or a number above
			    // the count throws instead of returning false.
			    MethodBO.GetExpectedTraceData(Config.ExpectedTraces[traceNumber - 1], out dTime, out dData);
				return true;
			}
		}

		public void GetExpectedTraceScaling(int traceNumber, out int nScaleType, out double dMinScaleRange, out double dMaxScaleRange)
		{
			// Relative scaling follows the main trace, so the range outputs are only filled
			// because out parameters must be set.
			nScaleType = (int)ExpectedTrace.ScaleType.RelativeToMainTrace;
			// These values should not be used with RelativeToMainTrace in Pattern
			dMinScaleRange = 0;
			dMaxScaleRange = 0;
		}
		#endregion
	}
}
