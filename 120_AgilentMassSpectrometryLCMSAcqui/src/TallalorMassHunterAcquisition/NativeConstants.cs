/*
 * Holds the Win32 mouse-activation message id and the MA_ result codes a handler may return for
 * it; the class cannot be instantiated.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition
{
	sealed class NativeConstants
	{
		private NativeConstants()
		{
		}
		internal const uint WM_MOUSEACTIVATE = 0x0021;
		internal const uint MA_ACTIVATE = 1;
		internal const uint MA_ACTIVATEANDEAT = 2;
		internal const uint MA_NOACTIVATE = 3;
		internal const uint MA_NOACTIVATEANDEAT = 4;
	}
}
