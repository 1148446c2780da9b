using System;
using Agilent.RapidControl.DataInterfaces;

using Agilent.RapidControl.Types;


namespace Agilent.Voyager.DashboardPluginSupport
{
	/// <summary>
	/// ConnectionInfo Class
	/// </summary>
	public class ConnectionInfo : IRCConnectionInfo
	{
		/// <summary>
		/// Address
		/// </summary>
		public string Address
		{ get; set; }

		/// <summary>
		/// Details
		/// </summary>
		public string Details
		{ get; set; }

		/// <summary>
		/// SharedPort
		/// </summary>
		public Boolean SharedPort
		{ get; set; }

		/// <summary>
		/// SubAddress
		/// </summary>
		public string SubAddress
		{ get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public string Type
		{ get; set; }
	}
}
