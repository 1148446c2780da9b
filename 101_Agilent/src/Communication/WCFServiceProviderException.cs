using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Agilent.Communication
{
	/// <summary>
	/// exception thrown by WCFServiceProvider.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class WCFServiceProviderException : Exception
	{
		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="T:WCFServiceProviderException"/> class.
		/// </summary>
		public WCFServiceProviderException()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:WCFServiceProviderException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public WCFServiceProviderException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:WCFServiceProviderException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public WCFServiceProviderException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WCFServiceProviderException"/> class.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		/// <exception cref="T:System.ArgumentNullException">
		/// The <paramref name="info"/> parameter is null.
		/// </exception>
		/// <exception cref="T:System.Runtime.Serialization.SerializationException">
		/// The class name is null or <see cref="P:System.Exception.HResult"/> is zero (0).
		/// </exception>
		protected WCFServiceProviderException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Construction
	}
}
