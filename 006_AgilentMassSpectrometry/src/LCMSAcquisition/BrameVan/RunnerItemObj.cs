using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using OpCode = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.OpCode;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Threading;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// Class of itemObj to be queued for Run operation
    /// </summary>
	[ComVisible(false)]
	public class RunnerItemObj
	{
		private OpCode	m_EOPCODE;
		private Object m_OptionItem;
		private String	m_sSampleInfo;	// Session information string
		private String	m_sParams;
		private String	m_sDA;		//Data Analysis method if required after data collection

		//define "OnRunnerException" event
		//collection of RunnerExceptionEventHandler - trigger for each handler once called.
        private RunnerExceptionEventHandler m_RunnerExceptionHandlers;
        public event RunnerExceptionEventHandler OnRunnerException
        {

            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // do not lose a handler from the combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_RunnerExceptionHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_RunnerExceptionHandlers -= value;
            }
        }

        /// <summary>
        /// Set by FireException once handlers have run. It may stay null, in which case no signal
        /// is sent.
        /// </summary>
        public ManualResetEvent itemDoneEvent;

        /// <summary>
        /// Runs every subscribed handler, then sets the done event. The event is set only when at
        /// least one handler is subscribed and all of them return without throwing.
        /// </summary>
        public void FireException(Object obj, Int32 stat)
        {
            try
            {
                TraceMe.Entry(5, "RunnerItemObj::FireException");
                // With no handlers subscribed, nothing is raised and itemDoneEvent stays as it
                // was.
                if (m_RunnerExceptionHandlers != null)
                {
                    m_RunnerExceptionHandlers(obj, stat);

                    if (itemDoneEvent != null)
                    {
                        // A thread waiting on this event is released only after all handlers have
                        // run, so it sees their effects.
                        itemDoneEvent.Set();
                    }
                }
            }
            catch (Exception ex)
            {
                // If a handler throws, the done event is not set. The message is traced, then the
                // exception is rethrown to the caller with its stack intact.
                TraceMe.TracePrint(1, "RunnerItemObj::FireException", ex.Message);
                throw;
            }
            finally
            {
                // Exit is traced on every path, including the rethrow, so entry and exit traces
                // stay paired.
                TraceMe.Exit(5, "RunnerItemObj::FireException");
            }
        }

		/// <summary>
		/// A RunnerItemObj constructor
		/// </summary>
		/// <param name="opCode">MethodOpCode: either RC_Run, RC_Preequilibrate, RC_Prerun, or RC_PostRun </param>
		/// <param name="sInfo">Sample Information required for Run</param>
		/// <param name="sParam">Run parameters</param>
		/// <param name="sDA">Optional brief Data Analysis information for the Run</param>
		/// <param name="option">Optional object to be passed in for the Run</param>
		public RunnerItemObj(OpCode opCode, String sInfo,  String sParam, String sDA, Object option)
		{
			// Values are stored as given. Null strings and a null option are accepted without
			// checks.
			m_EOPCODE = opCode;
			m_sSampleInfo = sInfo;
			m_sParams = sParam;
			m_sDA = sDA;
            m_OptionItem = option;
		}

		/// <summary>
		/// The object to be passed into the update listener
		/// </summary>
        public object OptionItem
        {
            get
            {
                return m_OptionItem;
            }
            set
            {
                m_OptionItem = value;
            }
        }

		/// <summary>
		/// Operation code for the queued RunnerItemObj
		/// </summary>
		public OpCode	EOPCODE
		{
			get
			{
				return m_EOPCODE;
			}
			set
			{
				m_EOPCODE = value;
			}
		}

		/// <summary>
		/// Sample Information for the queued RunnerItemObj
		/// </summary>
		public String	sSampleInfo
		{
			get
			{
				return m_sSampleInfo;
			}
			set
			{
				m_sSampleInfo = value;
			}
		}

		/// <summary>
		/// Run parameters for the queued RunnerItemObj
		/// </summary>
		public String	sParams
		{
			get
			{
				return m_sParams;
			}
			set
			{
				m_sParams = value;
			}
		}

		/// <summary>
		/// Optional Data Analysis information for the queued RunnerItemObj
		/// </summary>
		public String	sDA
		{
			get
			{
				return m_sDA;
			}
			set
			{
				m_sDA = value;
			}
		}
	}
}
