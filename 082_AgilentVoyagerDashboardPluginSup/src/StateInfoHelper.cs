/*
 * Holds three string arrays of explanatory messages for error, not-ready and offline conditions.
 * It exposes the same PropertyChanged and StatusChangedEvent pair as StateHelper. The property
 * setters store the given array directly and do not call OnPropertyChanged, so assigning new
 * messages raises no event by itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Agilent.RapidControl.DataInterfaces;
namespace Agilent.Voyager.DashboardPluginSupport
{
    public class StateInfoHelper : IRCBasicStateInfos, INotifyPropertyChanged
    {
        private string[] _errorInfo;
        private string[] _notReadyInfo;
        private string[] _offlineInfo;

        public event System.EventHandler<System.EventArgs> StatusChangedEvent;
        private void OnStatusChanged()
        {
            if (StatusChangedEvent != null)
            {
                StatusChangedEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Every list starts as an empty array rather than null, so readers can enumerate them
        /// before anything is assigned.
        /// </summary>
        public StateInfoHelper()
        {
            _errorInfo = new string[0];
            _notReadyInfo = new List<string>().ToArray();
            _offlineInfo = new List<string>().ToArray();
        }

        /// <summary>
        /// The array reference is shared with the caller, not copied. Changing its elements later
        /// changes what readers of this property see.
        /// </summary>
        public string[] ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set
            {
                _errorInfo = value;
            }
        }
       
        public string[] NotReadyInfo
        {
            get
            {
                return _notReadyInfo;
            }
            set
            {
                _notReadyInfo = value;
            }
        }
       
        public string[] OfflineInfo
        {
            get
            {
                return _offlineInfo;
            }
            set
            {
                _offlineInfo = value;
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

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
