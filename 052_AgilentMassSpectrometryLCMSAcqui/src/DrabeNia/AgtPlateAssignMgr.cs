/*
 * Gives COM callers plate information through IAgtPlateAssignment. The constructor creates one
 * PlateInfoProvider, which the object keeps until Dispose passes cleanup to it.
 * GetPlateInfoListXml first has the provider connect online. It then reads the default instrument
 * configuration for sampler device IDs, takes the first one and asks the provider for that
 * device's plate information as XML. With no sampler it returns an empty string rather than
 * throwing. Each method traces entry and exit, and any exception is traced and rethrown unchanged.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    using System;
    using System.Runtime.InteropServices;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;


	/// <summary>
	/// Class that handles plate assignment activity for UI
    /// Handles method created before G5661A-201
    /// </summary>
	[ComVisible(true), Guid("6BAA4A3F-485E-4773-B9FF-C248D4675BCB")]
	public sealed class AgtPlateAssignMgr : IAgtPlateAssignment, IDisposable
	{
		#region members
		/// <summary>
		/// Set once in the constructor. A failed construction throws, so any instance a caller
		/// holds has this field assigned.
		/// </summary>
		PlateInfoProvider m_plateInfoProvider;
		#endregion


		#region CTOR/DTOR

		/// <summary>
		/// Creates Object
		/// </summary>
		public AgtPlateAssignMgr()
		{
            TraceMe.TR_SET_MODULE("AgtPlateAssignment");
            TraceMe.Entry(1, "AgtPlateAssignMgr::AgtPlateAssignMgr");
			try
			{
                m_plateInfoProvider = new PlateInfoProvider();
			}
			catch( Exception e )
			{
                TraceMe.TracePrint(1, "AgtPlateAssignMgr::AgtPlateAssignMgr", "Exception:- " + e.ToString());
				// A bare throw keeps the original stack trace and leaves the caller without an
				// instance.
				throw;
			}
			finally
			{
                // Runs on success and failure alike, so every Entry has a matching Exit.
                TraceMe.Exit(1, "AgtPlateAssignMgr::AgtPlateAssignMgr");
			}
		}

		#endregion


		#region IAgtPlateAssignment Members
        /// <summary>
        /// Gets the plateinformation
        /// </summary>
        /// <returns>xml as string</returns>
		string IAgtPlateAssignment.GetPlateInfoListXml()
		{
			string sPlateInfolist = string.Empty;
            TraceMe.Entry(3, "AgtPlateAssignMgr::GetPlateInfoListXML");
            try
            {
                // Runs on every call, before the sampler lookup. A failure here skips the lookup
                // and reaches the caller after tracing.
                m_plateInfoProvider.DoOnlineConnection();         
                string samplerResID = GetSamplerResourceID();
                // Null and empty both mean no sampler, which leaves sPlateInfolist empty.
                if (!string.IsNullOrEmpty(samplerResID))
                {
                    sPlateInfolist = m_plateInfoProvider.GetPlateInformation(samplerResID);
                }
                else
                {
                    TraceMe.TracePrint(3, "AgtPlateAssignMgr::GetPlateInfoListXML", "No sampler has been found on configured instrument.");
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "AgtPlateAssignMgr::GetPlateInfoListXml", "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "AgtPlateAssignMgr::GetPlateInfoListXml");
            }

			return sPlateInfolist;
		}
		#endregion

        /// <summary>
        /// Gets the sampler device id configured in an instrument.
        /// </summary>
        /// <returns>samplerID</returns>
        private static string GetSamplerResourceID()
        {
            TraceMe.Entry(5, "AgtPlateAssignMgr::GetSamplerResourceID");
            string smplResID = string.Empty;
            try
            {
                // A new reader over the default configuration XML is built on each call, and
                // nothing is cached.
                IFensaVanRW instrConfigRW
                    = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
                string[] devIDs = null;
                instrConfigRW.GetSamplerDeviceIDs(out devIDs);
                if (devIDs != null && devIDs.Length > 0)
                {
                    // Only the first ID counts: for devIDs {"S1", "S2"} the result is "S1".
                    smplResID = devIDs[0];
                }
                else
                {
                    TraceMe.TracePrint(5, "AgtPlateAssignMgr::GetSamplerResourceID", "InstrConfigRW does not returned any device Id's.");
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(5, "AgtPlateAssignMgr::GetSamplerResourceID", "Exception:- " + e.ToString());
                // The caller, GetPlateInfoListXml, traces the same exception again before
                // rethrowing it.
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AgtPlateAssignMgr::GetSamplerResourceID");
            }
            return smplResID;
        }
		#region IDisposable Members

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
            m_plateInfoProvider.CleanUp();
		}

		#endregion
	}
}
