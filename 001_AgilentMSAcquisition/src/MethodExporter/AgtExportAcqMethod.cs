/*
 * Exports an acquisition method as one XML file built from IMOs read through COM interfaces.
 * ExportMethod collects the IMOs for the given type IDs and hands them to GenerateAcqMethodXml.
 * GenerateAcqMethodXml resets the shared output documents, adds the method properties and calls
 * GenerateXmlForDevice for each IMO. GenerateXmlForDevice fills a per-device document in one of
 * two ways: from a report plug-in, or by walking the IMO's registers recursively and translating
 * the result with a device XSL file. All intermediate documents and insertion points are instance
 * fields, so calls on one instance must not overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using AGTPICAPPPLUGINIFCLib;
using AGTPICSYSSERVICESLib;
using HpChemIfc;
using Microsoft.Win32;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using System.Runtime.InteropServices;

namespace Agilent.MSAcquisition.MethodExporter
{
    /// <summary>
    /// COM clients that create this class by its identifier rely on this value, so it must stay the
    /// same for registration to keep working.
    /// </summary>
    [Guid("2C54C4CC-92F3-4290-AEA2-F76FE3A898CC")]
    public class AgtExportAcqMethod : IAgtExportAcqMethod
    {
        /// <summary>
        /// Method overload for ExportAcqMethod() of COM interface. Is a wrapper over ExportMethod()
        /// </summary>
        /// <param name="typeIDList">An array of IMO typeIDs to enumerate</param>
        /// <param name="pathToMethod">Path to method</param>
        /// <param name="outputPath">Path to output location (optional)</param>
        public void ExportAcqMethod(Object typeIDList, string pathToMethod, string outputPath)
        {
            // Every method here indents the process-wide Trace output twice on entry and unindents
            // twice in finally. This keeps the nesting balanced even when an exception escapes.
            // Exceptions are traced and rethrown to the COM caller unchanged.
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: IAgtExportAcqMethod::ExportAcqMethod");
                Trace.Indent();
                Trace.WriteLine("Path to method: " + pathToMethod);
                Trace.WriteLine("Output Path: " + outputPath);
                // Passing false means the method folder is validated. m_IgnoreValidation is not
                // touched here, so it keeps whatever value the last ExportAcqMethodEx call set,
                // and that value still decides how AddMethodPropertiesXml loads method
                // information.
                ExportMethod(typeIDList, pathToMethod, outputPath, false); 
            }
            catch(System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: IAgtExportAcqMethod::ExportAcqMethod");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Method overload for ExportAcqMethodFromIMOs() of COM interface. Is a wrapper over GenerateAcqMethodXML()
        /// </summary>
        /// <param name="setpointIMOList">An array of IMOs</param>
        /// <param name="pathToMethod">Path to the method</param>
        /// <param name="outputPath">Path to output location (optional)</param>
        public void ExportAcqMethodFromIMOs(Object setpointIMOList, string pathToMethod, string outputPath)
        {
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: IAgtExportAcqMethod::ExportAcqMethodFromIMOs");
                Trace.Indent();
                Trace.WriteLine("Path to method: " + pathToMethod);
                Trace.WriteLine("Output Path: " + outputPath);
                // Unlike ExportAcqMethod, this skips the type-ID lookup and uses the caller's IMOs
                // as given. Method validation stays on.
                GenerateAcqMethodXml(setpointIMOList, pathToMethod, outputPath, false);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: IAgtExportAcqMethod::ExportAcqMethodFromIMOs");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Method to remove the export XML from pathToMethodOrFile path 
        /// </summary>
        /// <param name="pathToMethodOrFile">This can be the XML file pathname or method pathname</param>
        public void RemoveAcqMethodExportOutput(string pathToMethodOrFile)
        {
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: IAgtExportAcqMethod::RemoveAcqMethodExportOutput");
                Trace.Indent();

                // A relative path ends the call quietly: nothing is deleted and no exception
                // reaches the caller.
                if (!Path.IsPathRooted(pathToMethodOrFile))
                {
                    Trace.WriteLine("Input Path: " + pathToMethodOrFile + " Not absolute!");
                    return;
                }

                FileInfo _fi;
                // A directory is taken to be a method folder, and the export file is looked for
                // inside it. Any other existing path is deleted as a file.
                if (Directory.Exists(pathToMethodOrFile))
                {
                    string _strMethodName = Path.GetFileName(pathToMethodOrFile);
                    // Drops the last two characters. For example, "Sample.m" becomes "Sample". A
                    // folder name shorter than two characters makes Remove throw, and that
                    // exception is traced and rethrown.
                    _strMethodName = _strMethodName.Remove(_strMethodName.Length - 2); // as the extension is .m

                    // Gives "<method folder>\Sample.xml", the same file that GenerateAcqMethodXml
                    // writes when no output path is given.
                    string _filename = Path.Combine(pathToMethodOrFile, _strMethodName + "." + EXPORT_FORMAT);

                    // A method folder without an export file is not an error; the call simply does
                    // nothing.
                    if (File.Exists(_filename))
                    {
                        _fi = new FileInfo(_filename);
                        _fi.Delete();
                    }
                }
                else if(File.Exists(pathToMethodOrFile))
                {
                    // The file is deleted whatever its extension, so callers that pass a file path
                    // decide exactly what gets removed.
                    _fi = new FileInfo(pathToMethodOrFile);
                    _fi.Delete();
                }
                else
                {
                    // A rooted path that names nothing is only traced, not thrown.
                    Trace.WriteLine("Error: " + pathToMethodOrFile + " is an invalid path");
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: IAgtExportAcqMethod::RemoveAcqMethodExportOutput");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// To Generate Method XML for IMOs of given types and ignores the Method version check
        /// Basically used for test purposes
        /// </summary>
        /// <param name="typeIDList"></param>
        /// <param name="pathToMethod"></param>
        /// <param name="outputPath"></param>
        /// <param name="ignoreValidation"></param>
        public void ExportAcqMethodEx(Object typeIDList, string pathToMethod, string outputPath, bool ignoreValidation)
        {
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: IAgtExportAcqMethod::ExportAcqMethodEx");
                Trace.Indent();

                // The flag is stored on the instance before exporting so that
                // AddMethodPropertiesXml, which has no such parameter, can choose the matching way
                // to load method information.
                m_IgnoreValidation = ignoreValidation;
                ExportMethod(typeIDList, pathToMethod, outputPath, ignoreValidation);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: IAgtExportAcqMethod::ExportAcqMethodEx");
                Trace.Unindent();
            }
        }
        /// <summary>
        /// Member function which creates an XML document to capture the output of export
        /// Also adds a root node for the output xml document
        /// </summary>
        private void InitExportOutput()
        {
            XmlNode _XmlRootNode = null;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: InitExportOutput");
                Trace.Indent();

                // A new document on every export throws away the output of any earlier call.
                // Everything is later appended under the single AcqMethod root element.
                m_XmlExportOutput = new XmlDocument();
                _XmlRootNode = m_XmlExportOutput.CreateElement(OUTPUT_XML_ROOTNODE);
                m_XmlExportOutput.AppendChild(_XmlRootNode);
                m_CurrentDeviceXml = new XmlDocument();
                // With no resolver, loading plug-in or XSL output into this scratch document
                // fetches no external DTDs or entities.
                m_CurrentDeviceXml.XmlResolver = null;
            }
            catch (System.Exception ex)
            {
                // Failures here are only traced. GenerateAcqMethodXml goes on, and its later use
                // of the documents will then throw.
                Trace.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: InitExportOutput");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Generates a method XML for the given array of IMOs and passes the generated XML to user for further translation
        /// </summary>
        /// <param name="setpointIMOList"> Array of IMOs</param>
        /// <param name="pathToMethod"> Path to method to which the IMOs belong</param>
        /// <param name="outputPath"> Path to location where the file needs to be written (If null, it will be the method path)</param>
        /// <param name="ignoreValidation"> To ignore method validation. Used by tests"</param>
        public void GenerateAcqMethodXml(Object setpointIMOList, string pathToMethod, string outputPath, bool ignoreValidation)
        {
            string _strMethodName;
            object _objIMO = null;
            bool ret;
            int _arrLow;
            int _arrHigh;
            int _count;
            Array _objArray;
            XmlTextWriter _xmlTW = null;
            XmlNode _xmlOutputNode;
            XmlNodeList _xmlNodeList;
            XmlComment comment = null;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: GenerateAcqMethodXml");
                Trace.Indent();

                //Cast setpoints array
                _objArray = setpointIMOList as Array;
                // Anything that is not an Array, including null, is rejected with an exception.
                // This is the one input error here that reaches the caller as an exception.
                if (_objArray == null)
                {
                    Trace.WriteLine("Error: Array of IMOs is null");
                    throw new MethodExporterException("Array of TypeIDs is null");
                }

                // A multi-dimensional array ends the export without a file and without an
                // exception; only the trace shows why.
                if (_objArray.Rank != 1)
                {
                    Trace.WriteLine("Error: Array of IMOs passed has incorrect dimensions");
                    return;
                }
                
                //Validate method
                if (!ignoreValidation && !IsValidMethod(pathToMethod))
                {
                    // A failed folder check also ends the export quietly. ignoreValidation
                    // bypasses the check entirely, which lets callers export from folders that
                    // IsValidMethod would reject.
                    Trace.WriteLine("Error: Path to method " + pathToMethod + ". Invalid Method!");
                    return;
                }

                //Validate output path
                if (outputPath != null && !Path.IsPathRooted(outputPath))
                {
                    // A null output path is allowed and replaced by the default below. A relative
                    // path stops the export before any document is created.
                    Trace.WriteLine("Error: Output path is not absolute");
                    return;
                }
                // _strMethodName holds the folder name, for example "Sample.m". It is written to
                // the MethodName node before the extension is stripped for the default file name.
                _strMethodName = Path.GetFileName(pathToMethod);

                // COM SAFEARRAYs may have a non-zero lower bound, so the loop uses the array's own
                // bounds instead of starting at 0.
                _arrLow = _objArray.GetLowerBound(0);
                _arrHigh = _objArray.GetUpperBound(0);

                //Initialize output XML document
                InitExportOutput();
                // This must come after InitExportOutput because it appends to the new document. It
                // also sets m_refNode, the node after which the device list is later inserted.
                AddMethodPropertiesXml(_strMethodName, pathToMethod);

                if (outputPath == null)
                {
                    // For "C:\Methods\Sample.m", the default output becomes
                    // "C:\Methods\Sample.m\Sample.xml", inside the method folder.
                    _strMethodName = Path.GetFileNameWithoutExtension(_strMethodName);
                    outputPath = Path.Combine(pathToMethod, _strMethodName + "." + EXPORT_FORMAT);
                }

                // The device-list document is created lazily, so an input with only null elements
                // leaves this false and the device list is skipped below.
                IsDeviceListInitialized = false;
                for (_count = _arrLow; _count <= _arrHigh; _count++)
                {
                    _objIMO = _objArray.GetValue(_count);

                    if (_objIMO != null)
                    {
                        if (IsDeviceListInitialized == false)
                        {
                            // TempNode is only a holder. Its children, one DeviceList element per
                            // device, are copied into the output and the holder itself is not.
                            m_DeviceListXml = new XmlDocument();
                            _xmlOutputNode = m_DeviceListXml.CreateElement("TempNode");
                            m_DeviceListXml.AppendChild(_xmlOutputNode);

                            IsDeviceListInitialized = true;
                        }
                    }
                    else
                    {
                        // Null elements are skipped without stopping the export and without
                        // counting as a device.
                        Trace.WriteLine("Error: IMO in element" + _count.ToString() + " is null");
                        continue;
                    }

                    // On success, m_CurrentDeviceXml holds one root element for this device,
                    // either built and translated here or supplied by a report plug-in.
                    ret = GenerateXmlForDevice(_objIMO);

                    if (ret)
                    {
                        // ImportNode makes a deep copy owned by the output document. A node from
                        // another XmlDocument cannot be appended directly, and m_CurrentDeviceXml
                        // is cleared for the next device.
                        _xmlOutputNode = m_XmlExportOutput.ImportNode(m_CurrentDeviceXml.FirstChild, true);
                        m_XmlExportOutput.DocumentElement.AppendChild(_xmlOutputNode);
                    }

                    // Each IMO's COM reference is released after it is processed, whether or not
                    // its XML was generated; an IMO that is no COM object holds no reference.
                    if (Marshal.IsComObject(_objIMO)) Marshal.ReleaseComObject(_objIMO);
                }

                //Create the output file
                if (m_XmlExportOutput != null)
                {
                    // Device nodes were appended after the method properties, so inserting after
                    // m_refNode places the device list between them. The final order is: Version,
                    // "Method Properties" comment, MethodName, MethodPath, MethodDescription if
                    // present, "List of Devices" comment, DeviceList entries, "Device Specific
                    // Setpoints" comment, then the device elements.
                    if (m_refNode != null && m_DeviceListXml != null && IsDeviceListInitialized == true)
                    {
                        comment = m_XmlExportOutput.CreateComment("List of Devices");
                        // Each InsertAfter returns the inserted node, which becomes the new
                        // reference. That keeps the device list in the same order as the IMOs.
                        m_refNode = m_XmlExportOutput.DocumentElement.InsertAfter(comment, m_refNode);

                        _xmlNodeList = m_DeviceListXml.DocumentElement.ChildNodes;
                        foreach (XmlNode _node in _xmlNodeList)
                        {
                            _xmlOutputNode = m_XmlExportOutput.ImportNode(_node, true);
                            m_refNode = m_XmlExportOutput.DocumentElement.InsertAfter(_xmlOutputNode, m_refNode);
                        }

                        comment = m_XmlExportOutput.CreateComment("Device Specific Setpoints");
                        m_refNode = m_XmlExportOutput.DocumentElement.InsertAfter(comment, m_refNode);

                        _xmlOutputNode = m_XmlExportOutput.CreateElement(OUTPUT_XML_VERSION_NODE);
                        _xmlOutputNode.InnerText = OUTPUT_XML_FILEVER;
                        // The Version element is added only on this path, as the very first child
                        // of the root.
                        m_XmlExportOutput.DocumentElement.InsertBefore(_xmlOutputNode, m_XmlExportOutput.DocumentElement.FirstChild);
                    }
                    else
                    {
                        // The file is still written on this path, holding the method properties
                        // and any device nodes but no Version element or device list. An empty IMO
                        // array ends up here.
                        Trace.WriteLine("Error: Adding list of devices to output");
                    }

                    // XmlTextWriter creates or overwrites the output file, which is encoded as
                    // UTF-8 and indented.
                    _xmlTW = new XmlTextWriter(outputPath, Encoding.UTF8);
                    _xmlTW.Formatting = Formatting.Indented;
                    m_XmlExportOutput.Save(_xmlTW);
                }
                else
                {
                    // m_XmlExportOutput is null here only after GenerateXmlForDevice caught an
                    // exception, so one failing device fails the whole export.
                    Trace.WriteLine("Error: No export output file generated");
                    throw new MethodExporterException("Unable to generate export output");
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                throw;
            }
            finally
            {
                // The writer is closed even when Save throws, which releases the output file
                // handle.
                if (_xmlTW != null)
                {
                    _xmlTW.Close();
                }
                Trace.Unindent();
                Trace.WriteLine("Exit: GenerateAcqMethodXml");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Generates the XML document and then translates (optional) it to the required device setpoint syntax.
        /// If at any point the method fails, there will be no valid export output file.
        /// </summary>
        /// <param name="objimo"> IMO from which the parameter names and values are read.</param>
        /// <returns>Returns true if success, else returns false. Even translation failures will return false.</returns>
        private bool GenerateXmlForDevice(object objimo)
        {
            IChemDataAccess _IChemDataAccess = null;
            IChemLocKeywords _objIChemLocKeywords = null;
            IChemLocKeywords _objIChemSetpointLocKeywords = null;
            XmlElement _xmlOutputElement = null;
            string _strDeviceName = null, _strModelName = null, _strResourceName, _strReportPlugIn = null;
            object _objModel, _objOrdinal, _objLocData, _objAttributes, _objComponentOptions, _objVersion;
            bool _result;
            Type _type;

            IAgtPicAcqMethodReportOutput _objPicReportOutPut = null;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: GenerateXmlForDevice");
                Trace.Indent();

                // An element that does not expose IChemDataAccess is skipped: false means no
                // device node, but the loop continues.
                _IChemDataAccess = objimo as IChemDataAccess;

                if (_IChemDataAccess == null)
                {
                    Trace.WriteLine("Unable to get IChemDataAccess (null)");
                    return false;
                }

                // The ObjType text is the type ID. It is compared below against the special-case
                // type ID strings and passed on to the enumeration and translation steps.
                if (GetLocStrValue(_IChemDataAccess, OBJTYPE_LOCSTR, out _objLocData) == false)
                {
                    Trace.WriteLine("Error: Cannot proceed without TypeID");
                    return false;
                }

                if ( (GetLocStrValue(_IChemDataAccess, COMPONENT_MODEL_LOCSTR, out _objModel) == false) ||
                     (GetLocStrValue(_IChemDataAccess, COMPONENT_ORDINAL_LOCSTR, out _objOrdinal) == false) )
                {
                    Trace.WriteLine("Error: Cannot construct resource name. Unable to read IMO");
                    return false;
                }
                else
                {
                    if (_objModel == null || _objOrdinal == null)
                    {
                        Trace.WriteLine("Error: Cannot construct resource name. ObjModel or Ordinal is null");
                        return false;
                    }
                    // Builds the resource key used for every Utility lookup. For example, model
                    // "ABC" with ordinal 2 gives "ABC_2".
                    _strResourceName = _objModel.ToString() + "_" + _objOrdinal.ToString();
                }

                // A null ProgID means the lookup failed. An empty one means the device declares no
                // report. Both leave the device out of the export.
                m_objSysUtils.GetAcqReportPlugInProgID(_strResourceName, ref _strReportPlugIn);
                if(_strReportPlugIn == null)
                {
                    Trace.WriteLine("Error: SysUtils.GetAcqReportPlugInProgID(...) returned null");
                    return false;
                }
                else if(_strReportPlugIn == "")
                {
                    Trace.WriteLine("Warning: " + _strResourceName + "does not specify how to generate report.");
                    return false;
                }
                Trace.WriteLine("Generating xml for device: " + _strResourceName);

                m_objSysUtils.GetDeviceName(_strResourceName, ref _strDeviceName);
                if (_strDeviceName == null)
                {
                    Trace.WriteLine("Error: Reading device's (internal) name");
                    return false;
                }

                // Clears the previous device's content. The new root element is named after the
                // device's internal name, and m_CurrentDeviceNode is the parent that
                // AddNodeToMethodXml appends to.
                m_CurrentDeviceXml.RemoveAll();
                _xmlOutputElement = m_CurrentDeviceXml.CreateElement(_strDeviceName);
                m_CurrentDeviceXml.AppendChild(_xmlOutputElement);
                m_CurrentDeviceNode = m_CurrentDeviceXml.DocumentElement;

                m_objSysUtils.GetModelDispName(_strResourceName, ref _strModelName);
                if (_strModelName == null)
                {
                    Trace.WriteLine("Error: Reading device's (display) name");
                    return false;
                }

                _xmlOutputElement = m_CurrentDeviceXml.CreateElement(OUTPUT_XML_MODELNAME_NODE);
                _xmlOutputElement.InnerText = _strModelName;
                m_CurrentDeviceNode.AppendChild(_xmlOutputElement);

                // The device-list entry is added before the plug-in or translation steps run. A
                // device that fails later is therefore still listed, although it has no setpoint
                // node.
                _xmlOutputElement = m_DeviceListXml.CreateElement(OUTPUT_XML_DEVICELIST_NODE);
                _xmlOutputElement.InnerText = _strModelName;
                m_DeviceListXml.DocumentElement.AppendChild(_xmlOutputElement);
                
                // Any ProgID other than "Default" routes the device through a COM report plug-in
                // instead of register enumeration and XSL translation.
                if (_strReportPlugIn != DEFAULT_PLUGIN)
                {
                    Trace.WriteLine("Using plugin (" + _strReportPlugIn + ") for " + _strResourceName);
                    _type = Type.GetTypeFromProgID(_strReportPlugIn);
                    if(_type == null)
                    {
                        Trace.WriteLine("Error: Unable to read plug-in ProgID for " + _strResourceName);
                        return false;
                    }

                    // _objModel is reused to hold the plug-in instance only on this branch. The
                    // default branch below still uses it as the model value.
                    _objModel = Activator.CreateInstance(_type);
                    if(_objModel == null)
                    {
                        Trace.WriteLine("Error: Unable to create plug-in for " + _strResourceName);
                        return false;
                    }

                    _objPicReportOutPut = _objModel as IAgtPicAcqMethodReportOutput;
                    if(_objPicReportOutPut == null)
                    {
                        Trace.WriteLine("Error: Query for IAgtPicAcqMethodReportOutput on plug-in failed for " + _strResourceName);
                        return false;
                    }

                    // The plug-in gets the raw IMO and returns complete XML. That XML replaces the
                    // whole per-device document, so the ComponentModelName node added above does
                    // not survive unless the plug-in writes its own. No XSL translation is
                    // applied.
                    string _strOutput = _objPicReportOutPut.GenerateReportOutputXml(objimo);
                    if(_strOutput == null)
                    {
                        Trace.WriteLine("Error: Report output from report plug-in is null");
                        return false;
                    }
                    m_CurrentDeviceXml.RemoveAll();
                    m_CurrentDeviceXml.LoadXml(_strOutput);

                    return true;
                }
                else
                {
                    Trace.WriteLine("No plug in for " + _strResourceName + ". Proceeding to enumerate IMO.");
                    // The setpoint register is the main source of parameters for every enumerated
                    // device.
                    _objIChemSetpointLocKeywords = _IChemDataAccess.LocKeywords(REG_SETPOINT);
                    if (_objIChemSetpointLocKeywords == null)
                    {
                        Trace.WriteLine("Unable to get IChemLocKeywords for 'setpoint' register. Cannot enumerate IMO." );
                        return false;
                    }

                    //Add Model node
                    AddNodeToMethodXml(COMPONENT_MODEL, _objModel.ToString(), false);

                    //Add Ordinal node
                    AddNodeToMethodXml(COMPONENT_ORDINAL, _objOrdinal.ToString(), false);

                    //Add Configuration-specific nodes
                    if ( (GetLocStrValue(_IChemDataAccess, COMPONENT_OPTIONS_LOCSTR, out _objComponentOptions) == false) ||
                         (GetLocStrValue(_IChemDataAccess, VERSION_LOCSTR, out _objVersion) == false) )
                    {
                        // Missing options or version only leaves out those two nodes; enumeration
                        // and translation still run.
                        Trace.WriteLine("Error: Cannot read component options and version from IMO");
                    }
                    else
                    {
                        // Both values have already passed through GetLocStrValue, so the IMO
                        // default marker appears here as empty text.
                        AddNodeToMethodXml(COMPONENT_OPTIONS, _objComponentOptions.ToString(), false);
                        AddNodeToMethodXml(VERSION, _objVersion.ToString(), false);
                    }

                    //Enumeration of Setpoint register
                    EnumerateNode(_IChemDataAccess, _objIChemSetpointLocKeywords, _objLocData.ToString());

                    //Enumeration of Settings register (optional)
                    if (_objLocData.ToString() == ADC_SETPOINT_TYPEID)
                    {
                        // Only the ADC type ID also enumerates the settings register.
                        // EnumerateNode releases each keyword collection it is given, so none of
                        // these collections is used afterwards.
                        _objIChemLocKeywords = _IChemDataAccess.LocKeywords(REG_SETTINGS);
                        if (_objIChemLocKeywords == null)
                        {
                            Trace.WriteLine("Unable to get IChemLocKeywords for 'settings' register (ADC)" );
                            return false;
                        }
                        EnumerateNode(_IChemDataAccess, _objIChemLocKeywords, _objLocData.ToString());
                    }

                    //Get custom node - syringe for TELBEZO
                    else if (_objLocData.ToString() == TELBEZO_SETPOINT_TYPEID)
                    {
                        // This value is read directly with Get, not through GetLocStrValue, so the
                        // default-value marker is not replaced with empty text.
                        _objAttributes = _IChemDataAccess.Get(TELBEZO_SYRINGE_LOCSTR, "VARIANT", 0);
                        AddNodeToMethodXml(TELBEZO_SYRINGE_NODENAME, _objAttributes.ToString(), false);
                    }

                    else if (_objLocData.ToString() == CHIPCUBE_TYPEID)
                    {
                        // This value is also read directly, so its text is written exactly as Get
                        // returns it.
                        _objAttributes = _IChemDataAccess.Get(CHIPCUBE_CHIPID_LOCSTR, "VARIANT", 0);
                        AddNodeToMethodXml(CHIPCUBE_PRODID_NODENAME, _objAttributes.ToString(), false);
                    }

                    //Translate XML
                    _result = TranslateMethod(_objLocData.ToString(), _strDeviceName);
                    // A translation failure, such as a missing XSL file or a transform error,
                    // leaves this device out of the output while its device-list entry remains.
                    if (_result == false)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                // Clearing the shared output document here is what makes GenerateAcqMethodXml
                // refuse to write a file after any exception in device generation.
                m_XmlExportOutput = null;
                return false;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: GenerateXmlForDevice");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Translates the XML using device specific XSL file 
        /// </summary>
        /// <param name="typeID">typeID of device</param>
        /// <param name="deviceName">Device name</param>
        /// <returns>Returns true if method translation was successful, else returns false</returns>
        private bool TranslateMethod(string typeID, string deviceName)
        {
            //Load translation xsl file and apply it to m_currentDeviceXml
            XslCompiledTransform _xmlWorker = null;
            XsltArgumentList _argList = null;
            StringWriter _wr;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: TranslateMethod");
                Trace.Indent();
                // The true argument enables XSLT debug information for the compiled transform.
                _xmlWorker = new XslCompiledTransform(true);

                //Determining localized Transformation template
                System.Globalization.CultureInfo _objCC = System.Globalization.CultureInfo.InstalledUICulture;
                // Templates are chosen per installed UI language by its three-letter Windows name,
                // for example "ENU" for English (United States). If the file for that language is
                // missing, no other language is tried.
                string _strCultureName = _objCC.ThreeLetterWindowsLanguageName;

                string _strFileName;
                // The home path is joined by plain concatenation with no separator added. With
                // language "ENU" and device "Pump", the file name ends in
                // ReportTemplates\acquisitionmethod\xml\ENU\Pump_export.xsl.
                string _strAgtPicPath = m_objSysUtils.GetPicardHome() + XSL_LOCATION + _strCultureName + @"\" + deviceName + OUTPUT_NAME_SUFFIX + "." + TRANSLATION_EXT_XSL;
                if(File.Exists(_strAgtPicPath))
                {
                    _strFileName = _strAgtPicPath;
                }
                else
                {
                    Trace.WriteLine("Cannot locate XSL translation for typeID " + typeID);
                    return false;
                }
                //End of localization
                _xmlWorker.Load(_strFileName);

                _argList = new XsltArgumentList();
                // The stylesheet receives the device name as parameter "Device" in the empty
                // namespace.
                _argList.AddParam(TRANSLATION_XSL_PARAM, "", deviceName);

                _wr = new StringWriter();
                // The transform reads the enumerated per-device document. Its text output is
                // parsed back into the same document, so the translated XML is what
                // GenerateAcqMethodXml imports.
                _xmlWorker.Transform(m_CurrentDeviceXml, _argList, _wr);

                m_CurrentDeviceXml.RemoveAll();
                m_CurrentDeviceXml.LoadXml(_wr.ToString());

                return true;
            }
            catch (System.Exception ex)
            {
                // Any load, transform or parse error is only traced; the caller sees false and
                // drops the device.
                Trace.WriteLine("Exception: " + ex.Message);
                return false;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: TranslateMethod");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// EnumerateNode is the function which loops thru all parameters in a register.
        /// </summary>
        /// <param name="icda"></param>
        /// <param name="iLocKeywords"></param>
        /// <param name="typeID"></param>
        private void EnumerateNode(IChemDataAccess icda, IChemLocKeywords iLocKeywords, string typeID)
        {
            IChemLocKeyword _objIChemLocKeyword = null;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: EnumerateNode");
                Trace.Indent();

                // COM keyword collections here are 1-based, so the loop runs from 1 to Count
                // inclusive.
                for (int i = 1; i <= iLocKeywords.Count; i++)
                {
                    object index = i;

                    _objIChemLocKeyword = iLocKeywords[index];

                    // A keyword without parameters produces no location strings and is skipped.
                    if (_objIChemLocKeyword.Count > 0)
                    {
                        // Opens the index list for this keyword, for example "reg[setpoint].obj[".
                        // EnumerateParamVals fills in the values and closes the bracket.
                        EnumerateParamVals(icda, _objIChemLocKeyword, _objIChemLocKeyword.location + "[", 1, typeID);
                    }

                    if (Marshal.IsComObject(_objIChemLocKeyword)) Marshal.ReleaseComObject(_objIChemLocKeyword);
                }
            }
            catch(System.Exception ex)
            {
                // An exception ends this register's enumeration; the nodes already added stay in
                // the per-device document.
                Trace.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                if (iLocKeywords != null)
                {
                    // The collection passed in is fully released here, even after an exception, so
                    // callers must not use it after this call.
                    if (Marshal.IsComObject(iLocKeywords)) Marshal.FinalReleaseComObject(iLocKeywords);
                }
                Trace.Unindent();
                Trace.WriteLine("Exit: EnumerateNode");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// This function will recursively call itself till it reaches the end of the tree for every _objIChemParam
        /// </summary>
        /// <param name="icda">IMO pointer</param>
        /// <param name="iLocKeyword">The register parameters</param>
        /// <param name="locStr">A temporary variable to hold intermediate results</param>
        /// <param name="paramNum">Number of times this fn was called recursively</param>
        private void EnumerateParamVals(IChemDataAccess icda, IChemLocKeyword iLocKeyword, string locStr, int paramNum, string typeID)
        {
            string _strLoc, _strAttributeName, _strParamValText, _strTableName;
            int j;
            object _objValue = null;
            IChemParamDesc _objIChemParam = null;
            IChemLocKeywords _objIChemLocKeyWord = null;
            XmlDocument _tempDom = null;
            XmlNodeList _xmlNodeList = null;
            XmlNode _xmlOutputNode;
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: EnumerateParamVals");
                Trace.Indent();
                Trace.WriteLine("Location String: " + locStr);
                // Descriptors are read by 1-based position: paramNum 1 is the first index of the
                // location, paramNum 2 the second, and so on.
                _objIChemParam = iLocKeyword[paramNum];
                
                // Each value of this parameter is combined with every value of the later ones. For
                // a keyword "obj" with parameters {1,2} and {A}, this produces "obj[1,A]" and
                // "obj[2,A]".
                if (paramNum < iLocKeyword.Count)
                {
                    _ = iLocKeyword[paramNum + 1];

                    for (j = 1; j <= _objIChemParam.Count; j++)
                    {
                            _strParamValText = _objIChemParam[j].FormattedParameter;
                            _strLoc = locStr + _strParamValText + ",";
                            EnumerateParamVals(icda, iLocKeyword, _strLoc, paramNum + 1, typeID);
                    }
                }
                else
                {
                    for (j = 1; j <= _objIChemParam.Count; j++)
                    {
                        _strParamValText = _objIChemParam[j].FormattedParameter;
                        // The last parameter closes the bracket, completing a full location such
                        // as "reg[setpoint].obj[1].ndr[Flow]".
                        _strLoc = locStr + _strParamValText + "]";

                        // The child keywords of the completed location serve two purposes: they
                        // decide whether it is a table, and they name the table's header, cell and
                        // column keywords.
                        _objIChemLocKeyWord = icda.LocKeywords(_strLoc);
                        // A table whose last index value is on the table ignore list is not
                        // dropped. It falls through to the ordinary branch below.
                        if ((IsTableTypeLocation(_objIChemLocKeyWord)) &&
                            (!TableLocationstoBeIgnoredList.Contains(_strParamValText)))
                        {
                            _strTableName = _objIChemLocKeyWord.location;
                            // If the row count cannot be read, the table is skipped entirely. A
                            // count of "0" still produces an empty element named after the table
                            // location.
                            if (GetLocStrValue(icda, _strTableName + NUMROWS_TABHDR_LOCSTR, out _objValue) == true)
                            {
                                if (_objValue.ToString() == "0")
                                {
                                    _strAttributeName = ExtractName(_strTableName);
                                    AddNodeToMethodXml(_strAttributeName, "", false);
                                }
                                else
                                {
                                    // The last index value, for example "Gradient", becomes the
                                    // element name for every row of this table.
                                    EnumerateTable(icda, _objIChemLocKeyWord, _strParamValText);
                                }
                            }
                        }
                        else
                        {
                            // Only locations containing "ndr" are read as values. Others, such as
                            // "reg[setpoint].obj[1]", are only descended into.
                            if (_strLoc.Contains("ndr"))
                            {
                                if (GetLocStrValue(icda, _strLoc, out _objValue) == true)
                                {
                                    // For the TELBEZO setpoint location the value is itself an XML
                                    // string. The children of its root are copied directly under
                                    // the device node instead of being wrapped in one element.
                                    if (typeID == TELBEZO_SETPOINT_TYPEID &&
                                        _strLoc == TELBEZO_SETPOINT_LOCSTR)
                                    {
                                        // A null resolver keeps the embedded XML from fetching
                                        // external DTDs or entities while it is parsed.
                                        _tempDom = new XmlDocument();
                                        _tempDom.XmlResolver = null;
                                        _tempDom.LoadXml(_objValue.ToString());
                                        _xmlNodeList = _tempDom.DocumentElement.ChildNodes;
                                        foreach (XmlNode _node in _xmlNodeList)
                                        {
                                            _xmlOutputNode = m_CurrentDeviceXml.ImportNode(_node, true);
                                            m_CurrentDeviceNode.AppendChild(_xmlOutputNode);
                                        }
                                    }
                                    else
                                    {
                                        // For example, "reg[setpoint].obj[1].ndr[Flow]" gives
                                        // "Flow". A null name or a name on
                                        // LocationstoBeIgnoredList, matched exactly and
                                        // case-sensitively, adds no node.
                                        _strAttributeName = ExtractName(_strLoc);
                                        if(_strAttributeName != null && !LocationstoBeIgnoredList.Contains(_strAttributeName))
                                        {
                                            AddNodeToMethodXml(_strAttributeName, _objValue.ToString(), false);
                                        }
                                    }
                                }   
                            }
                            // Every non-table location is also descended into, whether or not it
                            // held a value. EnumerateNode releases the new collection it is given
                            // here.
                            EnumerateNode(icda, icda.LocKeywords(_strLoc), typeID);
                        }
                        // Releases the collection obtained above, once per value of the last
                        // parameter.
                        if (Marshal.IsComObject(_objIChemLocKeyWord)) Marshal.ReleaseComObject(_objIChemLocKeyWord);
                    }
                }
            }
            catch(System.Exception ex)
            {
                // An exception stops the remaining combinations at this level only; the recursion
                // above it continues with its next value.
                Trace.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: EnumerateParamVals");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// This function reads the value of the location from given IMO. It also checks for default data!
        /// </summary>
        /// <param name="icda">ICDA pointer</param>
        /// <param name="locStr">Loc String</param>
        /// <param name="objValue">Output value</param>
        /// <returns>Returns true or false based on success of reading data</returns>
        private bool GetLocStrValue(IChemDataAccess icda, string locStr, out object objValue)
        {
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: GetLocStrValue");
                Trace.Indent();
                Trace.WriteLine("Location string: " + locStr);
                // A null result counts as a failed read, so callers skip that location.
                objValue = icda.Get(locStr, "VARIANT", 0);
                if (objValue == null)
                {
                    Trace.WriteLine("Error: ICDA.Get(...) returned null for " + locStr);
                    return false;
                }
                // When the IMO holds its default marker, it is replaced by empty text. This makes
                // a parameter without a real value an empty element, not the marker number.
                if (objValue.ToString() == IMO_DEFAULT_VALUE)
                {
                    objValue = DEFAULT_REPLACE_STRING;
                }

                return true;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                // The out value must be set on every path, so failures leave it null and return
                // false.
                objValue = null;
                return false;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: GetLocStrValue");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Function to check if the IMO is a table or not. Returns true if table else false if not
        /// </summary>
        /// <param name="iLocKeywords">Loc keywords Parameters</param>
        /// <returns>true if Table Location else false if other</returns>
        private bool IsTableTypeLocation(IChemLocKeywords iLocKeywords)
        {
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: IsTableTypeLocation");
                Trace.Indent();

                // The location counts as a table if any child keyword is a table header, cell or
                // column.
                for (int index = 1; index <= iLocKeywords.Count; index++)
                {
                    if ((iLocKeywords[index].Keyword == TABKEYWORD_HEADER) ||
                        (iLocKeywords[index].Keyword == TABKEYWORD_CELL) ||
                        (iLocKeywords[index].Keyword == TABKEYWORD_COL))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                // Errors, including a null collection, make the location count as ordinary, not as
                // a table.
                return false;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: IsTableTypeLocation");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// The function which calls the EnumerateTableRow function. It selects only 'Cell' _strParam
        /// from the locKeywords object
        /// </summary>
        /// <param name="icda">IMO pointer</param>
        /// <param name="iLocKeywords">Loc keyword</param>
        /// <param name="tableName">Table name that needs to be stored</param>
        private void EnumerateTable(IChemDataAccess icda, IChemLocKeywords iLocKeywords, string tableName)
        {
            int j;
            IChemLocKeyword _objIChemLocKeyword = null;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: EnumerateTable");
                Trace.Indent();
                Trace.WriteLine("Table Name: " + tableName);

                for (j = 1; j <= iLocKeywords.Count; j++)
                {
                    // Only the first cell keyword is used; later ones are ignored.
                    if (iLocKeywords[j].Keyword == TABKEYWORD_CELL)
                    {
                        _objIChemLocKeyword = iLocKeywords[j];
                        break;
                    }
                }

                // Assuming there is only one Cell in a register
                EnumerateTableRow(icda, _objIChemLocKeyword, _objIChemLocKeyword.location + "[", tableName, 1);
            }
            catch (System.Exception ex)
            {
                // If no cell keyword exists, the null keyword makes EnumerateTableRow throw inside
                // this try. The error is traced and the table produces no rows.
                Trace.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: EnumerateTable");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// This function will recursively call itself till it reaches the end of the tree for every _objIChemParam
        /// </summary>
        /// <param name="icda">IMO pointer</param>
        /// <param name="iLocKeyword">The register parameters</param>
        /// <param name="locStr">A temporary variable to hold intermediate results</param>
        /// <param name="paramNum">Number of times this fn was called recursively</param>
        private void EnumerateTableRow(IChemDataAccess icda, IChemLocKeyword iLocKeyword, string locStr, string tableName, int paramNum)
        {
            string _strLoc, _strParamValText;
            int j;
            object _objValue = null;
            IChemParamDesc _objIChemParam = null;
            XmlElement _xmlTableNode;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: EnumerateTableRow");
                Trace.Indent();
                Trace.WriteLine("Location String: " + locStr);

                // Indices before the last one select a row. The last parameter lists the column
                // names.
                _objIChemParam = iLocKeyword[paramNum];

                // For a cell "X.tabcell" with row values {1,2} and columns {Name,Value}, the reads
                // are "X.tabcell[1,Name]", "X.tabcell[1,Value]", "X.tabcell[2,Name]" and
                // "X.tabcell[2,Value]".
                if (paramNum < iLocKeyword.Count)
                {
                    _ = iLocKeyword[paramNum + 1]; 

                    for (j = 1; j <= _objIChemParam.Count; j++)
                    {
                        _strParamValText = _objIChemParam[j].FormattedParameter;
                        _strLoc = locStr + _strParamValText + ",";

                        //Catch a subtle bug in IMO setup in Hort_V7
                        if (_strParamValText == "0")
                        {
                            // A value whose text is "0" is skipped, along with every combination
                            // below it, so no row is created for index 0.
                            continue;
                        }
                        EnumerateTableRow(icda, iLocKeyword, _strLoc, tableName, paramNum + 1);
                    }
                }
                else
                {
                    // Each row gets its own element named after the table. It is created before
                    // any cell is read, so a row whose reads all fail is still present, only
                    // empty.
                    _xmlTableNode = m_CurrentDeviceXml.CreateElement(tableName);
                    m_CurrentDeviceNode.AppendChild(_xmlTableNode);
                    // Cells added with isTable set go under this row until the next row element
                    // replaces it.
                    m_CurrentTableNode = m_CurrentDeviceNode.LastChild;

                    for (j = 1; j <= _objIChemParam.Count; j++)
                    {
                        _strParamValText = _objIChemParam[j].FormattedParameter;

                        // The Signals table keeps only its SignalDesc and Store columns. Every
                        // other table keeps all of its columns.
                        if (tableName != TABLE_SIGNALS ||
                           (tableName == TABLE_SIGNALS && ((_strParamValText == TABLE_SIGNALS_SIGNALDESC) || (_strParamValText == TABLE_SIGNALS_STORE))) )
                        {
                            _strLoc = locStr + _strParamValText + "]";
                            if (GetLocStrValue(icda, _strLoc, out _objValue) == true)
                            {
                                // The column name becomes the element name, and the cell's text,
                                // with the default marker already emptied, becomes its content.
                                AddNodeToMethodXml(_strParamValText, _objValue.ToString(), true);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: EnumerateTableRow");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Function to extract the name attribute from location string
        /// </summary>
        /// <param name="locStr">Non-modified location string</param>
        /// <returns>string of name if success, on failure returns null</returns>
        private string ExtractName(string locStr)
        {
            int _iIndex;
            string _strAttributeName = null;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: ExtractName");
                Trace.Indent();
                Trace.WriteLine("Location String: " + locStr);

                // The name starts after the first "ndr". If "ndr" is absent, IndexOf returns -1
                // and the cut starts at index 2.
                _iIndex = locStr.IndexOf(DEFAULT_NDR_LOCATION) + DEFAULT_NDR_LOCATION.Length;
                locStr = locStr.Substring(_iIndex);
                char[] _charArray = new char[1];
                _charArray[0] = LOC_START_CHAR;
                // TrimStart and TrimEnd remove every leading '[' and every trailing ']'. So
                // "[Flow]" becomes "Flow".
                locStr = locStr.TrimStart(_charArray);
                _charArray[0] = LOC_END_CHAR;
                _strAttributeName = locStr.TrimEnd(_charArray);
                return _strAttributeName;
            }
            catch (System.Exception ex)
            {
                // For a null location string, or a string too short to cut, the result is null,
                // and callers then add no node.
                Trace.WriteLine("Exception: " + ex.Message);
                return _strAttributeName;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: ExtractName");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Function to add node to the XML output output DOM document
        /// </summary>
        /// <param name="name">Name attribute</param>
        /// <param name="value">Value attribute</param>
        private void AddNodeToMethodXml(string name, string value, bool isTable)
        {
            XmlElement _xmlNode = null;
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: AddNodeToMethodXml");
                Trace.Indent();
                // A name that is not a valid XML name, such as one containing spaces, makes
                // CreateElement throw. The node is then dropped and only the trace records it.
                _xmlNode = m_CurrentDeviceXml.CreateElement(name);
                _xmlNode.InnerText = value;
                if(isTable == true)
                {
                    // Table cells go under the current row element, which EnumerateTableRow sets
                    // before it reads any cell.
                    m_CurrentTableNode.AppendChild(_xmlNode);
                }
                else
                {
                    m_CurrentDeviceNode.AppendChild(_xmlNode);
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: AddNodeToMethodXml");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Funcion to add method meta data to XML doc
        /// </summary>
        /// <param name="methodName">Name of method</param>
        /// <param name="pathToMethod">Absolute path to method file</param>
        private void AddMethodPropertiesXml(string methodName, string pathToMethod)
        {
            XmlNode _xmlOutputNode = null;
            XmlComment comment = null;
            IDravoViaRW _objMethodInfo = null;
            Object _objMethodDesc = null;

            try
            {

                Trace.Indent();
                Trace.WriteLine("Enter: AddMethodPropertiesXml");
                Trace.Indent();
                Trace.WriteLine("Method Name: " + methodName);
                Trace.WriteLine("Path to method: " + pathToMethod);
                // Each early return leaves m_refNode untouched, so GenerateAcqMethodXml either
                // skips the device list or inserts after whatever node was set earlier.
                if (m_XmlExportOutput == null)
                {
                    Trace.WriteLine("Error: Output DOM Document is null");
                    return;
                }

                if (pathToMethod == null)
                {
                    Trace.WriteLine("Error: MethodPath is null");
                    return;
                }

                if (methodName == null)
                {
                    Trace.WriteLine("Error: MethodName is null");
                    return;
                }

                comment = m_XmlExportOutput.CreateComment("Method Properties");
                m_XmlExportOutput.DocumentElement.AppendChild(comment);
                
                _xmlOutputNode = m_XmlExportOutput.CreateElement(OUTPUT_XML_METHODNAME_NODE);
                _xmlOutputNode.InnerText = methodName;
                m_XmlExportOutput.DocumentElement.AppendChild(_xmlOutputNode);

                _xmlOutputNode = m_XmlExportOutput.CreateElement(OUTPUT_XML_METHODPATH_NODE);
                _xmlOutputNode.InnerText = pathToMethod;
                m_XmlExportOutput.DocumentElement.AppendChild(_xmlOutputNode);

                // Get Information from method
                _objMethodInfo = new DravoViaRW();

                // The instance flag, not a parameter, chooses between loading the method normally
                // and loading it by version as an acquisition method.
                if (!m_IgnoreValidation)
                {
                    _objMethodInfo.LoadMethodInfo(pathToMethod);
                }
                else
                {
                    _objMethodInfo.LoadMethodInfoFromVersion(pathToMethod, EnumMethodType.MU_MTYPE_ACQ);
                }

                // A null description just leaves out the MethodDescription node.
                _objMethodDesc = _objMethodInfo.GetMethodParam(EnumMethodParam.MU_DESCRIPTION);

                if (_objMethodDesc != null)
                {
                    _xmlOutputNode = m_XmlExportOutput.CreateElement(OUTPUT_XML_METHODDESC_NODE);
                    _xmlOutputNode.InnerText = _objMethodDesc.ToString();
                    m_XmlExportOutput.DocumentElement.AppendChild(_xmlOutputNode);
                }

                // The reference becomes the last property node written: MethodDescription if
                // present, otherwise MethodPath. It is reached only when every step above
                // succeeds.
                m_refNode = _xmlOutputNode;
            }
            catch(System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                return;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: AddMethodPropertiesXml");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Function to check for method validation
        /// </summary>
        /// <param name="pathToMethod"></param>
        /// <returns></returns>
        private bool IsValidMethod(string pathToMethod)
        {
            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: IsValidMethod");
                Trace.Indent();

                // Path.GetFileName returns null for a null path, so taking the name before the
                // null check does not throw.
                string _methodName = Path.GetFileName(pathToMethod);
                if(pathToMethod == null)
                {
                    Trace.WriteLine("Error: Path to method is null");
                    return false;
                }
                else if (!Path.IsPathRooted(pathToMethod))
                {
                    Trace.WriteLine("Error: Path to method is not absolute");
                    return false;
                }
                else if( !Directory.Exists(pathToMethod))
                {
                    // A method must be an existing folder, not a file.
                    Trace.WriteLine("Error: Path to method does not exist");
                    return false;
                }
                else if ( !(_methodName.EndsWith(".m"))) //Standard Naming Convention
                {
                    // The check is case-sensitive, so "Sample.M" is rejected.
                    Trace.WriteLine("Error: Method name does not end in '.m'. Invalid Method.");
                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                return false;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: IsValidMethod");
                Trace.Unindent();
            }
        }

        /// <summary>
        /// Function to verify the settings for trace in Registry
        /// </summary>
        private void SetTraceFlag()
        {
            bool _procTrace = false;
            string _fileNameAndPath = "", _valueTraceKeys;
            object _regTraceFlag, _regTraceKeys, _regTraceFile, _regTraceToFile;
            RegistryKey _regkeyTrace = null;

            try
            {
                // Trace settings are read from the local-machine registry once, when the object is
                // constructed.
                _regkeyTrace = Registry.LocalMachine.OpenSubKey(TRACE_REGISTRY_LOCATION);
                if (_regkeyTrace != null)
                {
                    _regTraceFlag   = _regkeyTrace.GetValue(TRACE_REGISTRY_FLAG);
                    _regTraceKeys   = _regkeyTrace.GetValue(TRACE_REGISTRY_KEYS);
                    _regTraceFile   = _regkeyTrace.GetValue(TRACE_REGISTRY_FILE);
                    _regTraceToFile = _regkeyTrace.GetValue(TRACE_REGISTRY_TOFILE);

                    //If any of the values are null, trace is disabled
                    if (_regTraceFlag != null && _regTraceKeys != null && _regTraceFile != null && _regTraceToFile != null)
                    {
                        // TraceKey holds a comma-separated list of component names.
                        _valueTraceKeys = _regTraceKeys.ToString();
                        string[] _SplitKeys = _valueTraceKeys.Split(',');
                        // File tracing needs both TraceFlag and WriteToFile equal to "1", and this
                        // component's name in the key list.
                        if ((_regTraceFlag.ToString() == "1") && (_regTraceToFile.ToString() == "1"))
                        {
                            string _traceKeyName;
                            for (int _countKeys = 0; _countKeys < _SplitKeys.Length; _countKeys++)
                            {
                                _traceKeyName = _SplitKeys[_countKeys].Trim();
                                // Names are trimmed and compared without regard to case. For
                                // example, "Other, methodexporter" enables tracing.
                                if (String.Compare(_traceKeyName, TRACE_KEY, true) == 0)
                                {
                                    _procTrace = true;
                                }
                            }
                        }
                        else
                        {
                            _procTrace = false;
                        }
                        // Only the directory of the TraceFile value is used. The trace always goes
                        // to MethodExporterTrace.txt in that directory.
                        _fileNameAndPath = Path.GetDirectoryName(_regTraceFile.ToString());
                        _fileNameAndPath += @"\";

                        m_switchTrace = new BooleanSwitch("SwitchTrace", "Toggle Trace Setting");
                        if (m_switchTrace != null)
                        {
                            m_switchTrace.Enabled = _procTrace;
                            // AutoFlush is set whenever all four values exist, even when tracing
                            // stays off.
                            Trace.AutoFlush = true;
                            if (m_switchTrace.Enabled == true)
                            {
                                // FileMode.Create truncates an existing trace file, so each new
                                // instance with tracing enabled starts the file over.
                                m_traceFile = File.Open(_fileNameAndPath + TRACE_FILENAME, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                                m_traceWriter = new TextWriterTraceListener(m_traceFile);
                                // Trace.Listeners is process-wide, so this listener receives every
                                // Trace call in the process. The switch is not checked by the
                                // Trace.WriteLine calls in this class.
                                Trace.Listeners.Add(m_traceWriter);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                //Let it not break other parts of exporter
            }
        }

        /// <summary>
        /// Method to get the IMOs and then generate the method XML output
        /// </summary>
        /// <param name="typeIDList"></param>
        /// <param name="pathToMethod"></param>
        /// <param name="outputPath"></param>
        /// <param name="ignoreValidation"></param>
        private void ExportMethod(Object typeIDList, string pathToMethod, string outputPath, bool ignoreValidation)
        {
            Array _strTypeIdsArray, _tempIMOArray;
            int _arrLow, _arrHigh, _count;
            Object _tempObject1 = null;
            Object _tempObject2 = null;

            try
            {
                Trace.Indent();
                Trace.WriteLine("Enter: ExportMethod");
                Trace.Indent();

                // A null or non-array type-ID list is the only input error here that throws.
                _strTypeIdsArray = typeIDList as Array;

                if (_strTypeIdsArray == null)
                {
                    Trace.WriteLine("Error: Array of typeIDs is null");
                    throw new MethodExporterException("Array of TypeIDs is null");
                }

                // A multi-dimensional list ends the export without output or exception.
                if (_strTypeIdsArray.Rank != 1)
                {
                    Trace.WriteLine("Error: Array of IMOs passed has incorrect dimensions");
                    return;
                }

                _arrLow = _strTypeIdsArray.GetLowerBound(0);
                _arrHigh = _strTypeIdsArray.GetUpperBound(0);
                IsDeviceListInitialized = false;

                //Create non-generic list to add IMOs
                ArrayList _imoList = new ArrayList();

                for (_count = _arrLow; _count <= _arrHigh; _count++)
                {
                    // Null entries are skipped, so the remaining type IDs are still exported.
                    _tempObject2 = _strTypeIdsArray.GetValue(_count);

                    if (_tempObject2 == null)
                    {
                        Trace.WriteLine("Error: Element "+_count.ToString()+"in list of Type IDs is null");
                        continue;
                    }
                    // Convert.ToInt32 accepts both a boxed number and numeric text such as "85".
                    // Non-numeric text throws, and the exception is rethrown to the caller.
                    int typeId = System.Convert.ToInt32(_tempObject2);
                    // IMOs are opened read-only for the given method folder, and the result comes
                    // back through the ref parameter.
                    m_objSysUtils.GetIMOsOfType(typeId, pathToMethod, IMO_ACCESS_MODE_ENUM.IMO_ACCESS_READ_ONLY, ref _tempObject1);

                    _tempIMOArray = _tempObject1 as Array;

                    if (_tempIMOArray == null)
                    {
                        // A type ID that yields no array is skipped; the remaining type IDs are
                        // still processed.
                        Trace.WriteLine("Error: in getting IMOs of type " + _tempObject2.ToString());
                        continue;
                    }
                    else
                    {
                        if (_tempIMOArray.GetLength(0) == 0)
                        {
                            // A type with no IMOs in this method contributes nothing. If every
                            // type is empty, GenerateAcqMethodXml still writes a file containing
                            // only the method properties.
                            Trace.WriteLine("No IMOs found for typeID " + _tempObject2.ToString());
                            continue;
                        }
                    }

                    //Append IMOs to non-generic collection
                    foreach (object oimo in _tempIMOArray)
                    {
                        //Append object to list
                        _imoList.Add(oimo);

                        //Release Object
                        m_objSysUtils.ReleaseIMO(oimo);
                    }
                }

                //convert ArrayList of IMOs to an array
                _tempIMOArray = _imoList.ToArray();

                //Call GenerateAcqMethodXml
                GenerateAcqMethodXml(_tempIMOArray, pathToMethod, outputPath, ignoreValidation);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception: " + ex.Message);
                // Exceptions from GenerateAcqMethodXml also pass through here and are rethrown.
                throw;
            }
            finally
            {
                Trace.Unindent();
                Trace.WriteLine("Exit: ExportMethod");
                Trace.Unindent();
            }
        }

        #pragma warning disable 414

        /// <summary>
        /// Register locations passed to LocKeywords to enumerate a device's setpoint and settings
        /// parameters.
        /// </summary>
        private static readonly string REG_SETPOINT = "reg[setpoint]";
        private static readonly string REG_SETTINGS = "reg[settings]";

        //Constants for Config Location Strings
        private static readonly string COMPONENT_MODEL_LOCSTR     = "reg[configuration].obj[1].ndr[ComponentModel]";
        /// <summary>
        /// Configuration locations read from each IMO. Model and ordinal are required to build the
        /// resource name; options and version are optional.
        /// </summary>
        private static readonly string COMPONENT_ORDINAL_LOCSTR      = "reg[configuration].obj[1].ndr[ComponentOrdinal]";
        private static readonly string VERSION_LOCSTR = "reg[configuration].obj[1].ndr[Version]";
        private static readonly string COMPONENT_OPTIONS_LOCSTR = "reg[configuration].obj[1].ndr[ComponentOptions]";
        private static readonly string HW_GENERATION_LOCSTR   = "reg[configuration].obj[1].ndr[HardwareGeneration]";

        private static readonly string COMPONENT_MODEL = "ComponentModel";
        private static readonly string COMPONENT_ORDINAL = "ComponentOrdinal";
        private static readonly string COMPONENT_OPTIONS = "ComponentOptions";
        private static readonly string VERSION = "Version";
        /// <summary>
        /// Location read first from every IMO. Its text is the type ID compared against the
        /// special-case constants below.
        /// </summary>
        private static readonly string OBJTYPE_LOCSTR = "ObjType";

        /// <summary>
        /// The setpoint location whose value is parsed as XML for the TELBEZO type, not written as
        /// plain text.
        /// </summary>
        private static readonly string TELBEZO_SETPOINT_LOCSTR = "reg[setpoint].obj[1].ndr[Setpoint]";
        /// <summary>
        /// Appended to a table's location to read its row count.
        /// </summary>
        private static readonly string NUMROWS_TABHDR_LOCSTR = ".tabhdr[NumberOfRows]";
        private static readonly string TELBEZO_SYRINGE_LOCSTR = "reg[configuration].obj[1].ndr[Syringe]";
        private static readonly string CHIPCUBE_CHIPID_LOCSTR = "reg[configuration].obj[1].ndr[ChipProductID]";

        /// <summary>
        /// The one table whose columns are filtered, keeping only the two names below.
        /// </summary>
        private static readonly string TABLE_SIGNALS = "Signals";
        private static readonly string TABLE_SIGNALS_SIGNALDESC = "SignalDesc";
        private static readonly string TABLE_SIGNALS_STORE = "Store";

        // The names of supplementary files and xml nodes that will be written to
        private static readonly string OUTPUT_NAME_SUFFIX = "_export";
        /// <summary>
        /// Element names of the output file, all placed under the AcqMethod root element.
        /// </summary>
        private static readonly string OUTPUT_XML_ROOTNODE = "AcqMethod";
        private static readonly string OUTPUT_XML_VERSION_NODE = "Version";
        private static readonly string OUTPUT_XML_METHODNAME_NODE = "MethodName";
        private static readonly string OUTPUT_XML_METHODPATH_NODE = "MethodPath";
        private static readonly string OUTPUT_XML_METHODDESC_NODE = "MethodDescription";
        private static readonly string OUTPUT_XML_DEVICELIST_NODE = "DeviceList";
        private static readonly string OUTPUT_XML_MODELNAME_NODE = "ComponentModelName";
        /// <summary>
        /// Text written to the Version element, which is added only when the device list is
        /// written.
        /// </summary>
        private static readonly string OUTPUT_XML_FILEVER = "1.0";

        /// <summary>
        /// Relative folder under the home path that holds one subfolder of XSL templates per UI
        /// language.
        /// </summary>
        private static readonly string XSL_LOCATION = @"ReportTemplates\acquisitionmethod\xml\";
        private static readonly string EXPORT_FORMAT = "xml";
        private static readonly string TRANSLATION_EXT_XSL = "xsl";
        private static readonly string TRANSLATION_XSL_PARAM = "Device";

        /// <summary>
        /// A read value whose text equals this marker is replaced by DEFAULT_REPLACE_STRING in
        /// GetLocStrValue.
        /// </summary>
        private static readonly string IMO_DEFAULT_VALUE = "-987654321";
        private static readonly string DEFAULT_REPLACE_STRING = "";

        //Related to extracting attribute names from Loc String
        // AttributeNames that need to be ignored while writing to XML
        private static readonly string TELBEZO_SYRINGE_NODENAME = "ConfiguredSyringe";
        /// <summary>
        /// Element names for the configuration values added for the TELBEZO and CHIPCUBE type IDs.
        /// </summary>
        private static readonly string CHIPCUBE_PRODID_NODENAME = "ChipProductID";

        /// <summary>
        /// A location is a table when any of its child keywords carries one of these names.
        /// </summary>
        private static readonly string TABKEYWORD_HEADER = "tabhdr";
        private static readonly string TABKEYWORD_CELL = "tabcell";
        private static readonly string TABKEYWORD_COL = "tabcol";

        //Related to Trace
        private static readonly string TRACE_KEY = "MethodExporter";
        /// <summary>
        /// Registry subkey under HKEY_LOCAL_MACHINE that SetTraceFlag reads for the trace settings.
        /// </summary>
        private static readonly string TRACE_REGISTRY_LOCATION = @"Software\Agilent\Cerity\Trace";
        private static readonly string TRACE_REGISTRY_KEYS = "TraceKey";
        private static readonly string TRACE_REGISTRY_FLAG = "TraceFlag";
        private static readonly string TRACE_REGISTRY_FILE = "TraceFile";
        private static readonly string TRACE_REGISTRY_TOFILE = "WriteToFile";
        /// <summary>
        /// Fixed trace file name, placed in the directory of the registered TraceFile value.
        /// </summary>
        private static readonly string TRACE_FILENAME = "MethodExporterTrace.txt";

        //Setpoint typeIDs for custom setpoints
        private static readonly string TELBEZO_SETPOINT_TYPEID = "195";
        /// <summary>
        /// Type IDs are compared as text with the ObjType value, so they must match its ToString
        /// output exactly.
        /// </summary>
        private static readonly string ADC_SETPOINT_TYPEID = "85";
        private static readonly string CHIPCUBE_TYPEID = "196";

        #pragma warning restore 414

        //To ignore version check - only used for tests
        private bool m_IgnoreValidation;

        /// <summary>
        /// The complete export document. It is replaced on each export and set to null when device
        /// generation throws.
        /// </summary>
        private XmlDocument m_XmlExportOutput;
        /// <summary>
        /// Scratch document for one device, cleared for each IMO, then copied into the export
        /// document.
        /// </summary>
        private XmlDocument m_CurrentDeviceXml;
        /// <summary>
        /// Holds the DeviceList entries under a temporary root until they are inserted into the
        /// export document.
        /// </summary>
        private XmlDocument m_DeviceListXml;
        /// <summary>
        /// Root element of the current device, where ordinary parameter nodes are appended.
        /// </summary>
        private XmlNode m_CurrentDeviceNode;
        /// <summary>
        /// Current table row element, the parent for cells added with isTable set.
        /// </summary>
        private XmlNode m_CurrentTableNode;
        /// <summary>
        /// Insertion point in the export document: the last method-property node, then each node
        /// inserted after it.
        /// </summary>
        private XmlNode m_refNode;

        //To check if device list has been initialized and list is filled
        private bool IsDeviceListInitialized;

        /// <summary>
        /// Attribute names that never become nodes, matched exactly against the names ExtractName
        /// returns.
        /// </summary>
        private List<string> LocationstoBeIgnoredList;
        /// <summary>
        /// Table names, matched against a table's last index value, that are enumerated as ordinary
        /// locations instead of tables.
        /// </summary>
        private List<string> TableLocationstoBeIgnoredList;

        //Trace Variables
        private TextWriterTraceListener m_traceWriter;
        /// <summary>
        /// Trace file stream and listener. They are opened only when file tracing is enabled and
        /// closed in the finalizer.
        /// </summary>
        private Stream m_traceFile;
        private BooleanSwitch m_switchTrace;

        // Constants
        private static readonly string DEFAULT_PLUGIN = "Default";

        /// <summary>
        /// Characters and marker used by ExtractName to cut the attribute name out of a location
        /// string.
        /// </summary>
        private const string DEFAULT_NDR_LOCATION = "ndr";
        private const char LOC_START_CHAR = '[';
        private const char LOC_END_CHAR = ']';

        //Utility Object
        private Utility m_objSysUtils;

        /// <summary>
        /// Kept out of COM registration. Callers across COM see only the failure result and the
        /// message of this exception.
        /// </summary>
        [ComVisible(false)]
        private class MethodExporterException : System.ApplicationException
        {
            public MethodExporterException() : base() { }
            public MethodExporterException(string message) : base(message) { }
            public MethodExporterException(string message, System.Exception inner) : base(message, inner) { }
        }

        /// <summary>
        /// Constructor for AgtExportAcqMethod Class. Sets the trace
        /// flag from the trace settings in the registry
        /// </summary>
        public AgtExportAcqMethod()
        {
            // Creates the Utility COM object that every name lookup, plug-in lookup and IMO
            // retrieval goes through.
            m_objSysUtils = new UtilityClass();
            m_XmlExportOutput = null;
            m_CurrentDeviceXml = null;
            m_DeviceListXml = null;
            m_CurrentDeviceNode = null;
            m_CurrentTableNode = null;
            m_refNode = null;
            IsDeviceListInitialized = false;
            m_IgnoreValidation = false;

            // These names are dropped from the per-device XML even when they hold values.
            LocationstoBeIgnoredList = new List<string>();
            LocationstoBeIgnoredList.Add("ObjClass");
            LocationstoBeIgnoredList.Add("Title");
            LocationstoBeIgnoredList.Add("Is3DUVEnabled");
            LocationstoBeIgnoredList.Add("Main");

            // A table with this name is walked as ordinary locations instead of being written row
            // by row.
            TableLocationstoBeIgnoredList = new List<string>();
            TableLocationstoBeIgnoredList.Add("CosyList");
                        
            // Trace settings are read last. An error while reading them is swallowed, so
            // construction always succeeds as far as tracing is concerned.
            SetTraceFlag();
        }

        /// <summary>
        /// Destructor for MethodExporter object. Closes the trace output
        /// </summary>
        ~AgtExportAcqMethod()
        {
            // Runs only at finalization. It closes the writer and stream opened by SetTraceFlag
            // when tracing was enabled.
            if ((m_switchTrace != null) && m_switchTrace.Enabled)
            {
                m_traceWriter.Close();
                m_traceFile.Close();
            }
        }
    }
}
