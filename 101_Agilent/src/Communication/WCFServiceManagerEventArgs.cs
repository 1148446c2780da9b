using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Agilent.Communication
{
	/// <summary>
	/// Represents events raised by service manager.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class WCFServiceManagerEventArgs : EventArgs
	{
		#region Private Fields

		/// <summary>
		/// Snapshot of the services passed to the constructor; later changes to the caller's
		/// sequence are not seen here.
		/// </summary>
		private List<WCFServiceBase> _services;

		#endregion Private Fields

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="WCFServiceManagerEventArgs"/> class.
		/// </summary>
		/// <param name="dataStores">The data stores.</param>
		public WCFServiceManagerEventArgs(IEnumerable<WCFServiceBase> dataStores)
		{
			_services = new List<WCFServiceBase>(dataStores);
		}

		#endregion Constructors and Destructors

		/// <summary>
		/// Gets opened services.
		/// </summary>
		public IList<WCFServiceBase> DataStores
		{
			get
			{
				// Returns a read-only wrapper, so subscribers cannot add or remove services from
				// the event data.
				return _services.AsReadOnly();
			}
		}
	}
}
