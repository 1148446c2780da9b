/*
 * Lets a COM caller raise the application's user-message exception. Each throw method stores its
 * message and mode in properties, plus the inner exception in ThrowVoyagerException. It then wraps
 * message and mode in a user message and throws; the stored values stay readable after the throw.
 */
#region using
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.ITallalorVoyUserMessage;
#endregion



namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public sealed class EngCoreExceptionThrower : IDisposable
    {

        string m_sMsg;
        Exception m_exException;
        UserMessageType m_eMode;

        public EngCoreExceptionThrower()
        {
        }
     
        ~EngCoreExceptionThrower()
        {
        }

        void IDisposable.Dispose()
        {
        }

        public string sMsg
        {
            get { return m_sMsg; }
            set { m_sMsg = value; }
        }

        public Exception exException
        {
            get { return m_exException; }
            set { m_exException = value; }
        }
        /// <summary>
        /// Values written to sDes are discarded, and there is no getter to read them back.
        /// </summary>
        public string sDes
        {
            set { }
        }

        public UserMessageType eMode
        {
            get { return m_eMode; }
            set { m_eMode = value; }
        }

        /// <summary>
        /// exException is not changed here, so after an earlier ThrowVoyagerException it still
        /// holds that call's inner exception.
        /// </summary>
        public void ThrowVoyagerMsgException(string Msg, UserMessageType mode)
        {
            sMsg = Msg;
            eMode = mode;
            IAgtVoyUserMessage err = new AgtVoyUserMessage(mode, Msg);
            AgtVoyException errEx = new AgtVoyException(err);
            throw errEx;

        }
        public void ThrowVoyagerException(string Msg, UserMessageType mode, Exception Except)
        {
            sMsg = Msg;
            eMode = mode;
            exException = Except;
            IAgtVoyUserMessage err = new AgtVoyUserMessage(mode, Msg);
            // The passed exception becomes the inner exception, so the original error stays
            // reachable from the thrown one.
            AgtVoyException errEx = new AgtVoyException(err, exException);
            throw errEx;
        }

    }
}
