/*
 * Converts a ChipCubeConfig object graph to and from XML by plugging a custom reader and writer
 * into the framework's XmlSerializer extension points, with one write method and one read method
 * for each type in the graph. Create returns a ChipCubeConfigSerializer. Its Serialize and
 * Deserialize overrides hand the work to Write16_ChipCubeConfig and Read16_ChipCubeConfig, which
 * recurse into the connection info, chip type, valve positions, columns, pump lists, trace
 * properties and carry-over timing. The writer emits child elements in a fixed order and rejects
 * any object whose runtime type is not exactly the declared type; LCSelectedDeviceType is the one
 * subtype it allows, in place of LCDeviceType. The reader accepts child elements in any order,
 * keeps only the first occurrence of each single-valued element, and appends every occurrence of a
 * list element. XmlSerializerContract publishes the same reader, writer and serializer to the
 * framework through tables keyed by the ChipCubeConfig type.
 */
namespace GeneratedSerializers {
    
    
    /// <summary>
    /// Public entry point. Callers reach the nested implementation classes only through Create,
    /// because the Content class that holds them is private.
    /// </summary>
    public static class ChipCubeConfigSerializer {
        
        /// <summary>
        /// Returns a new serializer instance on every call, with no caching. It is the same type
        /// that XmlSerializerContract.GetSerializer and TypedSerializers return, so every route
        /// into this code ends at the same Serialize and Deserialize overrides.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Create() {
            return new Content.ChipCubeConfigSerializer();
        }
        
        private static class Content {
            
            /// <summary>
            /// Shared base that ties the abstract XmlSerializer to this file's reader and writer.
            /// When the framework runs a Serialize or Deserialize call, it takes a fresh instance
            /// from CreateWriter or CreateReader and passes it into the matching override in the
            /// derived class. The casts in those overrides depend on these two factories.
            /// </summary>
            public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
                
                protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
                    return new XmlSerializationReaderChipCubeConfig();
                }
                
                protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
                    return new XmlSerializationWriterChipCubeConfig();
                }
            }
            
            /// <summary>
            /// Concrete serializer for the ChipCubeConfig root. It adds no state, so one instance
            /// can serve repeated calls. Each call gets its own reader or writer from the base
            /// class factories.
            /// </summary>
            public sealed class ChipCubeConfigSerializer : XmlSerializer1 {
                
                /// <summary>
                /// Tests only the name of the next start element (ChipCubeConfig, with an empty
                /// namespace), after skipping whitespace and other non-content nodes. It does not
                /// validate the content, so a true result does not guarantee that Deserialize will
                /// succeed.
                /// </summary>
                public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
                    return xmlReader.IsStartElement(@"ChipCubeConfig", @"");
                }
                
                /// <summary>
                /// The cast succeeds only because CreateWriter always produces
                /// XmlSerializationWriterChipCubeConfig. Any other writer type would throw
                /// InvalidCastException here.
                /// </summary>
                protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
                    ((XmlSerializationWriterChipCubeConfig)(writer)).Write16_ChipCubeConfig(objectToSerialize);
                }
                
                /// <summary>
                /// Returns the boxed ChipCubeConfig. It returns null when the reader is not
                /// positioned on an element, because Read16_ChipCubeConfig then only reports the
                /// node.
                /// </summary>
                protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
                    return ((XmlSerializationReaderChipCubeConfig)(reader)).Read16_ChipCubeConfig();
                }
            }
            
            /// <summary>
            /// Writer half of the mapping. Write16_ChipCubeConfig is the root; every other method
            /// is private and writes one nested type. The nested methods share one pattern: a null
            /// object with isNullable false writes nothing, an exact runtime type check runs when
            /// needType is false, then the start tag, then the fields in a fixed order, then the
            /// end tag.
            /// </summary>
            public class XmlSerializationWriterChipCubeConfig : System.Xml.Serialization.XmlSerializationWriter {
                
                /// <summary>
                /// Root write. It opens the document, then writes either an empty ChipCubeConfig
                /// element for null or the full element tree. The element name passed to
                /// Write15_ChipCubeConfig is fixed, so the root is always named ChipCubeConfig.
                /// </summary>
                public void Write16_ChipCubeConfig(object o) {
                    WriteStartDocument();
                    // A null root still produces a well-formed document containing a single empty
                    // ChipCubeConfig element. It does not throw, and it writes no xsi:nil marker.
                    if ((o == null)) {
                        WriteEmptyTag(@"ChipCubeConfig", @"");
                        return;
                    }
                    // Marks the next element as the document's top-level element before
                    // Write15_ChipCubeConfig opens it.
                    TopLevelElement();
                    // needType false makes Write15_ChipCubeConfig demand the exact ChipCubeConfig
                    // type. Passing a subclass instance therefore throws instead of being written
                    // with a type annotation.
                    Write15_ChipCubeConfig(@"ChipCubeConfig", @"", ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig)(o)), false, false);
                }
                
                /// <summary>
                /// Writes one ChipCubeConfig element. The schemaVersion attribute and the five
                /// members reached through the ConfigBaseType cast come first, then the
                /// ChipCubeConfig members. This order is the element order of the output; the
                /// reader does not depend on it.
                /// </summary>
                private void Write15_ChipCubeConfig(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        // Every caller in this file passes isNullable false, so a null object here
                        // yields no element at all rather than an xsi:nil tag.
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    // Exact type check. GetType must equal ChipCubeConfig itself, so a derived
                    // instance raises the exception from CreateUnknownTypeException and nothing is
                    // written for it.
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    // Opens the element and writes its namespace declarations. The attribute write
                    // below must follow immediately, before any child element is written, because
                    // attributes can only be added to an open start tag.
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(null, @"");
                    // The ConfigBaseType casts reach members declared on the base type, so they
                    // are written and read under the same names as for any other
                    // ConfigBaseType-derived configuration.
                    WriteAttribute(@"schemaVersion", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).schemaVersion);
                    WriteElementString(@"DisplayName", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).DisplayName);
                    WriteElementString(@"SerialNumber", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).SerialNumber);
                    WriteElementString(@"ModuleType", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).ModuleType);
                    WriteElementString(@"ModuleDisplayType", @"", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).ModuleDisplayType);
                    // Each list entry becomes its own sibling element named DiagTraceProperties,
                    // with no wrapper element. A null list and an empty list both produce no
                    // element, so after a round trip the reader's pre-created empty list stands in
                    // for either.
                    global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DiagTraceProperty> a_6 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).DiagTraceProperties;
                    if (((a_6 != null) 
                                && (0 < a_6.Count))) {
                        int ia_6 = 0;
                        for (; (ia_6 < a_6.Count); ia_6 = (ia_6 + 1)) {
                            Write2_DiagTraceProperty(@"DiagTraceProperties", @"", a_6[ia_6], false, false);
                        }
                    }
                    // Nested objects are written inline under their member names. A null
                    // ConnectionInfo, ChipType, pump or CarryOverReductionTime is left out
                    // entirely, because isNullable is false.
                    Write5_ConnectionInfoType(@"ConnectionInfo", @"", o.ConnectionInfo, false, false);
                    WriteElementString(@"FirmwareRevision", @"", o.FirmwareRevision);
                    WriteElementString(@"FirmwareRevisionOfHostedModule", @"", o.FirmwareRevisionOfHostedModule);
                    Write11_ChipTypeDefinitionType(@"ChipType", @"", o.ChipType, false, false);
                    // Value types are formatted with XmlConvert so the text is culture-invariant.
                    // True becomes "true", and a volume of 2.5 becomes "2.5" whatever the thread
                    // culture. WriteElementStringRaw writes that text without a type annotation.
                    WriteElementStringRaw(@"IsExternalContactsBoardInstalled", @"", System.Xml.XmlConvert.ToString(((bool)(o.IsExternalContactsBoardInstalled))));
                    WriteElementStringRaw(@"InjectionPathVolume", @"", System.Xml.XmlConvert.ToString(((double)(o.InjectionPathVolume))));
                    // The trapping and analytical pump lists are written as repeated sibling
                    // elements named after each list, in list order. The reader rebuilds them in
                    // the order the elements appear.
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType> a_15 = o.AvailableTrappingPumps;
                    if (((a_15 != null) 
                                && (0 < a_15.Count))) {
                        int ia_15 = 0;
                        for (; (ia_15 < a_15.Count); ia_15 = (ia_15 + 1)) {
                            Write13_LCDeviceType(@"AvailableTrappingPumps", @"", a_15[ia_15], false, false);
                        }
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType> a_16 = o.AvailableAnalyticalPumps;
                    if (((a_16 != null) 
                                && (0 < a_16.Count))) {
                        int ia_16 = 0;
                        for (; (ia_16 < a_16.Count); ia_16 = (ia_16 + 1)) {
                            Write13_LCDeviceType(@"AvailableAnalyticalPumps", @"", a_16[ia_16], false, false);
                        }
                    }
                    // The selected pumps go through Write13_LCDeviceType. An LCSelectedDeviceType
                    // instance there is written with an xsi:type annotation so that the reader can
                    // recreate the subtype.
                    Write13_LCDeviceType(@"SelectedAnalyticalPump", @"", o.SelectedAnalyticalPump, false, false);
                    Write13_LCDeviceType(@"SelectedTrappingPump", @"", o.SelectedTrappingPump, false, false);
                    Write14_CarryOverReductionTimeType(@"CarryOverReductionTime", @"", o.CarryOverReductionTime, false, false);
                    // Closes the ChipCubeConfig element opened above. Every nested write has
                    // already closed its own element by this point.
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the two timing values as invariant-culture doubles. With needType false,
                /// only an exact CarryOverReductionTimeType instance is accepted.
                /// </summary>
                private void Write14_CarryOverReductionTimeType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.CarryOverReductionTimeType o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.CarryOverReductionTimeType)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    // needType is only true when a caller asks for a type annotation. The callers
                    // in this file never do that for this type, but the branch keeps the method
                    // usable in that mode.
                    if (needType) WriteXsiType(@"CarryOverReductionTimeType", @"");
                    WriteElementStringRaw(@"CycleTime", @"", System.Xml.XmlConvert.ToString(((double)(o.CycleTime))));
                    WriteElementStringRaw(@"Overhead", @"", System.Xml.XmlConvert.ToString(((double)(o.Overhead))));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes a pump entry. This is the only writer method that accepts a second
                /// runtime type: an LCSelectedDeviceType goes to Write12_LCSelectedDeviceType, and
                /// any other type besides LCDeviceType throws.
                /// </summary>
                private void Write13_LCDeviceType(string n, string ns, global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        // Polymorphic dispatch. The subtype is written with needType true, so its
                        // element carries xsi:type LCSelectedDeviceType. Read13_LCDeviceType looks
                        // for exactly that marker to build the subtype again. For example, a
                        // SelectedAnalyticalPump of the subtype round-trips with IsSelected
                        // intact.
                        if ((t == typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.LCSelectedDeviceType))) {
                            Write12_LCSelectedDeviceType(n, ns, ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCSelectedDeviceType)(o)), isNullable, true);
                            return;
                        }
                        // Any runtime type other than the two handled above, including other
                        // subclasses of LCDeviceType, is rejected here.
                        if (!((t == typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"LCDeviceType", @"");
                    // ModuleType and SerialNumber are written in this order. The reader matches
                    // them by name, so it does not rely on the order.
                    WriteElementString(@"ModuleType", @"", o.ModuleType);
                    WriteElementString(@"SerialNumber", @"", o.SerialNumber);
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the selected-pump subtype. It repeats the two base members through the
                /// LCDeviceType cast and then adds IsSelected, which is the only difference from
                /// the base format.
                /// </summary>
                private void Write12_LCSelectedDeviceType(string n, string ns, global::Agilent.LCDrivers.LCBaseBO.Serializer.LCSelectedDeviceType o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.LCSelectedDeviceType)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    // Reached with needType true from Write13_LCDeviceType, so this annotation is
                    // what separates a selected pump from a plain one in the XML.
                    if (needType) WriteXsiType(@"LCSelectedDeviceType", @"");
                    WriteElementString(@"ModuleType", @"", ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType)(o)).ModuleType);
                    WriteElementString(@"SerialNumber", @"", ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType)(o)).SerialNumber);
                    // Formatted by XmlConvert as "true" or "false". When reading,
                    // Read12_LCSelectedDeviceType also accepts "1" or "0".
                    WriteElementStringRaw(@"IsSelected", @"", System.Xml.XmlConvert.ToString(((bool)(o.IsSelected))));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the chip type definition: two strings, an integer, both valve position
                /// lists, both column descriptions and a flag, in that order.
                /// </summary>
                private void Write11_ChipTypeDefinitionType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"ChipTypeDefinitionType", @"");
                    WriteElementString(@"ChipTypeID", @"", o.ChipTypeID);
                    WriteElementString(@"ChipName", @"", o.ChipName);
                    // TypeOfUse is written as an invariant-culture integer. On read,
                    // XmlConvert.ToInt32 must parse it back, so a value edited beyond the Int32
                    // range fails during deserialization.
                    WriteElementStringRaw(@"TypeOfUse", @"", System.Xml.XmlConvert.ToString(((int)(o.TypeOfUse))));
                    // Inner and outer valve positions become repeated InnerValvePositions and
                    // OuterValvePositions elements. Empty or null lists emit nothing, matching how
                    // DiagTraceProperties is written.
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType> a_5 = o.InnerValvePositions;
                    if (((a_5 != null) 
                                && (0 < a_5.Count))) {
                        int ia_5 = 0;
                        for (; (ia_5 < a_5.Count); ia_5 = (ia_5 + 1)) {
                            Write7_ValvePositionType(@"InnerValvePositions", @"", a_5[ia_5], false, false);
                        }
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType> a_6 = o.OuterValvePositions;
                    if (((a_6 != null) 
                                && (0 < a_6.Count))) {
                        int ia_6 = 0;
                        for (; (ia_6 < a_6.Count); ia_6 = (ia_6 + 1)) {
                            Write7_ValvePositionType(@"OuterValvePositions", @"", a_6[ia_6], false, false);
                        }
                    }
                    // Both column objects are optional in the output. A null column is skipped
                    // because isNullable is false here too.
                    Write10_AnalyticalColumnType(@"AnalyticalColumn", @"", o.AnalyticalColumn, false, false);
                    Write8_EnrichmentColumnType(@"EnrichmentColumn", @"", o.EnrichmentColumn, false, false);
                    WriteElementStringRaw(@"SupportsCarryOverReduction", @"", System.Xml.XmlConvert.ToString(((bool)(o.SupportsCarryOverReduction))));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// The enrichment column shares ParticalSize, PackingMaterial and PoreSize with the
                /// analytical column but ends with Volume instead of Length and Diameter. The two
                /// formats differ only in their trailing elements.
                /// </summary>
                private void Write8_EnrichmentColumnType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"EnrichmentColumnType", @"");
                    // The element name keeps the spelling ParticalSize. Read8_EnrichmentColumnType
                    // and Read10_AnalyticalColumnType match that exact spelling, so changing it on
                    // only one side breaks round trips.
                    WriteElementStringRaw(@"ParticalSize", @"", System.Xml.XmlConvert.ToString(((double)(o.ParticalSize))));
                    WriteElementString(@"PackingMaterial", @"", o.PackingMaterial);
                    WriteElementStringRaw(@"PoreSize", @"", System.Xml.XmlConvert.ToString(((double)(o.PoreSize))));
                    WriteElementStringRaw(@"Volume", @"", System.Xml.XmlConvert.ToString(((double)(o.Volume))));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the analytical column: the three shared fields plus Length and Diameter,
                /// all numbers formatted with XmlConvert.
                /// </summary>
                private void Write10_AnalyticalColumnType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"AnalyticalColumnType", @"");
                    WriteElementStringRaw(@"ParticalSize", @"", System.Xml.XmlConvert.ToString(((double)(o.ParticalSize))));
                    WriteElementString(@"PackingMaterial", @"", o.PackingMaterial);
                    WriteElementStringRaw(@"PoreSize", @"", System.Xml.XmlConvert.ToString(((double)(o.PoreSize))));
                    WriteElementStringRaw(@"Length", @"", System.Xml.XmlConvert.ToString(((double)(o.Length))));
                    WriteElementStringRaw(@"Diameter", @"", System.Xml.XmlConvert.ToString(((double)(o.Diameter))));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes one valve position as an integer Position and a string Name. Each list
                /// entry passes through here once.
                /// </summary>
                private void Write7_ValvePositionType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"ValvePositionType", @"");
                    WriteElementStringRaw(@"Position", @"", System.Xml.XmlConvert.ToString(((int)(o.Position))));
                    WriteElementString(@"Name", @"", o.Name);
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the connection details. ConnectionType goes through
                /// Write4_ConnectionTypeEnum, so the XML holds the enum's member name rather than
                /// its number.
                /// </summary>
                private void Write5_ConnectionInfoType(string n, string ns, global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionInfoType o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionInfoType)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"ConnectionInfoType", @"");
                    // The enum text is computed before the element is written, so an undefined
                    // enum value throws before any ConnectionType element is emitted.
                    WriteElementString(@"ConnectionType", @"", Write4_ConnectionTypeEnum(o.ConnectionType));
                    WriteElementString(@"Hostname", @"", o.Hostname);
                    WriteElementString(@"IPAddress", @"", o.IPAddress);
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Maps the two known ConnectionTypeEnum members to their exact names. This must
                /// mirror Read4_ConnectionTypeEnum, which accepts only these same two strings.
                /// </summary>
                private string Write4_ConnectionTypeEnum(global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum v) {
                    string s = null;
                    switch (v) {
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum.ConnectionType_Hostname:
                            s = @"ConnectionType_Hostname";
                            break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum.ConnectionType_IPAddress:
                            s = @"ConnectionType_IPAddress";
                            break;
                        default:
                            // Any other numeric value, for example one produced by a cast such as
                            // (ConnectionTypeEnum)7, throws. The value appears in the error as
                            // invariant-culture text, here "7".
                            throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum");
                    }
                    return s;
                }
                
                /// <summary>
                /// Writes one diagnostic trace entry: an integer channel, a name and two doubles.
                /// Called once per DiagTraceProperties list item.
                /// </summary>
                private void Write2_DiagTraceProperty(string n, string ns, global::Agilent.DriverBase.DriverBaseBO.Serializer.DiagTraceProperty o, bool isNullable, bool needType) {
                    if ((object)(o) == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        System.Type t = o.GetType();
                        if (!((t == typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.DiagTraceProperty)))) {
                            throw CreateUnknownTypeException(o);
                        }
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(@"DiagTraceProperty", @"");
                    WriteElementStringRaw(@"RawdataChannel", @"", System.Xml.XmlConvert.ToString(((int)(o.RawdataChannel))));
                    WriteElementString(@"TraceName", @"", o.TraceName);
                    WriteElementStringRaw(@"YAxisMultiplier", @"", System.Xml.XmlConvert.ToString(((double)(o.YAxisMultiplier))));
                    WriteElementStringRaw(@"SampleInterval", @"", System.Xml.XmlConvert.ToString(((double)(o.SampleInterval))));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// No callbacks are registered; every type in this graph is written directly by the
                /// methods above.
                /// </summary>
                protected override void InitCallbacks() {
                }
            }
            
            /// <summary>
            /// Reader half of the mapping. Read16_ChipCubeConfig validates the root, and each
            /// private Read method builds one type. Each one checks any xsi:type, creates the
            /// object, reports non-xmlns attributes other than the ones it maps, and then loops
            /// over child elements in any order until the end tag.
            /// </summary>
            public class XmlSerializationReaderChipCubeConfig : System.Xml.Serialization.XmlSerializationReader {
                
                /// <summary>
                /// The id fields hold element, attribute and type names taken from the reader's
                /// name table. They stay null until InitIDs runs, and the Read methods compare
                /// Reader.LocalName and Reader.NamespaceURI against them.
                /// </summary>
                private string id28_ChipName;
                
                private string id48_Hostname;
                
                private string id23_LCDeviceType;
                
                private string id43_ValvePositionType;
                
                private string id15_AvailableTrappingPumps;
                
                private string id40_AnalyticalColumnType;
                
                private string id18_SelectedTrappingPump;
                
                private string id8_DiagTraceProperties;
                
                private string id36_ParticalSize;
                
                private string id42_Diameter;
                
                private string id4_DisplayName;
                
                private string id32_AnalyticalColumn;
                
                private string id37_PackingMaterial;
                
                private string id45_Name;
                
                private string id52_TraceName;
                
                private string id41_Length;
                
                private string id10_FirmwareRevision;
                
                private string id29_TypeOfUse;
                
                private string id39_Volume;
                
                private string id3_schemaVersion;
                
                private string id25_IsSelected;
                
                private string id1_ChipCubeConfig;
                
                private string id9_ConnectionInfo;
                
                private string id46_ConnectionInfoType;
                
                private string id51_RawdataChannel;
                
                private string id44_Position;
                
                private string id53_YAxisMultiplier;
                
                private string id24_LCSelectedDeviceType;
                
                private string id38_PoreSize;
                
                private string id49_IPAddress;
                
                private string id16_AvailableAnalyticalPumps;
                
                private string id2_Item;
                
                private string id54_SampleInterval;
                
                private string id35_EnrichmentColumnType;
                
                private string id11_FirmwareRevisionOfHostedModule;
                
                private string id13_Item;
                
                private string id26_ChipTypeDefinitionType;
                
                private string id7_ModuleDisplayType;
                
                private string id34_SupportsCarryOverReduction;
                
                private string id19_CarryOverReductionTime;
                
                private string id27_ChipTypeID;
                
                private string id47_ConnectionType;
                
                private string id21_CycleTime;
                
                private string id20_CarryOverReductionTimeType;
                
                private string id14_InjectionPathVolume;
                
                private string id22_Overhead;
                
                private string id12_ChipType;
                
                private string id17_SelectedAnalyticalPump;
                
                private string id31_OuterValvePositions;
                
                private string id5_SerialNumber;
                
                private string id33_EnrichmentColumn;
                
                private string id6_ModuleType;
                
                private string id30_InnerValvePositions;
                
                private string id50_DiagTraceProperty;
                
                /// <summary>
                /// Root read. It skips to the first content node, requires a ChipCubeConfig element
                /// in the expected namespace, and returns the built object, or null when the
                /// document starts with no element.
                /// </summary>
                public object Read16_ChipCubeConfig() {
                    object o = null;
                    // MoveToContent skips the XML declaration, comments, processing instructions
                    // and whitespace, so a leading comment before the root does not cause a
                    // failure.
                    Reader.MoveToContent();
                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        if (((Reader.LocalName == id1_ChipCubeConfig) 
                                    && (Reader.NamespaceURI == id2_Item))) {
                            o = Read15_ChipCubeConfig(false, true);
                        }
                        else {
                            // An element with any other name or namespace at the root is an error.
                            // This is stricter than the nested loops, which only report unexpected
                            // elements.
                            throw CreateUnknownNodeException();
                        }
                    }
                    else {
                        // A non-element node at the root is only reported, and o stays null. In
                        // this case Deserialize returns null instead of throwing.
                        UnknownNode(null, @":ChipCubeConfig");
                    }
                    return ((object)(o));
                }
                
                /// <summary>
                /// Builds a ChipCubeConfig from the current element. The lists are set up first,
                /// then the schemaVersion attribute is read, then the child elements are dispatched
                /// by name into the base-type and own members.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig Read15_ChipCubeConfig(bool isNullable, bool checkType) {
                    // The xsi:type attribute is read only when checkType is true.
                    // Read16_ChipCubeConfig always passes true, so an annotated root must carry
                    // the accepted type name or loading stops.
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    // Callers here always pass isNullable false, so an xsi:nil attribute is not
                    // given any special meaning and the object is still created.
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        // Accepts a root with no xsi:type, or one whose name and namespace both
                        // equal id2_Item. Any other annotation throws, even one naming
                        // ChipCubeConfig.
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id2_Item) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig o = new global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig();
                    // The three lists are created up front when the constructor left them null. A
                    // document with no list elements therefore still yields empty, non-null lists,
                    // and the a_ locals give the loop a direct reference to append to.
                    if ((((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).DiagTraceProperties == null)) {
                        ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).DiagTraceProperties = new System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DiagTraceProperty>();
                    }
                    global::System.Collections.Generic.List<global::Agilent.DriverBase.DriverBaseBO.Serializer.DiagTraceProperty> a_8 = ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).DiagTraceProperties;
                    if ((o.AvailableTrappingPumps == null)) {
                        o.AvailableTrappingPumps = new System.Collections.Generic.List<global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType>();
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType> a_15 = o.AvailableTrappingPumps;
                    if ((o.AvailableAnalyticalPumps == null)) {
                        o.AvailableAnalyticalPumps = new System.Collections.Generic.List<global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType>();
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType> a_16 = o.AvailableAnalyticalPumps;
                    // One flag per member slot, 17 in all. Slots 0 to 3 and 6 to 11 and 14 to 16
                    // guard the single-valued elements, and slot 5 guards the schemaVersion
                    // attribute. Slots 4, 12 and 13 line up with the three lists, which are never
                    // flagged, so repeated list elements keep appending.
                    bool[] paramsRead = new bool[17];
                    // Every attribute except schemaVersion and namespace declarations goes to
                    // UnknownNode, so unexpected attributes are reported without stopping the
                    // read.
                    while (Reader.MoveToNextAttribute()) {
                        if (!paramsRead[5] && ((Reader.LocalName == id3_schemaVersion) && (Reader.NamespaceURI == id2_Item))) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).schemaVersion = Reader.Value;
                            paramsRead[5] = true;
                        }
                        else if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)), @":schemaVersion");
                        }
                    }
                    // Returns the reader from the last attribute to the element node.
                    // IsEmptyElement and ReadStartElement below both need the reader on the
                    // element itself.
                    Reader.MoveToElement();
                    // For a self-closing root, Skip consumes the element and the object comes back
                    // with constructor defaults, schemaVersion if present, and the three empty
                    // lists.
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    // Consumes the start tag so that the loop starts at the first child node.
                    // MoveToContent then skips whitespace and comments between children.
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    // The counter pair feeds CheckReaderCount at the end of each pass, which
                    // guards the loop against running without the reader making progress.
                    int whileIterations51 = 0;
                    int readerCount51 = ReaderCount;
                    // The loop stops at the parent's end tag or at end of input. Children may
                    // arrive in any order because each pass tests every expected name.
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // The flag test comes first, so a second DisplayName element fails
                            // this branch, falls through to UnknownNode and leaves the first value
                            // in place. Single-valued members therefore keep their first
                            // occurrence.
                            if (!paramsRead[0] && ((Reader.LocalName == id4_DisplayName) && (Reader.NamespaceURI == id2_Item))) {
                                ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).DisplayName = Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id5_SerialNumber) && (Reader.NamespaceURI == id2_Item))) {
                                ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).SerialNumber = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && ((Reader.LocalName == id6_ModuleType) && (Reader.NamespaceURI == id2_Item))) {
                                ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).ModuleType = Reader.ReadElementString();
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && ((Reader.LocalName == id7_ModuleDisplayType) && (Reader.NamespaceURI == id2_Item))) {
                                ((global::Agilent.DriverBase.DriverBaseBO.Serializer.ConfigBaseType)(o)).ModuleDisplayType = Reader.ReadElementString();
                                paramsRead[3] = true;
                            }
                            else if (((Reader.LocalName == id8_DiagTraceProperties) 
                                        && (Reader.NamespaceURI == id2_Item))) {
                                if ((a_8 == null)) {
                                    Reader.Skip();
                                }
                                else a_8.Add(Read2_DiagTraceProperty(false, true));
                            }
                            else if (!paramsRead[6] && ((Reader.LocalName == id9_ConnectionInfo) && (Reader.NamespaceURI == id2_Item))) {
                                // Nested objects are read with checkType true, so each child
                                // element may carry an xsi:type that its Read method validates
                                // before building the object.
                                o.ConnectionInfo = Read5_ConnectionInfoType(false, true);
                                paramsRead[6] = true;
                            }
                            else if (!paramsRead[7] && ((Reader.LocalName == id10_FirmwareRevision) && (Reader.NamespaceURI == id2_Item))) {
                                o.FirmwareRevision = Reader.ReadElementString();
                                paramsRead[7] = true;
                            }
                            else if (!paramsRead[8] && ((Reader.LocalName == id11_FirmwareRevisionOfHostedModule) && (Reader.NamespaceURI == id2_Item))) {
                                o.FirmwareRevisionOfHostedModule = Reader.ReadElementString();
                                paramsRead[8] = true;
                            }
                            else if (!paramsRead[9] && ((Reader.LocalName == id12_ChipType) && (Reader.NamespaceURI == id2_Item))) {
                                o.ChipType = Read11_ChipTypeDefinitionType(false, true);
                                paramsRead[9] = true;
                            }
                            else if (!paramsRead[10] && ((Reader.LocalName == id13_Item) && (Reader.NamespaceURI == id2_Item))) {
                                // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" and
                                // throws a FormatException on anything else, such as "yes". That
                                // exception ends the whole deserialization.
                                o.IsExternalContactsBoardInstalled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                paramsRead[10] = true;
                            }
                            else if (!paramsRead[11] && ((Reader.LocalName == id14_InjectionPathVolume) && (Reader.NamespaceURI == id2_Item))) {
                                // Parsed with invariant rules, so "2.5" reads as 2.5 regardless of
                                // the thread culture, while "2,5" throws. "INF" and "NaN" are
                                // accepted.
                                o.InjectionPathVolume = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[11] = true;
                            }
                            else if (((Reader.LocalName == id15_AvailableTrappingPumps) 
                                        && (Reader.NamespaceURI == id2_Item))) {
                                if ((a_15 == null)) {
                                    Reader.Skip();
                                }
                                else a_15.Add(Read13_LCDeviceType(false, true));
                            }
                            else if (((Reader.LocalName == id16_AvailableAnalyticalPumps) 
                                        && (Reader.NamespaceURI == id2_Item))) {
                                if ((a_16 == null)) {
                                    Reader.Skip();
                                }
                                else a_16.Add(Read13_LCDeviceType(false, true));
                            }
                            else if (!paramsRead[14] && ((Reader.LocalName == id17_SelectedAnalyticalPump) && (Reader.NamespaceURI == id2_Item))) {
                                o.SelectedAnalyticalPump = Read13_LCDeviceType(false, true);
                                paramsRead[14] = true;
                            }
                            else if (!paramsRead[15] && ((Reader.LocalName == id18_SelectedTrappingPump) && (Reader.NamespaceURI == id2_Item))) {
                                o.SelectedTrappingPump = Read13_LCDeviceType(false, true);
                                paramsRead[15] = true;
                            }
                            else if (!paramsRead[16] && ((Reader.LocalName == id19_CarryOverReductionTime) && (Reader.NamespaceURI == id2_Item))) {
                                o.CarryOverReductionTime = Read14_CarryOverReductionTimeType(false, true);
                                paramsRead[16] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":DisplayName, :SerialNumber, :ModuleType, :ModuleDisplayType, :DiagTraceProperties, :ConnectionInfo, :FirmwareRevision, :FirmwareRevisionOfHostedModule, :ChipType, :IsExternalContactsBoardInstalled, :InjectionPathVolume, :AvailableTrappingPumps, :AvailableAnalyticalPumps, :SelectedAnalyticalPump, :SelectedTrappingPump, :CarryOverReductionTime");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":DisplayName, :SerialNumber, :ModuleType, :ModuleDisplayType, :DiagTraceProperties, :ConnectionInfo, :FirmwareRevision, :FirmwareRevisionOfHostedModule, :ChipType, :IsExternalContactsBoardInstalled, :InjectionPathVolume, :AvailableTrappingPumps, :AvailableAnalyticalPumps, :SelectedAnalyticalPump, :SelectedTrappingPump, :CarryOverReductionTime");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations51, ref readerCount51);
                    }
                    // Consumes the closing tag so that the parent loop, or the caller, resumes on
                    // the node that follows this element.
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reads the two timing values. It accepts no attributes besides namespace
                /// declarations, and a self-closing element leaves both values at their constructor
                /// defaults.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.CarryOverReductionTimeType Read14_CarryOverReductionTimeType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id20_CarryOverReductionTimeType) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.CarryOverReductionTimeType o = new global::Agilent.LCDrivers.ChipCube.Serializer.CarryOverReductionTimeType();
                    bool[] paramsRead = new bool[2];
                    // This type maps no attributes, so every non-xmlns attribute on the element is
                    // passed to UnknownNode.
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations55 = 0;
                    int readerCount55 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // Same rule as the root loop: the first CycleTime and the first
                            // Overhead are kept, and later duplicates are reported.
                            if (!paramsRead[0] && ((Reader.LocalName == id21_CycleTime) && (Reader.NamespaceURI == id2_Item))) {
                                o.CycleTime = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id22_Overhead) && (Reader.NamespaceURI == id2_Item))) {
                                o.Overhead = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":CycleTime, :Overhead");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":CycleTime, :Overhead");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations55, ref readerCount55);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reads a pump entry. An xsi:type of LCSelectedDeviceType redirects to the subtype
                /// reader, no annotation or LCDeviceType builds the base type, and any other
                /// annotation throws.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType Read13_LCDeviceType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id23_LCDeviceType) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            // Mirror of the writer's dispatch in Write13_LCDeviceType. For
                            // example, an element annotated LCSelectedDeviceType returns an
                            // LCSelectedDeviceType with IsSelected read, which the caller stores
                            // where an LCDeviceType is expected.
                            if (((xsiType.Name == id24_LCSelectedDeviceType) 
                                        && (xsiType.Namespace == id2_Item))) {
                                // checkType is false because the annotation has already been read
                                // and matched. The subtype reader therefore starts directly with
                                // the object's attributes and children.
                                return Read12_LCSelectedDeviceType(isNullable, false);
                            }
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType o = new global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType();
                    bool[] paramsRead = new bool[2];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations62 = 0;
                    int readerCount62 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // Both ModuleType and SerialNumber are plain strings.
                            // ReadElementString throws if the element contains child elements
                            // instead of text.
                            if (!paramsRead[0] && ((Reader.LocalName == id6_ModuleType) && (Reader.NamespaceURI == id2_Item))) {
                                o.ModuleType = Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id5_SerialNumber) && (Reader.NamespaceURI == id2_Item))) {
                                o.SerialNumber = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":ModuleType, :SerialNumber");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":ModuleType, :SerialNumber");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations62, ref readerCount62);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reads the selected-pump subtype. The two base members are assigned through the
                /// LCDeviceType cast, and IsSelected is parsed as a boolean.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.LCSelectedDeviceType Read12_LCSelectedDeviceType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id24_LCSelectedDeviceType) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.LCBaseBO.Serializer.LCSelectedDeviceType o = new global::Agilent.LCDrivers.LCBaseBO.Serializer.LCSelectedDeviceType();
                    bool[] paramsRead = new bool[3];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations66 = 0;
                    int readerCount66 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (!paramsRead[0] && ((Reader.LocalName == id6_ModuleType) && (Reader.NamespaceURI == id2_Item))) {
                                ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType)(o)).ModuleType = Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id5_SerialNumber) && (Reader.NamespaceURI == id2_Item))) {
                                ((global::Agilent.LCDrivers.LCBaseBO.Serializer.LCDeviceType)(o)).SerialNumber = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && ((Reader.LocalName == id25_IsSelected) && (Reader.NamespaceURI == id2_Item))) {
                                o.IsSelected = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":ModuleType, :SerialNumber, :IsSelected");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":ModuleType, :SerialNumber, :IsSelected");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations66, ref readerCount66);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reads the chip type definition. Both valve lists are prepared before the loop,
                /// and the columns and valve positions are delegated to their own Read methods.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType Read11_ChipTypeDefinitionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id26_ChipTypeDefinitionType) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType o = new global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType();
                    // As in the root, both valve lists are created when null. A chip type with no
                    // valve elements still ends up with two empty lists.
                    if ((o.InnerValvePositions == null)) {
                        o.InnerValvePositions = new System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType>();
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType> a_5 = o.InnerValvePositions;
                    if ((o.OuterValvePositions == null)) {
                        o.OuterValvePositions = new System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType>();
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType> a_6 = o.OuterValvePositions;
                    // Eight slots. Indices 3 and 4 line up with the two valve lists and are never
                    // set, so every InnerValvePositions or OuterValvePositions element is
                    // appended.
                    bool[] paramsRead = new bool[8];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations74 = 0;
                    int readerCount74 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (!paramsRead[0] && ((Reader.LocalName == id27_ChipTypeID) && (Reader.NamespaceURI == id2_Item))) {
                                o.ChipTypeID = Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id28_ChipName) && (Reader.NamespaceURI == id2_Item))) {
                                o.ChipName = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && ((Reader.LocalName == id29_TypeOfUse) && (Reader.NamespaceURI == id2_Item))) {
                                // XmlConvert.ToInt32 throws a FormatException on non-numeric text
                                // and an OverflowException on out-of-range values such as
                                // "3000000000".
                                o.TypeOfUse = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (((Reader.LocalName == id30_InnerValvePositions) 
                                        && (Reader.NamespaceURI == id2_Item))) {
                                if ((a_5 == null)) {
                                    Reader.Skip();
                                }
                                else a_5.Add(Read7_ValvePositionType(false, true));
                            }
                            else if (((Reader.LocalName == id31_OuterValvePositions) 
                                        && (Reader.NamespaceURI == id2_Item))) {
                                if ((a_6 == null)) {
                                    Reader.Skip();
                                }
                                else a_6.Add(Read7_ValvePositionType(false, true));
                            }
                            else if (!paramsRead[5] && ((Reader.LocalName == id32_AnalyticalColumn) && (Reader.NamespaceURI == id2_Item))) {
                                o.AnalyticalColumn = Read10_AnalyticalColumnType(false, true);
                                paramsRead[5] = true;
                            }
                            else if (!paramsRead[6] && ((Reader.LocalName == id33_EnrichmentColumn) && (Reader.NamespaceURI == id2_Item))) {
                                o.EnrichmentColumn = Read8_EnrichmentColumnType(false, true);
                                paramsRead[6] = true;
                            }
                            else if (!paramsRead[7] && ((Reader.LocalName == id34_SupportsCarryOverReduction) && (Reader.NamespaceURI == id2_Item))) {
                                o.SupportsCarryOverReduction = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                paramsRead[7] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":ChipTypeID, :ChipName, :TypeOfUse, :InnerValvePositions, :OuterValvePositions, :AnalyticalColumn, :EnrichmentColumn, :SupportsCarryOverReduction");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":ChipTypeID, :ChipName, :TypeOfUse, :InnerValvePositions, :OuterValvePositions, :AnalyticalColumn, :EnrichmentColumn, :SupportsCarryOverReduction");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations74, ref readerCount74);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reads an enrichment column: three doubles and one string, each kept at its first
                /// occurrence.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType Read8_EnrichmentColumnType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id35_EnrichmentColumnType) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType o = new global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType();
                    bool[] paramsRead = new bool[4];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations80 = 0;
                    int readerCount80 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (!paramsRead[0] && ((Reader.LocalName == id36_ParticalSize) && (Reader.NamespaceURI == id2_Item))) {
                                o.ParticalSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id37_PackingMaterial) && (Reader.NamespaceURI == id2_Item))) {
                                o.PackingMaterial = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && ((Reader.LocalName == id38_PoreSize) && (Reader.NamespaceURI == id2_Item))) {
                                o.PoreSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && ((Reader.LocalName == id39_Volume) && (Reader.NamespaceURI == id2_Item))) {
                                o.Volume = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":ParticalSize, :PackingMaterial, :PoreSize, :Volume");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":ParticalSize, :PackingMaterial, :PoreSize, :Volume");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations80, ref readerCount80);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reads an analytical column. It shares the ParticalSize, PackingMaterial and
                /// PoreSize names with the enrichment column, so both readers rely on the same
                /// name-table entries.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType Read10_AnalyticalColumnType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id40_AnalyticalColumnType) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType o = new global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType();
                    bool[] paramsRead = new bool[5];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations86 = 0;
                    int readerCount86 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (!paramsRead[0] && ((Reader.LocalName == id36_ParticalSize) && (Reader.NamespaceURI == id2_Item))) {
                                o.ParticalSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id37_PackingMaterial) && (Reader.NamespaceURI == id2_Item))) {
                                o.PackingMaterial = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && ((Reader.LocalName == id38_PoreSize) && (Reader.NamespaceURI == id2_Item))) {
                                o.PoreSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && ((Reader.LocalName == id41_Length) && (Reader.NamespaceURI == id2_Item))) {
                                o.Length = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else if (!paramsRead[4] && ((Reader.LocalName == id42_Diameter) && (Reader.NamespaceURI == id2_Item))) {
                                o.Diameter = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[4] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":ParticalSize, :PackingMaterial, :PoreSize, :Length, :Diameter");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":ParticalSize, :PackingMaterial, :PoreSize, :Length, :Diameter");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations86, ref readerCount86);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reads one valve position. It is called once for every valve list element
                /// encountered, and returns a fresh object each time.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType Read7_ValvePositionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id43_ValvePositionType) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType o = new global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType();
                    bool[] paramsRead = new bool[2];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations92 = 0;
                    int readerCount92 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (!paramsRead[0] && ((Reader.LocalName == id44_Position) && (Reader.NamespaceURI == id2_Item))) {
                                o.Position = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id45_Name) && (Reader.NamespaceURI == id2_Item))) {
                                o.Name = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":Position, :Name");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":Position, :Name");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations92, ref readerCount92);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reads connection details. The ConnectionType text is converted by
                /// Read4_ConnectionTypeEnum, and Hostname and IPAddress stay as strings.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionInfoType Read5_ConnectionInfoType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id46_ConnectionInfoType) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionInfoType o = new global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionInfoType();
                    bool[] paramsRead = new bool[3];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations100 = 0;
                    int readerCount100 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (!paramsRead[0] && ((Reader.LocalName == id47_ConnectionType) && (Reader.NamespaceURI == id2_Item))) {
                                // An unrecognized ConnectionType string throws here rather than
                                // being reported. Unlike an unexpected element, it stops the whole
                                // read.
                                o.ConnectionType = Read4_ConnectionTypeEnum(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id48_Hostname) && (Reader.NamespaceURI == id2_Item))) {
                                o.Hostname = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && ((Reader.LocalName == id49_IPAddress) && (Reader.NamespaceURI == id2_Item))) {
                                o.IPAddress = Reader.ReadElementString();
                                paramsRead[2] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":ConnectionType, :Hostname, :IPAddress");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":ConnectionType, :Hostname, :IPAddress");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations100, ref readerCount100);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Exact, case-sensitive match against the two names that Write4_ConnectionTypeEnum
                /// produces. A lowercase or numeric value falls to the default case and throws.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum Read4_ConnectionTypeEnum(string s) {
                    switch (s) {
                        case @"ConnectionType_Hostname":
                            return global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum.ConnectionType_Hostname;
                        case @"ConnectionType_IPAddress":
                            return global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum.ConnectionType_IPAddress;
                        default:
                            throw CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.ConnectionTypeEnum));
                    }
                }
                
                /// <summary>
                /// Reads one diagnostic trace entry: an integer channel, a name and two doubles.
                /// Called once for every DiagTraceProperties element under the root.
                /// </summary>
                private global::Agilent.DriverBase.DriverBaseBO.Serializer.DiagTraceProperty Read2_DiagTraceProperty(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (!((xsiType == null) 
                                    || ((xsiType.Name == id50_DiagTraceProperty) 
                                    && (xsiType.Namespace == id2_Item)))) {
                            throw CreateUnknownTypeException(xsiType);
                        }
                    }
                    if (isNull) return null;
                    global::Agilent.DriverBase.DriverBaseBO.Serializer.DiagTraceProperty o = new global::Agilent.DriverBase.DriverBaseBO.Serializer.DiagTraceProperty();
                    bool[] paramsRead = new bool[4];
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations106 = 0;
                    int readerCount106 = ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (!paramsRead[0] && ((Reader.LocalName == id51_RawdataChannel) && (Reader.NamespaceURI == id2_Item))) {
                                o.RawdataChannel = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if (!paramsRead[1] && ((Reader.LocalName == id52_TraceName) && (Reader.NamespaceURI == id2_Item))) {
                                o.TraceName = Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else if (!paramsRead[2] && ((Reader.LocalName == id53_YAxisMultiplier) && (Reader.NamespaceURI == id2_Item))) {
                                o.YAxisMultiplier = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if (!paramsRead[3] && ((Reader.LocalName == id54_SampleInterval) && (Reader.NamespaceURI == id2_Item))) {
                                o.SampleInterval = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), @":RawdataChannel, :TraceName, :YAxisMultiplier, :SampleInterval");
                            }
                        }
                        else {
                            UnknownNode(((object)(o)), @":RawdataChannel, :TraceName, :YAxisMultiplier, :SampleInterval");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations106, ref readerCount106);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// No read callbacks are registered; every type in this graph is read directly by
                /// the methods above.
                /// </summary>
                protected override void InitCallbacks() {
                }
                
                /// <summary>
                /// Adds each name the read methods compare against to the reader's name table and
                /// keeps the returned instance. Names parsed from the document come from the same
                /// table, so the == checks usually succeed on reference equality. This must run
                /// before any Read method, or every comparison sees null.
                /// </summary>
                protected override void InitIDs() {
                    id28_ChipName = Reader.NameTable.Add(@"ChipName");
                    id48_Hostname = Reader.NameTable.Add(@"Hostname");
                    id23_LCDeviceType = Reader.NameTable.Add(@"LCDeviceType");
                    id43_ValvePositionType = Reader.NameTable.Add(@"ValvePositionType");
                    id15_AvailableTrappingPumps = Reader.NameTable.Add(@"AvailableTrappingPumps");
                    id40_AnalyticalColumnType = Reader.NameTable.Add(@"AnalyticalColumnType");
                    id18_SelectedTrappingPump = Reader.NameTable.Add(@"SelectedTrappingPump");
                    id8_DiagTraceProperties = Reader.NameTable.Add(@"DiagTraceProperties");
                    id36_ParticalSize = Reader.NameTable.Add(@"ParticalSize");
                    id42_Diameter = Reader.NameTable.Add(@"Diameter");
                    id4_DisplayName = Reader.NameTable.Add(@"DisplayName");
                    id32_AnalyticalColumn = Reader.NameTable.Add(@"AnalyticalColumn");
                    id37_PackingMaterial = Reader.NameTable.Add(@"PackingMaterial");
                    id45_Name = Reader.NameTable.Add(@"Name");
                    id52_TraceName = Reader.NameTable.Add(@"TraceName");
                    id41_Length = Reader.NameTable.Add(@"Length");
                    id10_FirmwareRevision = Reader.NameTable.Add(@"FirmwareRevision");
                    id29_TypeOfUse = Reader.NameTable.Add(@"TypeOfUse");
                    id39_Volume = Reader.NameTable.Add(@"Volume");
                    id3_schemaVersion = Reader.NameTable.Add(@"schemaVersion");
                    id25_IsSelected = Reader.NameTable.Add(@"IsSelected");
                    id1_ChipCubeConfig = Reader.NameTable.Add(@"ChipCubeConfig");
                    id9_ConnectionInfo = Reader.NameTable.Add(@"ConnectionInfo");
                    id46_ConnectionInfoType = Reader.NameTable.Add(@"ConnectionInfoType");
                    id51_RawdataChannel = Reader.NameTable.Add(@"RawdataChannel");
                    id44_Position = Reader.NameTable.Add(@"Position");
                    id53_YAxisMultiplier = Reader.NameTable.Add(@"YAxisMultiplier");
                    id24_LCSelectedDeviceType = Reader.NameTable.Add(@"LCSelectedDeviceType");
                    id38_PoreSize = Reader.NameTable.Add(@"PoreSize");
                    id49_IPAddress = Reader.NameTable.Add(@"IPAddress");
                    id16_AvailableAnalyticalPumps = Reader.NameTable.Add(@"AvailableAnalyticalPumps");
                    // id2_Item serves as both the namespace for all names and the only accepted
                    // xsi:type name on the root. Element namespaces are compared against it
                    // throughout.
                    id2_Item = Reader.NameTable.Add(@"");
                    id54_SampleInterval = Reader.NameTable.Add(@"SampleInterval");
                    id35_EnrichmentColumnType = Reader.NameTable.Add(@"EnrichmentColumnType");
                    id11_FirmwareRevisionOfHostedModule = Reader.NameTable.Add(@"FirmwareRevisionOfHostedModule");
                    // The field name does not follow the pattern of the others, but it is the one
                    // compared against the IsExternalContactsBoardInstalled element.
                    id13_Item = Reader.NameTable.Add(@"IsExternalContactsBoardInstalled");
                    id26_ChipTypeDefinitionType = Reader.NameTable.Add(@"ChipTypeDefinitionType");
                    id7_ModuleDisplayType = Reader.NameTable.Add(@"ModuleDisplayType");
                    id34_SupportsCarryOverReduction = Reader.NameTable.Add(@"SupportsCarryOverReduction");
                    id19_CarryOverReductionTime = Reader.NameTable.Add(@"CarryOverReductionTime");
                    id27_ChipTypeID = Reader.NameTable.Add(@"ChipTypeID");
                    id47_ConnectionType = Reader.NameTable.Add(@"ConnectionType");
                    id21_CycleTime = Reader.NameTable.Add(@"CycleTime");
                    id20_CarryOverReductionTimeType = Reader.NameTable.Add(@"CarryOverReductionTimeType");
                    id14_InjectionPathVolume = Reader.NameTable.Add(@"InjectionPathVolume");
                    id22_Overhead = Reader.NameTable.Add(@"Overhead");
                    id12_ChipType = Reader.NameTable.Add(@"ChipType");
                    id17_SelectedAnalyticalPump = Reader.NameTable.Add(@"SelectedAnalyticalPump");
                    id31_OuterValvePositions = Reader.NameTable.Add(@"OuterValvePositions");
                    id5_SerialNumber = Reader.NameTable.Add(@"SerialNumber");
                    id33_EnrichmentColumn = Reader.NameTable.Add(@"EnrichmentColumn");
                    id6_ModuleType = Reader.NameTable.Add(@"ModuleType");
                    id30_InnerValvePositions = Reader.NameTable.Add(@"InnerValvePositions");
                    id50_DiagTraceProperty = Reader.NameTable.Add(@"DiagTraceProperty");
                }
            }
            
            /// <summary>
            /// Registration surface for the framework. It returns the reader, writer and root
            /// serializer for the ChipCubeConfig type and maps that type's key to the root read and
            /// write method names.
            /// </summary>
            public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
                
                /// <summary>
                /// The three tables are built lazily on the first access of their property and then
                /// reused.
                /// </summary>
                private System.Collections.Hashtable readMethods = null;
                
                private System.Collections.Hashtable writeMethods = null;
                
                private System.Collections.Hashtable typedSerializers = null;
                
                /// <summary>
                /// Returns a new reader on every access, so separate deserializations never share
                /// reader state or name-table ids.
                /// </summary>
                public override global::System.Xml.Serialization.XmlSerializationReader Reader {
                    get {
                        return new XmlSerializationReaderChipCubeConfig();
                    }
                }
                
                /// <summary>
                /// Returns a new writer on every access, for the same reason as Reader.
                /// </summary>
                public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
                    get {
                        return new XmlSerializationWriterChipCubeConfig();
                    }
                }
                
                /// <summary>
                /// Maps the type key to the name of the root read method. The method named here
                /// must stay public on the reader class, or the lookup no longer matches a callable
                /// method.
                /// </summary>
                public override System.Collections.Hashtable ReadMethods {
                    get {
                        if ((readMethods == null)) {
                            System.Collections.Hashtable a = new System.Collections.Hashtable();
                            // The key is the full type name followed by fixed separators and a
                            // False flag. ReadMethods, WriteMethods and TypedSerializers must all
                            // use this identical string for the lookups to line up.
                            a[@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig:::False:"] = @"Read16_ChipCubeConfig";
                            // The table is fully filled before it is published, and it is only
                            // stored if no other call stored one first. A reader of the field
                            // therefore never sees a half-built table.
                            if ((readMethods == null)) readMethods = a;
                        }
                        return readMethods;
                    }
                }
                
                /// <summary>
                /// Same lazy pattern as ReadMethods, pointing to the root write method.
                /// </summary>
                public override System.Collections.Hashtable WriteMethods {
                    get {
                        if ((writeMethods == null)) {
                            System.Collections.Hashtable a = new System.Collections.Hashtable();
                            a[@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig:::False:"] = @"Write16_ChipCubeConfig";
                            if ((writeMethods == null)) writeMethods = a;
                        }
                        return writeMethods;
                    }
                }
                
                /// <summary>
                /// Holds one ready serializer instance per key. Here there is only the
                /// ChipCubeConfig key, mapped to the same serializer type that Create returns.
                /// </summary>
                public override System.Collections.Hashtable TypedSerializers {
                    get {
                        if ((typedSerializers == null)) {
                            System.Collections.Hashtable a = new System.Collections.Hashtable();
                            a.Add(@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig:::False:", new Content.ChipCubeConfigSerializer());
                            if ((typedSerializers == null)) typedSerializers = a;
                        }
                        return typedSerializers;
                    }
                }
                
                /// <summary>
                /// Exact type match only. A subclass of ChipCubeConfig returns false here, which is
                /// consistent with the writer's exact type check.
                /// </summary>
                public override System.Boolean CanSerialize(System.Type type) {
                    if ((type == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig))) {
                        return true;
                    }
                    return false;
                }
                
                /// <summary>
                /// Returns a new root serializer for ChipCubeConfig and null for any other type,
                /// including subclasses. Callers must handle the null.
                /// </summary>
                public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
                    if ((type == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeConfig))) {
                        return new Content.ChipCubeConfigSerializer();
                    }
                    return null;
                }
            }
        }
    }
}
