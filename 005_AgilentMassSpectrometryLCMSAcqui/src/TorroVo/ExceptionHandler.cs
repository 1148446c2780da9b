/*
 * Funnels user-facing errors and warnings into the SyvaTiaDisplayErrorMessage display, aliased
 * here, and raises TallalorVoyException carrying an error-level message. Each method is stateless
 * and forwards in a single call, so no call order matters.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using TallalorVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TorroVo
{
    #region ExceptionHandler

    /// <summary>
    /// Static facade so callers route every user-facing error, warning and TallalorVoyException
    /// through one place instead of building TallalorVoyUserMessage themselves.
    /// </summary>
    public static class ExceptionHandler
    {
        #region DisplayException
        public static void DisplayException(System.Exception ex)
        {
            // Hands over the exception object itself, unlike the other display methods, which pass
            // only its message text.
            TallalorVoyDisplayErrorMessage.Show(ex);
        }
        #endregion

        #region DisplayErrorMessage
        public static void DisplayErrorMessage(Exception ex)
        {
            // Only ex.Message reaches the display, so the inner exception and stack trace are
            // dropped; a null ex throws NullReferenceException here.
            TallalorVoyDisplayErrorMessage.Show(new TallalorVoyUserMessage(UserMessageType.Error, ex.Message));
        }
        #endregion

        #region DisplayErrorMessage
        public static void DisplayErrorMessage(string errorMessage)
        {
            TallalorVoyDisplayErrorMessage.Show(new TallalorVoyUserMessage(UserMessageType.Error, errorMessage));
        }

        #endregion

        #region DisplayWarningMessage
        public static void DisplayWarningMessage(Exception ex)
        {
            TallalorVoyDisplayErrorMessage.Show(new TallalorVoyUserMessage(UserMessageType.Warning, ex.Message));
        }
        #endregion

        #region DisplayWarningMessage
        public static void DisplayWarningMessage(string warningMessage)
        {
            TallalorVoyDisplayErrorMessage.Show(new TallalorVoyUserMessage(UserMessageType.Warning, warningMessage));
        }
        #endregion

        #region ThrowTallalorVoyException
        public static void ThrowTallalorVoyException(string errorMessage)
        {
            // Always throws, but because it is declared void the compiler still treats code after
            // a call to it as reachable.
            throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, errorMessage));
        }
        #endregion

        #region ThrowTallalorVoyException
        public static void ThrowTallalorVoyException(string errorMessage, Exception innerException)
        {
            // Shows errorMessage to the user while keeping innerException attached as the
            // underlying cause.
            throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, errorMessage), innerException);
        }
        #endregion
    }

    #endregion

}
