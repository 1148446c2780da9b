/*
 * Holds a text description and an EMF state for the dashboard, starting with an empty description
 * and the Protected state until a caller changes them. Only code in the same assembly can create
 * it.
 */
using System;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.Voyager.DashboardPluginSupport
{
    internal class EMFInformation : IRCEMFInformation
    {
        private String _description;
        private EMFStateEnum _emfState;

        /// <summary>
        /// Constructor
        /// </summary>
        public EMFInformation()
        {
            // An empty string instead of null lets readers use Description directly; Protected is
            // what is reported until a caller sets another state.
            _description = string.Empty;
            _emfState = EMFStateEnum.Protected;
       }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// EMFState
        /// </summary>
        public EMFStateEnum EMFState
        {
            get
            {
                return _emfState;
            }
            set
            {
                _emfState = value;
            }
        }

    }
}
