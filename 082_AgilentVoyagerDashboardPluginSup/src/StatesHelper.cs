/*
 * Pairs one StateInfoHelper with one StateHelper and presents them to the dashboard through the
 * IRCBasicStateInfos and IRCBasicStates interfaces. BasicStateInfos and BasicStates read the
 * current helper on each access, so replacing a helper through its setter changes what they
 * return. StatusChangedEvent has no storage of its own. It forwards each subscription to both
 * helpers, so a handler is notified by a change in either.
 */
using System;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// overall state helper
    /// </summary>
    public class StatesHelper : Agilent.RapidControl.UI.PlugInProviderInterfaces.IRCStatusDashboardPlugInProviderBasicStates
    {

        #region Data members

        private StateInfoHelper _stateInfoHelper;
        private StateHelper _stateHelper;

        #endregion

        #region Methods
        /// <summary>
        /// constructor
        /// </summary>
        public StatesHelper()
        {
            _stateInfoHelper = new StateInfoHelper();
            _stateHelper = new StateHelper();
        }

        /// <summary>
        /// StateInfoHelper property
        /// </summary>
        public StateInfoHelper StateInfoHelper
        {
            get
            {
                return _stateInfoHelper;
            }
            set
            {
                _stateInfoHelper = value;
            }
        }
        /// <summary>
        /// StateHelper property
        /// </summary>
        public StateHelper StateHelper
        {
            get
            {
                return _stateHelper;
            }
            set
            {
                _stateHelper = value;
            }
        }
        /// <summary>
        /// BasicStateInfos property
        /// </summary>
        public Agilent.RapidControl.DataInterfaces.IRCBasicStateInfos BasicStateInfos
        {
            get
            {
                return StateInfoHelper;
            }
        }

        /// <summary>
        /// BasicStates property
        /// </summary>
        public Agilent.RapidControl.DataInterfaces.IRCBasicStates BasicStates
        {
            get
            {
                return StateHelper;
            }
        }

        /// <summary>
        /// The status changed event
        /// </summary>
        public event System.EventHandler<System.EventArgs> StatusChangedEvent
        {
            // Handlers attach to the helper instances held at this moment. A helper assigned
            // afterwards carries none of them, so assign helpers before subscribing.
            add
            {
                _stateInfoHelper.StatusChangedEvent += value;
                _stateHelper.StatusChangedEvent += value;
            }
            // Removes the handler from whichever helpers are current. For the removal to take
            // effect, these must be the instances the handler was added to.
            remove
            {
                _stateInfoHelper.StatusChangedEvent -= value;
                _stateHelper.StatusChangedEvent -= value;
            }
        }

        #endregion

    }
}
