/*
 * Defines the plate data shapes that XmlSerializer attributes describe. PlateData is a flat bag of
 * tray, unit, size, volume and kind flags for one plate. PlateInfoList carries an array of
 * PlateInfo records, and each PlateInfo keeps its values as an array of name/value items. The
 * attributes mark child elements unqualified, so they carry no namespace, and the array properties
 * serialize as repeated sibling elements rather than inside a wrapper. PlateInfo.Clone gives a new
 * array that still points to the same items.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using IAgtVoyNameValueItem = Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo.ITallalorVoyNameValueItem;
using AgtVoyPlateInfoItem = Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo.TallalorVoyPlateInfoItem;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
	/// <summary>
	///Data class
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
   public class PlateData : IPlateData
   {
		/// <summary>
		/// Numeric fields start at 0.0 and flags at false. Counts such as rows and columns are held
		/// as double, so 8 rows reads back as 8.0.
		/// </summary>
		private double dTray = 0.0;
		private double dUnit = 0.0;
		private string sUnitID = string.Empty;
		private double dNumRows = 0.0;
		private double dNumCols = 0.0;
		private double dVolume = 0.0;
		private bool bIsWellPlate = false;
        private bool bIsTELBEZOPlate = false;
        private bool bIsALSPlate = false;
		private bool bIsVial = false;
		private string sTrayType = string.Empty;
		/// <summary>
		/// The only string field with no initializer, so Stack reads null until set, while the
		/// other strings read empty.
		/// </summary>
		private string sStack;
		private string sPlate = string.Empty;
		private string sTrayName = string.Empty;

        #region CTOR
		// Constructor	
		public PlateData()
        {      
        }
		#endregion

		#region Properties

		/// <summary>
		/// Tray
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double Tray
		{
			// Like every property in this class, the setter stores the value as given, with no
			// range or null check.
			set { this.dTray = value; }
			get { return this.dTray; }
		}
		/// <summary>
		/// Unit
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double Unit
		{
			set { this.dUnit = value; }
			get { return this.dUnit; }
		}
		/// <summary>
		/// UnitID
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string UnitID
		{
			set { this.sUnitID = value; }
			get { return this.sUnitID; }
		}
		/// <summary>
		/// NumRows
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double NumRows
		{
			set { this.dNumRows = value; }
			get { return this.dNumRows; }
		}
		/// <summary>
		/// NumCols
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double NumCols
		{
			set { this.dNumCols = value; }
			get { return this.dNumCols; }
		}
		/// <summary>
		/// Volume
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public double Volume
		{
			set { this.dVolume = value; }
			get { return this.dVolume; }
		}
		/// <summary>
		/// IsWellPlate
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool IsWellPlate
		{
			set { this.bIsWellPlate = value; }
			get { return this.bIsWellPlate; }
		}
        /// <summary>
        /// IsTELBEZOPlate
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IsTELBEZOPlate
        {
            set { this.bIsTELBEZOPlate = value; }
            get { return this.bIsTELBEZOPlate; }
        }
        /// <summary>
        /// IsALSPlate.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IsALSPlate
        {
            set { this.bIsALSPlate = value; }
            get { return this.bIsALSPlate; }
        }
        /// <summary>
        /// TrayType
        /// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string TrayType
		{
			set { this.sTrayType = value; }
			get { return this.sTrayType; }
		}
		/// <summary>
		/// Stack
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Stack
		{
			set { this.sStack = value; }
			get { return this.sStack; }
		}
		/// <summary>
		/// Plate
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Plate
		{
			set { this.sPlate = value; }
			get { return this.sPlate; }
		}
		/// <summary>
		/// TrayName
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string TrayName
		{
			set { this.sTrayName = value; }
			get { return this.sTrayName; }
		}

		/// <summary>
		/// IsVial
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool IsVial
		{
			set { this.bIsVial = value; }
			get { return this.bIsVial; }
		}
		#endregion
   }
	/// <summary>
	/// Data class : PlateInfo 
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.GuidAttribute("5C244301-0C90-4231-A201-2C4292D59437")]
	public class PlateInfoList
	{
		#region members
		/// <summary>
		/// Null until Items is set. Because Items carries XmlElement rather than XmlArray, each
		/// entry is written as its own PlateInfo element straight under the PlateInfoList root.
		/// </summary>
		private PlateInfo[] m_itemsField;
		#endregion

		#region Properties
		/// <summary>
		/// Items
		/// </summary>
		[System.Xml.Serialization.XmlElement("PlateInfo", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public PlateInfo[] Items
		{
			get { return this.m_itemsField; }
			set { this.m_itemsField = value; }
		}
        #endregion

	}
	/// <summary>
    /// Class to hold the plate information
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.GuidAttribute("D4C9EA03-CCA8-4f5c-B84B-022C01542AF0")]
    public class PlateInfo : System.ICloneable
    {
        #region members
        /// <summary>
        /// Null until Fields is set. Clone reads its Length, so Fields must be assigned before
        /// Clone is called.
        /// </summary>
        private IAgtVoyNameValueItem[] m_fieldField;
        #endregion

        #region Properties

        /// <summary>
        /// Fields
        /// </summary>
        [System.Xml.Serialization.XmlElement("Field", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IAgtVoyNameValueItem[] Fields
        {
            get { return this.m_fieldField; }
            set { this.m_fieldField = value; }
        }
        #endregion

        #region ICloneable members
        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            PlateInfo plateInfo = new PlateInfo();
            // The new array's runtime type is AgtVoyPlateInfoItem[] though it is typed as the
            // interface. By array covariance, storing an item of another class that implements the
            // interface throws ArrayTypeMismatchException in the loop.
            IAgtVoyNameValueItem[] fields = new AgtVoyPlateInfoItem[m_fieldField.Length];
            // The bound reads Fields, which returns the same array as m_fieldField, so it matches
            // the new array's length. An empty array yields a clone with an empty array.
            for (int i = 0; i < this.Fields.Length; i++)
            {
                // Copies the reference only: the clone and the original share each item, so a
                // value changed on an item shows through both, while replacing a slot in one array
                // leaves the other as it was.
                fields[i] = this.Fields[i];
            }
            plateInfo.Fields = fields;
            // Returned as object, as ICloneable requires, so callers cast it back to PlateInfo.
            return plateInfo;
        }
        #endregion
    }
}
