/*
 * Reads recorded signals from a keyword-addressed chemistry data object and passes them to an
 * ILCDataWriter, grouping them by register. The constructor stores the data object and reads the
 * register names once, so they must exist before SaveSignalsToFile is called. For each register,
 * SaveSignalsToFile opens a device whose instance number comes from the name's last digit. It then
 * counts that register's objects, adds one signal per object with AddSignalSet, and closes the
 * device. Every method traces its entry and exit, and traces errors before rethrowing them.
 */
using System;
using System.Collections.Generic;
using HpChemIfc;
// using instlib; (the instrument type library: no type of it is used here, and no registry serves it)
using Agilent.MassSpectrometry.Acquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
	/// <summary>
	/// Writing of the IMO signals to the file
	/// </summary>
	class ADCDataWriter
	{
		/// <summary>
		/// These constants identify the device in every StartDevice call, and DefaultFormat is the
		/// format argument of every Get.
		/// </summary>
		protected const string DefaultFormat = "VARIANT";
		protected const string ModelNumber = "ADC35900E";
		protected const string DeviceName = "ADC";
		protected const int TypeID = 402;

		protected IChemDataAccess signalSetIMO;
		/// <summary>
		/// Stays null when the constructor gets no data object, and SaveSignalsToFile then only
		/// traces that there is nothing to save.
		/// </summary>
		protected string[] registers;

		/// <summary>
		/// construct with the Variant signal set
		/// </summary>
		public ADCDataWriter(IChemDataAccess sigSetIMO)
		{
			TraceMe.Entry((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter ctor");

			try
			{
				signalSetIMO = sigSetIMO;
				// Any failure here is traced and rethrown, so no half-built writer is returned.
				GetRegisters();
			}
			catch (Exception ex)
			{
				TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_ERRREXCEP_LVL, "ADCDataWriter ctor", ex.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter ctor");
			}
		}

		/// <summary>
		/// write signals to the file
		/// </summary>
		public void SaveSignalsToFile(ILCDataWriter writer)
		{
			TraceMe.Entry((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::SaveSignalsToFile");
			try
			{
				if (registers != null)
				{
					foreach (string registerName in registers)
					{
						string message = string.Format("ADC Register={0}", registerName);
						TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::SaveSignalsToFile", message);

						// A register whose name gives no digit suffix still produces a device,
						// with instance -1.
						int instance = GetDeviceInstance(registerName);
						writer.StartDevice(DeviceName, ModelNumber, instance, "", TypeID);
						int channelCount = GetChannelCount(registerName);
						// When GetChannelCount returns 0, the device is opened and closed with no
						// signals.
						for (int signalIndex = 0; signalIndex < channelCount; signalIndex++)
						{
							AddSignalSet(registerName, signalIndex, writer);
						}
						// EndDevice runs only after every channel is added, so an exception from
						// AddSignalSet skips it and propagates out of this method.
						writer.EndDevice();
					}
				}
				else
				{
					TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::SaveSignalsToFile", "No signals to save");
				}
			}
			catch (Exception ex)
			{
				TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_ERRREXCEP_LVL, "ADCDataWriter::SaveSignalsToFile", ex.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::SaveSignalsToFile");
			}
		}

		/// <summary>
		/// specify the position in the array of signal sets, and copy the data
		/// into the generic object.
		/// </summary>
		protected void AddSignalSet(string registerName, int signalIndex, ILCDataWriter writer)
		{
			TraceMe.Entry((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::AddSignalSet");
			try
			{
				// get register and object indeces
				string message = string.Format("Signal index={0}", signalIndex);
				TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::AddSignalSet", message);

				// Objects are numbered from 1, so for register X and signalIndex 0 the prefix is
				// "reg[X].obj[1]." and the first key read is "reg[X].obj[1].ndr[SignalId]".
				string reg = string.Format("reg[{0}].obj[{1}].", registerName, signalIndex + 1);

				// ---------------- get the signal ID ----------------
				string keyword = string.Format("{0}ndr[SignalId]", reg);
				string signalID = (string) signalSetIMO.Get(keyword, DefaultFormat, -1);

				// ---------------- get the description -----------------
				// "S1:Signal A" format => signalDescriptor = "Signal A"
				// else signalDescriptor = whole string
				keyword = string.Format("{0}ndr[SignalDesc]", reg);
				string fullDescription = (string) signalSetIMO.Get(keyword, DefaultFormat, -1);
				// Only the first colon splits the text, and a null description throws
				// NullReferenceException, which is traced and rethrown.
				int colonIndex = fullDescription.IndexOf(":");
				string signalDescriptor = (colonIndex != -1) ? fullDescription.Substring(colonIndex + 1).Trim() : fullDescription;

				// ---------------- get the start time -------------------
				keyword = string.Format("{0}dataaxisattr[x,start]", reg);
				double startTime = (double) signalSetIMO.Get(keyword, DefaultFormat, -1);

				// ---------------- get the sampling time ----------------
				keyword = string.Format("{0}dataaxisattr[x,step]", reg);
				double samplingTime = (double) signalSetIMO.Get(keyword, DefaultFormat, -1);

				// ----------------- get the number of points ---------------
				int numberOfPoints = 0;
				keyword = string.Format("{0}ndr[NumberOfPoints]", reg);
				object obj = signalSetIMO.Get(keyword, DefaultFormat, -1);
				// An unboxing cast needs the exact boxed type, so a double is unboxed as double
				// and truncated (250.0 becomes 250), while any type other than double or int
				// throws InvalidCastException.
				if (obj is double)
				{
					numberOfPoints = (int) (double) obj;
				}
				else
				{
					numberOfPoints = (int) obj;
				}

				// ----------------- get the y axis label -------------------
				keyword = string.Format("{0}dataaxisattr[y1,label]", reg);
				string yAxisLabel = (string) signalSetIMO.Get(keyword, DefaultFormat, -1);

				// --------------- copy the measured values -----------------
				keyword = string.Format("{0}datval[1,1:{1}]", reg, numberOfPoints);
				// The point count sets the requested range, so 250 points builds
				// "reg[X].obj[1].datval[1,1:250]".
				Array arrayval = (Array) signalSetIMO.Get(keyword, DefaultFormat, -1);

				// copy the doubles to the signalValues
				double[] signalValues = new double[numberOfPoints];
				// CopyTo throws if the returned array is longer than numberOfPoints, and any slots
				// it leaves unfilled stay 0.0.
				arrayval.CopyTo(signalValues, 0);

				writer.AddSignal(signalID, signalDescriptor, startTime, samplingTime, yAxisLabel, signalValues);
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				// X8 prints ErrorCode as eight hex digits, so a negative HRESULT appears in its
				// two's-complement form.
				string errorMessage = string.Format("COM Error 0x{0:X8}: {1}", ex.ErrorCode, ex.Message);
				TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_ERRREXCEP_LVL, "ADCDataWriter::AddSignalSet", errorMessage);
				throw;
			}
			catch (Exception ex)
			{
				TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_ERRREXCEP_LVL, "ADCDataWriter::AddSignalSet", ex.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::AddSignalSet");
			}
		}

		/// <summary>
		/// get the list of registers
		/// </summary>
		protected void GetRegisters()
		{
			TraceMe.Entry((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetRegisters");
			try
			{
				if (signalSetIMO != null)
				{
					// Register names are read from the top-level "reg" keyword, whose first
					// parameter description holds one value per register.
					IChemLocKeywords regs1 = signalSetIMO.LocKeywords("");
					IChemLocKeyword has_objicl = regs1["reg"];
					IChemParamDesc has_reg1 = has_objicl[1];
					int count = has_reg1.Count;
					registers = new string[count];

					for (int i = 0; i < count; i++)  // Zero based index
					{
						// The data object counts values from 1 while the array counts from 0, so
						// value i+1 fills slot i.
						IChemParamVal wavelength = has_reg1[i + 1];        // 1 based index
						registers[i] = wavelength.FormattedParameter;
						string message = string.Format("ADC Register {0}: {1}", i + 1, registers[i]);
						TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetRegisters", message);
					}
				}
				else
				{
					TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetRegisters", "No signal set");
				}
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				string errorMessage = string.Format("COM Error 0x{0:X8}: {1}", ex.ErrorCode, ex.Message);
				TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_ERRREXCEP_LVL, "ADCDataWriter::GetRegisters", errorMessage);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetRegisters");
			}
		}

		/// <summary>
		/// get the number of channels/signals associated with the actual
		/// register name.
		/// </summary>
		protected int GetChannelCount(string registerName)
		{
			TraceMe.Entry((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetChannelCount");
			try
			{
				int count = 0;

				if (signalSetIMO != null)
				{
					string keyword = string.Format("reg[{0}]", registerName);
					// The channel count is the number of "obj" entries under this register, and it
					// is 0 when there is no data object.
					IChemLocKeywords objLocKeys = signalSetIMO.LocKeywords(keyword);
					IChemLocKeyword objLocKey = objLocKeys["obj"];
					IChemParamDesc objCnt = objLocKey[1];
					count = objCnt.Count;
				}
				else
				{
					TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetChannelCount", "No signal set");
				}

				return count;
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				string errorMessage = string.Format("COM Error 0x{0:X8}: {1}", ex.ErrorCode, ex.Message);
				TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_ERRREXCEP_LVL, "ADCDataWriter::GetChannelCount", errorMessage);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetChannelCount");
			}
		}

		protected static int GetDeviceInstance(string registerName)
		{
			TraceMe.Entry((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetDeviceInstance");
			try
			{
				// Names shorter than seven characters get no instance, even if they end in a
				// digit.
				if (registerName.Length < 7)
					return -1;

				string suffix = registerName.Substring(registerName.Length - 1);
				int number;
				// The suffix is one character, so TryParse yields 0 to 9 and the range test only
				// rejects '0'. A seven-character name ending in '4' gives 4, while one ending in
				// '0' or a letter gives -1.
				if (Int32.TryParse(suffix, out number))
				{
					if ((number > 9) || (number < 1))
						return -1;
					else
						return number;
				}
				else
				{
					return -1;
				}
			}
			catch (Exception ex)
			{
				// A null registerName reaches here through Length, so it is traced and rethrown.
				TraceMe.TracePrint((int)TraceLevel.APP_TRACELEVEL_ERRREXCEP_LVL, "ADCDataWriter::GetDeviceInstance", ex.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit((int)TraceLevel.APP_TRACELEVEL_STATUSINFO_LVL, "ADCDataWriter::GetDeviceInstance");
			}
		}
	}
}
