using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.Reporting
{
	/// <summary>
	/// Report option settings.
	/// </summary>
	[DataContract]
	internal class ReportOptionSettings
	{
		private Dictionary<string, string> _serializedData;
		/// <summary>
		/// Gets or sets SOAP serializable data.
		/// </summary>
		/// <value>
		/// The serialized data.
		/// </value>
		[DataMember]
		public Dictionary<string, string> SerializedData
		{
			get
			{
				// The dictionary is created on first read, so callers never see null even when
				// deserialization left the field unset.
				if (_serializedData == null)
					return (_serializedData = new Dictionary<string, string>());

				return _serializedData;
			}
			set
			{
				_serializedData = value;
			}
		}

		/// <summary>
		/// Gets or sets the selected radio button.
		/// </summary>
		/// <value>
		/// The selected radio button.
		/// </value>
		[DataMember]
		public string SelectedRadioButton { get; set; }
	}
}
