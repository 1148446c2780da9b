/*
 * Turns a capabilities object graph rooted at LCCapabilitiesBaseType into XML and back through the
 * System.Xml.Serialization extension points. Create returns LCCapabilitiesBaseTypeSerializer,
 * whose base supplies a fresh writer or reader per call; Serialize enters the writer at Write22
 * and Deserialize enters the reader at Read22. Each typed Write method emits one element and calls
 * the Write methods of its members, mirrored by a Read method, so a member added to a data type
 * needs edits on both sides and in InitIDs. Subclasses are chosen by exact runtime type when
 * writing and by xsi:type when reading. XmlSerializerContract exposes the same pieces through
 * tables keyed by type name.
 */
#pragma warning disable 1591

namespace GeneratedSerializers {
    
    
    /// <summary>
    ///Serializer registration sealed class
    ///</summary>
    public static class ChipCubeDeviceCapabilitiesSerializer {
        /// <summary>
        /// Builds a new LCCapabilitiesBaseTypeSerializer on every call instead of handing out a
        /// shared one, so each caller owns its instance. The result handles one root type only: a
        /// document whose root element is LCCapabilitiesBaseType deserializes, while any other root
        /// makes CanDeserialize return false and Deserialize throw from Read22. Serializing an
        /// object whose runtime type is a subclass of LCCapabilitiesBaseType fails in Write21,
        /// because the root path does no subclass forwarding.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Create() {
            return new Content.LCCapabilitiesBaseTypeSerializer();
        }
        
        /// <summary>
        /// Groups the serializer, writer, reader and contract classes. Because Content is private,
        /// code outside ChipCubeDeviceCapabilitiesSerializer reaches them only through the
        /// XmlSerializer that Create returns, typed as the framework base class, so the Write and
        /// Read entry points below are not called directly from elsewhere.
        /// </summary>
        private static class Content {
        
        /// <summary>
        /// Binds the serializer to this file's writer and reader. The XmlSerializer base class
        /// calls CreateWriter or CreateReader once for each public Serialize or Deserialize call,
        /// then hands that instance to the protected overrides in LCCapabilitiesBaseTypeSerializer,
        /// so no writer or reader state is shared between two operations.
        /// </summary>
        public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
            /// <summary>
            /// Called by the XmlSerializer base for each Deserialize; the reader returned here is
            /// then initialised with the caller's XmlReader, and that initialisation runs InitIDs,
            /// which fills the name atoms before Read22 looks at a single node.
            /// </summary>
            protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
                return new Content.XmlSerializationReaderLCCapabilitiesBaseType();
            }
            /// <summary>
            /// Called by the XmlSerializer base for each Serialize; the returned writer is attached
            /// to the caller's XmlWriter before the protected Serialize override below receives it
            /// and casts it back to this concrete type.
            /// </summary>
            protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
                // A new writer per call gives each Serialize its own instance, so the set of
                // objects in progress that TopLevelElement resets and WriteStartElement fills
                // starts empty for every document and cannot carry entries over from an earlier
                // call that failed midway.
                return new Content.XmlSerializationWriterLCCapabilitiesBaseType();
            }
        }
        
        /// <summary>
        /// Concrete serializer for the LCCapabilitiesBaseType root. It holds no fields of its own;
        /// the state for one operation lives in the writer or reader that XmlSerializer1 creates,
        /// and the overrides below only cast that object and call its entry method.
        /// </summary>
        public sealed class LCCapabilitiesBaseTypeSerializer : XmlSerializer1 {
            /// <summary>
            /// Lets callers test a reader before deserializing. IsStartElement moves past
            /// whitespace and comments, so the reader may advance as a side effect, and reports
            /// whether the next start tag has this local name and the same namespace that Write22
            /// emits. A document rooted at DeviceUnits, for example, yields false here, while
            /// passing it straight to Deserialize would throw from Read22.
            /// </summary>
            public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
                return xmlReader.IsStartElement(@"LCCapabilitiesBaseType", @"");
            }
            
            /// <summary>
            /// The cast assumes the writer came from CreateWriter in XmlSerializer1, which the base
            /// class ensures for public Serialize calls; any other XmlSerializationWriter subclass
            /// would raise InvalidCastException here before anything is written.
            /// </summary>
            protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
                ((Content.XmlSerializationWriterLCCapabilitiesBaseType)writer).Write22_LCCapabilitiesBaseType(objectToSerialize);
            }
            
            /// <summary>
            /// Returns whatever Read22 returns: null when the root carries xsi:nil or when no
            /// element is found, otherwise a populated LCCapabilitiesBaseType. The cast relies on
            /// CreateReader in XmlSerializer1 in the same way Serialize relies on CreateWriter.
            /// </summary>
            protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
                return ((Content.XmlSerializationReaderLCCapabilitiesBaseType)reader).Read22_LCCapabilitiesBaseType();
            }
        }
        
        /// <summary>
        /// Writes the graph as literal XML. Each typed Write method follows one scheme: a null
        /// object produces an xsi:nil element only when isNullable is set and nothing otherwise;
        /// with needType false the runtime type must equal the declared type exactly, or a known
        /// subclass is forwarded to its own method with needType true; then come the start tag, an
        /// xsi:type attribute when needType is set, the members in a fixed order and the end tag.
        /// The Read methods accept members in any order, so this order fixes only the shape of the
        /// output.
        /// </summary>
        public class XmlSerializationWriterLCCapabilitiesBaseType : System.Xml.Serialization.XmlSerializationWriter {
            
            /// <summary>
            /// Entry point used by Serialize. It receives the root as object so the serializer can
            /// pass it through untyped; the cast to LCCapabilitiesBaseType happens only after the
            /// null check, so a null root never reaches the typed writer.
            /// </summary>
            public void Write22_LCCapabilitiesBaseType(object o) {
                // Writes the XML declaration only when the underlying XmlWriter has written
                // nothing yet, so calling Serialize on a writer already in the middle of a
                // document adds no second declaration.
                this.WriteStartDocument();
                // A null root still yields a well-formed document: a single LCCapabilitiesBaseType
                // element marked xsi:nil, which Read22 turns back into null because it reads the
                // root with isNullable true.
                if (o == null) {
                    // WriteNullTagLiteral writes an empty element with xsi:nil set to true; the
                    // return right after it keeps TopLevelElement and Write21 from running for a
                    // null root.
                    this.WriteNullTagLiteral(@"LCCapabilitiesBaseType", @"");
                    return;
                }
                // Resets the set of objects currently being written. WriteStartElement adds each
                // object it opens to this set and WriteEndElement(o) removes it again, so an
                // object that appeared inside itself would raise a circular-reference exception
                // instead of recursing without end.
                this.TopLevelElement();
                // Writes the root with isNullable true and needType false, so the root must be
                // exactly LCCapabilitiesBaseType: a subclass instance throws from
                // CreateUnknownTypeException in Write21, because the root path has no xsi:type
                // dispatch.
                this.Write21_LCCapabilitiesBaseType(@"LCCapabilitiesBaseType", @"", ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType)o), true, false);
            }
            
            /// <summary>
            /// Writes one LCCapabilitiesBaseType element: the schemaVersion attribute, then every
            /// DeviceCapability, the optional DeviceUnits and every EMFEvents value. schemaVersion,
            /// DeviceCapability and DeviceUnits are declared on the base class
            /// CapabilitiesBaseType, hence the casts, while EMFEvents is read from the root type
            /// itself.
            /// </summary>
            private void Write21_LCCapabilitiesBaseType(string n, string ns, global::Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType o, bool isNullable, bool needType) {
                // Null handling shared by every typed writer: a caller passing isNullable true
                // gets an xsi:nil element, while all member calls in this writer pass false, so a
                // null member simply leaves no element behind and reads back as whatever the
                // constructor sets.
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                // With needType false the declared and runtime types must match exactly. No
                // subclass of LCCapabilitiesBaseType is recognised here, so unlike Write9 or
                // Write6 any derived instance is rejected rather than forwarded to another writer.
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType))) {
                        // CreateUnknownTypeException builds an InvalidOperationException naming
                        // the unexpected type; it is thrown before this element's start tag, so no
                        // part of the rejected object reaches the output.
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                // Passing o as well as the name registers the object in the in-progress set reset
                // by TopLevelElement; the matching WriteEndElement(o) at the end removes it. The
                // false argument means the element name is not forced to carry a prefix, and the
                // null adds no extra namespace declarations.
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"LCCapabilitiesBaseType", @"");
                // Attributes must precede child elements, so schemaVersion is written straight
                // after the start tag. A null schemaVersion writes no attribute at all, and Read21
                // then leaves the property at whatever the constructor set.
                this.WriteAttribute(@"schemaVersion", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).schemaVersion);
                // Each list item becomes a sibling DeviceCapability element with no wrapping
                // element. Write9 inspects the runtime type of each item, so a list holding a base
                // item and an LCDeviceCapabilityBaseType item writes two DeviceCapability elements
                // of which only the second carries xsi:type. A null list and an empty list produce
                // the same output.
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType> a1= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).DeviceCapability;
                if (a1!= null) {
                    for (int ia = 0; ia < a1.Count; ia++) {
                        // isNullable false means a null entry inside the list is dropped silently,
                        // so a list of three items with one null writes two DeviceCapability
                        // elements and reads back as a two-item list.
                        this.Write9_DeviceCapabilityBaseType(@"DeviceCapability", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)a1[ia]), false, false);
                    }
                }
                // DeviceUnits is written once, between the capability list and the events; if it
                // is null nothing is emitted, and on reading the property stays as the constructor
                // left it.
                this.Write19_DeviceUnitsType(@"DeviceUnits", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).DeviceUnits, false, false);
                // Each integer is formatted with XmlConvert, which ignores the current culture:
                // the list 3, -1 writes two EMFEvents elements holding 3 and -1, one element per
                // value and again with no wrapper. Raw writing skips escaping, which integer text
                // never needs.
                global::System.Collections.Generic.List<System.Int32> a2= o.EMFEvents;
                if (a2!= null) {
                    for (int ib = 0; ib < a2.Count; ib++) {
                        this.WriteElementStringRaw(@"EMFEvents", @"", System.Xml.XmlConvert.ToString(a2[ib]));
                    }
                }
                // Closes the element and removes o from the in-progress set; it must pair with the
                // WriteStartElement call above for the set to stay balanced across sibling
                // objects.
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes DeviceUnits: an optional DefaultUnits dictionary followed by any number of
            /// ModuleUnits dictionaries. Only the exact DeviceUnitsType is accepted, since there is
            /// no subclass forwarding for it.
            /// </summary>
            private void Write19_DeviceUnitsType(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"DeviceUnitsType", @"");
                // DefaultUnits goes through Write17, which expects the exact UnitDictionaryType;
                // assigning a DeviceUnitsTypeModuleUnits instance to DefaultUnits would fail that
                // type check even though the class derives from UnitDictionaryType.
                this.Write17_UnitDictionaryType(@"DefaultUnits", @"", o.DefaultUnits, false, false);
                // ModuleUnits items use the subclass writer Write18 instead; each becomes a
                // ModuleUnits element in list order, and null items are skipped as in the other
                // lists.
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits> a3= o.ModuleUnits;
                if (a3!= null) {
                    for (int ic = 0; ic < a3.Count; ic++) {
                        this.Write18_DeviceUnitsTypeModuleUnits(@"ModuleUnits", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits)a3[ic]), false, false);
                    }
                }
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes one ModuleUnits entry. DeviceUnitsTypeModuleUnits derives from
            /// UnitDictionaryType and nothing beyond the base members is written, so the body
            /// matches Write17: every UnitDefinition followed by ModuleType, read through the
            /// base-class cast.
            /// </summary>
            private void Write18_DeviceUnitsTypeModuleUnits(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(null, @"");
                // UnitDefinition and ModuleType are members of UnitDictionaryType, which is why
                // the object is viewed through that base type; an upcast of a reference cannot
                // fail.
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType> a4= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition;
                if (a4!= null) {
                    for (int id = 0; id < a4.Count; id++) {
                        this.Write16_UnitDefinitionType(@"UnitDefinition", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)a4[id]), false, false);
                    }
                }
                // ModuleType comes after the definitions. A null ModuleType writes nothing, and
                // because WriteElementString escapes its text, characters such as the ampersand or
                // a less-than sign in the value are written as entities and read back unchanged.
                this.WriteElementString(@"ModuleType", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).ModuleType);
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes one unit definition: Type and PropertyName strings, a single BaseUnit
            /// description, and any number of ConversionUnits descriptions, all descriptions
            /// through Write15 so base and conversion units share one layout.
            /// </summary>
            private void Write16_UnitDefinitionType(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"UnitDefinitionType", @"");
                // Type and PropertyName are free text written with escaping; a null value leaves
                // its element out, and Read16 then leaves the property untouched, so null and
                // absent round-trip the same way.
                this.WriteElementString(@"Type", @"", o.Type);
                this.WriteElementString(@"PropertyName", @"", o.PropertyName);
                // BaseUnit and ConversionUnits use the same writer under different element names;
                // only the element name tells Read16 whether a description replaces BaseUnit or is
                // appended to ConversionUnits.
                this.Write15_UnitDescriptionType(@"BaseUnit", @"", o.BaseUnit, false, false);
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType> a5= o.ConversionUnits;
                if (a5!= null) {
                    for (int ie = 0; ie < a5.Count; ie++) {
                        this.Write15_UnitDescriptionType(@"ConversionUnits", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType)a5[ie]), false, false);
                    }
                }
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes one unit description: the Unit enum name followed by three format strings.
            /// Unit is a value type, so it is always written, while each string element disappears
            /// when its value is null.
            /// </summary>
            private void Write15_UnitDescriptionType(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"UnitDescriptionType", @"");
                // Write3_UnitEnum throws for a value outside the listed members, so a numeric
                // value cast to UnitEnum without a name aborts the whole Serialize call rather
                // than writing a number.
                this.WriteElementString(@"Unit", @"", Write3_UnitEnum(o.Unit));
                // FormatString, MaskString and FirmwareFormatString are stored verbatim; their
                // content is neither interpreted nor validated here, so a string holding braces or
                // percent signs is kept as is, with only XML markup characters escaped.
                this.WriteElementString(@"FormatString", @"", o.FormatString);
                this.WriteElementString(@"MaskString", @"", o.MaskString);
                this.WriteElementString(@"FirmwareFormatString", @"", o.FirmwareFormatString);
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Maps each UnitEnum member to a string equal to its member name, e.g. Flow_ml_min to
            /// Flow_ml_min. The text does not depend on the numeric values, so renumbering the enum
            /// leaves the XML unchanged, but a new member needs a case in this switch and in
            /// Read3_UnitEnum, otherwise writing it throws.
            /// </summary>
            private string Write3_UnitEnum(global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum v) {
                string s = null;
                switch (v) {
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Undefined: s = @"Undefined"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.NoUnit: s = @"NoUnit"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_h: s = @"Time_h"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_m: s = @"Time_m"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_s: s = @"Time_s"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_ms: s = @"Time_ms"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_mus: s = @"Time_mus"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_mbar: s = @"Pressure_mbar"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_bar: s = @"Pressure_bar"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_psi: s = @"Pressure_psi"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Volume_l: s = @"Volume_l"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Volume_ml: s = @"Volume_ml"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Volume_mul: s = @"Volume_mul"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Flow_ml_min: s = @"Flow_ml_min"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Flow_mul_min: s = @"Flow_mul_min"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.FlowRamp_ml_min2: s = @"FlowRamp_ml_min2"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Percent: s = @"Percent"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Compress_1_bar: s = @"Compress_1_bar"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Temperature_C: s = @"Temperature_C"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Wavelength_nm: s = @"Wavelength_nm"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Absorbance_mAU: s = @"Absorbance_mAU"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Absorbance_AU: s = @"Absorbance_AU"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Luminescence_LU: s = @"Luminescence_LU"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.RefractiveIndex_nRIU: s = @"RefractiveIndex_nRIU"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Counts: s = @"Counts"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Length_cm: s = @"Length_cm"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Length_mm: s = @"Length_mm"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Length_mum: s = @"Length_mum"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_kPa: s = @"Pressure_kPa"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Voltage_V: s = @"Voltage_V"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Voltage_mV: s = @"Voltage_mV"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Current_A: s = @"Current_A"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Current_mA: s = @"Current_mA"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Current_muA: s = @"Current_muA"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Voltage_KV: s = @"Voltage_KV"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Power_W: s = @"Power_W"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Power_mW: s = @"Power_mW"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_MPa: s = @"Pressure_MPa"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Viscosity_cP: s = @"Viscosity_cP"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Molarity_mM: s = @"Molarity_mM"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Volume_nl: s = @"Volume_nl"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Flow_nl_min: s = @"Flow_nl_min"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Angstrom: s = @"Angstrom"; break;
                    // Values without a named case land here; the value is cast to long and
                    // formatted with the invariant culture for the exception message, so a
                    // UnitEnum holding 99 reports 99 together with the enum's full type name.
                    default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum");
                }
                return s;
            }
            
            /// <summary>
            /// Writes a plain UnitDictionaryType such as DefaultUnits: every UnitDefinition
            /// followed by ModuleType. Its body matches Write18; the two differ only in which exact
            /// runtime type their check accepts.
            /// </summary>
            private void Write17_UnitDictionaryType(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"UnitDictionaryType", @"");
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType> a6= o.UnitDefinition;
                if (a6!= null) {
                    for (int ig = 0; ig < a6.Count; ig++) {
                        this.Write16_UnitDefinitionType(@"UnitDefinition", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)a6[ig]), false, false);
                    }
                }
                this.WriteElementString(@"ModuleType", @"", o.ModuleType);
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes one DeviceCapability entry, the polymorphic point of the capability list. The
            /// exact base type is written inline; the two recognised subclasses are forwarded to
            /// Write12 and Write14, which then add xsi:type so Read9 can pick the matching reader.
            /// </summary>
            private void Write9_DeviceCapabilityBaseType(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                // Dispatch compares exact types with ==, not assignability, so the test order does
                // not matter: a ChipCubeDeviceCapabilityType object fails the
                // LCDeviceCapabilityBaseType test and matches the second one. Any other subclass
                // reaches CreateUnknownTypeException, so a new capability subclass needs its own
                // branch here, its own Write method and a matching branch in Read9.
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType))) {
                    if ((t == typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType))) {
                        // The subtype writer is called with needType true, which skips its own
                        // type check and makes it emit xsi:type; isNullable is passed through
                        // unchanged and the element keeps the caller's name, here
                        // DeviceCapability.
                        Write12_LCDeviceCapabilityBaseType(n, ns, ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType)o), isNullable, true);
                        return;
                    }
                    if ((t == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType))) {
                        Write14_ChipCubeDeviceCapabilityType(n, ns, ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType)o), isNullable, true);
                        return;
                    }
                        // Reached for any other subclass of DeviceCapabilityBaseType; the
                        // exception comes before a start tag is written, so the Serialize call
                        // fails instead of writing the object under the base layout without its
                        // extra members.
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"DeviceCapabilityBaseType", @"");
                // Members are written in the order ModuleType, XMLResources, the four trace lists,
                // ModuleShortName and MaxTimeTableEntries; Write12 and Write14 repeat this order
                // before adding their own members, so all three layouts start the same way.
                this.WriteElementString(@"ModuleType", @"", o.ModuleType);
                // XMLResources is written only when set, as one nested element; Write2 accepts
                // only the exact XMLResourcesType.
                this.Write2_XMLResourcesType(@"XMLResources", @"", o.XMLResources, false, false);
                // ChromTraces, AuxTraces and MonitorTraces share Write6, which may forward a
                // SpectrumProperties item to Write5; the element name alone separates the three
                // lists. For example two chrom traces and one aux trace give two ChromTraces
                // elements followed by one AuxTraces element.
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a7= o.ChromTraces;
                if (a7!= null) {
                    for (int ih = 0; ih < a7.Count; ih++) {
                        this.Write6_SignalProperties(@"ChromTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a7[ih]), false, false);
                    }
                }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a8= o.AuxTraces;
                if (a8!= null) {
                    for (int ii = 0; ii < a8.Count; ii++) {
                        this.Write6_SignalProperties(@"AuxTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a8[ii]), false, false);
                    }
                }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a9= o.MonitorTraces;
                if (a9!= null) {
                    for (int ij = 0; ij < a9.Count; ij++) {
                        this.Write6_SignalProperties(@"MonitorTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a9[ij]), false, false);
                    }
                }
                // Expected traces use their own item type and writer, Write8, which has no
                // subclass forwarding, so any derived item throws.
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties> a10= o.ExpectedTraces;
                if (a10!= null) {
                    for (int ik = 0; ik < a10.Count; ik++) {
                        this.Write8_ExpectedTracesProperties(@"ExpectedTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)a10[ik]), false, false);
                    }
                }
                // ModuleShortName follows the trace lists even though it is a plain string; a null
                // value leaves it out.
                this.WriteElementString(@"ModuleShortName", @"", o.ModuleShortName);
                // MaxTimeTableEntries is an int and is always written, so a value of 0 still
                // appears as an element; XmlConvert formats it without regard to culture, e.g. 100
                // as 100 with no grouping separator.
                this.WriteElementStringRaw(@"MaxTimeTableEntries", @"", System.Xml.XmlConvert.ToString(o.MaxTimeTableEntries));
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes one expected-trace entry: four strings, the ramp type and Y-axis unit enums,
            /// and the Y-axis multiplier. The two enums and the multiplier are value types and
            /// always written; the enum helpers throw on unnamed values.
            /// </summary>
            private void Write8_ExpectedTracesProperties(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"ExpectedTracesProperties", @"");
                // TTEntryType, TTEntryProperty and MethodProperty_Home are free strings; their
                // values are not checked here against any other part of the graph, and a null one
                // leaves its element out.
                this.WriteElementString(@"TTEntryType", @"", o.TTEntryType);
                this.WriteElementString(@"TTEntryProperty", @"", o.TTEntryProperty);
                this.WriteElementString(@"MethodProperty_Home", @"", o.MethodProperty_Home);
                // Write7_Item turns the ramp type into RampUp or StepUp; any other numeric value
                // cast to the enum throws before the element is written.
                this.WriteElementString(@"TraceRampType", @"", Write7_Item(o.TraceRampType));
                this.WriteElementString(@"TraceName", @"", o.TraceName);
                // YAxisUnit shares Write3_UnitEnum with the unit descriptions, so the same set of
                // names is valid for a trace axis as for a unit.
                this.WriteElementString(@"YAxisUnit", @"", Write3_UnitEnum(o.YAxisUnit));
                this.WriteElementStringRaw(@"YAxisMultiplier", @"", System.Xml.XmlConvert.ToString((System.Double)(o.YAxisMultiplier)));
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Maps ExpectedTracesPropertiesTraceRampType to text; only RampUp and StepUp have
            /// names here, and Read7_Item accepts exactly these two strings.
            /// </summary>
            private string Write7_Item(global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType v) {
                string s = null;
                switch (v) {
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType.RampUp: s = @"RampUp"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType.StepUp: s = @"StepUp"; break;
                    // Any value without a name, such as the enum holding 7, throws with 7 and the
                    // enum's type name in the message.
                    default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType");
                }
                return s;
            }
            
            /// <summary>
            /// Writes one signal trace. A SpectrumProperties item is forwarded to Write5 with
            /// needType true, any other subclass throws, and the exact base type is written here
            /// with its always-present members and four optional ones gated by Specified flags.
            /// </summary>
            private void Write6_SignalProperties(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties))) {
                    // SpectrumProperties is the one recognised subclass; forwarding it with
                    // needType true makes Write5 emit xsi:type SpectrumProperties, which is what
                    // lets Read6 route the item to Read5.
                    if ((t == typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties))) {
                        Write5_SpectrumProperties(n, ns, ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o), isNullable, true);
                        return;
                    }
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"SignalProperties", @"");
                // RawdataChannel, DetectorName, TraceName, YAxisUnit and YAxisMultiplier are
                // always considered; of these only the two strings can be left out, by being null.
                this.WriteElementStringRaw(@"RawdataChannel", @"", System.Xml.XmlConvert.ToString(o.RawdataChannel));
                // Optional value members follow the Specified pattern: the element is written only
                // when the paired flag is true, whatever the value holds. For example TraceType 5
                // with TraceTypeSpecified false writes no TraceType element, and after reading
                // such a document TraceType keeps the constructor's value while TraceTypeSpecified
                // stays false.
                if (o.TraceTypeSpecified) {
                    this.WriteElementStringRaw(@"TraceType", @"", System.Xml.XmlConvert.ToString(o.TraceType));
                }
                this.WriteElementString(@"DetectorName", @"", o.DetectorName);
                this.WriteElementString(@"TraceName", @"", o.TraceName);
                this.WriteElementString(@"YAxisUnit", @"", Write3_UnitEnum(o.YAxisUnit));
                this.WriteElementStringRaw(@"YAxisMultiplier", @"", System.Xml.XmlConvert.ToString((System.Double)(o.YAxisMultiplier)));
                // CollectTrace is written as true or false by XmlConvert; the reader's
                // XmlConvert.ToBoolean also accepts 1 and 0.
                if (o.CollectTraceSpecified) {
                    this.WriteElementStringRaw(@"CollectTrace", @"", System.Xml.XmlConvert.ToString(o.CollectTrace));
                }
                // SampleInterval uses the same double formatting as YAxisMultiplier and is gated
                // by its own flag.
                if (o.SampleIntervalSpecified) {
                    this.WriteElementStringRaw(@"SampleInterval", @"", System.Xml.XmlConvert.ToString((System.Double)(o.SampleInterval)));
                }
                // SignalIndex, like TraceType, is an int written with XmlConvert; with its flag
                // set a SignalIndex of 0 is written as 0, so a zero value and an absent value stay
                // distinguishable.
                if (o.SignalIndexSpecified) {
                    this.WriteElementStringRaw(@"SignalIndex", @"", System.Xml.XmlConvert.ToString(o.SignalIndex));
                }
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes a SpectrumProperties trace, a SignalProperties subclass. It repeats every
            /// base member in the same order and under the same Specified rules as Write6, viewed
            /// through the base-class cast, then appends XAxisUnit and XAxisMultiplier, which are
            /// always written, and the optional X2AxisUnit, X2AxisMultiplier and SpectrumType.
            /// </summary>
            private void Write5_SpectrumProperties(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"SpectrumProperties", @"");
                // Every base member is read through a cast to SignalProperties, the class that
                // declares it; an upcast of a reference cannot fail, so these casts add no failure
                // paths.
                this.WriteElementStringRaw(@"RawdataChannel", @"", System.Xml.XmlConvert.ToString(((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).RawdataChannel));
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).TraceTypeSpecified) {
                    this.WriteElementStringRaw(@"TraceType", @"", System.Xml.XmlConvert.ToString(((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).TraceType));
                }
                this.WriteElementString(@"DetectorName", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).DetectorName);
                this.WriteElementString(@"TraceName", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).TraceName);
                this.WriteElementString(@"YAxisUnit", @"", Write3_UnitEnum(((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).YAxisUnit));
                this.WriteElementStringRaw(@"YAxisMultiplier", @"", System.Xml.XmlConvert.ToString((System.Double)(((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).YAxisMultiplier)));
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).CollectTraceSpecified) {
                    this.WriteElementStringRaw(@"CollectTrace", @"", System.Xml.XmlConvert.ToString(((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).CollectTrace));
                }
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).SampleIntervalSpecified) {
                    this.WriteElementStringRaw(@"SampleInterval", @"", System.Xml.XmlConvert.ToString((System.Double)(((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).SampleInterval)));
                }
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).SignalIndexSpecified) {
                    this.WriteElementStringRaw(@"SignalIndex", @"", System.Xml.XmlConvert.ToString(((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).SignalIndex));
                }
                // The X-axis unit and multiplier carry no Specified flag, so they are written even
                // at their default values, and the unit goes through Write3_UnitEnum like every
                // other unit member.
                this.WriteElementString(@"XAxisUnit", @"", Write3_UnitEnum(o.XAxisUnit));
                this.WriteElementStringRaw(@"XAxisMultiplier", @"", System.Xml.XmlConvert.ToString((System.Double)(o.XAxisMultiplier)));
                // The second X axis and the spectrum type each follow the Specified pattern; Read5
                // sets the matching flag when it finds the element, so a value read from XML is
                // written back on the next Serialize.
                if (o.X2AxisUnitSpecified) {
                    this.WriteElementString(@"X2AxisUnit", @"", Write3_UnitEnum(o.X2AxisUnit));
                }
                if (o.X2AxisMultiplierSpecified) {
                    this.WriteElementStringRaw(@"X2AxisMultiplier", @"", System.Xml.XmlConvert.ToString((System.Double)(o.X2AxisMultiplier)));
                }
                if (o.SpectrumTypeSpecified) {
                    this.WriteElementString(@"SpectrumType", @"", Write4_SpectrumTypeEnum(o.SpectrumType));
                }
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Maps SpectrumTypeEnum members to their XML text. The members are named
            /// Item2DSpectrum and Item3DSpectrum because a C# identifier cannot start with a digit,
            /// while the written text is 2DSpectrum or 3DSpectrum; Read4 maps that text back.
            /// </summary>
            private string Write4_SpectrumTypeEnum(global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumTypeEnum v) {
                string s = null;
                switch (v) {
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumTypeEnum.Item2DSpectrum: s = @"2DSpectrum"; break;
                    case global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumTypeEnum.Item3DSpectrum: s = @"3DSpectrum"; break;
                    default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumTypeEnum");
                }
                return s;
            }
            
            /// <summary>
            /// Writes the XMLResources block of ten optional strings in a fixed order; every null
            /// string is left out, so an object with all ten null writes an empty XMLResources
            /// element.
            /// </summary>
            private void Write2_XMLResourcesType(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"XMLResourcesType", @"");
                // Each string goes through WriteElementString, which escapes markup characters; a
                // value that itself holds XML text is stored as escaped text, not as child
                // elements, and Read2 gets the same string back through ReadElementString.
                this.WriteElementString(@"MethodDefault", @"", o.MethodDefault);
                this.WriteElementString(@"MethodLower", @"", o.MethodLower);
                this.WriteElementString(@"MethodUpper", @"", o.MethodUpper);
                this.WriteElementString(@"ConfigDefault", @"", o.ConfigDefault);
                this.WriteElementString(@"StatusDefault", @"", o.StatusDefault);
                this.WriteElementString(@"ConfigDriverItems", @"", o.ConfigDriverItems);
                this.WriteElementString(@"DeviceCapabilityDriverItems", @"", o.DeviceCapabilityDriverItems);
                this.WriteElementString(@"StatusDriverItems", @"", o.StatusDriverItems);
                this.WriteElementString(@"DiagDriverItems", @"", o.DiagDriverItems);
                this.WriteElementString(@"MethodDriverItems", @"", o.MethodDriverItems);
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes the most specific capability type. It repeats the base
            /// DeviceCapabilityBaseType members in Write9's order, adds the three members Write12
            /// also writes, and ends with SupportedChipCubeCapabilities through Write13_Item.
            /// Write9 and Write12 call it with needType true, so it then skips its exact-type check
            /// and emits xsi:type.
            /// </summary>
            private void Write14_ChipCubeDeviceCapabilityType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"ChipCubeDeviceCapabilityType", @"");
                // Base members are read through a cast to DeviceCapabilityBaseType, the class that
                // declares them; null strings, null lists and null items behave exactly as in
                // Write9.
                this.WriteElementString(@"ModuleType", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ModuleType);
                this.Write2_XMLResourcesType(@"XMLResources", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).XMLResources, false, false);
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a11= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces;
                if (a11!= null) {
                    for (int il = 0; il < a11.Count; il++) {
                        this.Write6_SignalProperties(@"ChromTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a11[il]), false, false);
                    }
                }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a12= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces;
                if (a12!= null) {
                    for (int im = 0; im < a12.Count; im++) {
                        this.Write6_SignalProperties(@"AuxTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a12[im]), false, false);
                    }
                }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a13= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces;
                if (a13!= null) {
                    for (int io = 0; io < a13.Count; io++) {
                        this.Write6_SignalProperties(@"MonitorTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a13[io]), false, false);
                    }
                }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties> a14= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces;
                if (a14!= null) {
                    for (int ip = 0; ip < a14.Count; ip++) {
                        this.Write8_ExpectedTracesProperties(@"ExpectedTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)a14[ip]), false, false);
                    }
                }
                this.WriteElementString(@"ModuleShortName", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ModuleShortName);
                // MaxTimeTableEntries is always written, even as 0, exactly as in Write9.
                this.WriteElementStringRaw(@"MaxTimeTableEntries", @"", System.Xml.XmlConvert.ToString(((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MaxTimeTableEntries));
                // FirmwarePlatform and DeviceSeries are enums and always written; their helpers
                // throw on numeric values without a named case, which aborts the whole Serialize
                // call.
                this.WriteElementString(@"FirmwarePlatform", @"", Write10_FirmwarePlatformEnum(o.FirmwarePlatform));
                // MinimumRequiredFirmwareRevision is kept as plain text, not parsed, so any
                // string, including one that is not a version number, survives a round trip
                // unchanged; null writes nothing.
                this.WriteElementString(@"MinimumRequiredFirmwareRevision", @"", o.MinimumRequiredFirmwareRevision);
                this.WriteElementString(@"DeviceSeries", @"", Write11_DeviceSeriesEnum(o.DeviceSeries));
                // The supported-capabilities block is nested as one element and left out when
                // null; Write13_Item accepts only its exact type.
                this.Write13_Item(@"SupportedChipCubeCapabilities", @"", o.SupportedChipCubeCapabilities, false, false);
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Writes the two valve-position limits, both ints and always written; values 10 and 2
            /// produce a MaxNumberOfInnerValvePositions element holding 10 and a
            /// MaxNumberOfOuterValvePositions element holding 2.
            /// </summary>
            private void Write13_Item(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.SupportedChipCubeCapabilitiesType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.LCDrivers.ChipCube.Serializer.SupportedChipCubeCapabilitiesType))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"SupportedChipCubeCapabilitiesType", @"");
                // Neither limit is range-checked; a negative value is formatted and written like
                // any other int.
                this.WriteElementStringRaw(@"MaxNumberOfInnerValvePositions", @"", System.Xml.XmlConvert.ToString(o.MaxNumberOfInnerValvePositions));
                this.WriteElementStringRaw(@"MaxNumberOfOuterValvePositions", @"", System.Xml.XmlConvert.ToString(o.MaxNumberOfOuterValvePositions));
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Maps DeviceSeriesEnum to the text of its two named members; Read11 accepts exactly
            /// those strings.
            /// </summary>
            private string Write11_DeviceSeriesEnum(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum v) {
                string s = null;
                switch (v) {
                    case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum.LC11001200: s = @"LC11001200"; break;
                    case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum.LC1120: s = @"LC1120"; break;
                    default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum");
                }
                return s;
            }
            
            /// <summary>
            /// Maps FirmwarePlatformEnum to the text of its three named members; the member named
            /// Unknown is an ordinary value here and is written like the others.
            /// </summary>
            private string Write10_FirmwarePlatformEnum(global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum v) {
                string s = null;
                switch (v) {
                    case global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum.Unknown: s = @"Unknown"; break;
                    case global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum.Leonardo: s = @"Leonardo"; break;
                    case global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum.Nucleus: s = @"Nucleus"; break;
                    // Values other than the three named members throw with the numeric value and
                    // the enum's type name in the message.
                    default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum");
                }
                return s;
            }
            
            /// <summary>
            /// Writes an LCDeviceCapabilityBaseType: all base capability members in Write9's order,
            /// then FirmwarePlatform, MinimumRequiredFirmwareRevision and DeviceSeries. With
            /// needType false it would also forward a ChipCubeDeviceCapabilityType object to
            /// Write14, since that class derives from this one.
            /// </summary>
            private void Write12_LCDeviceCapabilityBaseType(string n, string ns, global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType o, bool isNullable, bool needType) {
                if (((object)o) == null) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType))) {
                    if ((t == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType))) {
                        Write14_ChipCubeDeviceCapabilityType(n, ns, ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType)o), isNullable, true);
                        return;
                    }
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if (needType) this.WriteXsiType(@"LCDeviceCapabilityBaseType", @"");
                // The base members are written in the order and under the null rules of Write9,
                // through casts to DeviceCapabilityBaseType.
                this.WriteElementString(@"ModuleType", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ModuleType);
                this.Write2_XMLResourcesType(@"XMLResources", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).XMLResources, false, false);
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a15= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces;
                if (a15!= null) {
                    for (int iq = 0; iq < a15.Count; iq++) {
                        this.Write6_SignalProperties(@"ChromTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a15[iq]), false, false);
                    }
                }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a16= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces;
                if (a16!= null) {
                    for (int ir = 0; ir < a16.Count; ir++) {
                        this.Write6_SignalProperties(@"AuxTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a16[ir]), false, false);
                    }
                }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a17= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces;
                if (a17!= null) {
                    for (int @is = 0; @is < a17.Count; @is++) {
                        this.Write6_SignalProperties(@"MonitorTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)a17[@is]), false, false);
                    }
                }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties> a18= ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces;
                if (a18!= null) {
                    for (int it = 0; it < a18.Count; it++) {
                        this.Write8_ExpectedTracesProperties(@"ExpectedTraces", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)a18[it]), false, false);
                    }
                }
                this.WriteElementString(@"ModuleShortName", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ModuleShortName);
                this.WriteElementStringRaw(@"MaxTimeTableEntries", @"", System.Xml.XmlConvert.ToString(((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MaxTimeTableEntries));
                // The three LC-level members follow the shared base members; Write14 writes the
                // same three in the same position before its extra block.
                this.WriteElementString(@"FirmwarePlatform", @"", Write10_FirmwarePlatformEnum(o.FirmwarePlatform));
                this.WriteElementString(@"MinimumRequiredFirmwareRevision", @"", o.MinimumRequiredFirmwareRevision);
                this.WriteElementString(@"DeviceSeries", @"", Write11_DeviceSeriesEnum(o.DeviceSeries));
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// Required override; left empty because every type here is written by the direct Write
            /// methods above rather than through registered callbacks.
            /// </summary>
            protected override void InitCallbacks() {
            }
        }
        
        /// <summary>
        /// Rebuilds the object graph from XML. Each typed Read method reads xsi:type when checkType
        /// is set and either accepts it, forwards to a subclass reader or throws; handles xsi:nil
        /// when isNullable is set; creates the object and its lists; skips namespace declarations
        /// and reports other attributes; then loops over children, matching each by reference
        /// against the name atoms from InitIDs and accepting members in any order. Unknown children
        /// go to UnknownNode, and CheckReaderCount stops a loop that no longer advances.
        /// </summary>
        public class XmlSerializationReaderLCCapabilitiesBaseType : System.Xml.Serialization.XmlSerializationReader {
            
            /// <summary>
            /// Name atoms filled by InitIDs from the reader's name table. Because XmlReader returns
            /// LocalName and NamespaceURI as instances from that same table, each Read method can
            /// match names with reference equality instead of string comparison. InitIDs is the one
            /// place that ties each field to its text, e.g. id66_Item to
            /// MinimumRequiredFirmwareRevision and id69_Item to SupportedChipCubeCapabilitiesType.
            /// </summary>
            private string id30_ExpectedTraces;
            private string id69_Item;
            private string id55_MethodDefault;
            private string id3_schemaVersion;
            private string id71_MaxNumberOfOuterValvePositions;
            private string id67_DeviceSeries;
            private string id36_MethodProperty_Home;
            private string id65_FirmwarePlatform;
            private string id59_StatusDefault;
            private string id56_MethodLower;
            private string id9_ModuleUnits;
            private string id63_DiagDriverItems;
            private string id47_SampleInterval;
            private string id23_DeviceCapabilityBaseType;
            private string id4_DeviceCapability;
            private string id19_FormatString;
            private string id25_ChipCubeDeviceCapabilityType;
            private string id45_DetectorName;
            private string id61_DeviceCapabilityDriverItems;
            private string id33_ExpectedTracesProperties;
            private string id21_FirmwareFormatString;
            private string id11_ModuleType;
            private string id44_TraceType;
            private string id48_SignalIndex;
            private string id6_EMFEvents;
            private string id10_UnitDefinition;
            private string id26_XMLResources;
            private string id13_Type;
            private string id53_SpectrumType;
            private string id43_RawdataChannel;
            private string id60_ConfigDriverItems;
            private string id66_Item;
            private string id42_SpectrumProperties;
            private string id68_SupportedChipCubeCapabilities;
            private string id37_TraceRampType;
            private string id50_XAxisMultiplier;
            private string id57_MethodUpper;
            private string id31_ModuleShortName;
            private string id64_MethodDriverItems;
            private string id2_Item;
            private string id46_CollectTrace;
            private string id70_MaxNumberOfInnerValvePositions;
            private string id15_BaseUnit;
            private string id28_AuxTraces;
            private string id58_ConfigDefault;
            private string id17_UnitDescriptionType;
            private string id51_X2AxisUnit;
            private string id27_ChromTraces;
            private string id62_StatusDriverItems;
            private string id54_XMLResourcesType;
            private string id40_YAxisMultiplier;
            private string id20_MaskString;
            private string id39_YAxisUnit;
            private string id14_PropertyName;
            private string id34_TTEntryType;
            private string id52_X2AxisMultiplier;
            private string id41_SignalProperties;
            private string id24_LCDeviceCapabilityBaseType;
            private string id29_MonitorTraces;
            private string id5_DeviceUnits;
            private string id49_XAxisUnit;
            private string id38_TraceName;
            private string id7_DeviceUnitsType;
            private string id32_MaxTimeTableEntries;
            private string id35_TTEntryProperty;
            private string id12_UnitDefinitionType;
            private string id16_ConversionUnits;
            private string id22_UnitDictionaryType;
            private string id8_DefaultUnits;
            private string id18_Unit;
            private string id1_LCCapabilitiesBaseType;
            
            /// <summary>
            /// Entry point used by Deserialize. It accepts a root element only when both its local
            /// name and namespace match the atoms and otherwise throws; when no element is found at
            /// this point it reports the node and returns null.
            /// </summary>
            public object Read22_LCCapabilitiesBaseType() {
                object o = null;
                // Skips the XML declaration, whitespace, comments and processing instructions so
                // the test below sees the first content node.
                Reader.MoveToContent();
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Reference comparison works because the reader's names come from the name
                    // table InitIDs filled; a root named DeviceUnits, for instance, fails both
                    // tests and reaches CreateUnknownNodeException.
                    if (((object) Reader.LocalName == (object)id1_LCCapabilitiesBaseType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                        // The root is read with isNullable true, so an xsi:nil root yields null,
                        // and with checkType true, so an xsi:type naming any type other than
                        // LCCapabilitiesBaseType throws.
                        o = Read21_LCCapabilitiesBaseType(true, true);
                    }
                    else {
                        // A root element with an unexpected name or namespace is an error here,
                        // unlike nested elements, which are only reported and skipped.
                        throw this.CreateUnknownNodeException();
                    }
                }
                else {
                    // A non-element node, such as the end of input, is handed to UnknownNode,
                    // which raises the unknown-node event naming the expected root; o stays null
                    // and null is returned.
                    UnknownNode(null, @":LCCapabilitiesBaseType");
                }
                return (object)o;
            }
            
            /// <summary>
            /// Reads one LCCapabilitiesBaseType element: the schemaVersion attribute, then in any
            /// order DeviceCapability items, at most one DeviceUnits and EMFEvents integers. Unlike
            /// Read9 it knows no subclass, so any xsi:type other than its own throws.
            /// </summary>
            private global::Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType Read21_LCCapabilitiesBaseType(bool isNullable, bool checkType) {
                // xsi:type is fetched only when the caller asks for type checking; polymorphic
                // readers elsewhere pass false to the subtype reader because they have already
                // resolved the attribute.
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                // ReadNull looks for xsi:nil set to true; when found it consumes the whole element
                // and returns true, so the method can return null without touching the reader
                // again.
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                // An absent xsi:type counts as a match, so plain documents need no type attribute;
                // a present one must name this type in the expected namespace, otherwise
                // CreateUnknownTypeException reports the qualified name.
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id1_LCCapabilitiesBaseType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                // The null return comes after the type check, so an element carrying both xsi:nil
                // and a foreign xsi:type still throws.
                if (isNull) return null;
                // The object is created only after the nil and type checks, so a nil root never
                // runs the constructor.
                global::Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType o = new global::Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType();
                // Lists are made non-null before any child is read, so a document without
                // DeviceCapability elements yields an empty list rather than null; a list the
                // constructor already created is reused as is.
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).DeviceCapability== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).DeviceCapability = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType> a0_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).DeviceCapability;
                // EMFEvents gets the same treatment, and a1_0 keeps a direct reference to that
                // list so the loop below appends to it without going through the property each
                // time.
                if (o.EMFEvents== null) { o.EMFEvents = new global::System.Collections.Generic.List<System.Int32>(); }
                global::System.Collections.Generic.List<System.Int32> a1_0 = o.EMFEvents;
                // One flag per single-valued member, set when that member has been read, so a
                // repeated element is not accepted twice: the first DeviceUnits wins and a second
                // one goes to UnknownNode. Index 2 belongs to the schemaVersion attribute and
                // index 1 to DeviceUnits; list members need no flag because repeats are expected.
                bool[] paramsRead = new bool[4];
                // Walks every attribute of the element. schemaVersion is stored as raw text
                // without trimming or validation, so a value with surrounding spaces keeps them.
                while (Reader.MoveToNextAttribute()) {
                    if (!paramsRead[2] && ((object) Reader.LocalName == (object)id3_schemaVersion && (object) Reader.NamespaceURI == (object)id2_Item)) {
                        ((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).@schemaVersion = Reader.Value;
                        paramsRead[2] = true;
                    }
                    else if (!IsXmlnsAttribute(Reader.Name)) {
                        // Namespace declarations are skipped silently; every other attribute goes
                        // to UnknownNode, which raises the unknown-attribute event instead of
                        // throwing, so extra attributes never stop the read.
                        UnknownNode((object)o, @":schemaVersion");
                    }
                }
                // Returns from the attribute nodes to the element itself; IsEmptyElement and
                // ReadStartElement below work only on the element node.
                Reader.MoveToElement();
                // A self-closing element has no end tag for ReadEndElement to consume, so Skip
                // steps past it and the object is returned with only its attribute and its
                // pre-created empty lists.
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                // Moves inside the element; MoveToContent then skips whitespace and comments so
                // the loop starts on the first child or on the end tag.
                Reader.ReadStartElement();
                Reader.MoveToContent();
                // whileIterations0 and readerCount0 feed CheckReaderCount, which compares
                // ReaderCount between iterations and throws when a pass of the loop has not
                // advanced the reader, so malformed input cannot spin the loop forever.
                int whileIterations0 = 0;
                int readerCount0 = ReaderCount;
                // The loop ends at this element's end tag or at end of input; each pass consumes
                // one child node, whether through a Read method, ReadElementString or UnknownNode.
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // DeviceCapability items are appended in document order, each through
                        // Read9 with checkType true, so the item's own xsi:type decides whether
                        // Read9, Read12 or Read14 builds it.
                        if (((object) Reader.LocalName == (object)id4_DeviceCapability && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).DeviceCapability == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).DeviceCapability.Add(Read9_DeviceCapabilityBaseType(false, true));
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id5_DeviceUnits && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.CapabilitiesBaseType)o).@DeviceUnits = Read19_DeviceUnitsType(false, true);
                            // Marks DeviceUnits as read; a second DeviceUnits element in the same
                            // document then fails the flag test, falls to UnknownNode and is
                            // skipped, so the first one wins.
                            paramsRead[1] = true;
                        }
                        else if (((object) Reader.LocalName == (object)id6_EMFEvents && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            // EMFEvents has no flag, so every occurrence appends.
                            // XmlConvert.ToInt32 ignores the current culture and throws
                            // FormatException for text such as 0x10 and OverflowException for
                            // 3000000000, either of which aborts the whole read.
                            a1_0.Add(System.Xml.XmlConvert.ToInt32(Reader.ReadElementString()));
                        }
                        else {
                            // An element with any other name, or with a matching name in another
                            // namespace, is passed to UnknownNode with the list of expected names
                            // for the unknown-element event, and skipped together with its
                            // children.
                            UnknownNode((object)o, @":DeviceCapability, :DeviceUnits, :EMFEvents");
                        }
                    }
                    else {
                        // Non-element content between children, such as stray text, is handed to
                        // UnknownNode as well rather than stored.
                        UnknownNode((object)o, @":DeviceCapability, :DeviceUnits, :EMFEvents");
                    }
                    // Moves past whitespace and comments to the next child or the end tag, then
                    // lets CheckReaderCount verify that this pass advanced.
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                // Consumes this element's end tag so the caller's loop continues with the next
                // sibling.
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Reads DeviceUnits: at most one DefaultUnits dictionary through Read17 and any number
            /// of ModuleUnits entries through Read18, in any order. It accepts only its own
            /// xsi:type and no attributes besides namespace declarations.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType Read19_DeviceUnitsType(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id7_DeviceUnitsType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType();
                // ModuleUnits is made non-null before reading, so a DeviceUnits element without
                // ModuleUnits children gives an empty list.
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType)o).ModuleUnits== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType)o).ModuleUnits = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits> a1_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType)o).ModuleUnits;
                bool[] paramsRead = new bool[2];
                // No attributes are defined for this type, so each non-namespace attribute goes to
                // UnknownNode; the nested types below follow the same rule.
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                // A self-closing DeviceUnits element yields an object with DefaultUnits as the
                // constructor left it and an empty ModuleUnits list.
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations1 = 0;
                int readerCount1 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // DefaultUnits is read as a plain UnitDictionaryType, mirroring Write17;
                        // only the first occurrence is kept.
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id8_DefaultUnits && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType)o).@DefaultUnits = Read17_UnitDictionaryType(false, true);
                            paramsRead[0] = true;
                        }
                        else if (((object) Reader.LocalName == (object)id9_ModuleUnits && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            // ModuleUnits entries use Read18, so they come back as
                            // DeviceUnitsTypeModuleUnits objects, each appended in document order.
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType)o).ModuleUnits == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsType)o).ModuleUnits.Add(Read18_DeviceUnitsTypeModuleUnits(false, true));
                        }
                        else {
                            UnknownNode((object)o, @":DefaultUnits, :ModuleUnits");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":DefaultUnits, :ModuleUnits");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations1, ref readerCount1);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Reads one ModuleUnits entry: UnitDefinition items and at most one ModuleType, stored
            /// through the UnitDictionaryType base class that declares them.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits Read18_DeviceUnitsTypeModuleUnits(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id2_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceUnitsTypeModuleUnits();
                // UnitDefinition is created through the base-class view before reading, so an
                // entry without definitions still has an empty list.
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType> a1_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition;
                bool[] paramsRead = new bool[2];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations2 = 0;
                int readerCount2 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (((object) Reader.LocalName == (object)id10_UnitDefinition && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition.Add(Read16_UnitDefinitionType(false, true));
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id11_ModuleType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).@ModuleType = Reader.ReadElementString();
                            // ModuleType is stored as raw text from ReadElementString; an empty
                            // ModuleType element gives an empty string, not null, and a second
                            // ModuleType goes to UnknownNode.
                            paramsRead[1] = true;
                        }
                        else {
                            UnknownNode((object)o, @":UnitDefinition, :ModuleType");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":UnitDefinition, :ModuleType");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations2, ref readerCount2);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Reads one unit definition: at most one each of Type, PropertyName and BaseUnit, plus
            /// any number of ConversionUnits, in any order.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType Read16_UnitDefinitionType(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id12_UnitDefinitionType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType();
                // ConversionUnits starts as an empty list, so a definition without conversions
                // still has a usable list.
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)o).ConversionUnits== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)o).ConversionUnits = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType> a2_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)o).ConversionUnits;
                bool[] paramsRead = new bool[4];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations3 = 0;
                int readerCount3 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id13_Type && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)o).@Type = Reader.ReadElementString();
                            // Type is stored as raw text; a second Type element fails the flag
                            // test and goes to UnknownNode, so the first value stays. PropertyName
                            // below follows the same rule.
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id14_PropertyName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)o).@PropertyName = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id15_BaseUnit && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)o).@BaseUnit = Read15_UnitDescriptionType(false, true);
                            // BaseUnit and ConversionUnits share Read15; the element name decides
                            // whether the description replaces BaseUnit or is appended to
                            // ConversionUnits.
                            paramsRead[2] = true;
                        }
                        else if (((object) Reader.LocalName == (object)id16_ConversionUnits && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            // Conversion units are appended in document order, so their order in
                            // the list is exactly the order of the ConversionUnits elements.
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)o).ConversionUnits == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType)o).ConversionUnits.Add(Read15_UnitDescriptionType(false, true));
                        }
                        else {
                            UnknownNode((object)o, @":Type, :PropertyName, :BaseUnit, :ConversionUnits");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":Type, :PropertyName, :BaseUnit, :ConversionUnits");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations3, ref readerCount3);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Reads one unit description: the Unit enum and three format strings, each at most
            /// once and in any order. A missing Unit leaves the property at the enum value the
            /// constructor set.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType Read15_UnitDescriptionType(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id17_UnitDescriptionType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType();
                bool[] paramsRead = new bool[4];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations4 = 0;
                int readerCount4 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // Unit text is parsed by Read3_UnitEnum, which throws for any unknown
                        // name; that ends the whole Deserialize call rather than skipping the one
                        // description.
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id18_Unit && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType)o).@Unit = Read3_UnitEnum(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id19_FormatString && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType)o).@FormatString = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id20_MaskString && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType)o).@MaskString = Reader.ReadElementString();
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id21_FirmwareFormatString && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDescriptionType)o).@FirmwareFormatString = Reader.ReadElementString();
                            paramsRead[3] = true;
                        }
                        else {
                            UnknownNode((object)o, @":Unit, :FormatString, :MaskString, :FirmwareFormatString");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":Unit, :FormatString, :MaskString, :FirmwareFormatString");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations4, ref readerCount4);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Maps text back to UnitEnum by exact, case-sensitive match on the member name: Time_s
            /// gives Time_s, while time_s, or Time_s with a leading space, falls to the default
            /// branch. A new enum member needs a case both here and in Write3_UnitEnum.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum Read3_UnitEnum(string s) {
                switch (s) {
                    case @"Undefined": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Undefined;
                    case @"NoUnit": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.NoUnit;
                    case @"Time_h": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_h;
                    case @"Time_m": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_m;
                    case @"Time_s": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_s;
                    case @"Time_ms": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_ms;
                    case @"Time_mus": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Time_mus;
                    case @"Pressure_mbar": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_mbar;
                    case @"Pressure_bar": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_bar;
                    case @"Pressure_psi": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_psi;
                    case @"Volume_l": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Volume_l;
                    case @"Volume_ml": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Volume_ml;
                    case @"Volume_mul": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Volume_mul;
                    case @"Flow_ml_min": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Flow_ml_min;
                    case @"Flow_mul_min": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Flow_mul_min;
                    case @"FlowRamp_ml_min2": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.FlowRamp_ml_min2;
                    case @"Percent": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Percent;
                    case @"Compress_1_bar": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Compress_1_bar;
                    case @"Temperature_C": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Temperature_C;
                    case @"Wavelength_nm": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Wavelength_nm;
                    case @"Absorbance_mAU": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Absorbance_mAU;
                    case @"Absorbance_AU": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Absorbance_AU;
                    case @"Luminescence_LU": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Luminescence_LU;
                    case @"RefractiveIndex_nRIU": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.RefractiveIndex_nRIU;
                    case @"Counts": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Counts;
                    case @"Length_cm": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Length_cm;
                    case @"Length_mm": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Length_mm;
                    case @"Length_mum": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Length_mum;
                    case @"Pressure_kPa": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_kPa;
                    case @"Voltage_V": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Voltage_V;
                    case @"Voltage_mV": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Voltage_mV;
                    case @"Current_A": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Current_A;
                    case @"Current_mA": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Current_mA;
                    case @"Current_muA": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Current_muA;
                    case @"Voltage_KV": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Voltage_KV;
                    case @"Power_W": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Power_W;
                    case @"Power_mW": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Power_mW;
                    case @"Pressure_MPa": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Pressure_MPa;
                    case @"Viscosity_cP": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Viscosity_cP;
                    case @"Molarity_mM": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Molarity_mM;
                    case @"Volume_nl": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Volume_nl;
                    case @"Flow_nl_min": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Flow_nl_min;
                    case @"Angstrom": return global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum.Angstrom;
                    // Unknown text raises CreateUnknownConstantException carrying the text and the
                    // enum type, which ends the read.
                    default: throw this.CreateUnknownConstantException(((string)s), typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitEnum));
                }
            }
            
            /// <summary>
            /// Reads a plain UnitDictionaryType such as DefaultUnits; the body matches Read18
            /// except for the type it creates and the xsi:type name it accepts.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType Read17_UnitDictionaryType(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id22_UnitDictionaryType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType();
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDefinitionType> a1_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition;
                bool[] paramsRead = new bool[2];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations5 = 0;
                int readerCount5 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (((object) Reader.LocalName == (object)id10_UnitDefinition && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            // Definitions are appended through Read16, the same reader ModuleUnits
                            // entries use, so both dictionary kinds share one definition format.
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).UnitDefinition.Add(Read16_UnitDefinitionType(false, true));
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id11_ModuleType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.UnitDictionaryType)o).@ModuleType = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            UnknownNode((object)o, @":UnitDefinition, :ModuleType");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":UnitDefinition, :ModuleType");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations5, ref readerCount5);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Reads one DeviceCapability entry and is the reading side of Write9's dispatch,
            /// building the base type itself when no subclass is named.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType Read9_DeviceCapabilityBaseType(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                // No xsi:type or DeviceCapabilityBaseType reads the base here;
                // LCDeviceCapabilityBaseType goes to Read12 and ChipCubeDeviceCapabilityType to
                // Read14, both with checkType false so they do not read xsi:type a second time;
                // any other name throws.
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id23_DeviceCapabilityBaseType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else if (((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id24_LCDeviceCapabilityBaseType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                    return Read12_LCDeviceCapabilityBaseType(isNullable, false);
                else if (((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id25_ChipCubeDeviceCapabilityType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                    return Read14_ChipCubeDeviceCapabilityType(isNullable, false);
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                // Lists are pre-created before reading, so each trace list of the result is empty
                // rather than null when the document has none; Read12 and Read14 do the same for
                // their objects.
                global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType();
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a1_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a2_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a3_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties> a4_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces;
                // Eight flags follow the eight members in Write9's order; indices 2 to 5 stand for
                // the four lists and are never set, because lists accept repeats, while 0, 1, 6
                // and 7 guard ModuleType, XMLResources, ModuleShortName and MaxTimeTableEntries.
                bool[] paramsRead = new bool[8];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations6 = 0;
                int readerCount6 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // Members may appear in any order; each single-valued one is taken the
                        // first time it appears, and later copies go to UnknownNode.
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id11_ModuleType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@ModuleType = Reader.ReadElementString();
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id26_XMLResources && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@XMLResources = Read2_XMLResourcesType(false, true);
                            paramsRead[1] = true;
                        }
                        else if (((object) Reader.LocalName == (object)id27_ChromTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            // The three SignalProperties lists share Read6 with checkType true, so
                            // an item carrying xsi:type SpectrumProperties comes back as a
                            // SpectrumProperties object inside the list.
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id28_AuxTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id29_MonitorTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id30_ExpectedTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            // ExpectedTraces items use Read8, which knows no subclass, so an
                            // xsi:type on such an item other than ExpectedTracesProperties throws.
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces.Add(Read8_ExpectedTracesProperties(false, true));
                        }
                        else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id31_ModuleShortName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@ModuleShortName = Reader.ReadElementString();
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && ((object) Reader.LocalName == (object)id32_MaxTimeTableEntries && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@MaxTimeTableEntries = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            // MaxTimeTableEntries is parsed with XmlConvert.ToInt32; text such as
                            // 12.5 throws FormatException and aborts the read, while a missing
                            // element leaves the constructor's value.
                            paramsRead[7] = true;
                        }
                        else {
                            UnknownNode((object)o, @":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations6, ref readerCount6);
                }
                ReadEndElement();
                return o;
            }
            
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties Read8_ExpectedTracesProperties(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id33_ExpectedTracesProperties && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties();
                bool[] paramsRead = new bool[7];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations7 = 0;
                int readerCount7 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id34_TTEntryType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)o).@TTEntryType = Reader.ReadElementString();
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id35_TTEntryProperty && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)o).@TTEntryProperty = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id36_MethodProperty_Home && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)o).@MethodProperty_Home = Reader.ReadElementString();
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id37_TraceRampType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)o).@TraceRampType = Read7_Item(Reader.ReadElementString());
                            // Read7_Item accepts only RampUp and StepUp; any other text ends the
                            // read with an exception.
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id38_TraceName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)o).@TraceName = Reader.ReadElementString();
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id39_YAxisUnit && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)o).@YAxisUnit = Read3_UnitEnum(Reader.ReadElementString());
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id40_YAxisMultiplier && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties)o).@YAxisMultiplier = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[6] = true;
                        }
                        else {
                            UnknownNode((object)o, @":TTEntryType, :TTEntryProperty, :MethodProperty_Home, :TraceRampType, :TraceName, :YAxisUnit, :YAxisMultiplier");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":TTEntryType, :TTEntryProperty, :MethodProperty_Home, :TraceRampType, :TraceName, :YAxisUnit, :YAxisMultiplier");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations7, ref readerCount7);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Parses the ramp type by exact, case-sensitive text, so rampup or stepUp throws.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType Read7_Item(string s) {
                switch (s) {
                    case @"RampUp": return global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType.RampUp;
                    case @"StepUp": return global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType.StepUp;
                    default: throw this.CreateUnknownConstantException(((string)s), typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesPropertiesTraceRampType));
                }
            }
            
            /// <summary>
            /// Reads one trace from any of the three SignalProperties lists, with up to nine
            /// members of which four are optional and flagged through their Specified properties.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties Read6_SignalProperties(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                // Dispatch mirrors Write6: no xsi:type or SignalProperties reads the base type
                // here, SpectrumProperties forwards to Read5 with checkType false, and any other
                // name throws CreateUnknownTypeException.
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id41_SignalProperties && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else if (((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id42_SpectrumProperties && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                    return Read5_SpectrumProperties(isNullable, false);
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties();
                // Nine flags follow the member order of Write6, one per member, since
                // SignalProperties has no list members.
                bool[] paramsRead = new bool[9];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations8 = 0;
                int readerCount8 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id43_RawdataChannel && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@RawdataChannel = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id44_TraceType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@TraceTypeSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@TraceType = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            // Reading an optional member sets its Specified flag, so a value taken
                            // from XML is written back by Write6, while a member absent from the
                            // document keeps its flag false and stays absent on the next write.
                            // TraceType and SignalIndex parse as int, SampleInterval as double and
                            // CollectTrace as a boolean that also accepts 1 and 0.
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id45_DetectorName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@DetectorName = Reader.ReadElementString();
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id38_TraceName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@TraceName = Reader.ReadElementString();
                            // TraceName shares the atom id38_TraceName with the expected-trace
                            // reader, since both types use the same element name.
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id39_YAxisUnit && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@YAxisUnit = Read3_UnitEnum(Reader.ReadElementString());
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id40_YAxisMultiplier && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@YAxisMultiplier = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id46_CollectTrace && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@CollectTraceSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@CollectTrace = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && ((object) Reader.LocalName == (object)id47_SampleInterval && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@SampleIntervalSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@SampleInterval = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id48_SignalIndex && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@SignalIndexSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties)o).@SignalIndex = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[8] = true;
                        }
                        else {
                            UnknownNode((object)o, @":RawdataChannel, :TraceType, :DetectorName, :TraceName, :YAxisUnit, :YAxisMultiplier, :CollectTrace, :SampleInterval, :SignalIndex");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":RawdataChannel, :TraceType, :DetectorName, :TraceName, :YAxisUnit, :YAxisMultiplier, :CollectTrace, :SampleInterval, :SignalIndex");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations8, ref readerCount8);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Reads a SpectrumProperties trace, reached from Read6 when xsi:type names
            /// SpectrumProperties. Flags 0 to 8 cover the same base members as Read6 and 9 to 13
            /// the spectrum members; the X2 axis members and SpectrumType set their Specified flags
            /// when read.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties Read5_SpectrumProperties(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id42_SpectrumProperties && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties();
                bool[] paramsRead = new bool[14];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations9 = 0;
                int readerCount9 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id43_RawdataChannel && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@RawdataChannel = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id44_TraceType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@TraceTypeSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@TraceType = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id45_DetectorName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@DetectorName = Reader.ReadElementString();
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id38_TraceName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@TraceName = Reader.ReadElementString();
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id39_YAxisUnit && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@YAxisUnit = Read3_UnitEnum(Reader.ReadElementString());
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id40_YAxisMultiplier && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@YAxisMultiplier = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id46_CollectTrace && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@CollectTraceSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@CollectTrace = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && ((object) Reader.LocalName == (object)id47_SampleInterval && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@SampleIntervalSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@SampleInterval = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id48_SignalIndex && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@SignalIndexSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@SignalIndex = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[8] = true;
                        }
                        else if (!paramsRead[9] && ((object) Reader.LocalName == (object)id49_XAxisUnit && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@XAxisUnit = Read3_UnitEnum(Reader.ReadElementString());
                            // XAxisUnit has no Specified flag; when absent it keeps the
                            // constructor's value, yet Write5 always writes it back, and
                            // XAxisMultiplier behaves the same.
                            paramsRead[9] = true;
                        }
                        else if (!paramsRead[10] && ((object) Reader.LocalName == (object)id50_XAxisMultiplier && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@XAxisMultiplier = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[10] = true;
                        }
                        else if (!paramsRead[11] && ((object) Reader.LocalName == (object)id51_X2AxisUnit && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@X2AxisUnitSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@X2AxisUnit = Read3_UnitEnum(Reader.ReadElementString());
                            // The second axis unit and multiplier set their Specified flags when
                            // their elements appear, matching the optional writes in Write5.
                            paramsRead[11] = true;
                        }
                        else if (!paramsRead[12] && ((object) Reader.LocalName == (object)id52_X2AxisMultiplier && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@X2AxisMultiplierSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@X2AxisMultiplier = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                            paramsRead[12] = true;
                        }
                        else if (!paramsRead[13] && ((object) Reader.LocalName == (object)id53_SpectrumType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@SpectrumTypeSpecified = true;
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumProperties)o).@SpectrumType = Read4_SpectrumTypeEnum(Reader.ReadElementString());
                            // SpectrumType text goes through Read4_SpectrumTypeEnum, so only
                            // 2DSpectrum or 3DSpectrum are valid, and its flag is set as for the
                            // other optional members.
                            paramsRead[13] = true;
                        }
                        else {
                            UnknownNode((object)o, @":RawdataChannel, :TraceType, :DetectorName, :TraceName, :YAxisUnit, :YAxisMultiplier, :CollectTrace, :SampleInterval, :SignalIndex, :XAxisUnit, :XAxisMultiplier, :X2AxisUnit, :X2AxisMultiplier, :SpectrumType");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":RawdataChannel, :TraceType, :DetectorName, :TraceName, :YAxisUnit, :YAxisMultiplier, :CollectTrace, :SampleInterval, :SignalIndex, :XAxisUnit, :XAxisMultiplier, :X2AxisUnit, :X2AxisMultiplier, :SpectrumType");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations9, ref readerCount9);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Turns the written text 2DSpectrum or 3DSpectrum back into the Item-prefixed members;
            /// lower-case 2dspectrum or any other text throws.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumTypeEnum Read4_SpectrumTypeEnum(string s) {
                switch (s) {
                    case @"2DSpectrum": return global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumTypeEnum.Item2DSpectrum;
                    case @"3DSpectrum": return global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumTypeEnum.Item3DSpectrum;
                    default: throw this.CreateUnknownConstantException(((string)s), typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.SpectrumTypeEnum));
                }
            }
            
            /// <summary>
            /// Reads the XMLResources block: ten optional strings, each taken once and in any
            /// order; a missing element leaves its property as the constructor set it, and an empty
            /// element gives an empty string.
            /// </summary>
            private global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType Read2_XMLResourcesType(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id54_XMLResourcesType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType();
                bool[] paramsRead = new bool[10];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations10 = 0;
                int readerCount10 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // Each string arrives unescaped from ReadElementString, so text written as
                        // entities by Write2 comes back exactly as it was set; ReadElementString
                        // throws if the element holds child elements instead of text.
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id55_MethodDefault && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@MethodDefault = Reader.ReadElementString();
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id56_MethodLower && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@MethodLower = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id57_MethodUpper && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@MethodUpper = Reader.ReadElementString();
                            paramsRead[2] = true;
                        }
                        else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id58_ConfigDefault && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@ConfigDefault = Reader.ReadElementString();
                            paramsRead[3] = true;
                        }
                        else if (!paramsRead[4] && ((object) Reader.LocalName == (object)id59_StatusDefault && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@StatusDefault = Reader.ReadElementString();
                            paramsRead[4] = true;
                        }
                        else if (!paramsRead[5] && ((object) Reader.LocalName == (object)id60_ConfigDriverItems && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@ConfigDriverItems = Reader.ReadElementString();
                            paramsRead[5] = true;
                        }
                        else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id61_DeviceCapabilityDriverItems && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@DeviceCapabilityDriverItems = Reader.ReadElementString();
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && ((object) Reader.LocalName == (object)id62_StatusDriverItems && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@StatusDriverItems = Reader.ReadElementString();
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id63_DiagDriverItems && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@DiagDriverItems = Reader.ReadElementString();
                            paramsRead[8] = true;
                        }
                        else if (!paramsRead[9] && ((object) Reader.LocalName == (object)id64_MethodDriverItems && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.XMLResourcesType)o).@MethodDriverItems = Reader.ReadElementString();
                            paramsRead[9] = true;
                        }
                        else {
                            UnknownNode((object)o, @":MethodDefault, :MethodLower, :MethodUpper, :ConfigDefault, :StatusDefault, :ConfigDriverItems, :DeviceCapabilityDriverItems, :StatusDriverItems, :DiagDriverItems, :MethodDriverItems");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":MethodDefault, :MethodLower, :MethodUpper, :ConfigDefault, :StatusDefault, :ConfigDriverItems, :DeviceCapabilityDriverItems, :StatusDriverItems, :DiagDriverItems, :MethodDriverItems");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations10, ref readerCount10);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Reads the most specific capability type: the eight base members, the three members
            /// shared with Read12 and the SupportedChipCubeCapabilities block, in any order.
            /// </summary>
            private global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType Read14_ChipCubeDeviceCapabilityType(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id25_ChipCubeDeviceCapabilityType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType o = new global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType();
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a1_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a2_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a3_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties> a4_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces;
                // Twelve flags: the eight base slots in Read9's numbering, then 8 to 11 for
                // FirmwarePlatform, MinimumRequiredFirmwareRevision, DeviceSeries and the
                // supported-capabilities block.
                bool[] paramsRead = new bool[12];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations11 = 0;
                int readerCount11 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // The base members are matched exactly as in Read9 and stored through the
                        // DeviceCapabilityBaseType view; only the object created above differs.
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id11_ModuleType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@ModuleType = Reader.ReadElementString();
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id26_XMLResources && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@XMLResources = Read2_XMLResourcesType(false, true);
                            paramsRead[1] = true;
                        }
                        else if (((object) Reader.LocalName == (object)id27_ChromTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id28_AuxTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id29_MonitorTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id30_ExpectedTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces.Add(Read8_ExpectedTracesProperties(false, true));
                        }
                        else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id31_ModuleShortName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@ModuleShortName = Reader.ReadElementString();
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && ((object) Reader.LocalName == (object)id32_MaxTimeTableEntries && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@MaxTimeTableEntries = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id65_FirmwarePlatform && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType)o).@FirmwarePlatform = Read10_FirmwarePlatformEnum(Reader.ReadElementString());
                            // FirmwarePlatform text must match one of the three enum names
                            // exactly, or Read10 throws and the read ends.
                            paramsRead[8] = true;
                        }
                        else if (!paramsRead[9] && ((object) Reader.LocalName == (object)id66_Item && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType)o).@MinimumRequiredFirmwareRevision = Reader.ReadElementString();
                            // id66_Item holds MinimumRequiredFirmwareRevision; the value is kept
                            // as raw text without any version parsing.
                            paramsRead[9] = true;
                        }
                        else if (!paramsRead[10] && ((object) Reader.LocalName == (object)id67_DeviceSeries && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType)o).@DeviceSeries = Read11_DeviceSeriesEnum(Reader.ReadElementString());
                            paramsRead[10] = true;
                        }
                        else if (!paramsRead[11] && ((object) Reader.LocalName == (object)id68_SupportedChipCubeCapabilities && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeDeviceCapabilityType)o).@SupportedChipCubeCapabilities = Read13_Item(false, true);
                            // The supported-capabilities block is read by Read13_Item, whose one
                            // accepted xsi:type name is the atom id69_Item,
                            // SupportedChipCubeCapabilitiesType.
                            paramsRead[11] = true;
                        }
                        else {
                            UnknownNode((object)o, @":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries, :FirmwarePlatform, :MinimumRequiredFirmwareRevision, :DeviceSeries, :SupportedChipCubeCapabilities");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries, :FirmwarePlatform, :MinimumRequiredFirmwareRevision, :DeviceSeries, :SupportedChipCubeCapabilities");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations11, ref readerCount11);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Reads the two valve-position limits as ints, each once and in any order; a missing
            /// limit keeps the constructor's value, and text such as -1 is accepted since no range
            /// is checked.
            /// </summary>
            private global::Agilent.LCDrivers.ChipCube.Serializer.SupportedChipCubeCapabilitiesType Read13_Item(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id69_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.LCDrivers.ChipCube.Serializer.SupportedChipCubeCapabilitiesType o = new global::Agilent.LCDrivers.ChipCube.Serializer.SupportedChipCubeCapabilitiesType();
                bool[] paramsRead = new bool[2];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations12 = 0;
                int readerCount12 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // Both limits parse with XmlConvert.ToInt32, so 2.0 or an empty element
                        // throws FormatException and aborts the read.
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id70_MaxNumberOfInnerValvePositions && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.ChipCube.Serializer.SupportedChipCubeCapabilitiesType)o).@MaxNumberOfInnerValvePositions = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id71_MaxNumberOfOuterValvePositions && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.ChipCube.Serializer.SupportedChipCubeCapabilitiesType)o).@MaxNumberOfOuterValvePositions = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            UnknownNode((object)o, @":MaxNumberOfInnerValvePositions, :MaxNumberOfOuterValvePositions");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":MaxNumberOfInnerValvePositions, :MaxNumberOfOuterValvePositions");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations12, ref readerCount12);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Parses DeviceSeriesEnum from its two exact member names; anything else throws.
            /// </summary>
            private global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum Read11_DeviceSeriesEnum(string s) {
                switch (s) {
                    case @"LC11001200": return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum.LC11001200;
                    case @"LC1120": return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum.LC1120;
                    default: throw this.CreateUnknownConstantException(((string)s), typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceSeriesEnum));
                }
            }
            
            /// <summary>
            /// Parses FirmwarePlatformEnum from its three member names; the text Unknown is one of
            /// them, so a document using it is not an error.
            /// </summary>
            private global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum Read10_FirmwarePlatformEnum(string s) {
                switch (s) {
                    case @"Unknown": return global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum.Unknown;
                    case @"Leonardo": return global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum.Leonardo;
                    case @"Nucleus": return global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum.Nucleus;
                    default: throw this.CreateUnknownConstantException(((string)s), typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.FirmwarePlatformEnum));
                }
            }
            
            /// <summary>
            /// Reads an LCDeviceCapabilityBaseType: the eight base members plus FirmwarePlatform,
            /// MinimumRequiredFirmwareRevision and DeviceSeries, in any order.
            /// </summary>
            private global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType Read12_LCDeviceCapabilityBaseType(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                if (isNullable) isNull = ReadNull();
                if (checkType) {
                // With checkType set, xsi:type LCDeviceCapabilityBaseType or none reads here,
                // ChipCubeDeviceCapabilityType forwards to Read14 with checkType false, and any
                // other name throws.
                if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id24_LCDeviceCapabilityBaseType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else if (((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id25_ChipCubeDeviceCapabilityType && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                    return Read14_ChipCubeDeviceCapabilityType(isNullable, false);
                else
                    throw this.CreateUnknownTypeException(((System.Xml.XmlQualifiedName)xsiType));
                }
                if (isNull) return null;
                global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType o = new global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType();
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a1_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a2_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.SignalProperties> a3_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces;
                if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces== null) { ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces = new global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties>(); }
                global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.ExpectedTracesProperties> a4_0 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces;
                // Eleven flags, numbered like the first eleven of Read14, so the LC members occupy
                // slots 8 to 10 in both readers.
                bool[] paramsRead = new bool[11];
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode((object)o);
                    }
                }
                Reader.MoveToElement();
                if (Reader.IsEmptyElement) { 
                    Reader.Skip(); 
                    return o; 
}
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations13 = 0;
                int readerCount13 = ReaderCount;
                while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        if (!paramsRead[0] && ((object) Reader.LocalName == (object)id11_ModuleType && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@ModuleType = Reader.ReadElementString();
                            paramsRead[0] = true;
                        }
                        else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id26_XMLResources && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@XMLResources = Read2_XMLResourcesType(false, true);
                            paramsRead[1] = true;
                        }
                        else if (((object) Reader.LocalName == (object)id27_ChromTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ChromTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id28_AuxTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).AuxTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id29_MonitorTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).MonitorTraces.Add(Read6_SignalProperties(false, true));
                        }
                        else if (((object) Reader.LocalName == (object)id30_ExpectedTraces && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            if (((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces == null) Reader.Skip(); else ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).ExpectedTraces.Add(Read8_ExpectedTracesProperties(false, true));
                        }
                        else if (!paramsRead[6] && ((object) Reader.LocalName == (object)id31_ModuleShortName && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@ModuleShortName = Reader.ReadElementString();
                            paramsRead[6] = true;
                        }
                        else if (!paramsRead[7] && ((object) Reader.LocalName == (object)id32_MaxTimeTableEntries && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.DeviceCapabilityBaseType)o).@MaxTimeTableEntries = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[7] = true;
                        }
                        else if (!paramsRead[8] && ((object) Reader.LocalName == (object)id65_FirmwarePlatform && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType)o).@FirmwarePlatform = Read10_FirmwarePlatformEnum(Reader.ReadElementString());
                            // The LC-level members are stored through the
                            // LCDeviceCapabilityBaseType view; FirmwarePlatform and DeviceSeries
                            // text must match an enum name exactly or the read fails.
                            paramsRead[8] = true;
                        }
                        else if (!paramsRead[9] && ((object) Reader.LocalName == (object)id66_Item && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType)o).@MinimumRequiredFirmwareRevision = Reader.ReadElementString();
                            paramsRead[9] = true;
                        }
                        else if (!paramsRead[10] && ((object) Reader.LocalName == (object)id67_DeviceSeries && (object) Reader.NamespaceURI == (object)id2_Item)) {
                            ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceCapabilityBaseType)o).@DeviceSeries = Read11_DeviceSeriesEnum(Reader.ReadElementString());
                            paramsRead[10] = true;
                        }
                        else {
                            UnknownNode((object)o, @":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries, :FirmwarePlatform, :MinimumRequiredFirmwareRevision, :DeviceSeries");
                        }
                    }
                    else {
                        UnknownNode((object)o, @":ModuleType, :XMLResources, :ChromTraces, :AuxTraces, :MonitorTraces, :ExpectedTraces, :ModuleShortName, :MaxTimeTableEntries, :FirmwarePlatform, :MinimumRequiredFirmwareRevision, :DeviceSeries");
                    }
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations13, ref readerCount13);
                }
                ReadEndElement();
                return o;
            }
            
            /// <summary>
            /// Required override; empty because no element here is read through registered
            /// callbacks.
            /// </summary>
            protected override void InitCallbacks() {
            }
            
            /// <summary>
            /// Called by the XmlSerializationReader base once a reader is attached, before Read22
            /// runs. NameTable.Add returns the instance already in the table when the string is
            /// present, so each field ends up as the same object the XmlReader hands out for that
            /// name, which every reference comparison relies on. The assignment order does not
            /// matter; a new element name needs a field, an entry here and a test in its Read
            /// method.
            /// </summary>
            protected override void InitIDs() {
                id30_ExpectedTraces = Reader.NameTable.Add(@"ExpectedTraces");
                id69_Item = Reader.NameTable.Add(@"SupportedChipCubeCapabilitiesType");
                id55_MethodDefault = Reader.NameTable.Add(@"MethodDefault");
                id3_schemaVersion = Reader.NameTable.Add(@"schemaVersion");
                id71_MaxNumberOfOuterValvePositions = Reader.NameTable.Add(@"MaxNumberOfOuterValvePositions");
                id67_DeviceSeries = Reader.NameTable.Add(@"DeviceSeries");
                id36_MethodProperty_Home = Reader.NameTable.Add(@"MethodProperty_Home");
                id65_FirmwarePlatform = Reader.NameTable.Add(@"FirmwarePlatform");
                id59_StatusDefault = Reader.NameTable.Add(@"StatusDefault");
                id56_MethodLower = Reader.NameTable.Add(@"MethodLower");
                id9_ModuleUnits = Reader.NameTable.Add(@"ModuleUnits");
                id63_DiagDriverItems = Reader.NameTable.Add(@"DiagDriverItems");
                id47_SampleInterval = Reader.NameTable.Add(@"SampleInterval");
                id23_DeviceCapabilityBaseType = Reader.NameTable.Add(@"DeviceCapabilityBaseType");
                id4_DeviceCapability = Reader.NameTable.Add(@"DeviceCapability");
                id19_FormatString = Reader.NameTable.Add(@"FormatString");
                id25_ChipCubeDeviceCapabilityType = Reader.NameTable.Add(@"ChipCubeDeviceCapabilityType");
                id45_DetectorName = Reader.NameTable.Add(@"DetectorName");
                id61_DeviceCapabilityDriverItems = Reader.NameTable.Add(@"DeviceCapabilityDriverItems");
                id33_ExpectedTracesProperties = Reader.NameTable.Add(@"ExpectedTracesProperties");
                id21_FirmwareFormatString = Reader.NameTable.Add(@"FirmwareFormatString");
                id11_ModuleType = Reader.NameTable.Add(@"ModuleType");
                id44_TraceType = Reader.NameTable.Add(@"TraceType");
                id48_SignalIndex = Reader.NameTable.Add(@"SignalIndex");
                id6_EMFEvents = Reader.NameTable.Add(@"EMFEvents");
                id10_UnitDefinition = Reader.NameTable.Add(@"UnitDefinition");
                id26_XMLResources = Reader.NameTable.Add(@"XMLResources");
                id13_Type = Reader.NameTable.Add(@"Type");
                id53_SpectrumType = Reader.NameTable.Add(@"SpectrumType");
                id43_RawdataChannel = Reader.NameTable.Add(@"RawdataChannel");
                id60_ConfigDriverItems = Reader.NameTable.Add(@"ConfigDriverItems");
                id66_Item = Reader.NameTable.Add(@"MinimumRequiredFirmwareRevision");
                id42_SpectrumProperties = Reader.NameTable.Add(@"SpectrumProperties");
                id68_SupportedChipCubeCapabilities = Reader.NameTable.Add(@"SupportedChipCubeCapabilities");
                id37_TraceRampType = Reader.NameTable.Add(@"TraceRampType");
                id50_XAxisMultiplier = Reader.NameTable.Add(@"XAxisMultiplier");
                id57_MethodUpper = Reader.NameTable.Add(@"MethodUpper");
                id31_ModuleShortName = Reader.NameTable.Add(@"ModuleShortName");
                id64_MethodDriverItems = Reader.NameTable.Add(@"MethodDriverItems");
                // id2_Item is the namespace atom that every element match and every xsi:type match
                // in this reader compares against.
                id2_Item = Reader.NameTable.Add(@"");
                id46_CollectTrace = Reader.NameTable.Add(@"CollectTrace");
                id70_MaxNumberOfInnerValvePositions = Reader.NameTable.Add(@"MaxNumberOfInnerValvePositions");
                id15_BaseUnit = Reader.NameTable.Add(@"BaseUnit");
                id28_AuxTraces = Reader.NameTable.Add(@"AuxTraces");
                id58_ConfigDefault = Reader.NameTable.Add(@"ConfigDefault");
                id17_UnitDescriptionType = Reader.NameTable.Add(@"UnitDescriptionType");
                id51_X2AxisUnit = Reader.NameTable.Add(@"X2AxisUnit");
                id27_ChromTraces = Reader.NameTable.Add(@"ChromTraces");
                id62_StatusDriverItems = Reader.NameTable.Add(@"StatusDriverItems");
                id54_XMLResourcesType = Reader.NameTable.Add(@"XMLResourcesType");
                id40_YAxisMultiplier = Reader.NameTable.Add(@"YAxisMultiplier");
                id20_MaskString = Reader.NameTable.Add(@"MaskString");
                id39_YAxisUnit = Reader.NameTable.Add(@"YAxisUnit");
                id14_PropertyName = Reader.NameTable.Add(@"PropertyName");
                id34_TTEntryType = Reader.NameTable.Add(@"TTEntryType");
                id52_X2AxisMultiplier = Reader.NameTable.Add(@"X2AxisMultiplier");
                id41_SignalProperties = Reader.NameTable.Add(@"SignalProperties");
                id24_LCDeviceCapabilityBaseType = Reader.NameTable.Add(@"LCDeviceCapabilityBaseType");
                id29_MonitorTraces = Reader.NameTable.Add(@"MonitorTraces");
                id5_DeviceUnits = Reader.NameTable.Add(@"DeviceUnits");
                id49_XAxisUnit = Reader.NameTable.Add(@"XAxisUnit");
                id38_TraceName = Reader.NameTable.Add(@"TraceName");
                id7_DeviceUnitsType = Reader.NameTable.Add(@"DeviceUnitsType");
                id32_MaxTimeTableEntries = Reader.NameTable.Add(@"MaxTimeTableEntries");
                id35_TTEntryProperty = Reader.NameTable.Add(@"TTEntryProperty");
                id12_UnitDefinitionType = Reader.NameTable.Add(@"UnitDefinitionType");
                id16_ConversionUnits = Reader.NameTable.Add(@"ConversionUnits");
                id22_UnitDictionaryType = Reader.NameTable.Add(@"UnitDictionaryType");
                id8_DefaultUnits = Reader.NameTable.Add(@"DefaultUnits");
                id18_Unit = Reader.NameTable.Add(@"Unit");
                id1_LCCapabilitiesBaseType = Reader.NameTable.Add(@"LCCapabilitiesBaseType");
            }
        }
        
        /// <summary>
        /// Second entry that exposes this reader and writer through XmlSerializerImplementation:
        /// Reader and Writer create fresh instances, the three tables map the root type key to
        /// method names or to a serializer instance, and CanSerialize and GetSerializer answer only
        /// for LCCapabilitiesBaseType itself.
        /// </summary>
        public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
            /// <summary>
            /// Each property read returns a new instance, so two reads never share reader or writer
            /// state; Writer below works the same way.
            /// </summary>
            public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new Content.XmlSerializationReaderLCCapabilitiesBaseType(); } }
            
            public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new Content.XmlSerializationWriterLCCapabilitiesBaseType(); } }
            
            /// <summary>
            /// Built lazily on first access of ReadMethods and then kept for the life of the
            /// contract object.
            /// </summary>
            private System.Collections.Hashtable readMethods = null;
            
            /// <summary>
            /// Maps the root type key to the name of the reader's entry method,
            /// Read22_LCCapabilitiesBaseType; renaming that method requires updating this string,
            /// since nothing checks it at compile time.
            /// </summary>
            public override System.Collections.Hashtable ReadMethods { get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType::"] = @"Read22_LCCapabilitiesBaseType";
                    // The table is filled in a local first and stored only if the field is still
                    // null, so a table already published by another access is kept rather than
                    // replaced.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            } }
            
            private System.Collections.Hashtable writeMethods = null;
            
            /// <summary>
            /// Same lazy scheme as ReadMethods, mapping the same key to
            /// Write22_LCCapabilitiesBaseType; the string must track that method's name.
            /// </summary>
            public override System.Collections.Hashtable WriteMethods { get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType::"] = @"Write22_LCCapabilitiesBaseType";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            } }
            
            private System.Collections.Hashtable typedSerializers = null;
            
            /// <summary>
            /// Lazily holds one LCCapabilitiesBaseTypeSerializer under the root key; that class has
            /// no fields, so the shared instance carries no state between uses.
            /// </summary>
            public override System.Collections.Hashtable TypedSerializers { get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Hashtable.Add throws on a duplicate key, which cannot happen on a freshly
                    // created table receiving its only entry.
                    _tmp.Add(@"Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType::", new LCCapabilitiesBaseTypeSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            } }
            
            /// <summary>
            /// Exact type match only: a subclass of LCCapabilitiesBaseType gets false here,
            /// consistent with Write21 rejecting subclasses at the root.
            /// </summary>
            public override System.Boolean CanSerialize(System.Type type) {
                if (type == typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType)) return true;
                return false;
            }
            
            /// <summary>
            /// Returns a new serializer for the root type and null for every other type, subclasses
            /// included, so callers must handle a null result.
            /// </summary>
            public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
                if (type == typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.LCCapabilitiesBaseType)) {
                    return new LCCapabilitiesBaseTypeSerializer();
                }
                return null;
            }
        }
        }
    }
}

#pragma warning restore 1591
