// Stand-in for the RC driver framework's process interface of an LC driver (outside code): holds the configuration and the method under a data
// lock, gives the default method and takes the host's method settings; the method's run time is its stop time.
using System.Threading;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.RapidControl.ProcessInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class LCProcessIFBase<TConfigBO, TMethodBO> : DriverIFBase, IRCProcessIFMethod, IRCProcessDeviceGroupRuntime
        where TConfigBO : class, IGenericLCConfigBO
        where TMethodBO : class, IGenericLCMethodBO
    {
        private readonly ReaderWriterLockSlim m_dataLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        protected LCProcessIFBase()
            : base(null)
        {
        }

        protected ReaderWriterLockSlim DataLock
        {
            get { return m_dataLock; }
        }

        public TConfigBO ConfigBO { get; private set; }

        public TMethodBO MethodBO { get; private set; }

        protected ConfigBaseType Config
        {
            get { return (ConfigBaseType)ConfigBO.Config; }
        }

        public void SetConfigSettings(string configSettings)
        {
            m_dataLock.EnterWriteLock();
            bool first;
            try
            {
                first = ConfigBO == null;
                var configBO = (TConfigBO)((IConfigBOService)BOService).Create(ServiceProvider);
                configBO.Deserialize(configSettings);
                ConfigBO = configBO;
                MethodBO = (TMethodBO)((IMethodBOService)BOService).Create(ConfigBO.Config);
            }
            finally
            {
                m_dataLock.ExitWriteLock();
            }
            OnConfigChanged(first);
        }

        protected virtual void OnConfigChanged(bool firstSetConfigSettings)
        {
        }

        public void GetDefaultMethodSettings(out string methodSettings)
        {
            using (new Agilent.DriverBase.DriverLibrary.LockedReadAccess(m_dataLock))
                methodSettings = ((TMethodBO)((IMethodBOService)BOService).Create(ConfigBO.Config)).Serialize();
        }

        public void SetMethodSettings(string methodSettings)
        {
            m_dataLock.EnterWriteLock();
            try
            {
                MethodBO.Deserialize(methodSettings);
            }
            finally
            {
                m_dataLock.ExitWriteLock();
            }
        }

        /// <summary>The method's stop time in seconds; 0 when it sets none (no limit).</summary>
        public void GetDeviceRuntime(out double runtime, out string errorMessage)
        {
            using (new Agilent.DriverBase.DriverLibrary.LockedReadAccess(m_dataLock))
            {
                var method = (LCMethodBaseType)MethodBO.Method;
                runtime = method.StopTimeSpecified ? method.StopTime * 60 : 0;
            }
            errorMessage = string.Empty;
        }
    }
}
