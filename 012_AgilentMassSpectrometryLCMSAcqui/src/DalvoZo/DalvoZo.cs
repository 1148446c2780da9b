/*
 * Declares two COM-visible interfaces: one for a single item holding name, display name, value and
 * value type strings, and one for a store that groups such items, loads or emits them as an XML
 * string, looks them up by group and name, enumerates groups and names, and takes a schema path.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo
{
    /// <summary>
    /// The fixed Guid attributes are the interface identities COM clients bind to, so changing them
    /// breaks existing clients.
    /// </summary>
    [ComVisible(true)]
	[Guid("C8427C7A-353C-4e88-8265-E07DE641D0F6")]
	public interface ITallalorVoyNameValueItem
	{
		string Name{get;set;}
		string DisplayName{get;set;}
		string Value{get;set;}
		string ValueType{get;set;}
	}

    [ComVisible(true)]
	[Guid("A33AB0D2-67E3-4fa3-AEBA-700CF392CE16")]
	public interface IDalvoZo
	{
		void ClearNameValueItem();
		void SetNameValueXMLString(string nameValueXMLString);
		void GetNameValueXMLString(out string nameValueXMLString);
		void AddNameValueItem(string groupName, ITallalorVoyNameValueItem nameValueItem);
		void GetNameValueItems(string groupName, string[] names, out ITallalorVoyNameValueItem[] nameValueItems);
		void GetNameValueItem(string groupName, string name, out ITallalorVoyNameValueItem nameValueItem);
		void GroupEnumerator(out string[] groups);
		void NameEnumerator(string groupName, out string[] names);
		void SetSchemaPath(string schemaPath);
	}
}
