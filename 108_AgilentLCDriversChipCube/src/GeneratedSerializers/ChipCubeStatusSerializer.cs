/*
 * Converts ChipCubeStatus objects to and from XML using the System.Xml.Serialization base classes.
 * Create hands out a ChipCubeStatusSerializer, whose CreateWriter and CreateReader supply the
 * writer and reader. On output, Serialize calls Write15_ChipCubeStatus. That method writes the
 * root element, the schemaVersion attribute and every property as a child element in a fixed
 * order, and passes nested objects and enumerations to their own helper methods. On input,
 * Deserialize calls Read15_ChipCubeStatus, which checks the root name and fills a new object from
 * children in any order, matching names against strings that InitIDs stores in the reader's name
 * table. XmlSerializerContract offers the same serializer, reader and writer through tables that
 * share one type key.
 */
namespace GeneratedSerializers {
    
    
    /// <summary>
    /// Static holder whose only public member is Create. All working types sit inside the private
    /// Content class, so outside code reaches them only through the XmlSerializer instance that
    /// Create returns and that type's public API.
    /// </summary>
    public static class ChipCubeStatusSerializer {
        
        /// <summary>
        /// Can be used for faster startup: instead of new XmlSerializer(type), use ChipCubeStatusSerializer.Create()
        /// </summary>
        public static System.Xml.Serialization.XmlSerializer Create() {
            // The qualified name picks the nested sealed class Content.ChipCubeStatusSerializer,
            // not this outer static class of the same name. Each call makes a new instance. That
            // instance holds no fields of its own; it gets a reader or writer from CreateReader or
            // CreateWriter in XmlSerializer1, which builds a new one on every call.
            return new ChipCubeStatusSerializer.Content.ChipCubeStatusSerializer();
        }
        
        /// <summary>
        /// Groups the writer, the reader, the abstract base serializer, the concrete sealed
        /// serializer and the contract class. Being private and nested, none of them can be named
        /// outside ChipCubeStatusSerializer, but they can refer to one another freely.
        /// </summary>
        private static class Content {
            
            /// <summary>
            /// Writes one ChipCubeStatus object graph as elements in the empty namespace. Each
            /// WriteN method handles exactly one type and calls the methods for the types it
            /// contains. Each enum helper returns the member name as text and throws for any value
            /// that is not a declared member, so a bad value stops the output rather than writing a
            /// number.
            /// </summary>
            public class XmlSerializationWriterChipCubeStatus : System.Xml.Serialization.XmlSerializationWriter {
                
                /// <summary>
                /// Entry point that ChipCubeStatusSerializer.Serialize calls with the caller's
                /// object. It starts the document and then writes the root. It passes isNullable
                /// and needType as false, so Write14 applies its exact-type check and writes no
                /// xsi:type attribute.
                /// </summary>
                public void Write15_ChipCubeStatus(object o) {
                    this.WriteStartDocument();
                    // A null argument still produces a document: an empty ChipCubeStatus element
                    // with no attributes or children. Read back, Read14 sees an empty element and
                    // returns a new ChipCubeStatus with constructor defaults, so null does not
                    // survive a round trip.
                    if ((o == null)) {
                        this.WriteEmptyTag("ChipCubeStatus", "");
                        return;
                    }
                    this.TopLevelElement();
                    // The cast throws InvalidCastException when o is not a ChipCubeStatus at all.
                    // An instance of a derived class passes the cast but is then rejected by the
                    // type check in Write14.
                    this.Write14_ChipCubeStatus("ChipCubeStatus", "", ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus)o), false, false);
                }
                
                /// <summary>
                /// Writes one ChipCubeStatus as an element named n in namespace ns. The order of
                /// the writes below sets the order of child elements in the output. Read14 matches
                /// children by name in any order, so moving a line here changes the text but not
                /// what a round trip returns.
                /// </summary>
                private void Write14_ChipCubeStatus(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus o, bool isNullable, bool needType) {
                    // With isNullable false, the only value Write15 passes, a null object writes
                    // nothing at all, not even an empty element.
                    if ((object)o == null) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    // The runtime type must equal ChipCubeStatus exactly. A derived instance
                    // throws through CreateUnknownTypeException, because this method only knows
                    // the members listed below and would otherwise drop the subclass's extra data.
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType(null, "");
                    }
                    // schemaVersion belongs to the StatusBaseType base, reached through the cast,
                    // and goes out as an attribute. It has to be written here, while the start tag
                    // is still open and before the first child element.
                    this.WriteAttribute("schemaVersion", "", ((global::Agilent.DriverBase.DriverBaseBO.Serializer.StatusBaseType)o).schemaVersion);
                    // Enum properties are cast to the enum type the helper expects and turned into
                    // member names. For example, a NotReadyState of eReady becomes
                    // <NotReadyState>eReady</NotReadyState>. Read3_DeviceReadyStates turns that
                    // text back into the same member.
                    this.WriteElementString("NotReadyState", "", this.Write3_DeviceReadyStates(((global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates)(o.NotReadyState))));
                    // Numbers go through WriteElementStringRaw because XmlConvert output is plain
                    // ASCII that needs no escaping. The int cast makes, for example, 3 come out as
                    // "3", which Read14 parses back with XmlConvert.ToInt32.
                    this.WriteElementStringRaw("NotReadyType", "", System.Xml.XmlConvert.ToString(((int)(o.NotReadyType))));
                    this.WriteElementString("NotReadyText", "", o.NotReadyText);
                    this.WriteElementString("ErrorState", "", this.Write4_DeviceErrorStates(((global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates)(o.ErrorState))));
                    this.WriteElementString("ErrorText", "", o.ErrorText);
                    this.WriteElementString("RunState", "", this.Write5_DeviceRunStates(((global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates)(o.RunState))));
                    this.WriteElementStringRaw("Runtime", "", System.Xml.XmlConvert.ToString(((double)(o.Runtime))));
                    this.WriteElementStringRaw("Posttime", "", System.Xml.XmlConvert.ToString(((double)(o.Posttime))));
                    this.WriteElementString("ConnectionState", "", this.Write6_DeviceConnectionStates(((global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates)(o.ConnectionState))));
                    this.WriteElementString("ConnectionStateText", "", o.ConnectionStateText);
                    this.WriteElementStringRaw("MethodRuntime", "", System.Xml.XmlConvert.ToString(((double)(o.MethodRuntime))));
                    this.WriteElementStringRaw("MethodPosttime", "", System.Xml.XmlConvert.ToString(((double)(o.MethodPosttime))));
                    this.WriteElementString("AcquisitionJobState", "", this.Write7_AcquisitionJobStateEnum(((global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum)(o.AcquisitionJobState))));
                    // Written without a cast, but Read14 reads this element with
                    // XmlConvert.ToInt32. The text produced here must therefore be an integer,
                    // such as "1", for the document to load again.
                    this.WriteElementStringRaw("NotifyOnAccessRightsChanged", "", System.Xml.XmlConvert.ToString(o.NotifyOnAccessRightsChanged));
                    // Nested object: Write9_EMFStatusType writes the whole EMFStatus element
                    // itself. Because isNullable is false, a null EMFStatus leaves the element
                    // out, and after reading the property keeps whatever the ChipCubeStatus
                    // constructor gave it.
                    this.Write9_EMFStatusType("EMFStatus", "", o.EMFStatus, false, false);
                    this.WriteElementString("FirmwareVersion", "", o.FirmwareVersion);
                    // XmlConvert.ToString(bool) writes "true" or "false". On reading,
                    // XmlConvert.ToBoolean also accepts "1" and "0".
                    this.WriteElementStringRaw("ErrorMethodDefined", "", System.Xml.XmlConvert.ToString(o.ErrorMethodDefined));
                    this.WriteElementStringRaw("ErrorMethodSupported", "", System.Xml.XmlConvert.ToString(o.ErrorMethodSupported));
                    // ChipTag is written as a nested element with twelve children by
                    // Write11_ChipTagType. The top-level ChipId written just after it is a
                    // separate element of ChipCubeStatus with the same local name; each reader
                    // loop matches only the names of its own type.
                    this.Write11_ChipTagType("ChipTag", "", o.ChipTag, false, false);
                    this.WriteElementString("ChipId", "", o.ChipId);
                    // Only Unload, Standby and Operate have text forms. Any other
                    // ChipLoadStateEnum value throws inside Write12_ChipLoadStateEnum, and the
                    // output up to this point stays incomplete.
                    this.WriteElementString("ChipLoadState", "", this.Write12_ChipLoadStateEnum(((global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum)(o.ChipLoadState))));
                    // The valve positions are written without a cast and read back with
                    // XmlConvert.ToInt32, so their text has to be integer form.
                    this.WriteElementStringRaw("InnerValvePosition", "", System.Xml.XmlConvert.ToString(o.InnerValvePosition));
                    this.WriteElementStringRaw("OuterValvePosition", "", System.Xml.XmlConvert.ToString(o.OuterValvePosition));
                    this.WriteElementStringRaw("ChipPositionDuration", "", System.Xml.XmlConvert.ToString(((double)(o.ChipPositionDuration))));
                    this.WriteElementStringRaw("TotalOperationTimeOfChip", "", System.Xml.XmlConvert.ToString(((double)(o.TotalOperationTimeOfChip))));
                    this.WriteElementStringRaw("IsTrappingInProgress", "", System.Xml.XmlConvert.ToString(o.IsTrappingInProgress));
                    this.WriteElementStringRaw("ActualTrapVolume", "", System.Xml.XmlConvert.ToString(((double)(o.ActualTrapVolume))));
                    // TipPositionOffset is written by Write13_Item as an element holding X and Y.
                    // A null offset writes nothing, because isNullable is false.
                    this.Write13_Item("TipPositionOffset", "", o.TipPositionOffset, false, false);
                    // Closes the element opened at the start of this method. The object is passed
                    // along with the call to the base writer.
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the TipPositionOffset object. For example, X = -5 and Y = 12 give
                /// &lt;TipPositionOffset&gt;&lt;X&gt;-5&lt;/X&gt;&lt;Y&gt;12&lt;/Y&gt;&lt;/TipPositionOffset&gt;.
                /// Read13_Item reads both values back with XmlConvert.ToInt32, and nulls and
                /// derived types are handled the same way as in Write14.
                /// </summary>
                private void Write13_Item(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType(null, "");
                    }
                    this.WriteElementStringRaw("X", "", System.Xml.XmlConvert.ToString(o.X));
                    this.WriteElementStringRaw("Y", "", System.Xml.XmlConvert.ToString(o.Y));
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Maps each of the three declared members to its own name. Any other value, for
                /// example one cast from 7, goes to the default branch and throws with the number
                /// as text. The strings here must stay identical to the case labels in
                /// Read12_ChipLoadStateEnum, or documents stop round-tripping.
                /// </summary>
                private string Write12_ChipLoadStateEnum(global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum v) {
                    string s = null;
                    switch (v) {
                        case global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum.Unload:
                        s = "Unload";
                        break;
                        case global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum.Standby:
                        s = "Standby";
                        break;
                        case global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum.Operate:
                        s = "Operate";
                        break;
                        default:
                        // The invalid value is cast to long and formatted with the invariant
                        // culture, so the number in the exception text is the same whatever the
                        // thread's culture.
                        throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum");
                    }
                    return s;
                }
                
                /// <summary>
                /// Writes the ChipTag object: three strings, several integers, a pressure as
                /// double, a comment, an injection count and two load times, in the same order that
                /// Read11_ChipTagType lists in its unknown-node message. The null and exact-type
                /// rules match Write14.
                /// </summary>
                private void Write11_ChipTagType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ChipTagType o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipTagType))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("ChipTagType", "");
                    }
                    this.WriteElementString("ChipId", "", o.ChipId);
                    this.WriteElementString("SerialNumber", "", o.SerialNumber);
                    this.WriteElementString("Revision", "", o.Revision);
                    // The integer fields below are written without casts and read back with
                    // XmlConvert.ToInt32. For example, NumberOfTips 4 becomes "4", and text beyond
                    // the int range fails to load.
                    this.WriteElementStringRaw("ApplicationKey", "", System.Xml.XmlConvert.ToString(o.ApplicationKey));
                    this.WriteElementStringRaw("NumberOfTips", "", System.Xml.XmlConvert.ToString(o.NumberOfTips));
                    this.WriteElementStringRaw("NumberOfTrappingColumns", "", System.Xml.XmlConvert.ToString(o.NumberOfTrappingColumns));
                    this.WriteElementStringRaw("NumberOfAnalyticalColumns", "", System.Xml.XmlConvert.ToString(o.NumberOfAnalyticalColumns));
                    this.WriteElementStringRaw("MaximumPressure", "", System.Xml.XmlConvert.ToString(((double)(o.MaximumPressure))));
                    this.WriteElementString("Comment", "", o.Comment);
                    this.WriteElementStringRaw("NumberOfInjections", "", System.Xml.XmlConvert.ToString(o.NumberOfInjections));
                    // FromDateTime, a static on the base writer, formats the DateTime in XML
                    // Schema dateTime form. Read11 reverses it with
                    // XmlSerializationReader.ToDateTime, so both ends must keep using this
                    // matching pair.
                    this.WriteElementStringRaw("TimeOfFirstLoad", "", System.Xml.Serialization.XmlSerializationWriter.FromDateTime(o.TimeOfFirstLoad));
                    this.WriteElementStringRaw("TimeOfLastLoad", "", System.Xml.Serialization.XmlSerializationWriter.FromDateTime(o.TimeOfLastLoad));
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the EMFStatus object: an enum state followed by its description text. The
                /// null and exact-type handling matches the other object writers, and the element
                /// name comes from the caller, here EMFStatus.
                /// </summary>
                private void Write9_EMFStatusType(string n, string ns, global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStatusType o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) {
                            this.WriteNullTagLiteral(n, ns);
                        }
                        return;
                    }
                    if ((needType == false)) {
                        System.Type t = o.GetType();
                        if ((t != typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStatusType))) {
                            throw this.CreateUnknownTypeException(o);
                        }
                    }
                    this.WriteStartElement(n, ns, o, false, null);
                    if ((needType == true)) {
                        this.WriteXsiType("EMFStatusType", "");
                    }
                    // Write8_EMFStateEnum turns the state into Ok, Warning or Unknown and throws
                    // for any other value, before the description is written.
                    this.WriteElementString("EMFState", "", this.Write8_EMFStateEnum(((global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum)(o.EMFState))));
                    this.WriteElementString("EMFStateDescription", "", o.EMFStateDescription);
                    this.WriteEndElement(o);
                }
                
                /// <summary>
                /// Text for each EMFStateEnum member is its member name. Read8_EMFStateEnum uses
                /// the same three literals, so changing one side alone makes stored documents
                /// unreadable or makes writing throw.
                /// </summary>
                private string Write8_EMFStateEnum(global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum v) {
                    string s = null;
                    switch (v) {
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum.Ok:
                        s = "Ok";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum.Warning:
                        s = "Warning";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum.Unknown:
                        s = "Unknown";
                        break;
                        default:
                        throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum");
                    }
                    return s;
                }
                
                /// <summary>
                /// Maps Idle, Paused and Running to their names. A value outside these three
                /// throws, which stops Write14 partway through the document.
                /// </summary>
                private string Write7_AcquisitionJobStateEnum(global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum v) {
                    string s = null;
                    switch (v) {
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum.Idle:
                        s = "Idle";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum.Paused:
                        s = "Paused";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum.Running:
                        s = "Running";
                        break;
                        default:
                        throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum");
                    }
                    return s;
                }
                
                /// <summary>
                /// The connection, run, error and ready enums all have a member named eUnknown.
                /// Each helper handles only its own enum type, and which helper is used depends on
                /// the property being written, so the text "eUnknown" means different members in
                /// different elements.
                /// </summary>
                private string Write6_DeviceConnectionStates(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates v) {
                    string s = null;
                    switch (v) {
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates.eUnknown:
                        s = "eUnknown";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates.eOnline:
                        s = "eOnline";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates.eOffline:
                        s = "eOffline";
                        break;
                        default:
                        throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates");
                    }
                    return s;
                }
                
                /// <summary>
                /// Covers the seven run states, from eUnknown through eRPostrun. A value that is
                /// not one of them, such as a combination of flags or a number outside the set,
                /// throws instead of being written.
                /// </summary>
                private string Write5_DeviceRunStates(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates v) {
                    string s = null;
                    switch (v) {
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eUnknown:
                        s = "eUnknown";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRStandby:
                        s = "eRStandby";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRIdle:
                        s = "eRIdle";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRPrerun:
                        s = "eRPrerun";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRInjecting:
                        s = "eRInjecting";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRRun:
                        s = "eRRun";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRPostrun:
                        s = "eRPostrun";
                        break;
                        default:
                        throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates");
                    }
                    return s;
                }
                
                /// <summary>
                /// Three error states map to their member names. Read4_DeviceErrorStates must carry
                /// matching case labels for a written value to load again.
                /// </summary>
                private string Write4_DeviceErrorStates(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates v) {
                    string s = null;
                    switch (v) {
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates.eUnknown:
                        s = "eUnknown";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates.eError:
                        s = "eError";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates.eNoError:
                        s = "eNoError";
                        break;
                        default:
                        throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates");
                    }
                    return s;
                }
                
                /// <summary>
                /// Ready-state text for the NotReadyState element. The member names are also the
                /// XML text, so renaming an enum member changes the document format.
                /// </summary>
                private string Write3_DeviceReadyStates(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates v) {
                    string s = null;
                    switch (v) {
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates.eUnknown:
                        s = "eUnknown";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates.eReady:
                        s = "eReady";
                        break;
                        case global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates.eNotReady:
                        s = "eNotReady";
                        break;
                        default:
                        throw this.CreateInvalidEnumValueException(((long)(v)).ToString(global::System.Globalization.CultureInfo.InvariantCulture), "Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates");
                    }
                    return s;
                }
                
                /// <summary>
                /// Empty: this writer registers no callbacks, because every type it handles is
                /// written by a dedicated method in this class.
                /// </summary>
                protected override void InitCallbacks() {
                }
            }
            
            /// <summary>
            /// Reads one ChipCubeStatus document back into objects. Names are compared by reference
            /// against strings placed in the reader's NameTable by InitIDs. This works because the
            /// reader hands out the same string instance from that table whenever it reads a
            /// matching name.
            /// </summary>
            public class XmlSerializationReaderChipCubeStatus : System.Xml.Serialization.XmlSerializationReader {
                
                /// <summary>
                /// Each idN_ field is null until InitIDs runs, and a null field never matches a
                /// reader name. InitIDs must therefore run before any Read method, which the base
                /// reader arranges when it sets up.
                /// </summary>
                private string id14_MethodRuntime;
                
                private string id40_NumberOfAnalyticalColumns;
                
                private string id36_Revision;
                
                private string id21_ErrorMethodSupported;
                
                private string id15_MethodPosttime;
                
                private string id16_AcquisitionJobState;
                
                private string id23_ChipId;
                
                private string id17_NotifyOnAccessRightsChanged;
                
                private string id30_ActualTrapVolume;
                
                private string id18_EMFStatus;
                
                private string id29_IsTrappingInProgress;
                
                private string id22_ChipTag;
                
                private string id31_TipPositionOffset;
                
                private string id42_Comment;
                
                private string id11_Posttime;
                
                private string id3_schemaVersion;
                
                private string id1_ChipCubeStatus;
                
                private string id9_RunState;
                
                private string id12_ConnectionState;
                
                private string id45_TimeOfLastLoad;
                
                private string id48_EMFStateDescription;
                
                private string id26_OuterValvePosition;
                
                private string id32_X;
                
                private string id33_Y;
                
                private string id8_ErrorText;
                
                private string id41_MaximumPressure;
                
                private string id38_NumberOfTips;
                
                /// <summary>
                /// Holds the interned empty string and is compared against Reader.NamespaceURI
                /// throughout. Every element and attribute this reader accepts must therefore be in
                /// no namespace.
                /// </summary>
                private string id2_Item;
                
                private string id28_TotalOperationTimeOfChip;
                
                private string id25_InnerValvePosition;
                
                private string id6_NotReadyText;
                
                private string id10_Runtime;
                
                private string id35_SerialNumber;
                
                private string id4_NotReadyState;
                
                private string id47_EMFState;
                
                private string id19_FirmwareVersion;
                
                private string id37_ApplicationKey;
                
                private string id5_NotReadyType;
                
                private string id20_ErrorMethodDefined;
                
                private string id27_ChipPositionDuration;
                
                private string id39_NumberOfTrappingColumns;
                
                private string id24_ChipLoadState;
                
                private string id46_EMFStatusType;
                
                private string id13_ConnectionStateText;
                
                private string id44_TimeOfFirstLoad;
                
                private string id43_NumberOfInjections;
                
                private string id34_ChipTagType;
                
                private string id7_ErrorState;
                
                /// <summary>
                /// Entry point that ChipCubeStatusSerializer.Deserialize calls. MoveToContent skips
                /// the XML declaration, whitespace and comments. A ChipCubeStatus element in no
                /// namespace is read. Any other element throws. If no element is found, the node is
                /// reported and null is returned.
                /// </summary>
                public object Read15_ChipCubeStatus() {
                    object o = null;
                    Reader.MoveToContent();
                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        // Reference equality works only because both strings come from the same
                        // name table. For example, a root of ChipCubeStatus with xmlns="urn:x"
                        // fails here, because its namespace is not the empty string, and falls to
                        // the exception.
                        if (((object)(Reader.LocalName) == (object)(this.id1_ChipCubeStatus) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                            o = this.Read14_ChipCubeStatus(false, true);
                        }
                        else {
                            throw this.CreateUnknownNodeException();
                        }
                    }
                    else {
                        // Reached when the current node is not an element, such as at the end of
                        // input. The node goes to UnknownNode with the expected name for
                        // reporting, o stays null, and Deserialize returns null.
                        UnknownNode(null, ":ChipCubeStatus");
                    }
                    return (object)o;
                }
                
                /// <summary>
                /// Builds a ChipCubeStatus from the current element. The schemaVersion attribute is
                /// read first; then child elements are read in any order until the closing tag.
                /// Elements it does not expect are reported and skipped, not treated as errors.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus Read14_ChipCubeStatus(bool isNullable, bool checkType) {
                    // GetXsiType looks for an xsi:type attribute on the current element only when
                    // checkType is true. Read15 always passes true here.
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if (((checkType == true) 
                                && (!(xsiType == null)))) {
                        if ((((object)(xsiType.Name) != (object)(this.id2_Item)) 
                                    || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    // The object is created before any content is read, so an element that is
                    // absent leaves that property at its constructor default.
                    global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus o = new global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus();
                    // Slot 0 is for the schemaVersion attribute and slots 1 to 28 are for the 28
                    // child elements, in the order of the branches below. A repeated element fails
                    // its slot check on the second occurrence and is passed to UnknownNode. For
                    // example, two RunState elements keep the first value.
                    bool[] paramsRead = new bool[29];
                    // Walks all attributes on the start tag. schemaVersion is stored once;
                    // namespace declarations are passed over quietly; any other attribute is
                    // handed to UnknownNode along with the object.
                    while (Reader.MoveToNextAttribute()) {
                        if (((paramsRead[0] == false) 
                                    && (object)(Reader.LocalName) == (object)(this.id3_schemaVersion) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                            ((global::Agilent.DriverBase.DriverBaseBO.Serializer.StatusBaseType)(o)).schemaVersion = Reader.Value;
                            paramsRead[0] = true;
                        }
                        else {
                            if (!this.IsXmlnsAttribute(Reader.Name)) {
                                this.UnknownNode(((object)(o)), ":schemaVersion");
                            }
                        }
                    }
                    // Moves the reader from the last attribute back onto the element node, so that
                    // IsEmptyElement and ReadStartElement see the element itself.
                    Reader.MoveToElement();
                    // A self-closing element carries no children. For example, <ChipCubeStatus
                    // schemaVersion="2"/> gives an object with only schemaVersion set, and Skip
                    // moves past the whole element.
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    // Consumes the start tag and moves to the first child or to the end tag,
                    // skipping whitespace and comments in between.
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    // The iteration counter and the starting ReaderCount are passed to
                    // CheckReaderCount after each pass. This lets the base class detect a pass in
                    // which the reader did not advance, which would otherwise repeat the same node
                    // forever.
                    int whileIterations0 = 0;
                    int readerCount0 = base.ReaderCount;
                    // Loops until the matching end tag, or until the reader reports no node at the
                    // end of input.
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[1] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id4_NotReadyState) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // ReadElementString returns the element's text and moves past its
                                // end tag. Read3_DeviceReadyStates then turns it into the enum.
                                // For example, "eReady" gives DeviceReadyStates.eReady, while
                                // "Ready" or " eReady " throws.
                                o.NotReadyState = this.Read3_DeviceReadyStates(Reader.ReadElementString());
                                paramsRead[1] = true;
                            }
                            else {
                                if (((paramsRead[2] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id5_NotReadyType) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                    // XmlConvert.ToInt32 throws FormatException for text that is
                                    // not an integer, and OverflowException for values outside the
                                    // int range, such as "2147483648".
                                    o.NotReadyType = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                    paramsRead[2] = true;
                                }
                                else {
                                    if (((paramsRead[3] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id6_NotReadyText) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                        o.NotReadyText = Reader.ReadElementString();
                                        paramsRead[3] = true;
                                    }
                                    else {
                                        if (((paramsRead[4] == false) 
                                                    && ((object)(Reader.LocalName) == (object)(this.id7_ErrorState) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                            o.ErrorState = this.Read4_DeviceErrorStates(Reader.ReadElementString());
                                            paramsRead[4] = true;
                                        }
                                        else {
                                            if (((paramsRead[5] == false) 
                                                        && ((object)(Reader.LocalName) == (object)(this.id8_ErrorText) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                o.ErrorText = Reader.ReadElementString();
                                                paramsRead[5] = true;
                                            }
                                            else {
                                                if (((paramsRead[6] == false) 
                                                            && ((object)(Reader.LocalName) == (object)(this.id9_RunState) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                    o.RunState = this.Read5_DeviceRunStates(Reader.ReadElementString());
                                                    paramsRead[6] = true;
                                                }
                                                else {
                                                    if (((paramsRead[7] == false) 
                                                                && ((object)(Reader.LocalName) == (object)(this.id10_Runtime) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                        o.Runtime = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                                        paramsRead[7] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[8] == false) 
                                                                    && ((object)(Reader.LocalName) == (object)(this.id11_Posttime) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                            o.Posttime = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                                            paramsRead[8] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[9] == false) 
                                                                        && ((object)(Reader.LocalName) == (object)(this.id12_ConnectionState) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                o.ConnectionState = this.Read6_DeviceConnectionStates(Reader.ReadElementString());
                                                                paramsRead[9] = true;
                                                            }
                                                            else {
                                                                if (((paramsRead[10] == false) 
                                                                            && ((object)(Reader.LocalName) == (object)(this.id13_ConnectionStateText) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                    o.ConnectionStateText = Reader.ReadElementString();
                                                                    paramsRead[10] = true;
                                                                }
                                                                else {
                                                                    if (((paramsRead[11] == false) 
                                                                                && ((object)(Reader.LocalName) == (object)(this.id14_MethodRuntime) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                        o.MethodRuntime = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                                                        paramsRead[11] = true;
                                                                    }
                                                                    else {
                                                                        if (((paramsRead[12] == false) 
                                                                                    && ((object)(Reader.LocalName) == (object)(this.id15_MethodPosttime) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                            o.MethodPosttime = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                                                            paramsRead[12] = true;
                                                                        }
                                                                        else {
                                                                            if (((paramsRead[13] == false) 
                                                                                        && ((object)(Reader.LocalName) == (object)(this.id16_AcquisitionJobState) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                o.AcquisitionJobState = this.Read7_AcquisitionJobStateEnum(Reader.ReadElementString());
                                                                                paramsRead[13] = true;
                                                                            }
                                                                            else {
                                                                                if (((paramsRead[14] == false) 
                                                                                            && ((object)(Reader.LocalName) == (object)(this.id17_NotifyOnAccessRightsChanged) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                    // Read as an integer, matching the integer text that
                                                                                    // Write14 produces for this element.
                                                                                    o.NotifyOnAccessRightsChanged = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                                                    paramsRead[14] = true;
                                                                                }
                                                                                else {
                                                                                    if (((paramsRead[15] == false) 
                                                                                                && ((object)(Reader.LocalName) == (object)(this.id18_EMFStatus) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                        // The reader sits on the EMFStatus start tag.
                                                                                        // Read9_EMFStatusType consumes the element through
                                                                                        // its own end tag, which is why no ReadElementString
                                                                                        // appears in this branch.
                                                                                        o.EMFStatus = this.Read9_EMFStatusType(false, true);
                                                                                        paramsRead[15] = true;
                                                                                    }
                                                                                    else {
                                                                                        if (((paramsRead[16] == false) 
                                                                                                    && ((object)(Reader.LocalName) == (object)(this.id19_FirmwareVersion) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                            o.FirmwareVersion = Reader.ReadElementString();
                                                                                            paramsRead[16] = true;
                                                                                        }
                                                                                        else {
                                                                                            if (((paramsRead[17] == false) 
                                                                                                        && ((object)(Reader.LocalName) == (object)(this.id20_ErrorMethodDefined) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                // XmlConvert.ToBoolean trims surrounding whitespace
                                                                                                // and accepts "true", "false", "1" and "0". Anything
                                                                                                // else, such as "yes", throws.
                                                                                                o.ErrorMethodDefined = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                                                                                paramsRead[17] = true;
                                                                                            }
                                                                                            else {
                                                                                                if (((paramsRead[18] == false) 
                                                                                                            && ((object)(Reader.LocalName) == (object)(this.id21_ErrorMethodSupported) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                    o.ErrorMethodSupported = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                                                                                    paramsRead[18] = true;
                                                                                                }
                                                                                                else {
                                                                                                    if (((paramsRead[19] == false) 
                                                                                                                && ((object)(Reader.LocalName) == (object)(this.id22_ChipTag) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                        // Nested ChipTag element read by Read11_ChipTagType
                                                                                                        // with an xsi:type check. Its inner ChipId is stored
                                                                                                        // on the ChipTag object, not on this ChipCubeStatus.
                                                                                                        o.ChipTag = this.Read11_ChipTagType(false, true);
                                                                                                        paramsRead[19] = true;
                                                                                                    }
                                                                                                    else {
                                                                                                        // Top-level ChipId. It shares the interned name with
                                                                                                        // the ChipTag child of the same name, but this
                                                                                                        // branch is only reached for direct children of
                                                                                                        // ChipCubeStatus.
                                                                                                        if (((paramsRead[20] == false) 
                                                                                                                    && ((object)(Reader.LocalName) == (object)(this.id23_ChipId) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                            o.ChipId = Reader.ReadElementString();
                                                                                                            paramsRead[20] = true;
                                                                                                        }
                                                                                                        else {
                                                                                                            if (((paramsRead[21] == false) 
                                                                                                                        && ((object)(Reader.LocalName) == (object)(this.id24_ChipLoadState) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                                // Only the text Unload, Standby or Operate is
                                                                                                                // accepted. Other text throws from
                                                                                                                // Read12_ChipLoadStateEnum and ends the whole
                                                                                                                // deserialization.
                                                                                                                o.ChipLoadState = this.Read12_ChipLoadStateEnum(Reader.ReadElementString());
                                                                                                                paramsRead[21] = true;
                                                                                                            }
                                                                                                            else {
                                                                                                                if (((paramsRead[22] == false) 
                                                                                                                            && ((object)(Reader.LocalName) == (object)(this.id25_InnerValvePosition) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                                    o.InnerValvePosition = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                                                                                    paramsRead[22] = true;
                                                                                                                }
                                                                                                                else {
                                                                                                                    if (((paramsRead[23] == false) 
                                                                                                                                && ((object)(Reader.LocalName) == (object)(this.id26_OuterValvePosition) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                                        o.OuterValvePosition = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                                                                                        paramsRead[23] = true;
                                                                                                                    }
                                                                                                                    else {
                                                                                                                        if (((paramsRead[24] == false) 
                                                                                                                                    && ((object)(Reader.LocalName) == (object)(this.id27_ChipPositionDuration) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                                            o.ChipPositionDuration = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                                                                                                            paramsRead[24] = true;
                                                                                                                        }
                                                                                                                        else {
                                                                                                                            if (((paramsRead[25] == false) 
                                                                                                                                        && ((object)(Reader.LocalName) == (object)(this.id28_TotalOperationTimeOfChip) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                                                o.TotalOperationTimeOfChip = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                                                                                                                paramsRead[25] = true;
                                                                                                                            }
                                                                                                                            else {
                                                                                                                                if (((paramsRead[26] == false) 
                                                                                                                                            && ((object)(Reader.LocalName) == (object)(this.id29_IsTrappingInProgress) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                                                    o.IsTrappingInProgress = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                                                                                                                    paramsRead[26] = true;
                                                                                                                                }
                                                                                                                                else {
                                                                                                                                    if (((paramsRead[27] == false) 
                                                                                                                                                && ((object)(Reader.LocalName) == (object)(this.id30_ActualTrapVolume) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                                                        o.ActualTrapVolume = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                                                                                                                        paramsRead[27] = true;
                                                                                                                                    }
                                                                                                                                    else {
                                                                                                                                        if (((paramsRead[28] == false) 
                                                                                                                                                    && ((object)(Reader.LocalName) == (object)(this.id31_TipPositionOffset) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                                                                                            // The TipPositionOffset element is read by
                                                                                                                                            // Read13_Item, which consumes the element including
                                                                                                                                            // its end tag.
                                                                                                                                            o.TipPositionOffset = this.Read13_Item(false, true);
                                                                                                                                            paramsRead[28] = true;
                                                                                                                                        }
                                                                                                                                        else {
                                                                                                                                            // Reached for an element with an unexpected name, or
                                                                                                                                            // for a second copy of one already read. The listed
                                                                                                                                            // names give the base class an expected-element
                                                                                                                                            // message, and the node is skipped instead of
                                                                                                                                            // stopping the read.
                                                                                                                                            this.UnknownNode(((object)(o)), ":NotReadyState, :NotReadyType, :NotReadyText, :ErrorState, :ErrorText, :RunState, :Runtime, :Posttime, :ConnectionState, :ConnectionStateText, :MethodRuntime, :MethodPosttime, :AcquisitionJobState, :NotifyOnAccessRightsChanged, :EMFStatus, :FirmwareVersion, :ErrorMethodDefined, :ErrorMethodSupported, :ChipTag, :ChipId, :ChipLoadState, :InnerValvePosition, :OuterValvePosition, :ChipPositionDuration, :TotalOperationTimeOfChip, :IsTrappingInProgress, :ActualTrapVolume, :TipPositionOffset");
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            // Non-element content between children, such as stray text, is
                            // reported in the same way and skipped.
                            this.UnknownNode(((object)(o)), ":NotReadyState, :NotReadyType, :NotReadyText, :ErrorState, :ErrorText, :RunState, :Runtime, :Posttime, :ConnectionState, :ConnectionStateText, :MethodRuntime, :MethodPosttime, :AcquisitionJobState, :NotifyOnAccessRightsChanged, :EMFStatus, :FirmwareVersion, :ErrorMethodDefined, :ErrorMethodSupported, :ChipTag, :ChipId, :ChipLoadState, :InnerValvePosition, :OuterValvePosition, :ChipPositionDuration, :TotalOperationTimeOfChip, :IsTrappingInProgress, :ActualTrapVolume, :TipPositionOffset");
                        }
                        // Skips whitespace and comments so the loop test sees the next element or
                        // the end tag, then checks that the reader moved.
                        Reader.MoveToContent();
                        base.CheckReaderCount(ref whileIterations0, ref readerCount0);
                    }
                    // Consumes the closing ChipCubeStatus tag so the caller's reader is left after
                    // this element.
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Builds a TipPositionOffset from the X and Y children. Every attribute apart from
                /// namespace declarations is reported as unknown, and an empty element yields an
                /// offset with default coordinates.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset Read13_Item(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if (((checkType == true) 
                                && (!(xsiType == null)))) {
                        if ((((object)(xsiType.Name) != (object)(this.id2_Item)) 
                                    || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset o = new global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset();
                    // One slot each for X and Y. For example, <X>1</X><X>2</X> keeps X = 1 and
                    // reports the second X as unknown.
                    bool[] paramsRead = new bool[2];
                    while (Reader.MoveToNextAttribute()) {
                        if (!this.IsXmlnsAttribute(Reader.Name)) {
                            this.UnknownNode(((object)(o)));
                        }
                    }
                    Reader.MoveToElement();
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations1 = 0;
                    int readerCount1 = base.ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id32_X) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // X and Y are both parsed with XmlConvert.ToInt32, so a fractional
                                // value such as "1.5" throws FormatException.
                                o.X = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id33_Y) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                    o.Y = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                    paramsRead[1] = true;
                                }
                                else {
                                    this.UnknownNode(((object)(o)), ":X, :Y");
                                }
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":X, :Y");
                        }
                        Reader.MoveToContent();
                        base.CheckReaderCount(ref whileIterations1, ref readerCount1);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// The match is exact and case-sensitive. For example, "Operate" gives Operate, but
                /// "operate" or text with surrounding spaces throws through
                /// CreateUnknownConstantException, which names the enum type.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum Read12_ChipLoadStateEnum(string s) {
                    switch (s) {
                        case "Unload":
                        return global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum.Unload;
                        case "Standby":
                        return global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum.Standby;
                        case "Operate":
                        return global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum.Operate;
                        default:
                        throw this.CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipLoadStateEnum));
                    }
                }
                
                /// <summary>
                /// Builds a ChipTagType from its twelve children in any order. It rejects
                /// attributes other than namespace declarations, and keeps the first value of any
                /// repeated child.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ChipTagType Read11_ChipTagType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if (((checkType == true) 
                                && (!(xsiType == null)))) {
                        // When an xsi:type attribute is present, it must name ChipTagType in no
                        // namespace; anything else throws. Without the attribute, the element is
                        // read as ChipTagType.
                        if ((((object)(xsiType.Name) != (object)(this.id34_ChipTagType)) 
                                    || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    global::Agilent.LCDrivers.ChipCube.Serializer.ChipTagType o = new global::Agilent.LCDrivers.ChipCube.Serializer.ChipTagType();
                    // Twelve slots, one for each ChipTagType child, indexed in the order of the
                    // branches below, from ChipId at 0 to TimeOfLastLoad at 11.
                    bool[] paramsRead = new bool[12];
                    while (Reader.MoveToNextAttribute()) {
                        if (!this.IsXmlnsAttribute(Reader.Name)) {
                            this.UnknownNode(((object)(o)));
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
                    int readerCount2 = base.ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id23_ChipId) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                o.ChipId = Reader.ReadElementString();
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id35_SerialNumber) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                    o.SerialNumber = Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else {
                                    if (((paramsRead[2] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id36_Revision) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                        o.Revision = Reader.ReadElementString();
                                        paramsRead[2] = true;
                                    }
                                    else {
                                        if (((paramsRead[3] == false) 
                                                    && ((object)(Reader.LocalName) == (object)(this.id37_ApplicationKey) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                            o.ApplicationKey = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                            paramsRead[3] = true;
                                        }
                                        else {
                                            if (((paramsRead[4] == false) 
                                                        && ((object)(Reader.LocalName) == (object)(this.id38_NumberOfTips) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                o.NumberOfTips = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                paramsRead[4] = true;
                                            }
                                            else {
                                                if (((paramsRead[5] == false) 
                                                            && ((object)(Reader.LocalName) == (object)(this.id39_NumberOfTrappingColumns) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                    o.NumberOfTrappingColumns = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                    paramsRead[5] = true;
                                                }
                                                else {
                                                    if (((paramsRead[6] == false) 
                                                                && ((object)(Reader.LocalName) == (object)(this.id40_NumberOfAnalyticalColumns) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                        o.NumberOfAnalyticalColumns = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                        paramsRead[6] = true;
                                                    }
                                                    else {
                                                        if (((paramsRead[7] == false) 
                                                                    && ((object)(Reader.LocalName) == (object)(this.id41_MaximumPressure) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                            o.MaximumPressure = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                                            paramsRead[7] = true;
                                                        }
                                                        else {
                                                            if (((paramsRead[8] == false) 
                                                                        && ((object)(Reader.LocalName) == (object)(this.id42_Comment) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                o.Comment = Reader.ReadElementString();
                                                                paramsRead[8] = true;
                                                            }
                                                            else {
                                                                if (((paramsRead[9] == false) 
                                                                            && ((object)(Reader.LocalName) == (object)(this.id43_NumberOfInjections) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                    o.NumberOfInjections = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                                    paramsRead[9] = true;
                                                                }
                                                                else {
                                                                    if (((paramsRead[10] == false) 
                                                                                && ((object)(Reader.LocalName) == (object)(this.id44_TimeOfFirstLoad) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                        // ToDateTime parses the XML Schema dateTime text
                                                                        // that FromDateTime wrote. Text in another date form
                                                                        // throws and stops deserialization.
                                                                        o.TimeOfFirstLoad = System.Xml.Serialization.XmlSerializationReader.ToDateTime(Reader.ReadElementString());
                                                                        paramsRead[10] = true;
                                                                    }
                                                                    else {
                                                                        if (((paramsRead[11] == false) 
                                                                                    && ((object)(Reader.LocalName) == (object)(this.id45_TimeOfLastLoad) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                                                            o.TimeOfLastLoad = System.Xml.Serialization.XmlSerializationReader.ToDateTime(Reader.ReadElementString());
                                                                            paramsRead[11] = true;
                                                                        }
                                                                        else {
                                                                            this.UnknownNode(((object)(o)), ":ChipId, :SerialNumber, :Revision, :ApplicationKey, :NumberOfTips, :NumberOfTrappingColumns, :NumberOfAnalyticalColumns, :MaximumPressure, :Comment, :NumberOfInjections, :TimeOfFirstLoad, :TimeOfLastLoad");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":ChipId, :SerialNumber, :Revision, :ApplicationKey, :NumberOfTips, :NumberOfTrappingColumns, :NumberOfAnalyticalColumns, :MaximumPressure, :Comment, :NumberOfInjections, :TimeOfFirstLoad, :TimeOfLastLoad");
                        }
                        Reader.MoveToContent();
                        base.CheckReaderCount(ref whileIterations2, ref readerCount2);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Builds an EMFStatusType from EMFState and EMFStateDescription. It uses the same
                /// attribute, empty-element and duplicate rules as the other object readers.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStatusType Read9_EMFStatusType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) {
                        isNull = this.ReadNull();
                    }
                    if (((checkType == true) 
                                && (!(xsiType == null)))) {
                        // When an xsi:type attribute is present, it must name EMFStatusType in no
                        // namespace, or CreateUnknownTypeException is thrown.
                        if ((((object)(xsiType.Name) != (object)(this.id46_EMFStatusType)) 
                                    || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                            throw this.CreateUnknownTypeException(xsiType);
                        }
                    }
                    if ((isNull == true)) {
                        return null;
                    }
                    global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStatusType o = new global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStatusType();
                    bool[] paramsRead = new bool[2];
                    while (Reader.MoveToNextAttribute()) {
                        if (!this.IsXmlnsAttribute(Reader.Name)) {
                            this.UnknownNode(((object)(o)));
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
                    int readerCount3 = base.ReaderCount;
                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                            if (((paramsRead[0] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id47_EMFState) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                // Read8_EMFStateEnum accepts only Ok, Warning and Unknown, with
                                // exact case.
                                o.EMFState = this.Read8_EMFStateEnum(Reader.ReadElementString());
                                paramsRead[0] = true;
                            }
                            else {
                                if (((paramsRead[1] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id48_EMFStateDescription) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                                    o.EMFStateDescription = Reader.ReadElementString();
                                    paramsRead[1] = true;
                                }
                                else {
                                    this.UnknownNode(((object)(o)), ":EMFState, :EMFStateDescription");
                                }
                            }
                        }
                        else {
                            this.UnknownNode(((object)(o)), ":EMFState, :EMFStateDescription");
                        }
                        Reader.MoveToContent();
                        base.CheckReaderCount(ref whileIterations3, ref readerCount3);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Reverse of Write8_EMFStateEnum. Its case labels must stay identical to the
                /// strings written there for EMF states to round-trip.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum Read8_EMFStateEnum(string s) {
                    switch (s) {
                        case "Ok":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum.Ok;
                        case "Warning":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum.Warning;
                        case "Unknown":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum.Unknown;
                        default:
                        throw this.CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.EMFStateEnum));
                    }
                }
                
                /// <summary>
                /// Accepts only Idle, Paused and Running. An unknown string, such as a state added
                /// to the enum but not to this switch, throws here while reading.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum Read7_AcquisitionJobStateEnum(string s) {
                    switch (s) {
                        case "Idle":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum.Idle;
                        case "Paused":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum.Paused;
                        case "Running":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum.Running;
                        default:
                        throw this.CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.AcquisitionJobStateEnum));
                    }
                }
                
                /// <summary>
                /// "eUnknown" here becomes DeviceConnectionStates.eUnknown. The same text becomes a
                /// different enum type's member in the run, error and ready readers, depending on
                /// which element is being read.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates Read6_DeviceConnectionStates(string s) {
                    switch (s) {
                        case "eUnknown":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates.eUnknown;
                        case "eOnline":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates.eOnline;
                        case "eOffline":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates.eOffline;
                        default:
                        throw this.CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceConnectionStates));
                    }
                }
                
                /// <summary>
                /// Seven accepted strings, matching the seven cases of Write5_DeviceRunStates one
                /// for one. For example, "eRInjecting" gives eRInjecting.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates Read5_DeviceRunStates(string s) {
                    switch (s) {
                        case "eUnknown":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eUnknown;
                        case "eRStandby":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRStandby;
                        case "eRIdle":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRIdle;
                        case "eRPrerun":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRPrerun;
                        case "eRInjecting":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRInjecting;
                        case "eRRun":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRRun;
                        case "eRPostrun":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates.eRPostrun;
                        default:
                        throw this.CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceRunStates));
                    }
                }
                
                /// <summary>
                /// Accepts the three error-state names written by Write4_DeviceErrorStates; any
                /// other text throws and names the enum type.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates Read4_DeviceErrorStates(string s) {
                    switch (s) {
                        case "eUnknown":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates.eUnknown;
                        case "eError":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates.eError;
                        case "eNoError":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates.eNoError;
                        default:
                        throw this.CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceErrorStates));
                    }
                }
                
                /// <summary>
                /// Accepts the three ready-state names written by Write3_DeviceReadyStates; empty
                /// text, as from an empty NotReadyState element, matches no case and throws.
                /// </summary>
                private global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates Read3_DeviceReadyStates(string s) {
                    switch (s) {
                        case "eUnknown":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates.eUnknown;
                        case "eReady":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates.eReady;
                        case "eNotReady":
                        return global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates.eNotReady;
                        default:
                        throw this.CreateUnknownConstantException(s, typeof(global::Agilent.LCDrivers.LCBaseBO.Serializer.DeviceReadyStates));
                    }
                }
                
                /// <summary>
                /// Empty: every type is read by a dedicated method in this class, so no read
                /// callbacks are registered.
                /// </summary>
                protected override void InitCallbacks() {
                }
                
                /// <summary>
                /// Adds every element and attribute name to the reader's NameTable and keeps the
                /// returned instance. This must happen before any Read method, because matching
                /// relies on the reader returning these exact instances. A misspelt name here would
                /// never match, and its element would fall to UnknownNode.
                /// </summary>
                protected override void InitIDs() {
                    this.id14_MethodRuntime = Reader.NameTable.Add("MethodRuntime");
                    this.id40_NumberOfAnalyticalColumns = Reader.NameTable.Add("NumberOfAnalyticalColumns");
                    this.id36_Revision = Reader.NameTable.Add("Revision");
                    this.id21_ErrorMethodSupported = Reader.NameTable.Add("ErrorMethodSupported");
                    this.id15_MethodPosttime = Reader.NameTable.Add("MethodPosttime");
                    this.id16_AcquisitionJobState = Reader.NameTable.Add("AcquisitionJobState");
                    this.id23_ChipId = Reader.NameTable.Add("ChipId");
                    this.id17_NotifyOnAccessRightsChanged = Reader.NameTable.Add("NotifyOnAccessRightsChanged");
                    this.id30_ActualTrapVolume = Reader.NameTable.Add("ActualTrapVolume");
                    this.id18_EMFStatus = Reader.NameTable.Add("EMFStatus");
                    this.id29_IsTrappingInProgress = Reader.NameTable.Add("IsTrappingInProgress");
                    this.id22_ChipTag = Reader.NameTable.Add("ChipTag");
                    this.id31_TipPositionOffset = Reader.NameTable.Add("TipPositionOffset");
                    this.id42_Comment = Reader.NameTable.Add("Comment");
                    this.id11_Posttime = Reader.NameTable.Add("Posttime");
                    this.id3_schemaVersion = Reader.NameTable.Add("schemaVersion");
                    this.id1_ChipCubeStatus = Reader.NameTable.Add("ChipCubeStatus");
                    this.id9_RunState = Reader.NameTable.Add("RunState");
                    this.id12_ConnectionState = Reader.NameTable.Add("ConnectionState");
                    this.id45_TimeOfLastLoad = Reader.NameTable.Add("TimeOfLastLoad");
                    this.id48_EMFStateDescription = Reader.NameTable.Add("EMFStateDescription");
                    this.id26_OuterValvePosition = Reader.NameTable.Add("OuterValvePosition");
                    this.id32_X = Reader.NameTable.Add("X");
                    this.id33_Y = Reader.NameTable.Add("Y");
                    this.id8_ErrorText = Reader.NameTable.Add("ErrorText");
                    this.id41_MaximumPressure = Reader.NameTable.Add("MaximumPressure");
                    this.id38_NumberOfTips = Reader.NameTable.Add("NumberOfTips");
                    // Interned empty string. It is used as the namespace for every element and
                    // attribute this reader accepts.
                    this.id2_Item = Reader.NameTable.Add("");
                    this.id28_TotalOperationTimeOfChip = Reader.NameTable.Add("TotalOperationTimeOfChip");
                    this.id25_InnerValvePosition = Reader.NameTable.Add("InnerValvePosition");
                    this.id6_NotReadyText = Reader.NameTable.Add("NotReadyText");
                    this.id10_Runtime = Reader.NameTable.Add("Runtime");
                    this.id35_SerialNumber = Reader.NameTable.Add("SerialNumber");
                    this.id4_NotReadyState = Reader.NameTable.Add("NotReadyState");
                    this.id47_EMFState = Reader.NameTable.Add("EMFState");
                    this.id19_FirmwareVersion = Reader.NameTable.Add("FirmwareVersion");
                    this.id37_ApplicationKey = Reader.NameTable.Add("ApplicationKey");
                    this.id5_NotReadyType = Reader.NameTable.Add("NotReadyType");
                    this.id20_ErrorMethodDefined = Reader.NameTable.Add("ErrorMethodDefined");
                    this.id27_ChipPositionDuration = Reader.NameTable.Add("ChipPositionDuration");
                    this.id39_NumberOfTrappingColumns = Reader.NameTable.Add("NumberOfTrappingColumns");
                    this.id24_ChipLoadState = Reader.NameTable.Add("ChipLoadState");
                    this.id46_EMFStatusType = Reader.NameTable.Add("EMFStatusType");
                    this.id13_ConnectionStateText = Reader.NameTable.Add("ConnectionStateText");
                    this.id44_TimeOfFirstLoad = Reader.NameTable.Add("TimeOfFirstLoad");
                    this.id43_NumberOfInjections = Reader.NameTable.Add("NumberOfInjections");
                    this.id34_ChipTagType = Reader.NameTable.Add("ChipTagType");
                    this.id7_ErrorState = Reader.NameTable.Add("ErrorState");
                }
            }
            
            /// <summary>
            /// Supplies the reader and writer factories for the sealed serializer. Each call
            /// returns a new reader or writer, so no read or write state carries over from one call
            /// to the next.
            /// </summary>
            public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
                
                protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
                    return new XmlSerializationReaderChipCubeStatus();
                }
                
                protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
                    return new XmlSerializationWriterChipCubeStatus();
                }
            }
            
            /// <summary>
            /// Concrete serializer returned by Create and by XmlSerializerContract. It checks the
            /// root name, then forwards to the entry methods of the writer and reader it received
            /// from the base factories.
            /// </summary>
            public sealed class ChipCubeStatusSerializer : XmlSerializer1 {
                
                /// <summary>
                /// IsStartElement moves to content and then tests the name and namespace. For
                /// example, a ChipCubeStatus element in no namespace gives true, while the same
                /// name with xmlns="urn:a" gives false.
                /// </summary>
                public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
                    return xmlReader.IsStartElement("ChipCubeStatus", "");
                }
                
                /// <summary>
                /// The writer must be the type built by CreateWriter, or this cast throws
                /// InvalidCastException.
                /// </summary>
                protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
                    ((XmlSerializationWriterChipCubeStatus)(writer)).Write15_ChipCubeStatus(objectToSerialize);
                }
                
                /// <summary>
                /// The reader must be the type built by CreateReader. The result is null when
                /// Read15 finds no root element.
                /// </summary>
                protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
                    return ((XmlSerializationReaderChipCubeStatus)(reader)).Read15_ChipCubeStatus();
                }
            }
            
            /// <summary>
            /// Presents this serializer through the XmlSerializerImplementation API. Type and
            /// method lookups are kept in three tables built on first use, all keyed by the same
            /// string for ChipCubeStatus.
            /// </summary>
            public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
                
                /// <summary>
                /// The three tables start as null and are each filled on first access by their
                /// property below.
                /// </summary>
                private System.Collections.Hashtable readMethods = null;
                
                private System.Collections.Hashtable writeMethods = null;
                
                private System.Collections.Hashtable typedSerializers = null;
                
                /// <summary>
                /// Each get returns a new reader, so callers never share one reader's position or
                /// name fields.
                /// </summary>
                public override System.Xml.Serialization.XmlSerializationReader Reader {
                    get {
                        return new XmlSerializationReaderChipCubeStatus();
                    }
                }
                
                /// <summary>
                /// Each get returns a new writer instance, just as the Reader property does for
                /// readers.
                /// </summary>
                public override System.Xml.Serialization.XmlSerializationWriter Writer {
                    get {
                        return new XmlSerializationWriterChipCubeStatus();
                    }
                }
                
                /// <summary>
                /// Builds the table in a local and stores it only if the field is still null. Any
                /// table built holds the same single entry, so whichever one is kept gives the same
                /// lookups.
                /// </summary>
                public override System.Collections.Hashtable ReadMethods {
                    get {
                        if ((this.readMethods == null)) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            // Maps the ChipCubeStatus key to the name of the reader's entry
                            // method. The key must match the one in WriteMethods and
                            // TypedSerializers exactly.
                            _tmp["Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus:::False:"] = "Read15_ChipCubeStatus";
                            if ((this.readMethods == null)) {
                                this.readMethods = _tmp;
                            }
                        }
                        return this.readMethods;
                    }
                }
                
                public override System.Collections.Hashtable WriteMethods {
                    get {
                        if ((this.writeMethods == null)) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            // Maps the same key to the name of the writer's entry method,
                            // Write15_ChipCubeStatus.
                            _tmp["Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus:::False:"] = "Write15_ChipCubeStatus";
                            if ((this.writeMethods == null)) {
                                this.writeMethods = _tmp;
                            }
                        }
                        return this.writeMethods;
                    }
                }
                
                public override System.Collections.Hashtable TypedSerializers {
                    get {
                        if ((this.typedSerializers == null)) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            // Add is used here, unlike the indexer in the other two tables, and
                            // the table holds one serializer instance that is made when the table
                            // is built.
                            _tmp.Add("Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus:::False:", new ChipCubeStatusSerializer());
                            if ((this.typedSerializers == null)) {
                                this.typedSerializers = _tmp;
                            }
                        }
                        return this.typedSerializers;
                    }
                }
                
                /// <summary>
                /// True only for the exact ChipCubeStatus type. A derived type gives false, which
                /// matches the exact-type check in Write14.
                /// </summary>
                public override System.Boolean CanSerialize(System.Type type) {
                    if ((type == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus))) {
                        return true;
                    }
                    return false;
                }
                
                /// <summary>
                /// Returns a new serializer for ChipCubeStatus and null for any other type,
                /// including derived types, so callers must check the result for null.
                /// </summary>
                public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
                    if ((type == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatus))) {
                        return new ChipCubeStatusSerializer();
                    }
                    return null;
                }
            }
        }
    }
}
