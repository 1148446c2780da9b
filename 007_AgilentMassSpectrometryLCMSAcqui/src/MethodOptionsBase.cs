using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.Reporting;

namespace Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin
{
	/// <summary>
	/// Base usercontrol implements IReportoptionsControl interface and 
	/// provides  common properties and methods that has to implemented 
	/// by all method report options controls that will bubble up the 
	/// settings to whereever control sits.
	/// </summary>
	public class MethodOptionsBase : UserControl, IReportOptionsControl
	{
        #region data members
        /// <summary>
        /// Member variable to hold the related device(s) for which the report has to generated.
        /// </summary>
        private IList<DeviceInfo> _deviceInfos;

        #endregion

		#region IReportOptionsControl implementation
		/// <summary>
		/// Gets/Sets the method info refered by report.
		/// </summary>
        public IDravoVia MethodInfo { get; set; }

        /// <summary>
        /// Gets or sets an array of IInstrumentInfo representing the device(s) used in
        /// gernerating the method report. The MethodOptionsBase implementation
        /// ensures that the value will always be a non-null readonly collection.
        /// </summary>
        public IList<DeviceInfo> Devices
        {
            // The getter never returns null: a missing list is replaced by an empty read-only
            // list, so callers can enumerate without a null check.
            get
            {
                if (_deviceInfos == null)
                {
                    _deviceInfos = new List<DeviceInfo>(0).AsReadOnly();
                }
                return _deviceInfos;
            }
            set
            {
                // Null entries are dropped and the result is copied into a read-only list, so
                // later changes to the caller's list do not show here and callers cannot add
                // devices through this property.
                _deviceInfos = value != null ?
                    value.Where(d => d != null).ToList().AsReadOnly() :
                    new List<DeviceInfo>(0).AsReadOnly();
            }
        }

        /// <summary>
        /// Gets a value representing the title of Options control.
        /// </summary>
        /// <remarks>This must not be null.</remarks>
        public virtual string Title 
        { 
            // Callers expect a non-null title, so overrides must return at least an empty string.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets devices used in generating report.
        /// </summary>
        /// <returns>DeviceInfo instances.</returns>
        public virtual IList<DeviceInfo> GetDevicesForReport()
		{
            // This returns the backing field, not the Devices property, so it is null until
            // Devices has been read or set.
            return _deviceInfos;
		}
		/// <summary>
		/// Load layout on the control usually called by method host 
		/// to initialize the controls.
		/// </summary>
		public virtual void LoadLayout()
		{}

        /// <summary>
        /// Called by method report engine to ensure complete validation 
        /// of current settings and creation of various report options with 
        /// respective current settings before sending it to report generator.
        /// </summary>
        /// <returns>True if user selected options are valid, false otherwise.</returns>
        public virtual bool ValidateAndCreateOptions()
        {
            // The base has no settings to check, so it always accepts; derived panels override
            // this to validate and build their options.
            return true;
        }
		#endregion
	}
}
