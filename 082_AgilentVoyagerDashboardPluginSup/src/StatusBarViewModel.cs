/*
 * Supplies the status bar with a device's states, state messages, additional text with its
 * tooltip, EMF information and an acquisition-running flag. State data lives in a StatesHelper,
 * and DeviceStates and DeviceStateInfos reach through it to its two inner helpers on every read.
 * Change notification comes only from those helpers: StatusChangedEvent is forwarded to the
 * StatesHelper, which forwards it again to both helpers. The remaining properties are plain stored
 * values whose setters raise no event.
 */
using System;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// ViewModel class for StatusBarView Control
    /// </summary>
    public class StatusBarViewModel : IRCDeviceStatusBarInformation
    {
        #region Data members

        private string _additionalText;

        private string _additionalTextToolTip;

        private bool _isAcquisitionJobExecuting;

        private StatesHelper _statesHelper;

        private IRCEMFInformation _emfInformation;

        #endregion
        #region Methods
        /// <summary>
        /// constructor
        /// </summary>
        public StatusBarViewModel()
        {
            // The texts start empty rather than null, but EMFInformation starts null. Readers of
            // EMFInformation must allow for no value until it is assigned.
            _additionalText = string.Empty;
            _additionalTextToolTip = string.Empty;
            _isAcquisitionJobExecuting = false;
            _statesHelper = new StatesHelper();
            _emfInformation = null;
        }

        /// <summary>
        /// StatesHelper property
        /// </summary>
        public StatesHelper StatesHelper
        {
            get
            {
                return _statesHelper;
            }
            // Replacing the StatesHelper redirects DeviceStates and DeviceStateInfos at once.
            // Handlers already subscribed stay on the old instance and are not moved.
            set
            {
                _statesHelper = value;
            }
        }

        /// <summary>
        /// DeviceStateInfos property
        /// </summary>
        public IRCBasicStateInfos DeviceStateInfos
        {
            get
            {
                return _statesHelper.StateInfoHelper;
            }
        }

        /// <summary>
        /// DeviceStates property
        /// </summary>
        public IRCBasicStates DeviceStates
        {
            get
            {
                return _statesHelper.StateHelper;
            }
        }

        /// <summary>
        /// AdditionalText property
        /// </summary>
        public string AdditionalText
        {
            get
            {
                return _additionalText;
            }
            set
            {
                _additionalText = value;
            }
        }

        /// <summary>
        /// AdditionalToolTip property
        /// </summary>
        public string AdditionalTextToolTip
        {
            get
            {
                return _additionalTextToolTip;
            }
            set
            {
                _additionalTextToolTip = value;
            }
        }

        /// <summary>
        /// EMFInformation property
        /// </summary>
        public IRCEMFInformation EMFInformation
        {
            get
            {
                return _emfInformation;
            }
            set
            {
                _emfInformation = value;
            }
        }

        /// <summary>
        /// IsAcquisitionJobExecuting property
        /// </summary>
        public bool IsAcquisitionJobExecuting
        {
            get
            {
                return _isAcquisitionJobExecuting;
            }
            set
            {
                _isAcquisitionJobExecuting = value;
            }
        }

        /// <summary>
        /// Status changed event
        /// </summary>
        public event System.EventHandler<System.EventArgs> StatusChangedEvent
        {
            // Subscribing reaches both inner helpers of the current StatesHelper. A change to any
            // of the four states calls the handler, while assigning the message arrays does not.
            add
            {
                _statesHelper.StatusChangedEvent += value;
            }
            // Removal goes to whatever StatesHelper is current, so it must be the same one that
            // was present when the handler was added.
            remove
            {
                _statesHelper.StatusChangedEvent -= value;
            }
        }
        #endregion

    }
}
