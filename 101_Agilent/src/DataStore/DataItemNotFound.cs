using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Agilent.DataStore
{
	/// <summary>
	/// Data store error reported when a data item is not found.
	/// </summary>
	[Serializable]
	[DataContract]
	[ComVisible(false)]
	public sealed class DataItemNotFound : DataStoreError
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DataItemNotFound"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public DataItemNotFound(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DataItemNotFound"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public DataItemNotFound(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		#endregion Construction
	}
}
