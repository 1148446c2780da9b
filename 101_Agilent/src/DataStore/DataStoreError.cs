/*
 * DataStoreError carries a message and an exception chain in a form that survives data-contract
 * serialization. The constructor flattens the chain into rows of a DSDataStoreErrorInfo dataset
 * and stores that dataset's XML in a string member. GetExceptionData later reads the XML back into
 * a new typed dataset. Only the message and the XML string are data members, so a data-contract
 * copy carries no live Exception object.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Agilent.DataStore
{
	[Serializable]
	[DataContract]
    [ComVisible(false)]
	public class DataStoreError
	{
		#region Private Data

		[DataMember]
		private string _message;

		[DataMember]
		private string _serializedInnerExceptionData;

		/// <summary>
		/// This field is not a data member, so after a data-contract round trip InnerException is
		/// null while GetExceptionData still returns the chain.
		/// </summary>
		private Exception _innerException;

		#endregion Private Data

		#region Public Methods

		public DataStoreError()
		{
		}

		/// <summary>
		/// initializes an instance of the class.
		/// </summary>
		/// <param name="message">Message.</param>
		public DataStoreError(string message)
		{
			this._message = message;
		}

		/// <summary>
		/// initializes an instance of the class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="innerException">Inner Exception.</param>
		public DataStoreError(string message, Exception innerException)
		{
			this._message = message;
			this._innerException = innerException;
			SerializeInnerExceptionMessages(innerException);
		}

		/// <summary>
		/// Gets inner exception.
		/// </summary>
		public Exception InnerException
		{
			get
			{
				return this._innerException;
			}
		}

		/// <summary>
		/// Message
		/// </summary>
		public string Message
		{
			get
			{
				return this._message;
			}
		}

		/// <summary>
		/// Gets serialized exception occurred.
		/// </summary>
		/// <returns>Returns a DataSet representing the exception info as a DataSet.</returns>
		public DSDataStoreErrorInfo GetExceptionData()
		{
			// This is also null after the parameterless or message-only constructor, since only
			// the two-argument constructor fills the XML.
			if (string.IsNullOrEmpty(this._serializedInnerExceptionData))
			{
				return null;		// No inner exception.
			}
			else
			{

				DSDataStoreErrorInfo ds2 = DataStoreError.CreateDataSet();

				DataSet ds = new DataSet();
				ds.Locale = ds2.Locale;
				ds.CaseSensitive = ds2.CaseSensitive;

				using (StringReader reader = new StringReader(this._serializedInnerExceptionData))
				{
					ds.ReadXml(reader);
				}

				// The XML is read into a plain DataSet first. MissingSchemaAction.Add then keeps
				// any columns that the typed schema lacks instead of dropping them.
				ds2.Merge(ds, false, MissingSchemaAction.Add);
				return ds2;
			}
		}

		#endregion Public Methods

		#region Private Methods

		private void SerializeInnerExceptionMessages(Exception rootException)
		{
			Exception innerException = rootException;
			if (innerException == null)
			{
				return;
			}

			DSDataStoreErrorInfo ds = DataStoreError.CreateDataSet();
			DSDataStoreErrorInfo.ExceptionInfoDataTable infos = ds.ExceptionInfo;

			// The loop walks from the outermost exception inward, one row each. For example, an
			// exception wrapping one other yields two rows, with the outer one first.
			while (innerException != null)
			{
				DSDataStoreErrorInfo.ExceptionInfoRow info = infos.NewExceptionInfoRow();

				info.ExceptionType = innerException.GetType().FullName;

				info.Message = innerException.Message;
				info.StackTrace = innerException.StackTrace;

				// TargetSite can be null, for instance for an exception that was never thrown, so
				// the column is left unset.
				if (innerException.TargetSite != null)
				{
					info.TargetSiteMethod = innerException.TargetSite.Name;
				}

				infos.AddExceptionInfoRow(info);

				innerException = innerException.InnerException;
			}

			StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);

			ds.WriteXml(sw);

			this._serializedInnerExceptionData = sw.ToString();
		}

		/// <summary>
		/// Writing and reading both build their dataset here, so both sides share the invariant
		/// culture and case-sensitive comparison.
		/// </summary>
		private static DSDataStoreErrorInfo CreateDataSet()
		{
			DSDataStoreErrorInfo infoDs = new DSDataStoreErrorInfo();
			infoDs.Locale = CultureInfo.InvariantCulture;
			infoDs.CaseSensitive = true;
			infoDs.SchemaSerializationMode = SchemaSerializationMode.ExcludeSchema;
			return infoDs;
		}
		#endregion Private Methods
	}

}
