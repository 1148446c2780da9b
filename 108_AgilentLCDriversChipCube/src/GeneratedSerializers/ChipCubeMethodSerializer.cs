/*
 * Turns a ChipCubeMethod object graph into XML and back on top of the XmlSerializer runtime base
 * classes. Create hands out a serializer whose CreateWriter and CreateReader supply the writer and
 * reader classes below. Serialize enters the writer at Write20_ChipCubeMethod, and Deserialize
 * enters the reader at Read20_ChipCubeMethod. From there each Write or Read method handles one
 * element type and calls the method for each child type, so the call tree mirrors the element
 * tree. Writer and reader must agree on every element and attribute name, on enum spellings, and
 * on the xsi:type names that tell timetable entry subtypes apart.
 */
namespace GeneratedSerializers {
    using System.Xml.Serialization;
    
    public static class ChipCubeMethodSerializer {
        /// <summary>
        /// Each call builds a new serializer instance and nothing here caches it. The object is the
        /// nested ChipCubeMethodSerializer, returned as a plain XmlSerializer; its CanDeserialize
        /// accepts only a ChipCubeMethod root element.
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Create() {
            return new ChipCubeMethodSerializer.Content.ChipCubeMethodSerializer();
        }
        
        /// <summary>
        /// Holds the writer, the reader, the two serializer classes and the contract. Because the
        /// class is private, outside code reaches this machinery only through Create and through
        /// the contract the framework looks up.
        /// </summary>
        private static class Content {
            
            /// <summary>
            /// Emits XML for a ChipCubeMethod through the XmlSerializationWriter helpers. Every
            /// complex-type method takes the element name n, the namespace ns, the object,
            /// isNullable and needType. A null object yields an xsi:nil element only when
            /// isNullable is true and otherwise writes nothing. With needType false the object must
            /// be exactly the declared type; with needType true an xsi:type attribute is added so
            /// the reader can tell subtypes apart.
            /// </summary>
            public class XmlSerializationWriterChipCubeMethod : System.Xml.Serialization.XmlSerializationWriter {
                
                /// <summary>
                /// Entry point called by Serialize. A null root still produces a document: a single
                /// empty ChipCubeMethod element. Read back, that empty element reaches the
                /// IsEmptyElement shortcut in Read19 and becomes a new ChipCubeMethod with
                /// constructor defaults, not null. A non-null root is cast to ChipCubeMethod, so
                /// any other object type fails the cast. It is then written with isNullable and
                /// needType both false.
                /// </summary>
                public void Write20_ChipCubeMethod(object o) {
                    this.WriteStartDocument();
                    if ((o == null)) {
                        this.WriteEmptyTag("ChipCubeMethod", "");
                        return;
                    }
                    this.TopLevelElement();
                    this.Write19_ChipCubeMethod("ChipCubeMethod", "", ((Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod)(o)), false, false);
                }
                
                /// <summary>
                /// Writes the root element. Attributes must follow WriteStartElement directly,
                /// before any child element, which is why ModuleType, schemaVersion and
                /// ModuleOptions come first. ModuleType, schemaVersion, ConfigurationXml and
                /// Timetable are reached through a cast to MethodBaseType, the base the reader also
                /// casts to when it sets them. The child order written here is the order a reader
                /// sees, although Read19 accepts the children in any order.
                /// </summary>
                private void Write19_ChipCubeMethod(string n, string ns, Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    // Only an object whose runtime type is exactly ChipCubeMethod passes. A class
                    // derived from it has no writer of its own here, so it fails with an unknown
                    // type exception.
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType(null, "");
                    }
                    // WriteAttribute receives the string values as they are, and a null string
                    // produces no attribute. Read19 then leaves that property at the value the
                    // ChipCubeMethod constructor gives it.
                    this.WriteAttribute("ModuleType", "", ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType)(o)).ModuleType);
                    this.WriteAttribute("schemaVersion", "", ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType)(o)).schemaVersion);
                    this.WriteAttribute("ModuleOptions", "", o.ModuleOptions);
                    // ConfigurationXml goes out as element text through WriteElementString, so any
                    // markup inside the string is escaped rather than embedded as child elements.
                    // ReadElementString in Read19 returns the same string unescaped.
                    this.WriteElementString("ConfigurationXml", "", ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType)(o)).ConfigurationXml);
                    // Nested objects are passed with isNullable false. A null Timetable, StopTime,
                    // PostTime, ExtContacts, ChipType or CarryOverReduction therefore writes no
                    // element at all rather than an xsi:nil marker.
                    this.Write8_MethodBaseTypeTimetable("Timetable", "", ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType)(o)).Timetable, false, false);
                    this.Write11_StopTimeParams("StopTime", "", o.StopTime, false, false);
                    this.Write13_PostTimeParams("PostTime", "", o.PostTime, false, false);
                    // Main, InnerValvePosition and OuterValvePosition each have a Specified flag,
                    // and the element is emitted only when that flag is true. The reader sets the
                    // flag back to true whenever it meets the element. For example, Main = 3 with
                    // MainSpecified false writes nothing. After a round trip MainSpecified is
                    // still false and Main holds its constructor value.
                    if ((o.MainSpecified == true)) {
                        // WriteElementStringRaw inserts the XmlConvert text without escaping. That
                        // is enough here because integer, double and boolean text from XmlConvert
                        // contains no markup characters.
                        this.WriteElementStringRaw("Main", "", System.Xml.XmlConvert.ToString(o.Main));
                    }
                    this.Write14_LCMethodBaseTypeExtContacts("ExtContacts", "", o.ExtContacts, false, false);
                    this.Write16_MethodChipTypeInformationType("ChipType", "", o.ChipType, false, false);
                    if ((o.InnerValvePositionSpecified == true)) {
                        this.WriteElementStringRaw("InnerValvePosition", "", System.Xml.XmlConvert.ToString(o.InnerValvePosition));
                    }
                    if ((o.OuterValvePositionSpecified == true)) {
                        this.WriteElementStringRaw("OuterValvePosition", "", System.Xml.XmlConvert.ToString(o.OuterValvePosition));
                    }
                    this.WriteElementStringRaw("SampleFlushVolume", "", System.Xml.XmlConvert.ToString(((double)(o.SampleFlushVolume))));
                    // UseGradientDelayReduction has no Specified flag and is always written, as
                    // the text true or false.
                    this.WriteElementStringRaw("UseGradientDelayReduction", "", System.Xml.XmlConvert.ToString(o.UseGradientDelayReduction));
                    // CarryOverReduction is the last child. WriteEndElement(o) then closes the
                    // root that WriteStartElement opened above.
                    this.Write18_Item("CarryOverReduction", "", o.CarryOverReduction, false, false);
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the CarryOverReduction element: EnableCarryOverRedution and
                /// NumberOfWashCycles, then one SolventComposition element per list item. The items
                /// sit directly inside CarryOverReduction with no wrapping list element. A null
                /// list and an empty list both write no SolventComposition elements, and both read
                /// back as an empty list.
                /// </summary>
                private void Write18_Item(string n, string ns, Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethodCarryOverReduction o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethodCarryOverReduction))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType(null, "");
                    }
                    // The element name here must match the reader's id18 string letter for letter.
                    // Read18_Item compares names exactly, so any change has to be made on both
                    // sides.
                    this.WriteElementStringRaw("EnableCarryOverRedution", "", System.Xml.XmlConvert.ToString(o.EnableCarryOverRedution));
                    this.WriteElementStringRaw("NumberOfWashCycles", "", System.Xml.XmlConvert.ToString(o.NumberOfWashCycles));
                    // The list is taken into a local once and walked by index, so items are
                    // written in list order. A null item is passed with isNullable false and
                    // produces no element. For example, the list [a, null, b] writes two
                    // SolventComposition elements and reads back as a list of two.
                    System.Collections.Generic.List<Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType> solventCompositions = o.SolventComposition;
                    if ((solventCompositions != null)) {
                        for (int i = 0; (i < solventCompositions.Count); i = (i + 1)) {
                            this.Write17_SolventCompositionType("SolventComposition", "", solventCompositions[i], false, false);
                        }
                    }
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes one solvent composition as Channel, Percentage and SelectedSolventChannel
                /// children. Channel and SelectedSolventChannel are written as integer text.
                /// Percentage is cast to double and written like SampleFlushVolume. The only caller
                /// passes needType false, so no xsi:type attribute is written there.
                /// </summary>
                private void Write17_SolventCompositionType(string n, string ns, Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("SolventCompositionType", "");
                    }
                    this.WriteElementStringRaw("Channel", "", System.Xml.XmlConvert.ToString(o.Channel));
                    this.WriteElementStringRaw("Percentage", "", System.Xml.XmlConvert.ToString(((double)(o.Percentage))));
                    this.WriteElementStringRaw("SelectedSolventChannel", "", System.Xml.XmlConvert.ToString(o.SelectedSolventChannel));
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the chip type block. ChipTypeID and ChipName go through
                /// WriteElementString, so a null string omits its element and any special
                /// characters are escaped. TypeOfUse is always written as integer text.
                /// </summary>
                private void Write16_MethodChipTypeInformationType(string n, string ns, Agilent.LCDrivers.ChipCube.Serializer.MethodChipTypeInformationType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.ChipCube.Serializer.MethodChipTypeInformationType))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("MethodChipTypeInformationType", "");
                    }
                    this.WriteElementString("ChipTypeID", "", o.ChipTypeID);
                    this.WriteElementString("ChipName", "", o.ChipName);
                    this.WriteElementStringRaw("TypeOfUse", "", System.Xml.XmlConvert.ToString(o.TypeOfUse));
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes ExtContacts with its four contact states, each turned into a member name
                /// by Write4_ExtContactsModeEnum. All four elements are always present, because
                /// that mapper either returns a name or throws. A value outside the enum's three
                /// members throws and stops serialization at that contact.
                /// </summary>
                private void Write14_LCMethodBaseTypeExtContacts(string n, string ns, Agilent.LCDrivers.LCBaseBO.Serializer.LCMethodBaseTypeExtContacts o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.LCBaseBO.Serializer.LCMethodBaseTypeExtContacts))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType(null, "");
                    }
                    this.WriteElementString("Contact1", "", this.Write4_ExtContactsModeEnum(o.Contact1));
                    this.WriteElementString("Contact2", "", this.Write4_ExtContactsModeEnum(o.Contact2));
                    this.WriteElementString("Contact3", "", this.Write4_ExtContactsModeEnum(o.Contact3));
                    this.WriteElementString("Contact4", "", this.Write4_ExtContactsModeEnum(o.Contact4));
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Maps each ExtContactsModeEnum member to the text the reader's
                /// Read4_ExtContactsModeEnum expects. The default branch catches a value cast from
                /// an integer that matches none of the three members. Its numeric value, formatted
                /// with the invariant culture, and the enum's full type name go into the exception.
                /// </summary>
                private string Write4_ExtContactsModeEnum(Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum v) {
                    string s = null;
                    switch (v) {
                        case Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_Open:
                            s = "ExtCont_Open";
                            break;
                        case Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_Closed:
                            s = "ExtCont_Closed";
                            break;
                        case Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_NotSet:
                            s = "ExtCont_NotSet";
                            break;
                        default:
                            throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum");
                    }
                    return s;
                }
                
                /// <summary>
                /// Writes PostTime. PostTimeMode is always written. PostTimeValue is written only
                /// when PostTimeValueSpecified is true, so a mode of PostTime_Off with the flag
                /// false produces just the PostTimeMode child.
                /// </summary>
                private void Write13_PostTimeParams(string n, string ns, Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeParams o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeParams))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("PostTimeParams", "");
                    }
                    // The mode is converted to its member name first. An undefined mode value
                    // therefore throws before any PostTimeMode element is started.
                    this.WriteElementString("PostTimeMode", "", this.Write12_PostTimeMode(o.PostTimeMode));
                    if ((o.PostTimeValueSpecified == true)) {
                        this.WriteElementStringRaw("PostTimeValue", "", System.Xml.XmlConvert.ToString(((double)(o.PostTimeValue))));
                    }
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// The strings here must match the cases in Read12_PostTimeMode exactly, because
                /// the reader compares them case-sensitively. Renaming an enum member without
                /// changing both sides breaks reading of existing files.
                /// </summary>
                private string Write12_PostTimeMode(Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeMode v) {
                    string s = null;
                    switch (v) {
                        case Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeMode.PostTime_Off:
                            s = "PostTime_Off";
                            break;
                        case Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeMode.PostTime_Set:
                            s = "PostTime_Set";
                            break;
                        default:
                            throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeMode");
                    }
                    return s;
                }
                
                /// <summary>
                /// Writes StopTime with the same shape as PostTime. StopTimeMode is always written,
                /// and StopTimeValue only when StopTimeValueSpecified is true. The value is cast to
                /// double before formatting.
                /// </summary>
                private void Write11_StopTimeParams(string n, string ns, Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeParams o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeParams))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("StopTimeParams", "");
                    }
                    this.WriteElementString("StopTimeMode", "", this.Write10_StopTimeModeEnum(o.StopTimeMode));
                    if ((o.StopTimeValueSpecified == true)) {
                        this.WriteElementStringRaw("StopTimeValue", "", System.Xml.XmlConvert.ToString(((double)(o.StopTimeValue))));
                    }
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Gives the text for the two StopTimeModeEnum members, paired with
                /// Read10_StopTimeModeEnum. Any other value throws with the numeric value and the
                /// enum's type name.
                /// </summary>
                private string Write10_StopTimeModeEnum(Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeModeEnum v) {
                    string s = null;
                    switch (v) {
                        case Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeModeEnum.StopTime_NoLimit:
                            s = "StopTime_NoLimit";
                            break;
                        case Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeModeEnum.StopTime_Set:
                            s = "StopTime_Set";
                            break;
                        default:
                            throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeModeEnum");
                    }
                    return s;
                }
                
                /// <summary>
                /// Writes the Timetable wrapper and one TimetableEntry element per entry, in list
                /// order. The wrapper has no attributes or scalar children of its own. A null entry
                /// list still writes an empty Timetable element, which reads back as an empty list.
                /// </summary>
                private void Write8_MethodBaseTypeTimetable(string n, string ns, Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseTypeTimetable o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseTypeTimetable))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType(null, "");
                    }
                    System.Collections.Generic.List<Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType> timetableEntries = o.TimetableEntry;
                    if ((timetableEntries != null)) {
                        for (int i = 0; (i < timetableEntries.Count); i = (i + 1)) {
                            // Every entry is passed to the dispatcher with needType false. The
                            // dispatcher chooses the concrete writer and switches needType on for
                            // it, so each entry carries an xsi:type attribute naming its class.
                            this.Write2_TimeTableEntryBaseType("TimetableEntry", "", timetableEntries[i], false, false);
                        }
                    }
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Dispatches a timetable entry on its exact runtime type. The three handled
                /// subtypes are forwarded with needType true, so their writers add the xsi:type
                /// that Read2_TimeTableEntryBaseType needs to rebuild the right class. The element
                /// name n is passed through, so every entry appears as TimetableEntry whatever its
                /// class. A class derived from one of the three matches no exact comparison and
                /// throws.
                /// </summary>
                private void Write2_TimeTableEntryBaseType(string n, string ns, Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t == typeof(Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType))) {
                        }
                        else if ((t == typeof(Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType))) {
                            // An inner valve change with Time 1.5 and Position 2 comes out as a
                            // TimetableEntry element with xsi:type ChangeInnerValvePositionType,
                            // its ObjectID attribute, and Time 1.5 and Position 2 children.
                            this.Write7_ChangeInnerValvePositionType(n, ns, ((Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType)(o)), isNullable, true);
                        }
                        else if ((t == typeof(Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType))) {
                            this.Write6_ChangeOuterValvePositionType(n, ns, ((Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType)(o)), isNullable, true);
                        }
                        else if ((t == typeof(Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts))) {
                            // External contact changes come from a different namespace than the
                            // valve entries but share the same TimetableEntry element name and
                            // dispatch rule.
                            this.Write5_ChangeExternalContacts(n, ns, ((Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts)(o)), isNullable, true);
                        }
                        else {
                            throw this.CreateUnknownTypeException(o);
                        }
                        return;
                    }
                }
                
                /// <summary>
                /// Writes an external contact change. ObjectID and Time are reached through a cast
                /// to TimeTableEntryBaseType, the same cast Read5 uses when setting them. Contact
                /// is named by Write3_ExtContactsEnum. ContactState uses the same Write4 mapper as
                /// the method-level contacts, so both places share one spelling.
                /// </summary>
                private void Write5_ChangeExternalContacts(string n, string ns, Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        // The xsi:type name written here is what Read2_TimeTableEntryBaseType
                        // compares against id43 to choose Read5_ChangeExternalContacts.
                        this.WriteXsiType("ChangeExternalContacts", "");
                    }
                    this.WriteAttribute("ObjectID", "", ((Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType)(o)).ObjectID);
                    this.WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString(((double)(((Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType)(o)).Time))));
                    this.WriteElementString("Contact", "", this.Write3_ExtContactsEnum(o.Contact));
                    this.WriteElementString("ContactState", "", this.Write4_ExtContactsModeEnum(o.ContactState));
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Names the four ExtContactsEnum members for the Contact element, paired with
                /// Read3_ExtContactsEnum. A value matching none of them throws with its number and
                /// the enum's type name.
                /// </summary>
                private string Write3_ExtContactsEnum(Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum v) {
                    string s = null;
                    switch (v) {
                        case Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum.ExtContact_A:
                            s = "ExtContact_A";
                            break;
                        case Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum.ExtContact_B:
                            s = "ExtContact_B";
                            break;
                        case Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum.ExtContact_C:
                            s = "ExtContact_C";
                            break;
                        case Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum.ExtContact_D:
                            s = "ExtContact_D";
                            break;
                        default:
                            throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum");
                    }
                    return s;
                }
                
                /// <summary>
                /// Writes an outer valve change in the same layout as Write7 for the inner valve:
                /// the ObjectID attribute, then Time as double text and Position as integer text.
                /// The two writers differ only in the type they check and the xsi:type name they
                /// emit. That name is what lets the reader rebuild the right class.
                /// </summary>
                private void Write6_ChangeOuterValvePositionType(string n, string ns, Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("ChangeOuterValvePositionType", "");
                    }
                    // ObjectID is written as an attribute, so it has to come before the Time and
                    // Position child elements.
                    this.WriteAttribute("ObjectID", "", o.ObjectID);
                    this.WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString(((double)(o.Time))));
                    this.WriteElementStringRaw("Position", "", System.Xml.XmlConvert.ToString(o.Position));
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Mirror of Write6 for the inner valve. Dispatch from
                /// Write2_TimeTableEntryBaseType always arrives with needType true, so the
                /// ChangeInnerValvePositionType xsi:type below is written.
                /// </summary>
                private void Write7_ChangeInnerValvePositionType(string n, string ns, Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType o, bool isNullable, bool needType) {
                    if ((o == null)) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("ChangeInnerValvePositionType", "");
                    }
                    this.WriteAttribute("ObjectID", "", o.ObjectID);
                    this.WriteElementStringRaw("Time", "", System.Xml.XmlConvert.ToString(((double)(o.Time))));
                    this.WriteElementStringRaw("Position", "", System.Xml.XmlConvert.ToString(o.Position));
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Left empty: the writer registers no type callbacks and relies only on the direct
                /// method calls above.
                /// </summary>
                protected override void InitCallbacks() {
                }
            }
            
            /// <summary>
            /// Rebuilds a ChipCubeMethod from XML. Names are compared by reference against strings
            /// atomized in the reader's name table, so the id fields are valid only after InitIDs
            /// has run for the current reader. Each complex-type Read method accepts children in
            /// any order and keeps the first occurrence of each scalar child. Repeats and
            /// unexpected nodes go to UnknownNode. Members whose elements are absent keep their
            /// constructor values.
            /// </summary>
            public class XmlSerializationReaderChipCubeMethod : System.Xml.Serialization.XmlSerializationReader {
                
                /// <summary>
                /// Each id field holds the name-table instance of one XML name, assigned in
                /// InitIDs. id2_Item serves as the namespace in every comparison. It is also the
                /// expected type name in the xsi:type checks of Read19, Read18, Read14 and Read8.
                /// </summary>
                private string id27_ChipName;
                private string id36_StopTimeParams;
                private string id16_UseGradientDelayReduction;
                private string id9_PostTime;
                private string id19_NumberOfWashCycles;
                private string id14_OuterValvePosition;
                private string id44_ObjectID;
                private string id33_PostTimeParams;
                private string id45_Time;
                private string id37_StopTimeMode;
                private string id8_StopTime;
                private string id11_ExtContacts;
                private string id47_ContactState;
                private string id3_ModuleType;
                private string id31_Contact3;
                private string id28_TypeOfUse;
                private string id32_Contact4;
                private string id43_ChangeExternalContacts;
                private string id4_schemaVersion;
                private string id5_ModuleOptions;
                private string id6_ConfigurationXml;
                private string id30_Contact2;
                private string id20_SolventComposition;
                private string id48_Position;
                private string id10_Main;
                private string id34_PostTimeMode;
                private string id39_TimetableEntry;
                private string id41_ChangeInnerValvePositionType;
                private string id1_ChipCubeMethod;
                private string id13_InnerValvePosition;
                private string id23_Percentage;
                private string id25_MethodChipTypeInformationType;
                private string id24_SelectedSolventChannel;
                private string id29_Contact1;
                private string id42_ChangeOuterValvePositionType;
                private string id40_TimeTableEntryBaseType;
                private string id7_Timetable;
                private string id15_SampleFlushVolume;
                private string id2_Item;
                private string id12_ChipType;
                private string id46_Contact;
                private string id26_ChipTypeID;
                private string id18_EnableCarryOverRedution;
                private string id21_SolventCompositionType;
                private string id38_StopTimeValue;
                private string id35_PostTimeValue;
                private string id17_CarryOverReduction;
                private string id22_Channel;
                
                /// <summary>
                /// Entry point called by Deserialize. MoveToContent skips the declaration,
                /// whitespace and comments to the first content node. A root element with another
                /// name or namespace throws. If no element is found, for example when the input
                /// ends first, UnknownNode is told the expected :ChipCubeMethod and null is
                /// returned.
                /// </summary>
                public object Read20_ChipCubeMethod() {
                    object o = null;
                    this.Reader.MoveToContent();
                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        if ((((object)(this.Reader.LocalName) == (object)(this.id1_ChipCubeMethod)) 
                                    && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            o = this.Read19_ChipCubeMethod(false, true);
                        }
                        else {
                            throw this.CreateUnknownNodeException();
                        }
                    }
                    else {
                        this.UnknownNode(null, ":ChipCubeMethod");
                    }
                    return ((object)(o));
                }
                
                /// <summary>
                /// Reads the root element. Read20 passes checkType true, so an xsi:type attribute
                /// is inspected. It passes only when its name and namespace both equal id2_Item;
                /// any other value throws. isNullable is false there, so xsi:nil is never consulted
                /// at the root. Attributes are read first, then child elements until the matching
                /// end tag.
                /// </summary>
                private Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod Read19_ChipCubeMethod(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id2_Item) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod o = new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod();
                    // Fifteen flags, one per member. Slots 2, 3 and 8 track the three attributes;
                    // the other twelve track the child elements. The first occurrence sets its
                    // flag, and later duplicates fall through to UnknownNode. So with two Main
                    // elements holding 1 and 2, Main ends up 1.
                    bool[] paramsRead = new bool[15];
                    // Walks every attribute of the root. Namespace declarations are recognised by
                    // IsXmlnsAttribute and ignored. Any other unknown attribute goes to
                    // UnknownNode together with the three expected names.
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((((!paramsRead[2] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id3_ModuleType)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType)(o)).ModuleType = this.Reader.Value;
                            paramsRead[2] = true;
                        }
                        else if ((((!paramsRead[3] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id4_schemaVersion)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType)(o)).schemaVersion = this.Reader.Value;
                            paramsRead[3] = true;
                        }
                        else if ((((!paramsRead[8] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id5_ModuleOptions)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            o.ModuleOptions = this.Reader.Value;
                            paramsRead[8] = true;
                        }
                        else if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)), ":ModuleType, :schemaVersion, :ModuleOptions");
                        }
                    }
                    // MoveToElement returns from the last attribute to the element itself, so that
                    // IsEmptyElement and ReadStartElement act on the element rather than on an
                    // attribute.
                    this.Reader.MoveToElement();
                    // A self-closing root such as <ChipCubeMethod ModuleType="x"/> has no
                    // children. Skip consumes it, and the object comes back with only its
                    // attributes set.
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod)(o));
                    }
                    // ReadStartElement consumes the start tag, and MoveToContent skips whitespace
                    // and comments. The loop then starts on the first child element or on the
                    // closing tag.
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    // These counters are handed to CheckReaderCount at the end of each pass, which
                    // lets the base class check that the loop keeps moving the reader forward.
                    int whileIterations = 0;
                    int readerCount = this.ReaderCount;
                    // The loop ends on the root's closing tag, or on NodeType None when the input
                    // runs out.
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            // Element matches are tested against the flag first, so once
                            // ConfigurationXml has been read, a second ConfigurationXml element
                            // skips this branch and ends up in UnknownNode.
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id6_ConfigurationXml)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType)(o)).ConfigurationXml = this.Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[1] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id7_Timetable)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseType)(o)).Timetable = this.Read8_MethodBaseTypeTimetable(false, true);
                                // Timetable reading recurses into Read8, which leaves the reader
                                // after the Timetable end tag, ready for the next sibling.
                                paramsRead[1] = true;
                            }
                            else if ((((!paramsRead[4] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id8_StopTime)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.StopTime = this.Read11_StopTimeParams(false, true);
                                paramsRead[4] = true;
                            }
                            else if ((((!paramsRead[5] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id9_PostTime)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.PostTime = this.Read13_PostTimeParams(false, true);
                                paramsRead[5] = true;
                            }
                            else if ((((!paramsRead[6] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id10_Main)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // Setting MainSpecified is what makes the writer emit Main again
                                // on the next save. The text must be an xs:int: XmlConvert.ToInt32
                                // throws for text such as 1.5 or an empty element, and that
                                // exception leaves this method.
                                o.MainSpecified = true;
                                o.Main = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[6] = true;
                            }
                            else if ((((!paramsRead[7] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id11_ExtContacts)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.ExtContacts = this.Read14_LCMethodBaseTypeExtContacts(false, true);
                                paramsRead[7] = true;
                            }
                            else if ((((!paramsRead[9] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id12_ChipType)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.ChipType = this.Read16_MethodChipTypeInformationType(false, true);
                                paramsRead[9] = true;
                            }
                            else if ((((!paramsRead[10] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id13_InnerValvePosition)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // The valve positions follow the same pattern as Main: finding the
                                // element turns its Specified flag on, and an absent element
                                // leaves both the flag and the value as the constructor set them.
                                o.InnerValvePositionSpecified = true;
                                o.InnerValvePosition = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[10] = true;
                            }
                            else if ((((!paramsRead[11] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id14_OuterValvePosition)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.OuterValvePositionSpecified = true;
                                o.OuterValvePosition = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[11] = true;
                            }
                            else if ((((!paramsRead[12] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id15_SampleFlushVolume)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // Parsed with XmlConvert, so the text must use a dot as decimal
                                // separator whatever the current culture. The XML spellings INF,
                                // -INF and NaN are accepted as well.
                                o.SampleFlushVolume = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[12] = true;
                            }
                            else if ((((!paramsRead[13] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id16_UseGradientDelayReduction)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // XmlConvert.ToBoolean accepts true, false, 1 and 0; any other
                                // text throws.
                                o.UseGradientDelayReduction = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[13] = true;
                            }
                            else if ((((!paramsRead[14] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id17_CarryOverReduction)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.CarryOverReduction = this.Read18_Item(false, true);
                                paramsRead[14] = true;
                            }
                            else {
                                // An element not in this list, or a second copy of one already
                                // read, goes to UnknownNode. The list of expected names is passed
                                // along for the base class's reporting.
                                this.UnknownNode(((object)(o)), ":ConfigurationXml, :Timetable, :StopTime, :PostTime, :Main, :ExtContacts, :ChipType, :InnerValvePosition, :OuterValvePosition, :SampleFlushVolume, :UseGradientDelayReduction, :CarryOverReduction");
                            }
                        }
                        else {
                            // Non-element content directly inside the root, such as stray text,
                            // also goes to UnknownNode.
                            this.UnknownNode(((object)(o)), ":ConfigurationXml, :Timetable, :StopTime, :PostTime, :Main, :ExtContacts, :ChipType, :InnerValvePosition, :OuterValvePosition, :SampleFlushVolume, :UseGradientDelayReduction, :CarryOverReduction");
                        }
                        // After each child, MoveToContent skips whitespace so that the loop
                        // condition sees the next element or the end tag.
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations, ref readerCount);
                    }
                    // Consumes the root's closing tag so the reader is left after the whole
                    // ChipCubeMethod element.
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod)(o));
                }
                
                /// <summary>
                /// Reads CarryOverReduction. SolventComposition elements may appear any number of
                /// times and may be interleaved with the two scalar children. Each one is appended
                /// to the object's list in document order.
                /// </summary>
                private Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethodCarryOverReduction Read18_Item(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id2_Item) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethodCarryOverReduction o = new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethodCarryOverReduction();
                    // Makes sure the list exists before its reference is taken below. Items are
                    // then added straight to the object's own list, and that same list is on the
                    // returned object.
                    if ((o.SolventComposition == null)) {
                        o.SolventComposition = new System.Collections.Generic.List<Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType>();
                    }
                    System.Collections.Generic.List<Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType> a12_SolventComposition = ((System.Collections.Generic.List<Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType>)(o.SolventComposition));
                    // Flags guard the two scalar children. SolventComposition has no flag because
                    // it may repeat.
                    bool[] paramsRead = new bool[3];
                    // CarryOverReduction defines no attributes. Every attribute other than a
                    // namespace declaration is therefore reported through UnknownNode.
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethodCarryOverReduction)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations13 = 0;
                    int readerCount15 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id18_EnableCarryOverRedution)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // Matches id18, so the element name must be spelled exactly as
                                // Write18_Item writes it.
                                o.EnableCarryOverRedution = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[1] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id19_NumberOfWashCycles)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // NumberOfWashCycles must be integer text such as 3; text such as
                                // 3.0 makes XmlConvert.ToInt32 throw.
                                o.NumberOfWashCycles = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else if ((((object)(this.Reader.LocalName) == (object)(this.id20_SolventComposition)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                if ((a12_SolventComposition == null)) {
                                    this.Reader.Skip();
                                }
                                else {
                                    // Each item is read with checkType true, so an xsi:type on an
                                    // item must name SolventCompositionType with the id2_Item
                                    // namespace. The returned object is appended, giving the list
                                    // the document's order.
                                    a12_SolventComposition.Add(this.Read17_SolventCompositionType(false, true));
                                }
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":EnableCarryOverRedution, :NumberOfWashCycles, :SolventComposition");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":EnableCarryOverRedution, :NumberOfWashCycles, :SolventComposition");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations13, ref readerCount15);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethodCarryOverReduction)(o));
                }
                
                /// <summary>
                /// Reads one solvent composition. Unlike at the root, the xsi:type check here
                /// compares against SolventCompositionType, the same name Write17 emits when
                /// needType is true.
                /// </summary>
                private Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType Read17_SolventCompositionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id21_SolventCompositionType) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType o = new Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType();
                    bool[] paramsRead = new bool[3];
                    // Solvent compositions carry no attributes. Only namespace declarations are
                    // silently skipped.
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations17 = 0;
                    int readerCount19 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id22_Channel)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Channel = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[1] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id23_Percentage)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // Percentage is parsed as xs:double. A value written by Write17,
                                // such as 45.5, reads back as the same double because both sides
                                // use XmlConvert.
                                o.Percentage = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else if ((((!paramsRead[2] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id24_SelectedSolventChannel)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.SelectedSolventChannel = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":Channel, :Percentage, :SelectedSolventChannel");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":Channel, :Percentage, :SelectedSolventChannel");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations17, ref readerCount19);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.ChipCube.Serializer.SolventCompositionType)(o));
                }
                
                /// <summary>
                /// Reads the chip type block. ChipTypeID and ChipName are stored as the element
                /// text without parsing. TypeOfUse must be integer text. Any of the three may be
                /// missing and keep its constructor value.
                /// </summary>
                private Agilent.LCDrivers.ChipCube.Serializer.MethodChipTypeInformationType Read16_MethodChipTypeInformationType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        // The type check uses MethodChipTypeInformationType, matching the name
                        // Write16 emits when needType is true.
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id25_MethodChipTypeInformationType) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.ChipCube.Serializer.MethodChipTypeInformationType o = new Agilent.LCDrivers.ChipCube.Serializer.MethodChipTypeInformationType();
                    bool[] paramsRead = new bool[3];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.ChipCube.Serializer.MethodChipTypeInformationType)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations22 = 0;
                    int readerCount24 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id26_ChipTypeID)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.ChipTypeID = this.Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[1] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id27_ChipName)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.ChipName = this.Reader.ReadElementString();
                                paramsRead[1] = true;
                            }
                            else if ((((!paramsRead[2] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id28_TypeOfUse)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.TypeOfUse = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":ChipTypeID, :ChipName, :TypeOfUse");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":ChipTypeID, :ChipName, :TypeOfUse");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations22, ref readerCount24);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.ChipCube.Serializer.MethodChipTypeInformationType)(o));
                }
                
                /// <summary>
                /// Reads the four contact states. Each text goes through Read4_ExtContactsModeEnum,
                /// so a misspelled or differently cased value such as extcont_open throws. A
                /// missing contact element leaves that property at its constructor value.
                /// </summary>
                private Agilent.LCDrivers.LCBaseBO.Serializer.LCMethodBaseTypeExtContacts Read14_LCMethodBaseTypeExtContacts(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id2_Item) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.LCBaseBO.Serializer.LCMethodBaseTypeExtContacts o = new Agilent.LCDrivers.LCBaseBO.Serializer.LCMethodBaseTypeExtContacts();
                    bool[] paramsRead = new bool[4];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.LCBaseBO.Serializer.LCMethodBaseTypeExtContacts)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations29 = 0;
                    int readerCount31 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id29_Contact1)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Contact1 = this.Read4_ExtContactsModeEnum(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[1] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id30_Contact2)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Contact2 = this.Read4_ExtContactsModeEnum(this.Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else if ((((!paramsRead[2] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id31_Contact3)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Contact3 = this.Read4_ExtContactsModeEnum(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if ((((!paramsRead[3] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id32_Contact4)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Contact4 = this.Read4_ExtContactsModeEnum(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":Contact1, :Contact2, :Contact3, :Contact4");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":Contact1, :Contact2, :Contact3, :Contact4");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations29, ref readerCount31);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.LCBaseBO.Serializer.LCMethodBaseTypeExtContacts)(o));
                }
                
                /// <summary>
                /// Matches the text exactly and case-sensitively against the three member names.
                /// Surrounding whitespace is not trimmed, so " ExtCont_Open" with a leading space
                /// also reaches the exception. The exception carries the offending text and the
                /// enum type.
                /// </summary>
                private Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum Read4_ExtContactsModeEnum(string s) {
                    switch (s) {
                        case "ExtCont_Open":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_Open;
                        case "ExtCont_Closed":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_Closed;
                        case "ExtCont_NotSet":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum.ExtCont_NotSet;
                    }
                    throw this.CreateUnknownConstantException(s, typeof(Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsModeEnum));
                }
                
                /// <summary>
                /// Reads PostTime. PostTimeValueSpecified becomes true only when PostTimeValue is
                /// present. For example, a PostTime holding only
                /// &lt;PostTimeMode&gt;PostTime_Set&lt;/PostTimeMode&gt; yields mode PostTime_Set
                /// with the flag false, so a later write omits the value again.
                /// </summary>
                private Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeParams Read13_PostTimeParams(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id33_PostTimeParams) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeParams o = new Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeParams();
                    bool[] paramsRead = new bool[2];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeParams)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations35 = 0;
                    int readerCount37 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id34_PostTimeMode)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.PostTimeMode = this.Read12_PostTimeMode(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[1] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id35_PostTimeValue)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.PostTimeValueSpecified = true;
                                o.PostTimeValue = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":PostTimeMode, :PostTimeValue");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":PostTimeMode, :PostTimeValue");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations35, ref readerCount37);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeParams)(o));
                }
                
                /// <summary>
                /// Accepts exactly the two spellings Write12_PostTimeMode produces. Any other text
                /// throws with that text and the enum type.
                /// </summary>
                private Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeMode Read12_PostTimeMode(string s) {
                    switch (s) {
                        case "PostTime_Off":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeMode.PostTime_Off;
                        case "PostTime_Set":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeMode.PostTime_Set;
                    }
                    throw this.CreateUnknownConstantException(s, typeof(Agilent.LCDrivers.LCBaseBO.Serializer.PostTimeMode));
                }
                
                /// <summary>
                /// Reads StopTime with the same rules as PostTime. StopTimeMode goes through
                /// Read10_StopTimeModeEnum, and StopTimeValue, when present, sets
                /// StopTimeValueSpecified.
                /// </summary>
                private Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeParams Read11_StopTimeParams(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id36_StopTimeParams) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeParams o = new Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeParams();
                    bool[] paramsRead = new bool[2];
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeParams)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations39 = 0;
                    int readerCount41 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id37_StopTimeMode)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.StopTimeMode = this.Read10_StopTimeModeEnum(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[1] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id38_StopTimeValue)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.StopTimeValueSpecified = true;
                                o.StopTimeValue = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":StopTimeMode, :StopTimeValue");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":StopTimeMode, :StopTimeValue");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations39, ref readerCount41);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeParams)(o));
                }
                
                /// <summary>
                /// Accepts exactly StopTime_NoLimit or StopTime_Set, the texts
                /// Write10_StopTimeModeEnum produces. Anything else throws.
                /// </summary>
                private Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeModeEnum Read10_StopTimeModeEnum(string s) {
                    switch (s) {
                        case "StopTime_NoLimit":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeModeEnum.StopTime_NoLimit;
                        case "StopTime_Set":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeModeEnum.StopTime_Set;
                    }
                    throw this.CreateUnknownConstantException(s, typeof(Agilent.LCDrivers.LCBaseBO.Serializer.StopTimeModeEnum));
                }
                
                /// <summary>
                /// Reads the Timetable wrapper, appending one entry per TimetableEntry child in
                /// document order. An empty &lt;Timetable/&gt; gives an empty list. A missing
                /// Timetable element leaves the property as the ChipCubeMethod constructor set it.
                /// </summary>
                private Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseTypeTimetable Read8_MethodBaseTypeTimetable(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id2_Item) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseTypeTimetable o = new Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseTypeTimetable();
                    if ((o.TimetableEntry == null)) {
                        o.TimetableEntry = new System.Collections.Generic.List<Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType>();
                    }
                    System.Collections.Generic.List<Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType> a99_TimetableEntry = ((System.Collections.Generic.List<Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType>)(o.TimetableEntry));
                    while (this.Reader.MoveToNextAttribute()) {
                        if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)));
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseTypeTimetable)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations96 = 0;
                    int readerCount98 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((object)(this.Reader.LocalName) == (object)(this.id39_TimetableEntry)) 
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                if ((a99_TimetableEntry == null)) {
                                    this.Reader.Skip();
                                }
                                else {
                                    // Each entry is resolved by Read2_TimeTableEntryBaseType,
                                    // which picks the concrete class from xsi:type. An entry
                                    // without xsi:type throws rather than being skipped.
                                    a99_TimetableEntry.Add(this.Read2_TimeTableEntryBaseType(false, true));
                                }
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":TimetableEntry");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":TimetableEntry");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations96, ref readerCount98);
                    }
                    this.ReadEndElement();
                    return ((Agilent.DriverBase.DriverBaseBO.Serializer.MethodBaseTypeTimetable)(o));
                }
                
                /// <summary>
                /// Resolves a timetable entry from its xsi:type. ChangeInnerValvePositionType,
                /// ChangeOuterValvePositionType or ChangeExternalContacts, each with namespace
                /// id2_Item, selects Read7, Read6 or Read5. These are called with checkType false
                /// because the type attribute has already been examined. Any other name throws an
                /// unknown type exception. With no xsi:type, or one naming TimeTableEntryBaseType
                /// itself, the abstract type exception follows unless xsi:nil was read.
                /// </summary>
                private Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType Read2_TimeTableEntryBaseType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id40_TimeTableEntryBaseType) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            if (((xsiType != null) 
                                        && ((xsiType.Name == this.id41_ChangeInnerValvePositionType) 
                                        && (xsiType.Namespace == this.id2_Item)))) {
                                // isNullable is passed on unchanged. The Timetable reader always
                                // supplies false, so xsi:nil is not checked for entries.
                                return this.Read7_ChangeInnerValvePositionType(isNullable, false);
                            }
                            else {
                                if (((xsiType != null) 
                                            && ((xsiType.Name == this.id42_ChangeOuterValvePositionType) 
                                            && (xsiType.Namespace == this.id2_Item)))) {
                                    return this.Read6_ChangeOuterValvePositionType(isNullable, false);
                                }
                                else {
                                    if (((xsiType != null) 
                                                && ((xsiType.Name == this.id43_ChangeExternalContacts) 
                                                && (xsiType.Namespace == this.id2_Item)))) {
                                        return this.Read5_ChangeExternalContacts(isNullable, false);
                                    }
                                    else {
                                        throw this.CreateUnknownTypeException(xsiType);
                                    }
                                }
                            }
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // Reached when the xsi:type is missing or names the base type. No base-type
                    // object is built, so such an entry cannot be read.
                    throw this.CreateAbstractTypeException("TimeTableEntryBaseType", "");
                }
                
                /// <summary>
                /// Reads an external contact change. Slot 1 tracks the ObjectID attribute, and
                /// slots 0, 2 and 3 track the Time, Contact and ContactState elements. ObjectID and
                /// Time are set through a cast to TimeTableEntryBaseType, the same base the writer
                /// reads them from.
                /// </summary>
                private Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts Read5_ChangeExternalContacts(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id43_ChangeExternalContacts) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts o = new Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts();
                    bool[] paramsRead = new bool[4];
                    while (this.Reader.MoveToNextAttribute()) {
                        // Only the first ObjectID attribute is taken. Anything else apart from
                        // namespace declarations goes to UnknownNode with :ObjectID as the
                        // expected name.
                        if (((!paramsRead[1] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id44_ObjectID)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            ((Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType)(o)).ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)), ":ObjectID");
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations46 = 0;
                    int readerCount48 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id45_Time)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                ((Agilent.DriverBase.DriverBaseBO.Serializer.TimeTableEntryBaseType)(o)).Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[2] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id46_Contact)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Contact = this.Read3_ExtContactsEnum(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else if ((((!paramsRead[3] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id47_ContactState)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // ContactState shares Read4_ExtContactsModeEnum with the
                                // method-level contacts, so both accept the same three spellings.
                                o.ContactState = this.Read4_ExtContactsModeEnum(this.Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":Time, :Contact, :ContactState");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":Time, :Contact, :ContactState");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations46, ref readerCount48);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.LCBaseBO.Serializer.ChangeExternalContacts)(o));
                }
                
                /// <summary>
                /// Turns Contact text back into one of the four ExtContactsEnum members, exactly as
                /// Write3_ExtContactsEnum spells them. Other text throws.
                /// </summary>
                private Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum Read3_ExtContactsEnum(string s) {
                    switch (s) {
                        case "ExtContact_A":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum.ExtContact_A;
                        case "ExtContact_B":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum.ExtContact_B;
                        case "ExtContact_C":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum.ExtContact_C;
                        case "ExtContact_D":
                            return Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum.ExtContact_D;
                    }
                    throw this.CreateUnknownConstantException(s, typeof(Agilent.LCDrivers.LCBaseBO.Serializer.ExtContactsEnum));
                }
                
                /// <summary>
                /// Reads an outer valve change: the ObjectID attribute, then Time as xs:double and
                /// Position as xs:int. When reached through the dispatcher, checkType is false and
                /// the xsi:type block below is skipped.
                /// </summary>
                private Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType Read6_ChangeOuterValvePositionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id42_ChangeOuterValvePositionType) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType o = new Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType();
                    bool[] paramsRead = new bool[3];
                    while (this.Reader.MoveToNextAttribute()) {
                        if (((!paramsRead[1] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id44_ObjectID)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)), ":ObjectID");
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations51 = 0;
                    int readerCount53 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id45_Time)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[2] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id48_Position)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Position = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":Time, :Position");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":Time, :Position");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations51, ref readerCount53);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.ChipCube.Serializer.ChangeOuterValvePositionType)(o));
                }
                
                /// <summary>
                /// Reads an inner valve change with the same layout and flag slots as Read6. Only
                /// the type compared and the class created differ.
                /// </summary>
                private Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType Read7_ChangeInnerValvePositionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = (checkType ? this.GetXsiType() : null);
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if ((checkType == true)) {
                        if (((xsiType != null) 
                                    && (((xsiType.Name == this.id41_ChangeInnerValvePositionType) 
                                    && (xsiType.Namespace == this.id2_Item)) == false))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType o = new Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType();
                    bool[] paramsRead = new bool[3];
                    while (this.Reader.MoveToNextAttribute()) {
                        if (((!paramsRead[1] 
                                        && ((object)(this.Reader.LocalName) == (object)(this.id44_ObjectID)))
                                        && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                            o.ObjectID = this.Reader.Value;
                            paramsRead[1] = true;
                        }
                        else if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                            this.UnknownNode(((object)(o)), ":ObjectID");
                        }
                    }
                    this.Reader.MoveToElement();
                    if ((this.Reader.IsEmptyElement == true)) {
                        this.Reader.Skip();
                        return ((Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType)(o));
                    }
                    this.Reader.ReadStartElement();
                    this.Reader.MoveToContent();
                    int whileIterations56 = 0;
                    int readerCount58 = this.ReaderCount;
                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if ((((!paramsRead[0] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id45_Time)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Time = System.Xml.XmlConvert.ToDouble(this.Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else if ((((!paramsRead[2] 
                                            && ((object)(this.Reader.LocalName) == (object)(this.id48_Position)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))
                                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.Position = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), ":Time, :Position");
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":Time, :Position");
                        }
                        this.Reader.MoveToContent();
                        this.CheckReaderCount(ref whileIterations56, ref readerCount58);
                    }
                    this.ReadEndElement();
                    return ((Agilent.LCDrivers.ChipCube.Serializer.ChangeInnerValvePositionType)(o));
                }
                
                /// <summary>
                /// Adds every name used in the comparisons to the reader's name table and keeps the
                /// returned instance. NameTable.Add returns the stored string when the name already
                /// exists, so each field is the very object the reader reports as LocalName or
                /// NamespaceURI. That makes the reference comparisons in the Read methods work. A
                /// compared name missing here would leave its field null and never match.
                /// </summary>
                protected override void InitIDs() {
                    this.id27_ChipName = this.Reader.NameTable.Add("ChipName");
                    this.id36_StopTimeParams = this.Reader.NameTable.Add("StopTimeParams");
                    this.id16_UseGradientDelayReduction = this.Reader.NameTable.Add("UseGradientDelayReduction");
                    this.id9_PostTime = this.Reader.NameTable.Add("PostTime");
                    this.id19_NumberOfWashCycles = this.Reader.NameTable.Add("NumberOfWashCycles");
                    this.id14_OuterValvePosition = this.Reader.NameTable.Add("OuterValvePosition");
                    this.id44_ObjectID = this.Reader.NameTable.Add("ObjectID");
                    this.id33_PostTimeParams = this.Reader.NameTable.Add("PostTimeParams");
                    this.id45_Time = this.Reader.NameTable.Add("Time");
                    this.id37_StopTimeMode = this.Reader.NameTable.Add("StopTimeMode");
                    this.id8_StopTime = this.Reader.NameTable.Add("StopTime");
                    this.id11_ExtContacts = this.Reader.NameTable.Add("ExtContacts");
                    this.id47_ContactState = this.Reader.NameTable.Add("ContactState");
                    this.id3_ModuleType = this.Reader.NameTable.Add("ModuleType");
                    this.id31_Contact3 = this.Reader.NameTable.Add("Contact3");
                    this.id28_TypeOfUse = this.Reader.NameTable.Add("TypeOfUse");
                    this.id32_Contact4 = this.Reader.NameTable.Add("Contact4");
                    this.id43_ChangeExternalContacts = this.Reader.NameTable.Add("ChangeExternalContacts");
                    this.id4_schemaVersion = this.Reader.NameTable.Add("schemaVersion");
                    this.id5_ModuleOptions = this.Reader.NameTable.Add("ModuleOptions");
                    this.id6_ConfigurationXml = this.Reader.NameTable.Add("ConfigurationXml");
                    this.id30_Contact2 = this.Reader.NameTable.Add("Contact2");
                    this.id20_SolventComposition = this.Reader.NameTable.Add("SolventComposition");
                    this.id48_Position = this.Reader.NameTable.Add("Position");
                    this.id10_Main = this.Reader.NameTable.Add("Main");
                    this.id34_PostTimeMode = this.Reader.NameTable.Add("PostTimeMode");
                    this.id39_TimetableEntry = this.Reader.NameTable.Add("TimetableEntry");
                    this.id41_ChangeInnerValvePositionType = this.Reader.NameTable.Add("ChangeInnerValvePositionType");
                    this.id1_ChipCubeMethod = this.Reader.NameTable.Add("ChipCubeMethod");
                    this.id13_InnerValvePosition = this.Reader.NameTable.Add("InnerValvePosition");
                    this.id23_Percentage = this.Reader.NameTable.Add("Percentage");
                    this.id25_MethodChipTypeInformationType = this.Reader.NameTable.Add("MethodChipTypeInformationType");
                    this.id24_SelectedSolventChannel = this.Reader.NameTable.Add("SelectedSolventChannel");
                    this.id29_Contact1 = this.Reader.NameTable.Add("Contact1");
                    this.id42_ChangeOuterValvePositionType = this.Reader.NameTable.Add("ChangeOuterValvePositionType");
                    this.id40_TimeTableEntryBaseType = this.Reader.NameTable.Add("TimeTableEntryBaseType");
                    this.id7_Timetable = this.Reader.NameTable.Add("Timetable");
                    this.id15_SampleFlushVolume = this.Reader.NameTable.Add("SampleFlushVolume");
                    // This one instance stands for the namespace in every comparison above and for
                    // the type name in several xsi:type checks.
                    this.id2_Item = this.Reader.NameTable.Add("");
                    this.id12_ChipType = this.Reader.NameTable.Add("ChipType");
                    this.id46_Contact = this.Reader.NameTable.Add("Contact");
                    this.id26_ChipTypeID = this.Reader.NameTable.Add("ChipTypeID");
                    this.id18_EnableCarryOverRedution = this.Reader.NameTable.Add("EnableCarryOverRedution");
                    this.id21_SolventCompositionType = this.Reader.NameTable.Add("SolventCompositionType");
                    this.id38_StopTimeValue = this.Reader.NameTable.Add("StopTimeValue");
                    this.id35_PostTimeValue = this.Reader.NameTable.Add("PostTimeValue");
                    this.id17_CarryOverReduction = this.Reader.NameTable.Add("CarryOverReduction");
                    this.id22_Channel = this.Reader.NameTable.Add("Channel");
                }
                
                /// <summary>
                /// The reader registers no type callbacks; every type is read through the direct
                /// calls above.
                /// </summary>
                protected override void InitCallbacks() {
                }
            }
            
            /// <summary>
            /// Common base that pairs the reader and writer with a serializer. Each call to
            /// CreateReader or CreateWriter returns a new instance, so name-table ids and other
            /// per-document state are not shared between documents.
            /// </summary>
            public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
                
                protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
                    return new XmlSerializationReaderChipCubeMethod();
                }
                
                protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
                    return new XmlSerializationWriterChipCubeMethod();
                }
            }
            
            /// <summary>
            /// The serializer handed out by Create, ChipCubeMethodSerializer.Create and the
            /// contract. It routes Serialize and Deserialize to the two entry methods.
            /// </summary>
            public sealed class ChipCubeMethodSerializer : XmlSerializer1 {
                
                /// <summary>
                /// True only when the reader is on, or after skipping non-content nodes reaches, a
                /// ChipCubeMethod start tag in the namespace given here. IsStartElement may move
                /// the reader past whitespace and comments to decide.
                /// </summary>
                public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
                    return xmlReader.IsStartElement(@"ChipCubeMethod", @"");
                }
                
                /// <summary>
                /// The writer passed in is the one CreateWriter produced, which is why the cast
                /// holds. A writer of any other class would fail the cast.
                /// </summary>
                protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
                    ((XmlSerializationWriterChipCubeMethod)(writer)).Write20_ChipCubeMethod(objectToSerialize);
                }
                
                /// <summary>
                /// May return null when Read20_ChipCubeMethod finds no root element.
                /// </summary>
                protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
                    return ((XmlSerializationReaderChipCubeMethod)(reader)).Read20_ChipCubeMethod();
                }
            }
            
            /// <summary>
            /// Tells the framework what this code serializes and how. ReadMethods and WriteMethods
            /// map a type key to the name of an entry method, and TypedSerializers maps the same
            /// key to a serializer instance. CanSerialize and GetSerializer answer for
            /// ChipCubeMethod alone.
            /// </summary>
            public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
                
                /// <summary>
                /// Each table is filled on first access by its property and kept from then on.
                /// </summary>
                private global::System.Collections.Hashtable readMethods;
                private global::System.Collections.Hashtable writeMethods;
                private global::System.Collections.Hashtable typedSerializers;
                
                /// <summary>
                /// Each access returns a new reader, so callers do not share reader state.
                /// </summary>
                public override global::System.Xml.Serialization.XmlSerializationReader Reader {
                    get {
                        return new XmlSerializationReaderChipCubeMethod();
                    }
                }
                
                public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
                    get {
                        return new XmlSerializationWriterChipCubeMethod();
                    }
                }
                
                /// <summary>
                /// Builds the table in a local and stores it only if the field is still null at
                /// that point. The method name stored must stay equal to Read20_ChipCubeMethod,
                /// since the entry is a name and not a reference.
                /// </summary>
                public override global::System.Collections.Hashtable ReadMethods {
                    get {
                        if ((readMethods == null)) {
                            global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                            _tmp[@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod:::False:"] = @"Read20_ChipCubeMethod";
                            if ((readMethods == null)) {
                                readMethods = _tmp;
                            }
                        }
                        return readMethods;
                    }
                }
                
                /// <summary>
                /// Same lazy pattern as ReadMethods. The value names the writer entry
                /// Write20_ChipCubeMethod under the same key.
                /// </summary>
                public override global::System.Collections.Hashtable WriteMethods {
                    get {
                        if ((writeMethods == null)) {
                            global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                            _tmp[@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod:::False:"] = @"Write20_ChipCubeMethod";
                            if ((writeMethods == null)) {
                                writeMethods = _tmp;
                            }
                        }
                        return writeMethods;
                    }
                }
                
                /// <summary>
                /// Uses Add rather than the indexer, which would throw on a duplicate key. The
                /// table is new and receives a single key, so the Add cannot collide.
                /// </summary>
                public override global::System.Collections.Hashtable TypedSerializers {
                    get {
                        if ((typedSerializers == null)) {
                            global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                            _tmp.Add(@"Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod:::False:", new GeneratedSerializers.ChipCubeMethodSerializer.Content.ChipCubeMethodSerializer());
                            if ((typedSerializers == null)) {
                                typedSerializers = _tmp;
                            }
                        }
                        return typedSerializers;
                    }
                }
                
                /// <summary>
                /// Compares the exact type, so a class derived from ChipCubeMethod gets false.
                /// </summary>
                public override System.Boolean CanSerialize(System.Type type) {
                    if ((type == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod))) {
                        return true;
                    }
                    return false;
                }
                
                /// <summary>
                /// Returns a new serializer for ChipCubeMethod and null for every other type,
                /// including derived classes.
                /// </summary>
                public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
                    if ((type == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeMethod))) {
                        return new GeneratedSerializers.ChipCubeMethodSerializer.Content.ChipCubeMethodSerializer();
                    }
                    return null;
                }
            }
        }
    }
}
