/*
 * Builds a snapshot of an instrument's combined status from four device state objects. The
 * constructor computes the status once with StatusCalculator and joins the error, not ready and
 * connection texts into one reason string; neither changes afterwards. StatusName and StatusColor
 * are derived from the stored status through StatusConverter on each read. The run state's text is
 * not part of the reason; only its enum value is used.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
// using Agilent.RapidControl.Interface; (nothing of this outside namespace is used here, and it is not present)

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    public class TallalorVoyCombinedInstrumentStatus : ICombinedInstrumentStatus
    {
        private CombinedInstrumentStatus mModuleState;
        private string mOverallStateDescription;

        public TallalorVoyCombinedInstrumentStatus(DeviceReadyState notreadystate, DeviceErrorState errorstate, DeviceRunState runstate,
            DeviceConnectionState connectionstate)
        {
            Init(notreadystate, errorstate, runstate, connectionstate);
        }

        private void Init(DeviceReadyState notreadystate, DeviceErrorState errorstate, DeviceRunState runstate, DeviceConnectionState connectionstate)
        {
            // All four arguments must be non-null; a null one throws here before any text is
            // built.
            mModuleState = StatusCalculator.Calc(notreadystate.StateEnum, errorstate.StateEnum, runstate.StateEnum, connectionstate.StateEnum);

            // Assemble the descriptive strings...
            bool multipleStatusReasons;
            int stateCount = 0;

            if (!string.IsNullOrEmpty(errorstate.ErrorStateText))
                stateCount++;
            if (!string.IsNullOrEmpty(notreadystate.NotReadyTezt))
                stateCount++;
            if (!string.IsNullOrEmpty(connectionstate.ConnectionStateText))
                stateCount++;
            // The count of non-empty texts decides the format. A single text is used as it is;
            // with two or more, each gets a resource label and they are joined by newlines.
            multipleStatusReasons = stateCount > 1;

            string statusReason = string.Empty;

            if (!string.IsNullOrEmpty(errorstate.ErrorStateText))
            {
                if (multipleStatusReasons )
                    statusReason = string.Format("{0}: {1}", global::LanvoLin.Properties.Resources.Error_Condition, errorstate.ErrorStateText);
                else
                    statusReason = errorstate.ErrorStateText;
            }

            if (!string.IsNullOrEmpty(notreadystate.NotReadyTezt))
            {
                if (multipleStatusReasons )
                {
                    // The labelled text can start the string here when the error text was empty,
                    // which happens when only the not ready and connection texts are set.
                    if (string.IsNullOrEmpty(statusReason))
                        statusReason = string.Format ("{0}: {1}", global::LanvoLin.Properties.Resources.Not_Ready_Condition, notreadystate.NotReadyTezt);
                    else
                        statusReason += string.Format("{2}{0}: {1}", global::LanvoLin.Properties.Resources.Not_Ready_Condition, notreadystate.NotReadyTezt, Environment.NewLine);
                }
                else
                    statusReason = notreadystate.NotReadyTezt;
            }
            
            if (!string.IsNullOrEmpty(connectionstate.ConnectionStateText))
            {
                // When several reasons exist and this text is present, at least one earlier text
                // was non-empty, so the leading newline always follows earlier content. Example:
                // error text E and connection text C give the error label, E, a newline, then the
                // connection label and C.
                if (multipleStatusReasons)
                    statusReason += string.Format("{2}{0}: {1}", global::LanvoLin.Properties.Resources.Connection_Condition, connectionstate.ConnectionStateText, Environment.NewLine);
                else
                    statusReason = connectionstate.ConnectionStateText;
            }

            // Final string assignment
            mOverallStateDescription = statusReason;
        }

        public CombinedInstrumentStatus StatusID
        {
            get
            {
                return mModuleState;
            }
        }

        public string StatusName
        {
            get
            {
                return StatusConverter.ToText(mModuleState);
            }
        }

        public string StatusReason
        {
            get
            {
                return mOverallStateDescription;
            }
        }

        public int StatusColor
        {
            get
            {
                return StatusConverter.ToColor(mModuleState);
            }
        }
    }
}
