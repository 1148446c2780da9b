// Stand-in for the RC driver framework's method editor of an LC module driver (outside code): the grid of the driver's method keys
// (RCKeyValueGridUI), whose values the user edits; the method is kept by the driver's process interface, which takes the configuration.
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.MethodInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueMethodUI : RCKeyValueGridUI, IRCUIMethodBase, IRCUIMethodModifyState
    {
        private readonly RCKeyValueProcessIF m_process;

        protected RCKeyValueMethodUI(RCKeyValueProcessIF process)
        {
            m_process = process;
            string defaults;
            process.GetDefaultMethodSettings(out defaults);
            SetMethodSettings(defaults);
        }

        public event DirtyEventHandler DirtyEvent;

        public event LogEntryEventHandler LogEntry;

        protected override IRCResources Keys
        {
            get
            {
                IRCResources method;
                m_process.GetResourceInterface(RCKeyValueDriverIF.MethodContainer, out method);
                return method;
            }
        }

        protected override void OnRefused(string error)
        {
            if (LogEntry != null)
                LogEntry(error, error);
        }

        protected override void OnTaken()
        {
            if (DirtyEvent != null)
                DirtyEvent();
        }

        public void SetConfigSettings(string configSettings)
        {
            m_process.SetConfigSettings(configSettings);
        }

        /// <summary>Takes the method and shows its keys; the editor is no longer dirty.</summary>
        public void SetMethodSettings(string methodSettings)
        {
            m_process.SetMethodSettings(methodSettings);
            ShowKeys();
        }

        public void GetMethodSettings(out string methodSettings)
        {
            m_process.GetMethodSettings(out methodSettings);
        }

        public bool ValidateMethodSettings()
        {
            return AllTaken();
        }

        public void ShowHelp()
        {
            ShowKeyList("Method settings");
        }
    }
}
