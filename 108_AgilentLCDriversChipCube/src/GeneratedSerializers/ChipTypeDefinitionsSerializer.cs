/*
 * Turns a ChipTypeDefinitions object graph into XML and back, using a matched pair of writer and
 * reader classes that walk the same element layout. Serialization enters at
 * Write8_ChipTypeDefinitions, which writes the root and descends through Write7, Write6, Write5,
 * Write3 and Write2, each emitting one object's elements in a fixed order. Deserialization enters
 * at Read8_ChipTypeDefinitions and descends through the matching Read methods, which accept child
 * elements in any order. Each Read method keeps the first copy of a single-valued element and adds
 * every repeated list element. The reader compares names by reference against strings atomized in
 * InitIDs, so InitIDs must run before any Read method. XmlSerializer1,
 * ChipTypeDefinitionsSerializer and XmlSerializerContract plug the pair into the standard
 * XmlSerializer machinery, which supplies the XmlReader or XmlWriter and calls Serialize or
 * Deserialize.
 */
namespace GeneratedSerializers {
    /// <summary>
    /// Public entry point; callers get a ready XmlSerializer for ChipTypeDefinitions from Create
    /// instead of building one by reflection.
    /// </summary>
    public static class ChipTypeDefinitionsSerializer {
        public static System.Xml.Serialization.XmlSerializer Create() {
            // Returns a new instance on every call, so callers do not share serializer objects
            // through this method.
            return new ChipTypeDefinitionsSerializer.Content.ChipTypeDefinitionsSerializer();
        }
        /// <summary>
        /// Holds the writer, the reader, the serializer that links them, and the contract that
        /// exposes them by type; being private, it is reachable from outside only through Create.
        /// </summary>
        private static class Content {
            /// <summary>
            /// Writes a ChipTypeDefinitions graph as XML; each WriteN method handles one type and
            /// calls the method for each nested object, so the call tree mirrors the object tree.
            /// </summary>
            public class XmlSerializationWriterChipTypeDefinitions : System.Xml.Serialization.XmlSerializationWriter {
                /// <summary>
                /// Top-level write called by ChipTypeDefinitionsSerializer.Serialize; a null
                /// argument still produces a document, holding a single empty ChipTypeDefinitions
                /// element.
                /// </summary>
                public void Write8_ChipTypeDefinitions(object o) {
                    WriteStartDocument();
                    if (o == null) {
                        WriteEmptyTag("ChipTypeDefinitions", "");
                        return;
                    }
                    // Marks the next element as the document root before the real element is
                    // written.
                    TopLevelElement();
                    // The cast throws InvalidCastException if the caller passes an object of
                    // another type; needType false means no xsi:type attribute is added.
                    Write7_ChipTypeDefinitions("ChipTypeDefinitions", "", ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions)o), false, false);
                }
                
                /// <summary>
                /// Writes one ChipTypeDefinitions element with its schemaVersion attribute followed
                /// by one ChipTypeArray child per list entry; a null object writes nothing, because
                /// every call shown passes isNullable false.
                /// </summary>
                private void Write7_ChipTypeDefinitions(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    global::System.Type t;
                    if (!needType) {
                        t = o.GetType();
                        // Requires the exact runtime type, so an instance of a derived class
                        // throws here instead of being written as its base type.
                        if ((object)t != (object)typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions)) throw CreateUnknownTypeException(o);
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType(null, "");
                    
                    // schemaVersion goes out as an attribute of the root element, not as a child;
                    // Read7 reads it back in its attribute loop.
                    WriteAttribute("schemaVersion", "", @o.@schemaVersion);
                    // The list is written flat, with no wrapper element: a list of two entries
                    // gives two sibling ChipTypeArray elements directly under the root, and Read7
                    // rebuilds the list by adding one entry per such element.
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType> a = (global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType>)@o.@ChipTypeArray;
                    // A null list writes no child elements at all; after reading back, the list is
                    // empty rather than null because Read7 creates it up front.
                    if (a != null) {
                        for (int ia = 0; ia < a.Count; ia++) {
                            Write6_ChipTypeDefinitionType("ChipTypeArray", "", ((global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType)a[ia]), false, false);
                        }
                    }
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes one chip type entry: its scalar values, its two valve position lists, its
                /// two nested column objects and the carry-over flag, always in this order.
                /// </summary>
                private void Write6_ChipTypeDefinitionType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    global::System.Type t;
                    if (!needType) {
                        t = o.GetType();
                        // The same exact-type rule as in Write7: a subclass of
                        // ChipTypeDefinitionType is rejected with an exception.
                        if ((object)t != (object)typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType)) throw CreateUnknownTypeException(o);
                    }
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType("ChipTypeDefinitionType", "");
                    
                    // A null string produces no element, so after reading back ChipTypeID keeps
                    // whatever value a new ChipTypeDefinitionType object starts with.
                    WriteElementString("ChipTypeID", "", ((string)@o.@ChipTypeID));
                    WriteElementString("ChipName", "", ((string)@o.@ChipName));
                    // The integer is written as culture-invariant text, for example 3 becomes "3",
                    // and Read6 parses it back with XmlConvert.ToInt32.
                    WriteElementStringRaw("TypeOfUse", "", System.Xml.XmlConvert.ToString(((int)@o.@TypeOfUse)));
                    // Both valve lists are written flat under the entry, inner positions first and
                    // outer second; each item becomes one InnerValvePositions or
                    // OuterValvePositions element, and the element name alone tells Read6 which
                    // list the item belongs to.
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType> a = (global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType>)@o.@InnerValvePositions;
                    if (a != null) {
                        for (int ia = 0; ia < a.Count; ia++) {
                            Write2_ValvePositionType("InnerValvePositions", "", ((global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType)a[ia]), false, false);
                        }
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType> ia1 = (global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType>)@o.@OuterValvePositions;
                    if (ia1 != null) {
                        for (int ia2 = 0; ia2 < ia1.Count; ia2++) {
                            Write2_ValvePositionType("OuterValvePositions", "", ((global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType)ia1[ia2]), false, false);
                        }
                    }
                    // A null column object is omitted because isNullable is false, so no nil
                    // marker is written and the property stays at its default after reading back.
                    Write5_AnalyticalColumnType("AnalyticalColumn", "", ((global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType)@o.@AnalyticalColumn), false, false);
                    Write3_EnrichmentColumnType("EnrichmentColumn", "", ((global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType)@o.@EnrichmentColumn), false, false);
                    // Booleans are written as "true" or "false"; Read6 parses them back with
                    // XmlConvert.ToBoolean.
                    WriteElementStringRaw("SupportsCarryOverReduction", "", System.Xml.XmlConvert.ToString(((bool)@o.@SupportsCarryOverReduction)));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the enrichment column as four child elements; doubles go through
                /// XmlConvert, so the text does not depend on the current culture.
                /// </summary>
                private void Write3_EnrichmentColumnType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        global::System.Type t = o.GetType();
                        if ((object)t != (object)typeof(global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType)) throw CreateUnknownTypeException(o);
                    }
                    
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType("EnrichmentColumnType", "");
                    WriteElementStringRaw("ParticalSize", "", System.Xml.XmlConvert.ToString(((double)@o.@ParticalSize)));
                    // A null PackingMaterial produces no element, just as with the string fields
                    // in Write6.
                    WriteElementString("PackingMaterial", "", ((string)@o.@PackingMaterial));
                    WriteElementStringRaw("PoreSize", "", System.Xml.XmlConvert.ToString(((double)@o.@PoreSize)));
                    WriteElementStringRaw("Volume", "", System.Xml.XmlConvert.ToString(((double)@o.@Volume)));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes the analytical column; its first three elements share their names with
                /// those in Write3, but it ends with Length and Diameter instead of Volume.
                /// </summary>
                private void Write5_AnalyticalColumnType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        global::System.Type t = o.GetType();
                        if ((object)t != (object)typeof(global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType)) throw CreateUnknownTypeException(o);
                    }
                    
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType("AnalyticalColumnType", "");
                    WriteElementStringRaw("ParticalSize", "", System.Xml.XmlConvert.ToString(((double)@o.@ParticalSize)));
                    WriteElementString("PackingMaterial", "", ((string)@o.@PackingMaterial));
                    WriteElementStringRaw("PoreSize", "", System.Xml.XmlConvert.ToString(((double)@o.@PoreSize)));
                    WriteElementStringRaw("Length", "", System.Xml.XmlConvert.ToString(((double)@o.@Length)));
                    WriteElementStringRaw("Diameter", "", System.Xml.XmlConvert.ToString(((double)@o.@Diameter)));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Writes one valve position as a Position integer followed by a Name string; it is
                /// used for entries in both the inner and the outer list.
                /// </summary>
                private void Write2_ValvePositionType(string n, string ns, global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType o, bool isNullable, bool needType) {
                    if ((object)o == null) {
                        if (isNullable) WriteNullTagLiteral(n, ns);
                        return;
                    }
                    if (!needType) {
                        global::System.Type t = o.GetType();
                        if ((object)t != (object)typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType)) throw CreateUnknownTypeException(o);
                    }
                    
                    WriteStartElement(n, ns, o, false, null);
                    if (needType) WriteXsiType("ValvePositionType", "");
                    WriteElementStringRaw("Position", "", System.Xml.XmlConvert.ToString(((int)@o.@Position)));
                    WriteElementString("Name", "", ((string)@o.@Name));
                    WriteEndElement(o);
                }
                
                /// <summary>
                /// Registers no callbacks, because every type here is written by direct calls
                /// between the WriteN methods.
                /// </summary>
                protected override void InitCallbacks() {
                }
            }

            /// <summary>
            /// Reads the XML back into a new object graph; each ReadN method builds one object and
            /// calls the method for each nested element it meets.
            /// </summary>
            public class XmlSerializationReaderChipTypeDefinitions : System.Xml.Serialization.XmlSerializationReader {
                /// <summary>
                /// Top-level read called by ChipTypeDefinitionsSerializer.Deserialize; it skips
                /// leading non-content nodes and expects the root element ChipTypeDefinitions.
                /// </summary>
                public object Read8_ChipTypeDefinitions() {
                    object o = null;
                    Reader.MoveToContent();
                    if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                        // Reference comparison works because the reader's LocalName and
                        // NamespaceURI come from the same NameTable that atomized the id fields in
                        // InitIDs; a root element with any other name or namespace throws.
                        if (((object)Reader.LocalName == (object)id1_ChipTypeDefinitions) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                            // checkType true means any xsi:type attribute on the root is checked
                            // inside Read7.
                            o = Read7_ChipTypeDefinitions(false, true);
                        }
                        else
                            throw CreateUnknownNodeException();
                    }
                    else {
                        // When no element is found, for example at the end of the input, the node
                        // goes to UnknownNode and the method returns null.
                        UnknownNode(null, ":ChipTypeDefinitions");
                    }
                    return (object)o;
                }
                
                /// <summary>
                /// Atomized names, filled by InitIDs and compared by reference throughout the Read
                /// methods; each field holds the text shown in its own Add call.
                /// </summary>
                string id1_ChipTypeDefinitions;
                string id7_ChipName;
                string id6_ChipTypeID;
                string id9_InnerValvePositions;
                string id13_SupportsCarryOverReduction;
                string id3_schemaVersion;
                string id24_Name;
                string id11_AnalyticalColumn;
                string id19_AnalyticalColumnType;
                string id21_Diameter;
                string id18_Volume;
                string id5_ChipTypeDefinitionType;
                string id4_ChipTypeArray;
                string id16_PackingMaterial;
                string id20_Length;
                string id10_OuterValvePositions;
                string id8_TypeOfUse;
                string id14_EnrichmentColumnType;
                string id2_Item;
                string id17_PoreSize;
                string id15_ParticalSize;
                string id22_ValvePositionType;
                string id23_Position;
                string id12_EnrichmentColumn;
                
                /// <summary>
                /// Builds a ChipTypeDefinitions object from the current element: the schemaVersion
                /// attribute first, then every ChipTypeArray child, added to the list in document
                /// order.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions Read7_ChipTypeDefinitions(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        // Accepts a missing xsi:type or one that matches the checked name and
                        // namespace pair; any other xsi:type throws before an object is created.
                        if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id2_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                    }
                    // isNull can only be true when isNullable is true, and the only call shown
                    // passes false, so a nil marker is never read here.
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions o;
                    o = new global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions();
                    // Creates the list only if the constructor did not, so a list the type creates
                    // itself is kept and filled instead of replaced.
                    if ((object)o.@ChipTypeArray == null) {
                        o.@ChipTypeArray = new System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType>();
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType> ia = (global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType>)o.@ChipTypeArray;
                    // Tracks which single-valued members have already been read; only index 1,
                    // used for schemaVersion, is read here.
                    bool[] hasAttribute = new bool[2];
                    
                    // Walks every attribute of the element; the first schemaVersion attribute sets
                    // the property and namespace declarations are passed over.
                    while (Reader.MoveToNextAttribute()) {
                        if (!hasAttribute[1] && (object)Reader.LocalName == (object)id3_schemaVersion && (object)Reader.NamespaceURI == (object)id2_Item) {
                            o.@schemaVersion = Reader.Value;
                            hasAttribute[1] = true;
                        }
                        else if (!IsXmlnsAttribute(Reader.Name)) {
                            // Any other attribute goes to UnknownNode, which reports it to the
                            // serializer's unknown-node handling and does not stop the read.
                            UnknownNode(((object)o), ":schemaVersion");
                        }
                    }
                    // Moves the reader from the attribute back to the element so that
                    // IsEmptyElement and ReadStartElement apply to the element itself.
                    Reader.MoveToElement();
                    // For an empty element such as <ChipTypeDefinitions schemaVersion="2"/> the
                    // result has schemaVersion "2" and an empty ChipTypeArray, since attributes
                    // were read before this check.
                    if (Reader.IsEmptyElement) {
                        Reader.Skip();
                        return o;
                    }
                    // Consumes the start tag so that the loop begins at the first child node.
                    Reader.ReadStartElement();
                    Reader.MoveToContent();
                    int whileIterations0 = 0;
                    // The iteration counter and reader position feed CheckReaderCount, which
                    // guards against a loop that keeps running without moving the reader forward.
                    int readerCount0 = ReaderCount;
                    // Stops at the parent's end tag, or at None when the input runs out, so a
                    // truncated document ends the loop instead of spinning.
                    while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                        if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                            if ((object)Reader.LocalName == (object)id4_ChipTypeArray && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // The list was created above, so every ChipTypeArray element is
                                // read as a full entry; Skip would only apply if the list were
                                // null.
                                if (ia == null) Reader.Skip(); else ia.Add(Read6_ChipTypeDefinitionType(false, true));
                            }
                            else {
                                // An element with any other name is passed to UnknownNode, which
                                // moves past it so the loop can continue.
                                UnknownNode(((object)o), ":ChipTypeArray");
                            }
                        }
                        else {
                                // Non-element content such as text inside the root is also passed
                                // to UnknownNode.
                                UnknownNode(((object)o), ":ChipTypeArray");
                        }
                        // Skips whitespace and comments so the loop condition sees the next
                        // element or end tag.
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations0, ref readerCount0);
                    }
                    // Consumes the closing ChipTypeDefinitions tag so the caller's reader sits
                    // after the element.
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Builds one chip type entry; child elements may arrive in any order,
                /// single-valued ones count only on their first appearance, and list elements may
                /// repeat without limit.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType Read6_ChipTypeDefinitionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_ChipTypeDefinitionType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                    }
                    // As in Read7, the only calls shown pass isNullable false, so this early
                    // return is not reached through them.
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType o;
                    o = new global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitionType();
                    // Both valve lists are created before reading so that an entry with no valve
                    // elements, or an empty element, ends up with empty lists rather than null
                    // ones.
                    if ((object)o.@InnerValvePositions == null) {
                        o.@InnerValvePositions = new System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType>();
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType> ia = (global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType>)o.@InnerValvePositions;
                    if ((object)o.@OuterValvePositions == null) {
                        o.@OuterValvePositions = new System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType>();
                    }
                    global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType> ia1 = (global::System.Collections.Generic.List<global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType>)o.@OuterValvePositions;
                    // Eight flags, one per child element in writer order; indexes 3 and 4 belong
                    // to the two lists and are never set, because list elements may repeat.
                    bool[] hasAttribute = new bool[8];
                    
                    // The entry element carries no expected attributes, so every attribute other
                    // than a namespace declaration goes to UnknownNode.
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)o));
                        }
                    }
                    Reader.MoveToElement();
                    // An empty ChipTypeDefinitionType element gives an object with default
                    // scalars, empty valve lists and whatever column values the constructor set.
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
                            // Only the first ChipTypeID counts: if two appear, the first sets the
                            // property and the second fails this test, falls to the final else and
                            // goes to UnknownNode.
                            if (!hasAttribute[0] && (object)Reader.LocalName == (object)id6_ChipTypeID && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@ChipTypeID = Reader.ReadElementString();
                                hasAttribute[0] = true;
                            }
                            else if (!hasAttribute[1] && (object)Reader.LocalName == (object)id7_ChipName && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@ChipName = Reader.ReadElementString();
                                hasAttribute[1] = true;
                            }
                            else if (!hasAttribute[2] && (object)Reader.LocalName == (object)id8_TypeOfUse && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // XmlConvert.ToInt32 reads only integer text, so "3" gives 3 while
                                // "3.0" or "abc" throws FormatException and ends the read.
                                o.@TypeOfUse = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                hasAttribute[2] = true;
                            }
                            else if ((object)Reader.LocalName == (object)id9_InnerValvePositions && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // Every InnerValvePositions element appends one item, so three
                                // such elements give a list of three in document order, even if
                                // Outer elements are mixed in between.
                                if (ia == null) Reader.Skip(); else ia.Add(Read2_ValvePositionType(false, true));
                            }
                            else if ((object)Reader.LocalName == (object)id10_OuterValvePositions && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // Same as the inner list but filling OuterValvePositions; the
                                // element name alone decides which list receives the item.
                                if (ia1 == null) Reader.Skip(); else ia1.Add(Read2_ValvePositionType(false, true));
                            }
                            else if (!hasAttribute[5] && (object)Reader.LocalName == (object)id11_AnalyticalColumn && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // The nested column is read by its own method, which consumes the
                                // whole AnalyticalColumn subtree including its end tag.
                                o.@AnalyticalColumn = Read5_AnalyticalColumnType(false, true);
                                hasAttribute[5] = true;
                            }
                            else if (!hasAttribute[6] && (object)Reader.LocalName == (object)id12_EnrichmentColumn && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@EnrichmentColumn = Read3_EnrichmentColumnType(false, true);
                                hasAttribute[6] = true;
                            }
                            else if (!hasAttribute[7] && (object)Reader.LocalName == (object)id13_SupportsCarryOverReduction && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // XmlConvert.ToBoolean accepts "true", "false", "1" and "0", so a
                                // value of "1" sets the flag to true.
                                o.@SupportsCarryOverReduction = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                hasAttribute[7] = true;
                            }
                            else {
                                // The string lists the element names this entry expects and is
                                // passed to UnknownNode with the unexpected element.
                                UnknownNode(((object)o), ":ChipTypeID, :ChipName, :TypeOfUse, :InnerValvePositions, :OuterValvePositions, :AnalyticalColumn, :EnrichmentColumn, :SupportsCarryOverReduction");
                            }
                        }
                        else {
                                // Text or other non-element content inside the entry is passed on
                                // the same way.
                                UnknownNode(((object)o), ":ChipTypeID, :ChipName, :TypeOfUse, :InnerValvePositions, :OuterValvePositions, :AnalyticalColumn, :EnrichmentColumn, :SupportsCarryOverReduction");
                        }
                        Reader.MoveToContent();
                        // Checks that the loop is still moving the reader before the next pass.
                        CheckReaderCount(ref whileIterations1, ref readerCount1);
                    }
                    // Consumes the entry's end tag so Read7's loop continues at the next sibling.
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Builds an enrichment column from up to four child elements, each counted only
                /// the first time it appears.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType Read3_EnrichmentColumnType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id14_EnrichmentColumnType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType o;
                    o = new global::Agilent.LCDrivers.ChipCube.Serializer.EnrichmentColumnType();
                    // Four flags, one each for ParticalSize, PackingMaterial, PoreSize and Volume
                    // in that order.
                    bool[] hasAttribute = new bool[4];
                    
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)o));
                        }
                    }
                    Reader.MoveToElement();
                    // An empty EnrichmentColumn element still yields a new object, so the property
                    // becomes non-null with default values.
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
                            if (!hasAttribute[0] && (object)Reader.LocalName == (object)id15_ParticalSize && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@ParticalSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                hasAttribute[0] = true;
                            }
                            else if (!hasAttribute[1] && (object)Reader.LocalName == (object)id16_PackingMaterial && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // ReadElementString returns the element text; an empty
                                // PackingMaterial element gives an empty string, not null.
                                o.@PackingMaterial = Reader.ReadElementString();
                                hasAttribute[1] = true;
                            }
                            else if (!hasAttribute[2] && (object)Reader.LocalName == (object)id17_PoreSize && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@PoreSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                hasAttribute[2] = true;
                            }
                            else if (!hasAttribute[3] && (object)Reader.LocalName == (object)id18_Volume && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@Volume = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                hasAttribute[3] = true;
                            }
                            else {
                                // Any other child element of the enrichment column goes to
                                // UnknownNode.
                                UnknownNode(((object)o), ":ParticalSize, :PackingMaterial, :PoreSize, :Volume");
                            }
                        }
                        else {
                                UnknownNode(((object)o), ":ParticalSize, :PackingMaterial, :PoreSize, :Volume");
                        }
                        Reader.MoveToContent();
                        // Same reader-progress check as in the other read loops.
                        CheckReaderCount(ref whileIterations2, ref readerCount2);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Builds an analytical column; it reads the same first three elements as Read3 but
                /// then Length and Diameter, all numeric except PackingMaterial.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType Read5_AnalyticalColumnType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id19_AnalyticalColumnType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType o;
                    o = new global::Agilent.LCDrivers.ChipCube.Serializer.AnalyticalColumnType();
                    // Five flags in the order ParticalSize, PackingMaterial, PoreSize, Length,
                    // Diameter.
                    bool[] hasAttribute = new bool[5];
                    
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)o));
                        }
                    }
                    Reader.MoveToElement();
                    // An empty AnalyticalColumn element yields a new object with default values.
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
                            if (!hasAttribute[0] && (object)Reader.LocalName == (object)id15_ParticalSize && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@ParticalSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                hasAttribute[0] = true;
                            }
                            else if (!hasAttribute[1] && (object)Reader.LocalName == (object)id16_PackingMaterial && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@PackingMaterial = Reader.ReadElementString();
                                hasAttribute[1] = true;
                            }
                            else if (!hasAttribute[2] && (object)Reader.LocalName == (object)id17_PoreSize && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@PoreSize = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                hasAttribute[2] = true;
                            }
                            else if (!hasAttribute[3] && (object)Reader.LocalName == (object)id20_Length && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // Length and Diameter are parsed the same invariant way as the
                                // other doubles; bad text throws FormatException.
                                o.@Length = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                hasAttribute[3] = true;
                            }
                            else if (!hasAttribute[4] && (object)Reader.LocalName == (object)id21_Diameter && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@Diameter = System.Xml.XmlConvert.ToDouble(Reader.ReadElementString());
                                hasAttribute[4] = true;
                            }
                            else {
                                // A Volume element, which belongs only to the enrichment column,
                                // would land here as unknown.
                                UnknownNode(((object)o), ":ParticalSize, :PackingMaterial, :PoreSize, :Length, :Diameter");
                            }
                        }
                        else {
                                UnknownNode(((object)o), ":ParticalSize, :PackingMaterial, :PoreSize, :Length, :Diameter");
                        }
                        Reader.MoveToContent();
                        CheckReaderCount(ref whileIterations3, ref readerCount3);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Builds one valve position from Position and Name; it is shared by both valve
                /// lists in Read6.
                /// </summary>
                private global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType Read2_ValvePositionType(bool isNullable, bool checkType) {
                    System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                    bool isNull = false;
                    if (isNullable) isNull = ReadNull();
                    if (checkType) {
                        if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id22_ValvePositionType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {
                        }
                        else
                            throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                    }
                    if (isNull) return null;
                    global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType o;
                    o = new global::Agilent.LCDrivers.ChipCube.Serializer.ValvePositionType();
                    bool[] hasAttribute = new bool[2];
                    
                    while (Reader.MoveToNextAttribute()) {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)o));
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
                            if (!hasAttribute[0] && (object)Reader.LocalName == (object)id23_Position && (object)Reader.NamespaceURI == (object)id2_Item) {
                                // Position must be integer text; a non-integer value throws and
                                // ends the whole read.
                                o.@Position = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                hasAttribute[0] = true;
                            }
                            else if (!hasAttribute[1] && (object)Reader.LocalName == (object)id24_Name && (object)Reader.NamespaceURI == (object)id2_Item) {
                                o.@Name = Reader.ReadElementString();
                                hasAttribute[1] = true;
                            }
                            else {
                                // Any other child element of a valve position goes to UnknownNode.
                                UnknownNode(((object)o), ":Position, :Name");
                            }
                        }
                        else {
                                UnknownNode(((object)o), ":Position, :Name");
                        }
                        Reader.MoveToContent();
                        // Same reader-progress check as in the other read loops.
                        CheckReaderCount(ref whileIterations4, ref readerCount4);
                    }
                    ReadEndElement();
                    return o;
                }
                
                /// <summary>
                /// Registers no callbacks, because every type is read by direct calls between the
                /// ReadN methods.
                /// </summary>
                protected override void InitCallbacks() {
                }
                
                /// <summary>
                /// Runs during reader setup, before Read8 is called, and puts each name into the
                /// reader's NameTable; the returned instances are what the Read methods compare
                /// against by reference, so every name tested must be added here.
                /// </summary>
                protected override void InitIDs() {
                    id1_ChipTypeDefinitions = Reader.NameTable.Add(@"ChipTypeDefinitions");
                    id7_ChipName = Reader.NameTable.Add(@"ChipName");
                    id6_ChipTypeID = Reader.NameTable.Add(@"ChipTypeID");
                    id9_InnerValvePositions = Reader.NameTable.Add(@"InnerValvePositions");
                    id13_SupportsCarryOverReduction = Reader.NameTable.Add(@"SupportsCarryOverReduction");
                    id3_schemaVersion = Reader.NameTable.Add(@"schemaVersion");
                    id24_Name = Reader.NameTable.Add(@"Name");
                    id11_AnalyticalColumn = Reader.NameTable.Add(@"AnalyticalColumn");
                    id19_AnalyticalColumnType = Reader.NameTable.Add(@"AnalyticalColumnType");
                    id21_Diameter = Reader.NameTable.Add(@"Diameter");
                    id18_Volume = Reader.NameTable.Add(@"Volume");
                    id5_ChipTypeDefinitionType = Reader.NameTable.Add(@"ChipTypeDefinitionType");
                    id4_ChipTypeArray = Reader.NameTable.Add(@"ChipTypeArray");
                    id16_PackingMaterial = Reader.NameTable.Add(@"PackingMaterial");
                    id20_Length = Reader.NameTable.Add(@"Length");
                    id10_OuterValvePositions = Reader.NameTable.Add(@"OuterValvePositions");
                    id8_TypeOfUse = Reader.NameTable.Add(@"TypeOfUse");
                    id14_EnrichmentColumnType = Reader.NameTable.Add(@"EnrichmentColumnType");
                    // Atom for the namespace string shared by every element and attribute in this
                    // format; each name test also checks NamespaceURI against it.
                    id2_Item = Reader.NameTable.Add(@"");
                    id17_PoreSize = Reader.NameTable.Add(@"PoreSize");
                    id15_ParticalSize = Reader.NameTable.Add(@"ParticalSize");
                    id22_ValvePositionType = Reader.NameTable.Add(@"ValvePositionType");
                    id23_Position = Reader.NameTable.Add(@"Position");
                    id12_EnrichmentColumn = Reader.NameTable.Add(@"EnrichmentColumn");
                }
            }

            /// <summary>
            /// Pairs the reader and writer above so that the base XmlSerializer gets a new instance
            /// of each for every read or write.
            /// </summary>
            public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
                protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
                    // A new reader per call keeps parse state, such as the reader position,
                    // separate between calls.
                    return new XmlSerializationReaderChipTypeDefinitions();
                }
                protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
                    return new XmlSerializationWriterChipTypeDefinitions();
                }
            }

            /// <summary>
            /// The serializer Create hands out; it binds the root element name to the top-level
            /// Write8 and Read8 methods.
            /// </summary>
            public sealed class ChipTypeDefinitionsSerializer : XmlSerializer1 {
                
                /// <summary>
                /// True only when the reader is on a start element named ChipTypeDefinitions in the
                /// namespace given; IsStartElement first moves past whitespace and comments.
                /// </summary>
                public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
                    return xmlReader.IsStartElement(@"ChipTypeDefinitions", @"");
                }

                /// <summary>
                /// The writer comes from CreateWriter, so the cast always finds the matching writer
                /// type.
                /// </summary>
                protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
                    ((XmlSerializationWriterChipTypeDefinitions)writer).Write8_ChipTypeDefinitions(objectToSerialize);
                }

                /// <summary>
                /// The reader comes from CreateReader, so the cast always finds the matching reader
                /// type.
                /// </summary>
                protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
                    return ((XmlSerializationReaderChipTypeDefinitions)reader).Read8_ChipTypeDefinitions();
                }
            }

            /// <summary>
            /// Describes this serializer set to the XmlSerializer infrastructure: which type it
            /// handles, and which method names and serializer instance serve that type.
            /// </summary>
            public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
                /// <summary>
                /// Each access returns a new reader or writer; nothing is cached between calls.
                /// </summary>
                public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderChipTypeDefinitions(); } }
                public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterChipTypeDefinitions(); } }
                
                /// <summary>
                /// Built on first access and then reused; the same key maps to
                /// Read8_ChipTypeDefinitions here and to the write method and serializer in the two
                /// tables below.
                /// </summary>
                System.Collections.Hashtable readMethods = null;
                public override System.Collections.Hashtable ReadMethods {
                    get {
                        if (readMethods == null) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            _tmp[@"Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions:::False:"] = @"Read8_ChipTypeDefinitions";
                            // The table is filled completely in _tmp before it is stored, so other
                            // code never sees a partly filled table, and the second null check
                            // keeps a table already stored by an earlier caller.
                            if (readMethods == null) readMethods = _tmp;
                        }
                        return readMethods;
                    }
                }
                
                System.Collections.Hashtable writeMethods = null;
                public override System.Collections.Hashtable WriteMethods {
                    get {
                        if (writeMethods == null) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            _tmp[@"Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions:::False:"] = @"Write8_ChipTypeDefinitions";
                            // Same build-then-store pattern as ReadMethods.
                            if (writeMethods == null) writeMethods = _tmp;
                        }
                        return writeMethods;
                    }
                }
                
                System.Collections.Hashtable typedSerializers = null;
                public override System.Collections.Hashtable TypedSerializers {
                    get {
                        if (typedSerializers == null) {
                            System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                            // Add is used on a fresh table, so the single key cannot collide.
                            _tmp.Add(@"Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions:::False:", new ChipTypeDefinitionsSerializer());
                            // Same build-then-store pattern as ReadMethods.
                            if (typedSerializers == null) typedSerializers = _tmp;
                        }
                        return typedSerializers;
                    }
                }
                
                /// <summary>
                /// Only the exact ChipTypeDefinitions type counts; derived types return false.
                /// </summary>
                public override System.Boolean CanSerialize(System.Type type) {
                    if (type == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions)) return true;
                    return false;
                }
                
                public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
                    // Returns a new serializer for the one supported type and null for every other
                    // type, including derived ones.
                    if (type == typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipTypeDefinitions)) return new ChipTypeDefinitionsSerializer();
                    return null;
                }
            }
        }
    }
}
