// using Agilent.RapidControl.Errors; (nothing of this outside namespace is used here, and it is not present)
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using System.Drawing;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    public static class StatusConverter
    {
        /// <summary>
        /// Maps a combined status to a display colour, packed by Color.ToArgb into one 32-bit int.
        /// Each hex string is parsed by ColorTranslator.FromHtml on every call; nothing is cached.
        /// </summary>
        public static int ToColor(CombinedInstrumentStatus moduleState)
        {
            Color resultColor;

            switch (moduleState)
            {
                // Offline and the default branch use the same colour string, so an unknown status
                // looks the same as Offline.
                case CombinedInstrumentStatus.Offline:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FFABB1C3");
                    break;
                case CombinedInstrumentStatus.Standby:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FF7D8297");
                    break;
                case CombinedInstrumentStatus.Error:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FFFF0000");
                    break;
                case CombinedInstrumentStatus.NotReady:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF00");
                    break;
                case CombinedInstrumentStatus.Preparing: 
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FF495268");
                    break;
                // Prerun and Postrun use the same colour string, as do Injecting and Running
                // below. The colour alone cannot tell these pairs apart; StatusID or ToText can.
                case CombinedInstrumentStatus.Prerun:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FFCE07E8");
                    break;
                case CombinedInstrumentStatus.Injecting:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FF0000FF");
                    break;
                case CombinedInstrumentStatus.Running:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FF0000FF");
                    break;
                case CombinedInstrumentStatus.Postrun: 
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FFCE07E8");
                    break;
                case CombinedInstrumentStatus.Ready:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FF00FF00");
                    break;
                default:
                    resultColor = System.Drawing.ColorTranslator.FromHtml("#FFABB1C3");
                    break;
            }

            // ToArgb packs the colour into one int with alpha in the highest byte, followed by
            // red, green and blue.
            return resultColor.ToArgb();
        }

        /// <summary>
        /// Maps a combined status to a display name read from the project's resource strings, so
        /// the text depends on the resource culture in effect. Resource names do not always match
        /// the status: Running reads the Run entry and Ready reads the Idle entry.
        /// </summary>
        public static string ToText(CombinedInstrumentStatus moduleState)
        {
            switch (moduleState)
            {
                case CombinedInstrumentStatus.Offline:
                    return global::LanvoLin.Properties.Resources.Offline;
                case CombinedInstrumentStatus.Standby:
                    return global::LanvoLin.Properties.Resources.Standby;
                case CombinedInstrumentStatus.Error:
                    return global::LanvoLin.Properties.Resources.Error;
                case CombinedInstrumentStatus.NotReady:
                    return global::LanvoLin.Properties.Resources.Not_Ready;
                case CombinedInstrumentStatus.Preparing:
                    return global::LanvoLin.Properties.Resources.Preparing;
                case CombinedInstrumentStatus.Prerun:
                    return global::LanvoLin.Properties.Resources.Prerun;
                case CombinedInstrumentStatus.Injecting:
                    return global::LanvoLin.Properties.Resources.Injecting;
                case CombinedInstrumentStatus.Running:
                    return global::LanvoLin.Properties.Resources.Run;
                case CombinedInstrumentStatus.Postrun:
                    return global::LanvoLin.Properties.Resources.Postrun;
                case CombinedInstrumentStatus.Ready:
                    return global::LanvoLin.Properties.Resources.Idle;
                // An unknown status gets the Offline text, matching the Offline colour that
                // ToColor uses for its default.
                default:
                    return global::LanvoLin.Properties.Resources.Offline;
            }
        }
    }
}
