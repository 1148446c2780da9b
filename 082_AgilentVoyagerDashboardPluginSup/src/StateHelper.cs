/*
 * Holds a device's four basic states (ready, run, error, connection) as enum properties and
 * reports changes through two events. Each setter compares the new value with the stored one. Only
 * when they differ does it store the value and call OnPropertyChanged, which raises
 * PropertyChanged with the property name and then StatusChangedEvent. Setting a property to its
 * current value therefore raises nothing.
 */
using System;
using System.ComponentModel;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.Voyager.DashboardPluginSupport
{
    public class StateHelper : IRCBasicStates, INotifyPropertyChanged
    {
        private EDeviceReadyStates _readyState;
        private EDeviceErrorStates _errorState;
        private EDeviceConnectionStates _connectionState;
        private EDeviceRunStates _runstate;

        /// <summary>
        /// Goes through the setters rather than the fields. No handler can be attached yet, so
        /// these assignments raise no events.
        /// </summary>
        public StateHelper()
        {
            ReadyState = EDeviceReadyStates.ReadyForAction;
            RunState = EDeviceRunStates.Idle;
            ErrorState = EDeviceErrorStates.NoError;
            ConnectionState = EDeviceConnectionStates.Online;
        }

        public EDeviceConnectionStates ConnectionState
        {
            get { return _connectionState; }
            set
            {
                if (_connectionState != value)
                {
                    _connectionState = value;
                    OnPropertyChanged("ConnectionState");
                }
            }
        }

        public EDeviceErrorStates ErrorState
        {
            get { return _errorState; }
            set
            {
                if (_errorState != value)
                {
                    _errorState = value;
                    OnPropertyChanged("ErrorState");
                }
            }
        }

        public EDeviceReadyStates ReadyState
        {
            get { return _readyState; }
            set
            {
                if (_readyState != value)
                {
                    _readyState = value;
                    OnPropertyChanged("ReadyState");
                }
            }
        }

        public EDeviceRunStates RunState
        {
            get { return _runstate; }
            set
            {
                if (_runstate != value)
                {
                    _runstate = value;
                    OnPropertyChanged("RunState");
                }
            }
        }

        public event EventHandler<EventArgs> StatusChangedEvent;
        /// <summary>
        /// The null check is needed because an event with no subscribers is null. Handlers get
        /// EventArgs.Empty, so they learn only that some state changed, not which one.
        /// </summary>
        private void OnStatusChanged()
        {
            if (StatusChangedEvent != null)
            {
                StatusChangedEvent(this, EventArgs.Empty);
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// All four setters share this method. PropertyChanged handlers run before
        /// StatusChangedEvent handlers for the same change.
        /// </summary>
        protected void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            OnStatusChanged();
        }

        #endregion
    }
}
