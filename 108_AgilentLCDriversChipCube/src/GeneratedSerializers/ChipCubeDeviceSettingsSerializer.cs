/*
 * Converts ChipCubeDeviceSettings objects to and from XML whose root element is
 * ChipCubeDeviceSettings in the empty namespace. Serialization runs from the outer serializer's
 * Serialize into the writer class, which emits the root element and then calls one helper per
 * nested element or enum. Deserialization runs from Deserialize into the reader class, which fills
 * a fresh object from child elements. Child elements may come in any order, and each may appear
 * only once. Element and namespace names are interned once in InitIDs so that the reader can match
 * them by reference. XmlSerializerContract exposes the same pieces through a type-keyed lookup.
 */
namespace GeneratedSerializers
{
	public static class ChipCubeDeviceSettingsSerializer
	{
		/// <summary>
		/// Returns a new serializer instance on every call; the caller may keep and reuse it for
		/// both Serialize and Deserialize.
		/// </summary>
		public static System.Xml.Serialization.XmlSerializer Create ()
		{
			return new global::GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.ChipCubeDeviceSettingsSerializer ();
		}

		private static  class Content
		{
			/// <summary>
			/// Emits the XML. Each Write helper takes the element name n and namespace ns from its
			/// caller, so the same helper could write the value under any element name.
			/// </summary>
			public class XmlSerializationWriterChipCubeDeviceSettings : System.Xml.Serialization.XmlSerializationWriter
			{
				
				/// <summary>
				/// A null input still produces a document, consisting of a single empty
				/// ChipCubeDeviceSettings element. Reading that output back yields a new instance
				/// with default property values rather than null.
				/// </summary>
				public void Write9_ChipCubeDeviceSettings (object o)
				{
					WriteStartDocument ();
					if (o == null) {
						WriteEmptyTag (@"ChipCubeDeviceSettings", @"");
						return;
					}
					// Marks the next element as the document's top-level element, so namespace
					// declarations are written on it.
					TopLevelElement ();
					// isNullable is false and needType is false, so a null cannot reach this call,
					// and a subclass of ChipCubeDeviceSettings is rejected rather than written
					// with an xsi:type.
					Write8_ChipCubeDeviceSettings (@"ChipCubeDeviceSettings", @"", ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)o), false, false);
				}

				private void Write8_ChipCubeDeviceSettings (string n, string ns, Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings o, bool isNullable, bool needType)
				{
					// With isNullable false, a null object writes nothing at all, so the element
					// is simply omitted.
					if ((object)o == null)
					{
						if (isNullable) WriteNullTagLiteral(n, ns);
						return;
					}
					if (!needType)
					{
						System.Type t = o.GetType();
						// This is an exact type match: a derived instance throws here instead of
						// being written with only the base fields.
						if (!(t == typeof(Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings))) throw CreateUnknownTypeException(o);
					}

					WriteStartElement(n, ns, o, false, null);
					if (needType) WriteXsiType(null, @"");
					// Child elements are written in a fixed order: AutomaticTurnOn,
					// AtPowerOn_TurnOnUVLamp, Output1, LampType, TemperatureControlOn, LampTag,
					// CellTag. A null AutomaticTurnOn leaves that element out, because isNullable
					// is false.
					Write2_AutomaticTurnOnType(@"AutomaticTurnOn", @"", ((global::Agilent.LCDrivers.LCBaseBO.Serializer.AutomaticTurnOnType)o.@AutomaticTurnOn), false, false);
					// Booleans are written as the XML Schema literals "true" or "false". They are
					// written raw because these literals need no escaping.
					WriteElementStringRaw(@"AtPowerOn_TurnOnUVLamp", @"", System.Xml.XmlConvert.ToString((bool)(((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)o).@AtPowerOn_TurnOnUVLamp)));
					// The enum helpers return the XML text for the value. WriteElementString then
					// escapes and wraps it.
					WriteElementString (@"Output1", @"", Write4_AnalogOutputRangeEnum(((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)o).@Output1));
					WriteElementString (@"LampType", @"", Write5_ChipCubeLampTypeEnum(((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)o).@LampType));
					WriteElementStringRaw(@"TemperatureControlOn", @"", System.Xml.XmlConvert.ToString((bool)(((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)o).@TemperatureControlOn)));
					WriteElementString (@"LampTag", @"", Write6_ChipCubeLampTagEnum(((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)o).@LampTag));
					WriteElementString (@"CellTag", @"", Write7_ChipCubeCellTagEnum(((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)o).@CellTag));
					WriteEndElement(o);
				}

				/// <summary>
				/// Maps each named member to the text of the same name. Any other numeric value,
				/// such as (ChipCubeCellTagEnum)5, throws with the number rendered in invariant
				/// culture, "5" in that case.
				/// </summary>
				private string Write7_ChipCubeCellTagEnum (global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCellTagEnum v)
				{
					string s = null;
					switch (v) {
						case global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCellTagEnum.AlwaysUseCell: s = @"AlwaysUseCell"; break;
						case global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCellTagEnum.OnlyUseTaggedCell: s = @"OnlyUseTaggedCell"; break;
						default: throw CreateInvalidEnumValueException(((long)v).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCellTagEnum");
					}
					return s;
				}
				
				/// <summary>
				/// The three accepted members round-trip as their own names.
				/// Read6_ChipCubeLampTagEnum must accept the same strings as written here, so any
				/// new member has to be added to both switches.
				/// </summary>
				private string Write6_ChipCubeLampTagEnum (global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum v)
				{
					string s = null;
					switch (v) {
						case global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum.AlwaysUseLampAndTreatAsDadLamp: s = @"AlwaysUseLampAndTreatAsDadLamp"; break;
						case global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum.AlwaysUseLampAndTreatAsChipCubeLamp: s = @"AlwaysUseLampAndTreatAsChipCubeLamp"; break;
						case global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum.OnlyUseTaggedLamp: s = @"OnlyUseTaggedLamp"; break;
						default: throw CreateInvalidEnumValueException(((long)v).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum");
					}
					return s;
				}
				
				/// <summary>
				/// The member identifiers differ from the XML text: G131460100 is written as
				/// "G1314-60100" and Item21400590 as "2140-0590", because the XML forms contain a
				/// hyphen or begin with a digit, which a C# identifier cannot.
				/// </summary>
				private string Write5_ChipCubeLampTypeEnum (global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTypeEnum v)
				{
					string s = null;
					switch (v) {
						case global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTypeEnum.G131460100: s = @"G1314-60100"; break;
						case global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTypeEnum.Item21400590: s = @"2140-0590"; break;
						default: throw CreateInvalidEnumValueException(((long)v).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTypeEnum");
					}
					return s;
				}
				
				/// <summary>
				/// The _100mV and _1V members are written without their leading underscore, as
				/// "100mV" and "1V", since an identifier cannot start with a digit.
				/// </summary>
				private string Write4_AnalogOutputRangeEnum (global::Agilent.LCDrivers.LCBaseBO.Serializer.AnalogOutputRangeEnum v)
				{
					string s = null;
					switch (v) {
						case global::Agilent.LCDrivers.LCBaseBO.Serializer.AnalogOutputRangeEnum.@_100mV: s = @"100mV"; break;
						case global::Agilent.LCDrivers.LCBaseBO.Serializer.AnalogOutputRangeEnum.@_1V: s = @"1V"; break;
						default: throw CreateInvalidEnumValueException(((long)v).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.AnalogOutputRangeEnum");
					}
					return s;
				}
				/// <summary>
				/// Writes the AutomaticTurnOn element with two children, TurnOn and DateTime,
				/// applying the same null and exact-type rules as Write8_ChipCubeDeviceSettings.
				/// </summary>
				private void Write2_AutomaticTurnOnType(string n, string ns, Agilent.LCDrivers.LCBaseBO.Serializer.AutomaticTurnOnType o, bool isNullable, bool needType)
				{
					if ((object)o == null)
					{
						if (isNullable) WriteNullTagLiteral(n, ns);
						return;
					}
					if (!needType)
					{
						System.Type t = o.GetType();
						if (!(t == typeof(Agilent.LCDrivers.LCBaseBO.Serializer.AutomaticTurnOnType))) throw CreateUnknownTypeException(o);
					}

					WriteStartElement(n, ns, o, false, null);
					if (needType) WriteXsiType(@"AutomaticTurnOnType", @"");
					WriteElementStringRaw(@"TurnOn", @"", System.Xml.XmlConvert.ToString((bool)(((global::Agilent.LCDrivers.LCBaseBO.Serializer.AutomaticTurnOnType)o).@TurnOn)));
					// FromDateTime formats the value as an XML Schema dateTime string, which
					// ToDateTime in the reader parses back.
					WriteElementStringRaw(@"DateTime", @"", FromDateTime(((global::Agilent.LCDrivers.LCBaseBO.Serializer.AutomaticTurnOnType)o).@DateTime));
					WriteEndElement(o);
				}

				/// <summary>
				/// No reference or id callbacks are needed, because every value here is written
				/// inline.
				/// </summary>
				protected override void InitCallbacks ()
				{
				}
			}
			
			/// <summary>
			/// Parses the XML. It compares names with ==, which works only because the id fields
			/// hold strings interned in the reader's NameTable, so equal names are the same object.
			/// </summary>
			public class XmlSerializationReaderChipCubeDeviceSettings : System.Xml.Serialization.XmlSerializationReader
			{
				/// <summary>
				/// When the reader is positioned on a non-element node, the node is passed to
				/// UnknownNode and null is returned. A root element with any other name or a
				/// non-empty namespace throws instead.
				/// </summary>
				public object Read9_ChipCubeDeviceSettings()
				{
					object o = null;
					Reader.MoveToContent();
					if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
					if (((object) Reader.LocalName == (object)id1_ChipCubeDeviceSettings) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
						o = Read8_ChipCubeDeviceSettings(false, true);
					}
					else {
						throw CreateUnknownNodeException();
					}
					}
					else {
						UnknownNode(null, @":ChipCubeDeviceSettings");
					}
					return (object)o;
				}

				private Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings Read8_ChipCubeDeviceSettings(bool isNullable, bool checkType)
				{
					// The xsi:type is read before any attributes are walked, so that an unexpected
					// type can be rejected before an object is built.
					System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = ReadNull();

					if (checkType) 
					{
					// The type is anonymous, so an xsi:type is accepted only if it is absent or
					// has both an empty name and an empty namespace (id2_Item is ""). Any other
					// xsi:type throws.
					if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id2_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
					{}
					else
						throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
					}
					// isNullable is false on the only call, so isNull stays false and an xsi:nil
					// element still produces an object.
					if (isNull) return null;
					Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings o;
					o = new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings();
					// There is one flag per child element, indexed in the order the writer emits
					// them. A set flag makes a second occurrence of that element fall through to
					// UnknownNode instead of overwriting the first value.
					bool[] paramsRead = new bool[7];
					// Attributes on the element are not mapped to any property. Apart from
					// namespace declarations, each one is handed to UnknownNode.
					while (Reader.MoveToNextAttribute()) {
						if (!IsXmlnsAttribute(Reader.Name)) {
							UnknownNode((object)o);
						}
					}
					Reader.MoveToElement();
					// A self-closing <ChipCubeDeviceSettings/> yields an object whose properties
					// all keep their constructor defaults.
					if (Reader.IsEmptyElement) { Reader.Skip(); return o; }
					Reader.ReadStartElement();
					Reader.MoveToContent();
					int whileIterations0 = 0;
					// ReaderCount is captured here so that CheckReaderCount can detect a pass of
					// the loop that consumed nothing and stop rather than loop forever.
					int readerCount0 = ReaderCount;
					while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
						if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
							// Matching does not depend on position, so <CellTag> before <Output1>
							// is accepted. A child element that is missing leaves its property at
							// its default value.
							if (!paramsRead[0] && ((object) Reader.LocalName == (object)id3_AutomaticTurnOn) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								o.@AutomaticTurnOn = Read2_AutomaticTurnOnType(false, true);
								paramsRead[0] = true;
							}
							else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id4_AtPowerOn_TurnOnUVLamp) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								{
									// XmlConvert.ToBoolean accepts "true", "false", "1" and "0",
									// trimming surrounding whitespace. Other text, such as "yes",
									// throws a FormatException.
									o.@AtPowerOn_TurnOnUVLamp = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
								}
								paramsRead[1] = true;
							}
							else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id5_Output1) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								{
									o.@Output1 = Read4_AnalogOutputRangeEnum(Reader.ReadElementString());
								}
								paramsRead[2] = true;
							}
							else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id6_LampType) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								{
									o.@LampType = Read5_ChipCubeLampTypeEnum(Reader.ReadElementString());
								}
								paramsRead[3] = true;
							}
							else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id7_TemperatureControlOn) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								{
									o.@TemperatureControlOn = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
								}
								paramsRead[4] = true;
							}
							else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id8_LampTag) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								{
									o.@LampTag = Read6_ChipCubeLampTagEnum(Reader.ReadElementString());
								}
								paramsRead[5] = true;
							}
							else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id9_CellTag) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								{
									o.@CellTag = Read7_ChipCubeCellTagEnum(Reader.ReadElementString());
								}
								paramsRead[6] = true;
							}
							else {
								// Unrecognised or repeated elements go to UnknownNode along with
								// the list of expected names. UnknownNode skips the node, and the
								// loop continues with the next one.
								UnknownNode((object)o, @":AutomaticTurnOn, :AtPowerOn_TurnOnUVLamp, :Output1, :LampType, :TemperatureControlOn, :LampTag, :CellTag");
							}
						}
						else {
							UnknownNode((object)o, @":AutomaticTurnOn, :AtPowerOn_TurnOnUVLamp, :Output1, :LampType, :TemperatureControlOn, :LampTag, :CellTag");
						}
						// MoveToContent skips whitespace and comments so that the loop condition
						// sees the next element or end tag.
						Reader.MoveToContent();
						CheckReaderCount(ref whileIterations0, ref readerCount0);
					}
					// This consumes the closing tag, leaving the reader after this element for the
					// caller.
					ReadEndElement();
					return o;
				}

				/// <summary>
				/// Matching is exact and case-sensitive, so "alwaysusecell" throws via
				/// CreateUnknownConstantException.
				/// </summary>
				private Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCellTagEnum Read7_ChipCubeCellTagEnum (string s) {
					switch (s) {
						case @"AlwaysUseCell": return global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCellTagEnum.AlwaysUseCell;
						case @"OnlyUseTaggedCell": return global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCellTagEnum.OnlyUseTaggedCell;
						default: throw CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCellTagEnum));
					}
				}
				
				private Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum Read6_ChipCubeLampTagEnum (string s) {
					switch (s) {
						case @"AlwaysUseLampAndTreatAsDadLamp": return global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum.AlwaysUseLampAndTreatAsDadLamp;
						case @"AlwaysUseLampAndTreatAsChipCubeLamp": return global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum.AlwaysUseLampAndTreatAsChipCubeLamp;
						case @"OnlyUseTaggedLamp": return global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum.OnlyUseTaggedLamp;
						default: throw CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTagEnum));
					}
				}
				
				/// <summary>
				/// This reverses Write5_ChipCubeLampTypeEnum: "G1314-60100" maps back to
				/// G131460100. Any other text throws.
				/// </summary>
				private Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTypeEnum Read5_ChipCubeLampTypeEnum (string s) {
					switch (s) {
						case @"G1314-60100": return global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTypeEnum.G131460100;
						case @"2140-0590": return global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTypeEnum.Item21400590;
						default: throw CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeLampTypeEnum));
					}
				}
				
				/// <summary>
				/// "100mV" maps to _100mV and "1V" maps to _1V. Any other spelling, such as "1 V",
				/// throws.
				/// </summary>
				private Agilent.LCDrivers.LCBaseBO.Serializer.AnalogOutputRangeEnum Read4_AnalogOutputRangeEnum (string s) {
					switch (s) {
						case @"100mV": return global::Agilent.LCDrivers.LCBaseBO.Serializer.AnalogOutputRangeEnum.@_100mV;
						case @"1V": return global::Agilent.LCDrivers.LCBaseBO.Serializer.AnalogOutputRangeEnum.@_1V;
						default: throw CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.AnalogOutputRangeEnum));
					}
				}
				/// <summary>
				/// Builds the nested AutomaticTurnOn value with the same steps as
				/// Read8_ChipCubeDeviceSettings, using two children and its own loop counters.
				/// </summary>
				private Agilent.LCDrivers.LCBaseBO.Serializer.AutomaticTurnOnType Read2_AutomaticTurnOnType(bool isNullable, bool checkType)
				{
					System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
					bool isNull = false;
					if (isNullable) isNull = ReadNull();

					if (checkType) 
					{
					// Unlike the root type, this named type also accepts
					// xsi:type="AutomaticTurnOnType" in the empty namespace.
					if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id10_AutomaticTurnOnType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
					{}
					else
						throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
					}
					if (isNull) return null;
					Agilent.LCDrivers.LCBaseBO.Serializer.AutomaticTurnOnType o;
					o = new Agilent.LCDrivers.LCBaseBO.Serializer.AutomaticTurnOnType();
					// Index 0 tracks TurnOn and index 1 tracks DateTime.
					bool[] paramsRead = new bool[2];
					while (Reader.MoveToNextAttribute()) {
						if (!IsXmlnsAttribute(Reader.Name)) {
							UnknownNode((object)o);
						}
					}
					Reader.MoveToElement();
					if (Reader.IsEmptyElement) { Reader.Skip(); return o; }
					Reader.ReadStartElement();
					Reader.MoveToContent();
					int whileIterations1 = 0;
					int readerCount1 = ReaderCount;
					while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
						if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
							if (!paramsRead[0] && ((object) Reader.LocalName == (object)id11_TurnOn) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								{
									o.@TurnOn = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
								}
								paramsRead[0] = true;
							}
							else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id12_DateTime) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
								{
									// ToDateTime parses the XML Schema dateTime text written by
									// FromDateTime. Text that is not in that form throws.
									o.@DateTime = ToDateTime(Reader.ReadElementString());
								}
								paramsRead[1] = true;
							}
							else {
								UnknownNode((object)o, @":TurnOn, :DateTime");
							}
						}
						else {
							UnknownNode((object)o, @":TurnOn, :DateTime");
						}
						Reader.MoveToContent();
						CheckReaderCount(ref whileIterations1, ref readerCount1);
					}
					ReadEndElement();
					return o;
				}

				protected override void InitCallbacks ()
				{
				}
				
				/// <summary>
				/// The base reader calls this before any Read method runs. Each Add returns the
				/// table's shared instance of the string, and the == comparisons above rely on
				/// that.
				/// </summary>
				protected override void InitIDs ()
				{
					id9_CellTag = Reader.NameTable.Add(@"CellTag");
					id6_LampType = Reader.NameTable.Add(@"LampType");
					id1_ChipCubeDeviceSettings = Reader.NameTable.Add(@"ChipCubeDeviceSettings");
					id11_TurnOn = Reader.NameTable.Add(@"TurnOn");
					id7_TemperatureControlOn = Reader.NameTable.Add(@"TemperatureControlOn");
					id12_DateTime = Reader.NameTable.Add(@"DateTime");
					id3_AutomaticTurnOn = Reader.NameTable.Add(@"AutomaticTurnOn");
					id10_AutomaticTurnOnType = Reader.NameTable.Add(@"AutomaticTurnOnType");
					id5_Output1 = Reader.NameTable.Add(@"Output1");
					// The empty string serves as the namespace for every element and as the name
					// part of the anonymous xsi:type check.
					id2_Item = Reader.NameTable.Add(@"");
					id8_LampTag = Reader.NameTable.Add(@"LampTag");
					id4_AtPowerOn_TurnOnUVLamp = Reader.NameTable.Add(@"AtPowerOn_TurnOnUVLamp");
				}
				private string id9_CellTag;
				private string id6_LampType;
				private string id1_ChipCubeDeviceSettings;
				private string id11_TurnOn;
				private string id7_TemperatureControlOn;
				private string id12_DateTime;
				private string id3_AutomaticTurnOn;
				private string id10_AutomaticTurnOnType;
				private string id5_Output1;
				private string id2_Item;
				private string id8_LampTag;
				private string id4_AtPowerOn_TurnOnUVLamp;
			}
			
			/// <summary>
			/// Ties the XmlSerializer base class to this file's reader and writer, so Serialize and
			/// Deserialize receive these concrete types.
			/// </summary>
			public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
				protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
					return new GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.XmlSerializationReaderChipCubeDeviceSettings();
				}
				protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
					return new GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.XmlSerializationWriterChipCubeDeviceSettings();
				}
			}
			
			public sealed class ChipCubeDeviceSettingsSerializer : GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.XmlSerializer1 {

				/// <summary>
				/// Only checks that the current element is ChipCubeDeviceSettings in the empty
				/// namespace. The element's contents are not validated here.
				/// </summary>
				public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
					return xmlReader.IsStartElement(@"ChipCubeDeviceSettings", @"");
				}

				/// <summary>
				/// The cast assumes the writer came from CreateWriter above. The base class
				/// supplies it that way.
				/// </summary>
				protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
					((GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.XmlSerializationWriterChipCubeDeviceSettings)writer).Write9_ChipCubeDeviceSettings(objectToSerialize);
				}

				protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
					return ((GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.XmlSerializationReaderChipCubeDeviceSettings)reader).Read9_ChipCubeDeviceSettings();
				}
			}

			/// <summary>
			/// Presents the same reader, writer and serializer through the type-keyed lookup tables
			/// used by the XmlSerializerImplementation base.
			/// </summary>
			public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
				private System.Collections.Hashtable readMethods;
				private System.Collections.Hashtable writeMethods;
				private System.Collections.Hashtable typedSerializers;

				/// <summary>
				/// Each get returns a new reader. Writer does the same for writers, so no parsing
				/// state is shared between uses.
				/// </summary>
				public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.XmlSerializationReaderChipCubeDeviceSettings(); } }
				public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.XmlSerializationWriterChipCubeDeviceSettings(); } }
				/// <summary>
				/// The key string identifies ChipCubeDeviceSettings, and its value is the name of
				/// the top-level read method for that type.
				/// </summary>
				public override System.Collections.Hashtable ReadMethods { get {
					if (readMethods == null) {
						System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
						_tmp[@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings:::False:"] = @"Read9_ChipCubeDeviceSettings";
						// The table is filled completely before it is stored, so a caller never
						// sees a partly filled table.
						if (readMethods == null) readMethods = _tmp;
					}
					return readMethods;
				} }
				
				public override System.Collections.Hashtable WriteMethods { get {
					if (writeMethods == null) {
						System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
						_tmp[@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings:::False:"] = @"Write9_ChipCubeDeviceSettings";
						if (writeMethods == null) writeMethods = _tmp;
					}
					return writeMethods;
				} }
				
				public override System.Collections.Hashtable TypedSerializers { get {
					if (typedSerializers == null) {
						System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
						// Add is used here, rather than the indexer, so a duplicate key would
						// throw. There is only one key, so none arises.
						_tmp.Add(@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings:::False:", new GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.ChipCubeDeviceSettingsSerializer());
						if (typedSerializers == null) typedSerializers = _tmp;
					}
					return typedSerializers;
				} }
				
				public override System.Boolean CanSerialize(System.Type type) {
					if (type == typeof(Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)) return true;
					return false;
				}

				/// <summary>
				/// Returns null for any type other than ChipCubeDeviceSettings, matching
				/// CanSerialize.
				/// </summary>
				public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
					if (type == typeof(Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceSettings)) return new GeneratedSerializers.ChipCubeDeviceSettingsSerializer.Content.ChipCubeDeviceSettingsSerializer();
					return null;
				}
			}
		}
	}
}
