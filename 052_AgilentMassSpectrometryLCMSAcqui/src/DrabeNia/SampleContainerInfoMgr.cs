/*
 * Builds arrays of sample container groups, each holding containers described by location, name,
 * rows, columns, shape and vial fields, from a sample container XML configuration loaded into a
 * typed data set. GetCurrentContainerGroup follows the installed sampler: a sampler ID starting
 * with CE yields only the CETray group from the configuration. Any other sampler makes it parse
 * the plate assignment XML, turning each group whose tray type is not the no-tray value into a
 * container in a group keyed by tray number, with all vial trays merged under VialTray1.
 * GetAllContainerGroups lists every group in the configuration file, whatever is assigned. Both
 * paths call FillDataSet first, because every row lookup reads the shared m_containerDS field.
 */
using System;
using Com = System.Runtime.InteropServices;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using ITallalorVoyField = Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.IAgtVoyField;
using TallalorVoyField = Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.AgtVoyField;
using ITallalorVoySampleContainer = Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.IAgtVoySampleContainer;
using ITallalorVoySampleContainerGroup = Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.IAgtVoySampleContainerGroup;
using ITallalorSampleContainerInfo = Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.IAgtSampleContainerInfo;
using ITallalorPlateAssignment = Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.IAgtPlateAssignment;
using TallalorPlateAssignMgr = Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.AgtPlateAssignMgr;
using Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// SampleContainerInfoMgr class is responsible for getting information about sample containers.
    /// </summary>
    [Com.Guid("97D3B47C-B2AE-45d4-AFCA-C4B36EF2091D"), Com.ComVisible(true)]
    public class SampleContainerInfoMgr : ITallalorSampleContainerInfo
    {
        #region "Public methods"

        /// <summary>
        /// GetCurrentContainerGroup function gets current container group based on the sampler installed.
        /// </summary>
        /// <returns>List of container group</returns>
        public ITallalorVoySampleContainerGroup[] GetCurrentContainerGroup()
        {
            // Every method here follows the same trace pattern. TraceMe.Entry runs on the way in.
            // The catch block traces the exception text and then rethrows with a bare throw, which
            // keeps the original stack. TraceMe.Exit runs in finally, so the exit is logged on
            // success and on failure.
            string FUNC = "SampleContainerInfoMgr::GetCurrentContainerGroup";
            TraceMe.Entry(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC);

            // Declared outside the try so the finally block can reach the plate assignment manager
            // whichever step fails. It stays null on the CE path and when GetSamplerResourceID
            // throws, and the finally block then skips disposal.
            ITallalorPlateAssignment plateInfo = null;
            string resourceID;
            string xmlStr;             // string to return        
            string[] groupContainerNumbers;
            Dictionary<string, ITallalorVoySampleContainerGroup> sampleContainerGroups;
            Dictionary<string, bool> IsVialFlags;

            try
            {
                // GetSamplerResourceID returns the first configured sampler device ID, or an empty
                // string when no sampler is configured. The empty case fails the IsNullOrEmpty
                // test and falls through to the plate path below.
                resourceID = GetSamplerResourceID();

                // The comparison is ordinal and ignores case, so an ID beginning with ce or Ce
                // takes the CE path as well. That path never reads the plate assignment XML.
                if (!string.IsNullOrEmpty(resourceID) && resourceID.StartsWith("CE", StringComparison.OrdinalIgnoreCase))
                {                 
                    return GetCESampleContainerGroup();
                }

                // Plate information arrives from the plate assignment manager as a single XML
                // string. The manager is released in the finally block.
                plateInfo = new TallalorPlateAssignMgr();                
                xmlStr = plateInfo.GetPlateInfoListXml();

                // Check if XML string is not empty
                if ((xmlStr == null) || xmlStr.Length <= 0)
                {
                    // A null or zero-length string is routed to the IDS_NULL_PLATE_INFO error,
                    // because the steps below parse this string.
                    TraceMe.TracePrint(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC, "#Error: Null/Empty plate information.");
                    ExceptionHandler.ThrowAgtVoyException(Resources.IDS_NULL_PLATE_INFO);
                }

                // Fill the container info.
                FillDataSet();

                //Fill name value helper using XML String
                m_nameValueHelper.SetNameValueXMLString(xmlStr);

                // Get all the groups defined.
                groupContainerNumbers = null;
                // FillDataSet and SetNameValueXMLString must run before this point because the
                // group loop queries both sources. Tray type rows come from m_containerDS and
                // plate attributes come from m_nameValueHelper. GroupEnumerator yields the names
                // that GetNameValueItem takes as its group argument.
                m_nameValueHelper.GroupEnumerator(out groupContainerNumbers);

                // Throw exception if no plates are configured.
                if (groupContainerNumbers == null || groupContainerNumbers.Length <= 0)
                {
                    // A null or empty group list means no plates are configured and is raised as
                    // IDS_NO_PLATE_CONFIGURED.
                    TraceMe.TracePrint(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC, "#Error: No plates configured");
                    ExceptionHandler.ThrowAgtVoyException(Resources.IDS_NO_PLATE_CONFIGURED);
                }

                // Groups are keyed by converted tray number, or by VialTray1 for every vial tray,
                // so plates sharing a tray end up as several containers in one group. IsVialFlags
                // uses the same keys. It receives an entry exactly when a key is first added to
                // sampleContainerGroups, and AddFixedUnits relies on this when it indexes the
                // groups by every flag key.
                sampleContainerGroups = new Dictionary<string, ITallalorVoySampleContainerGroup>();
                IsVialFlags = new Dictionary<string, bool>();
                foreach (var group in groupContainerNumbers)
                {
                    // Get container.
                    ITallalorVoyNameValueItem containerGroupTypeItem = null;
                    // A group with no TrayType item is skipped silently. Only a TrayType that is
                    // present but empty counts as an error.
                    m_nameValueHelper.GetNameValueItem(group, "TrayType", out containerGroupTypeItem);

                    if (containerGroupTypeItem != null)
                    {
                        // Extract container group type field.
                        ITallalorVoyField containerGroupTypeField = GetContainerGroupTypeField(containerGroupTypeItem.Value);

                        // If container group name is empty throw an exception.
                        if (string.IsNullOrEmpty(containerGroupTypeField.Value))
                        {
                            // An empty TrayType value gives IDS_TRAY_NAME_CANNOT_BE_EMPTY. The
                            // check runs before the ContainerType lookup, which would otherwise
                            // filter on an empty string.
                            TraceMe.TracePrint(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC, "#Error: Tray name cannot be empty.");
                            ExceptionHandler.ThrowAgtVoyException(Resources.IDS_TRAY_NAME_CANNOT_BE_EMPTY);
                        }
                        // Groups whose tray type equals the IDS_STR_NOTRAY resource string,
                        // compared ordinally and ignoring case, contribute nothing. All other
                        // groups are added or merged by CreateSampleContainerGroups.
                        if (!string.Equals(containerGroupTypeField.Value, Resources.IDS_STR_NOTRAY, StringComparison.OrdinalIgnoreCase))
                        {
                            CreateSampleContainerGroups(sampleContainerGroups, IsVialFlags, group, containerGroupTypeField);
                        }
                    }                    
                }

                // Add fixed units to plates other than vial trays.
                AddFixedUnits(sampleContainerGroups, IsVialFlags);

                // The dictionary values become the result. If every group was skipped, the result
                // is an empty array rather than an error.
                return sampleContainerGroups.Values.ToArray();                
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                // The plate assignment manager is the only object disposed here, and only when it
                // implements IDisposable.
                if (plateInfo != null)
                {
                    IDisposable r = plateInfo as IDisposable;
                    if (r != null)
                    {
                        r.Dispose();
                    }
                }

                TraceMe.Exit(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC);
            }
        }

        /// <summary>
        /// GetAllContainerGroups function gets all the configured sample containers. This function is used by UI providers.
        /// </summary>
        /// <returns>sample containers</returns>
        public ITallalorVoySampleContainerGroup[] GetAllContainerGroups()
        {
            // Lists every container group defined in the sample container configuration file. It
            // does not consult the sampler or the plate assignment XML, so the result does not
            // depend on what is currently assigned.
            string FUNC = "SampleContainerInfoMgr::GetAllContainerGroups";
            TraceMe.Entry(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC);

            List<ITallalorVoySampleContainerGroup> sampleContainerGroups;
            DataRowCollection containerGroupRows;

            try
            {
                // FillDataSet rereads the file on every call, so changes to the configuration are
                // seen by the next call.
                FillDataSet();

                sampleContainerGroups = new List<ITallalorVoySampleContainerGroup>();
                containerGroupRows = m_containerDS.ContainerGroup.Rows;

                foreach (SampleContainerInfo.ContainerGroupRow containerGroupRow in containerGroupRows)
                {
                    ITallalorVoyField containerGroupNumberField = GetContainerGroupNumberField(containerGroupRow.ContainerGroupID);
                    ITallalorVoyField containerGroupNameField = GetContainerGroupNameField(containerGroupRow.GroupName);
                    // The group type is passed as null. The number field holds the row's
                    // ContainerGroupID and the name field holds its GroupName.
                    ITallalorVoySampleContainerGroup sampleContainerGroup = new SampleContainerGroup(containerGroupNumberField, null, containerGroupNameField);

                    // One shape field, whose value is always Unknown, is shared by all containers
                    // built for this group.
                    ITallalorVoyField shapeField = GetShapeField();
                    // The nested walk follows the data set relations from group to supported
                    // locations, then to location, supported containers and container. Each
                    // container row yields one SampleContainer for every location it is listed
                    // under. A container supported at two locations therefore appears twice, once
                    // under each location name.
                    SampleContainerInfo.SupportedLocationsRow[] supportedLocations = containerGroupRow.GetSupportedLocationsRows();
                    foreach (SampleContainerInfo.SupportedLocationsRow supportedLocation in supportedLocations)
                    {
                        SampleContainerInfo.LocationRow[] locations = supportedLocation.GetLocationRows();
                        foreach (SampleContainerInfo.LocationRow location in locations)
                        {
                            // The location field is built once per location row and reused by
                            // every container listed under that location.
                            ITallalorVoyField locationField = GetLocationField(location.Name);
                            SampleContainerInfo.SupportedContainersRow[] supportedContainers = location.GetSupportedContainersRows();
                            foreach (SampleContainerInfo.SupportedContainersRow supportedContainer in supportedContainers)
                            {
                                SampleContainerInfo.ContainerRow[] containers = supportedContainer.GetContainersRows();
                                foreach (SampleContainerInfo.ContainerRow container in containers)
                                {
                                    ITallalorVoyField containerNameField = GetContainerNameField(container.Name);
                                    ITallalorVoyField containerRowField = GetRowsField(container.Rows);
                                    ITallalorVoyField containerColumnField = GetColumnsField(container.Columns);
                                    // IsVial keeps the raw text of the Container row here, whereas
                                    // GetSampleContainer builds it from a bool.
                                    ITallalorVoyField containerIsVialField = GetIsVialField(container.IsVial);

                                    ITallalorVoySampleContainer sampleContainer = new SampleContainer(locationField, containerNameField, containerRowField, containerColumnField, shapeField, containerIsVialField);
                                    sampleContainerGroup.AddSampleContainer(sampleContainer);
                                }                                
                            }                            
                        }
                    }                    
                     
                    sampleContainerGroups.Add(sampleContainerGroup);
                }

                // The result keeps the row order of the ContainerGroup table.
                return sampleContainerGroups.ToArray();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC);
            }
        }

        /// <summary>
        /// GetCESampleContainerGroup function gets capillery plate information
        /// </summary>
        /// <returns>List of container group</returns>
        private ITallalorVoySampleContainerGroup[] GetCESampleContainerGroup()
        {
            // Performs the same walk as GetAllContainerGroups, limited to rows whose
            // ContainerGroupID is CETray, compared ignoring case. If the configuration has no such
            // row, the result is an empty array, not an error. If several rows match, each becomes
            // its own group.
            string FUNC = "SampleContainerInfoMgr.GetCESampleContainerGroup";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC);

            List<ITallalorVoySampleContainerGroup> sampleContainerGroups;
            DataRowCollection containerGroupRows;

            try
            {
                FillDataSet();

                sampleContainerGroups = new List<ITallalorVoySampleContainerGroup>();
                containerGroupRows = m_containerDS.ContainerGroup.Rows;

                foreach (SampleContainerInfo.ContainerGroupRow containerGroupRow in containerGroupRows)
                {
                    if (string.Equals("CETray", containerGroupRow.ContainerGroupID, StringComparison.OrdinalIgnoreCase))
                    {
                        ITallalorVoyField containerGroupNumberField = GetContainerGroupNumberField(containerGroupRow.ContainerGroupID);
                        ITallalorVoyField containerGroupNameField = GetContainerGroupNameField(containerGroupRow.GroupName);
                        ITallalorVoySampleContainerGroup sampleContainerGroup = new SampleContainerGroup(containerGroupNumberField, null, containerGroupNameField);

                        ITallalorVoyField shapeField = GetShapeField();
                        SampleContainerInfo.SupportedLocationsRow[] supportedLocations = containerGroupRow.GetSupportedLocationsRows();
                        foreach (SampleContainerInfo.SupportedLocationsRow supportedLocation in supportedLocations)
                        {
                            SampleContainerInfo.LocationRow[] locations = supportedLocation.GetLocationRows();
                            foreach (SampleContainerInfo.LocationRow location in locations)
                            {
                                ITallalorVoyField locationField = GetLocationField(location.Name);
                                SampleContainerInfo.SupportedContainersRow[] supportedContainers = location.GetSupportedContainersRows();
                                foreach (SampleContainerInfo.SupportedContainersRow supportedContainer in supportedContainers)
                                {
                                    SampleContainerInfo.ContainerRow[] containers = supportedContainer.GetContainersRows();
                                    foreach (SampleContainerInfo.ContainerRow container in containers)
                                    {
                                        ITallalorVoyField containerNameField = GetContainerNameField(container.Name);
                                        ITallalorVoyField containerRowField = GetRowsField(container.Rows);
                                        ITallalorVoyField containerColumnField = GetColumnsField(container.Columns);
                                        ITallalorVoyField containerIsVialField = GetIsVialField(container.IsVial);

                                        ITallalorVoySampleContainer sampleContainer = new SampleContainer(locationField, containerNameField, containerRowField, containerColumnField, shapeField, containerIsVialField);
                                        sampleContainerGroup.AddSampleContainer(sampleContainer);
                                    }
                                }
                            }
                        }

                        sampleContainerGroups.Add(sampleContainerGroup);
                    }
                }

                return sampleContainerGroups.ToArray();
            }
            catch (Exception e)
            {
                // Failures here are logged through TraceException and rethrown to
                // GetCurrentContainerGroup, which traces them again before rethrowing.
                TraceMe.TraceException(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC);
            }
        }
        #endregion

        #region "Private members"

        #region "Private constants"
        /// <summary>
        /// Trace level used by the container building functions.
        /// </summary>
        private const int CONTAINER_FUNCTIONS_TRACE_LEVEL = 5;
        #endregion

        #region "Private member variables
        /// <summary>
        /// Sample container information data set.
        /// </summary>
        private SampleContainerInfo m_containerDS;

        /// <summary>
        /// For parsing xml data.
        /// </summary>
        private IDalvoZo m_nameValueHelper = new TallalorVoyPlateInfoXMLHelper();

        /// <summary>
        /// For getting the acquisition home folder.
        /// </summary>
        private ITallalorVoySystemHelper m_systemHelper = new PelriBex.PelriBex();
        #endregion

        #region "Private functions"

        /// <summary>
        /// FillDataSet function fills the sample container information into the data set.
        /// </summary>
        private void FillDataSet()
        {
            // Replaces m_containerDS on every call. All row lookups in this class read from
            // whichever data set the last call built.
            string FUNC = "SampleContainerInfoMgr::FillDataSet";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC);

            try
            {
                // The file path is the acquisition home folder from the system helper, combined
                // with Configuration\System\Core\SampleContainerInfo.xml.
                string containerInfoPath = m_systemHelper.GetAcqHome();
                containerInfoPath = Path.Combine(containerInfoPath, @"Configuration\System\Core\SampleContainerInfo.xml");
                // The XML is first read into an untyped DataSet. If ReadXml fails, the previous
                // m_containerDS stays in place, because the new one is not yet assigned.
                DataSet ds = new DataSet();
                ds.ReadXml(containerInfoPath);

                m_containerDS = new SampleContainerInfo();
                // Merging into a fresh typed SampleContainerInfo makes the typed tables, row
                // classes and relations available to the rest of the class.
                // MissingSchemaAction.Ignore drops tables and columns that the typed schema does
                // not define, instead of adding them.
                m_containerDS.Merge(ds, false, MissingSchemaAction.Ignore);
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC);
            }
        }

        /// <summary>
        /// CreateSampleContainerGroups function creates sample container groups and associates sample containers to each of them.
        /// </summary>
        /// <param name="sampleContainerGroups">sample container groups as input and updated sample container groups as output</param>
        /// <param name="IsVialFlags">flag indiciates whether the group is a vial or not</param>
        /// <param name="group">container name</param>
        /// <param name="containerGroupTypeField">container group type field</param>
        private void CreateSampleContainerGroups(Dictionary<string, ITallalorVoySampleContainerGroup> sampleContainerGroups, Dictionary<string, bool> IsVialFlags,
                                                 string group,                                                          
                                                 ITallalorVoyField containerGroupTypeField)
        {
            // Adds the container described by one plate assignment group to the matching entry of
            // sampleContainerGroups, creating that entry on first use. Both dictionaries belong to
            // GetCurrentContainerGroup and are updated in place.
            string FUNC = "SampleContainerInfoMgr::CreateSampleContainerGroups";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC);

            try
            {
                // Extract Container group name from xml file with the help of container type definition.
                bool IsVial;
                // The tray type decides both the group's display name and whether it is a vial
                // tray. Both come from the first ContainerGroup row under the matching
                // ContainerType row.
                ITallalorVoyField containerGroupNameField = GetSampleContainerGroupName(containerGroupTypeField, out IsVial);

                if (IsVial)
                {
                    // Every vial tray uses the fixed key and number VialTray1, so several vial
                    // tray groups in the plate XML collapse into one group holding one container
                    // per tray.
                    ITallalorVoyField containerGroupNumberField = GetContainerGroupNumberField("VialTray1"); ;
                    // A group object is built on every call but stored only when VialTray1 is not
                    // yet present. Otherwise it is discarded, and the stored group keeps the type
                    // and name of the first vial tray seen.
                    ITallalorVoySampleContainerGroup sampleContainerGroup = new SampleContainerGroup(containerGroupNumberField,
                                                                                            containerGroupTypeField,
                                                                                            containerGroupNameField);
                    // For a vial tray, the container's location comes from the TrayNumber
                    // attribute, resolved through the Location table by GetTrayLocation.
                    ITallalorVoySampleContainer sampleContainer = GetSampleContainer(group, containerGroupTypeField, IsVial);

                    // Dictionary.Add throws on a duplicate key, so both dictionaries are written
                    // only in the branch where the key is new. Later trays just append their
                    // container to the existing group.
                    if (sampleContainerGroups.ContainsKey("VialTray1") == true)
                    {
                        sampleContainerGroups["VialTray1"].AddSampleContainer(sampleContainer);
                    }
                    else
                    {
                        sampleContainerGroups.Add("VialTray1", sampleContainerGroup);
                        IsVialFlags.Add("VialTray1", IsVial);
                        sampleContainerGroup.AddSampleContainer(sampleContainer);
                    }
                }
                else
                {
                    // Extract container group number field from xml file.
                    ITallalorVoyField containerGroupNumberField = ExtractFieldFromNameValueHelper(group, "TrayNumber", containerGroupTypeField);

                    // For a non-vial tray, GetTrayLocation turns TrayNumber into the key, so T3
                    // becomes Tray3. A missing TrayNumber yields null here and leads to
                    // IDS_TRAY_NUMBER_CANNOT_BE_EMPTY.
                    if (containerGroupNumberField == null)
                    {
                        TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC, "#Error: Tray number cannot be empty.");
                        ExceptionHandler.ThrowAgtVoyException(Resources.IDS_TRAY_NUMBER_CANNOT_BE_EMPTY);
                    }
                    ITallalorVoySampleContainerGroup sampleContainerGroup = new SampleContainerGroup(containerGroupNumberField,
                                                                                                containerGroupTypeField,
                                                                                                containerGroupNameField);
                    // Create sample container.
                    ITallalorVoySampleContainer sampleContainer = GetSampleContainer(group, containerGroupTypeField, IsVial);
                    // Plates whose tray numbers convert to the same value share one group. For
                    // example, two groups both on T3 share key Tray3 and become two containers,
                    // and the group keeps the type and name fields of the first.
                    if (sampleContainerGroups.ContainsKey(containerGroupNumberField.Value) == true)
                    {
                        sampleContainerGroups[containerGroupNumberField.Value].AddSampleContainer(sampleContainer);
                    }
                    else
                    {
                        sampleContainerGroups.Add(containerGroupNumberField.Value, sampleContainerGroup);
                        IsVialFlags.Add(containerGroupNumberField.Value, IsVial);
                        sampleContainerGroup.AddSampleContainer(sampleContainer);
                    }
                } 
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC);
            }
        }

        /// <summary>
        /// GetFixedUnit function creates and returns fixed containers.
        /// </summary>
        /// <returns></returns>
        private ITallalorVoySampleContainer GetFixedUnit()
        {
            // Builds the extra container that AddFixedUnits attaches to non-vial groups, from the
            // first Container row whose ContainerID is Tray10Vials. A new instance is returned on
            // every call, so no two groups share one.
            string FUNC = "SampleContainerInfoMgr::GetFixedUnit";
            TraceMe.Entry(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC);

            try
            {
                // A missing Tray10Vials row and a first row that is not a typed ContainerRow both
                // lead to IDS_COULD_NOT_GET_FIX_CONTAINERS.
                DataRow[] containerRows = m_containerDS.Container.Select("ContainerID = 'Tray10Vials'");
                if ((containerRows == null) || (containerRows.Length <= 0))
                {
                    TraceMe.TracePrint(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC, "#Error: Could not get fixed containers.");
                    ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_FIX_CONTAINERS);
                }

                SampleContainerInfo.ContainerRow container = containerRows[0] as SampleContainerInfo.ContainerRow;
                if (container == null)
                {
                    TraceMe.TracePrint(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC, "#Error: Could not get fixed containers.");
                    ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_FIX_CONTAINERS);
                }

                // The location is the empty string. Name, rows, columns and IsVial come from the
                // configuration row, and the shape is the usual Unknown.
                ITallalorVoyField locationField = GetLocationField(string.Empty);
                ITallalorVoyField containerNameField = GetContainerNameField(container.Name);
                ITallalorVoyField containerRowField = GetRowsField(container.Rows);
                ITallalorVoyField containerColumnField = GetColumnsField(container.Columns);
                ITallalorVoyField shapeField = GetShapeField();
                ITallalorVoyField containerIsVialField = GetIsVialField(container.IsVial);

                ITallalorVoySampleContainer sampleContainer = new SampleContainer(locationField, containerNameField, containerRowField, containerColumnField, shapeField, containerIsVialField);
                return sampleContainer;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC);
            }
        }

        /// <summary>
        /// AddFixedUnits method adds fixed units to all the groups other than vial trays.
        /// </summary>
        /// <param name="sampleContainerGroups">sample container groups</param>
        // Added this extra parameter here because otherwise we had to get the plate name field again which would have resulted in repeated string compare operations
        // which is not optimal.
        private void AddFixedUnits(Dictionary<string, ITallalorVoySampleContainerGroup> sampleContainerGroups, Dictionary<string, bool> IsVialFlags)
        {
            // Runs once, after every plate group has been built, so the fixed unit is added after
            // each group's plate containers have been collected.
            string FUNC = "SampleContainerInfoMgr::AddFixedUnits";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC);

            try
            {
                // The loop iterates IsVialFlags and relies on both dictionaries having the same
                // keys. Enumerating the keys is valid because the loop changes only the groups'
                // contents, never either dictionary. VialTray1 is flagged true and so is skipped,
                // so for example non-vial groups keyed Tray1 and Tray2 each receive exactly one
                // fixed unit.
                foreach (var key in IsVialFlags.Keys)
                {
                    // Groups whose name is CTCPAL in any letter case are left without a fixed unit
                    // even though they are not vial trays.
                    if (IsVialFlags[key] == false && !string.Equals(sampleContainerGroups[key].ContainerGroupName.Value, "CTCPAL", StringComparison.OrdinalIgnoreCase))
                    {
                        TraceMe.TraceInfo(TraceMe.PUBLIC_CLASS_FUNCTIONS, FUNC, "Container Group key: " + key + " and Container Group Name: " + sampleContainerGroups[key].ContainerGroupName.Value);
                        ITallalorVoySampleContainer fixedContainer = GetFixedUnit();
                        sampleContainerGroups[key].AddSampleContainer(fixedContainer);
                    }
                }
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS, FUNC);
            }
        }

        /// <summary>
        /// GetSampleContainer function creates and returns sample container
        /// </summary>
        /// <param name="group">group name</param>
        /// <param name="containerGroupTypeField">container group type field</param>
        /// <param name="isVial">indicates whether container group is vial tray or not</param>
        /// <returns>sample container</returns>
        private ITallalorVoySampleContainer GetSampleContainer(string group, ITallalorVoyField containerGroupTypeField, bool isVial)
        {
            // Builds one container from a plate assignment group, pulling each attribute through
            // ExtractFieldFromNameValueHelper. A vial tray that lacks PlateName, Rows or Columns
            // in the XML gets those values from the Container table instead.
            string FUNC = "SampleContainerInfoMgr::GetSampleContainer";
            TraceMe.Entry(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC);

            try
            {
               
                // Extract plate number field from name value helper
                ITallalorVoyField locationField = null;
                // Vial trays take their location from TrayNumber and plates take it from
                // PlateNumber. For a vial tray the returned field is the one
                // GetContainerGroupNumberField builds, holding the Name of the matching Location
                // row. If a plate has no PlateNumber, locationField stays null and is passed on as
                // it is.
                if (isVial)
                {
                    locationField = ExtractFieldFromNameValueHelper(group, "TrayNumber", containerGroupTypeField);
                }
                else
                {
                    locationField = ExtractFieldFromNameValueHelper(group, "PlateNumber", containerGroupTypeField);
                }                
                // Extract plate name field from name value helper
                ITallalorVoyField containerNameField = ExtractFieldFromNameValueHelper(group, "PlateName", containerGroupTypeField);
                // Extract rows field from name value helper
                ITallalorVoyField containerRowField = ExtractFieldFromNameValueHelper(group, "Rows", containerGroupTypeField);
                // Extract columns field from name value helper
                ITallalorVoyField containerColumnField = ExtractFieldFromNameValueHelper(group, "Columns", containerGroupTypeField);
                // Get shape field
                ITallalorVoyField shapeField = GetShapeField();

                // bool.ToString gives True or False, so IsVial here reflects the tray type's
                // configuration, not any value in the plate XML.
                ITallalorVoyField containerIsVialField = GetIsVialField(isVial.ToString());

                ITallalorVoySampleContainer sampleContainer = new SampleContainer(locationField, containerNameField, containerRowField, containerColumnField, shapeField, containerIsVialField);

                return sampleContainer;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC);
            }
        }

        /// <summary>
        /// GetSampleContainerGroupName function gets sample container group name field from container type DS.
        /// </summary>
        /// <param name="containerGroupTypeField">container group type field</param>
        /// <param name="isVial">out param indicating if sample container is vial.</param>
        /// <returns>sample container group name field</returns>
        private ITallalorVoyField GetSampleContainerGroupName(ITallalorVoyField containerGroupTypeField, out bool isVial)
        {
            // Looks up the ContainerType row whose ContainerTypeID equals the tray type. It
            // returns the GroupName of that row's first ContainerGroup child as a name field, and
            // that child's VialTray value as isVial. Only the first matching type row and its
            // first group row are used.
            string FUNC = "SampleContainerInfoMgr::GetSampleContainerGroupName";
            TraceMe.Entry(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC);

            try
            {
                // EscapeFilterValue stops a quote in the type from ending the literal early. For
                // example, a type written a'b yields the filter ContainerTypeID = 'a''b'.
                DataRow[] containerTypeRows = m_containerDS.ContainerType.Select("ContainerTypeID = '" + EscapeFilterValue(containerGroupTypeField.Value) + "'");
                if ((containerTypeRows == null) || (containerTypeRows.Length <= 0))
                {
                    TraceMe.TracePrint(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC, "#Error: Could not get container type rows.");
                    ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_CONTAINER_TYPE_ROWS);
                }

                SampleContainerInfo.ContainerTypeRow containerType = containerTypeRows[0] as SampleContainerInfo.ContainerTypeRow;
                if (containerType == null)
                {
                    TraceMe.TracePrint(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC, "#Error: Could not get container type rows.");
                    ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_CONTAINER_TYPE_ROWS);
                }

                // No matching type row and a type row without group rows are routed to different
                // error resources, so the trace shows which lookup failed.
                SampleContainerInfo.ContainerGroupRow[] containerGroupRows = containerType.GetContainerGroupRows();
                if ((containerGroupRows == null) || (containerGroupRows.Length <= 0))
                {
                    TraceMe.TracePrint(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC, "#Error: Could not get container rows.");
                    ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_CONTAINER_ROWS);
                }

                // Convert.ToBoolean turns the first group's VialTray value into the flag. That
                // flag later decides whether the tray goes under VialTray1 and whether it receives
                // a fixed unit.
                isVial = Convert.ToBoolean(containerGroupRows[0].VialTray);

                ITallalorVoyField containerGroupNameField = GetContainerGroupNameField(containerGroupRows[0].GroupName);
                return containerGroupNameField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(CONTAINER_FUNCTIONS_TRACE_LEVEL, FUNC);
            }
        }

        /// <summary>
        /// Extracts field from name value helper
        /// </summary>
        /// <param name="group">group name</param>
        /// <param name="field">field to be extracted</param>
        /// <param name="containerGroupTypeField">container group type field</param>
        /// <returns>field value</returns>
        private ITallalorVoyField ExtractFieldFromNameValueHelper(string group, string field,                                                             
                                                             ITallalorVoyField containerGroupTypeField)
        {
            // Returns one attribute of a plate assignment group, wrapped in the field type that
            // matches the attribute name. Names not handled by the switches give null. It is
            // called several times per plate, and each call on a missing attribute or a TrayNumber
            // runs GetSampleContainerGroupName again.
            string FUNC = "SampleContainerInfoMgr::ExtractFieldFromNameValueHelper";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyNameValueItem item = null;
                // item stays null when the group has no attribute with this name.
                m_nameValueHelper.GetNameValueItem(group, field, out item);
                ITallalorVoyField locationField = null;
                // In case of the vial tray the name attribute will be missing
                if (item == null)
                {
                    // A missing attribute has a fallback only for vial trays, and only for
                    // PlateName, Rows and Columns, which then come from the Container row whose
                    // ContainerID equals the tray type. A missing attribute on a plate, or a
                    // missing TrayNumber or PlateNumber, returns null and leaves the caller to
                    // react.
                    bool isVial = false;
                    GetSampleContainerGroupName(containerGroupTypeField, out isVial);
                    if (isVial)
                    {
                        string vialTrayFieldValue = null;
                        switch (field)
                        {
                            case "PlateName":
                                vialTrayFieldValue = GetVialTrayName(containerGroupTypeField);
                                locationField = GetContainerNameField(vialTrayFieldValue);
                                break;
                            case "Rows":
                                vialTrayFieldValue = GetVialTrayRows(containerGroupTypeField);
                                locationField = GetRowsField(vialTrayFieldValue);
                                break;
                            case "Columns":
                                vialTrayFieldValue = GetVialTrayColumns(containerGroupTypeField);
                                locationField = GetColumnsField(vialTrayFieldValue);
                                break;
                        }
                    }
                }
                else
                {                    
                    // Present attributes are wrapped directly, except TrayNumber, which is
                    // converted first. This method is not given the vial flag, so the flag is
                    // looked up again for that case.
                    string strValue = item.Value;
                    switch (field)
                    {
                        case "PlateNumber":
                            locationField = GetLocationField(strValue);
                            break;

                        case "PlateName":
                            locationField = GetContainerNameField(strValue);
                            break;

                        case "Rows":
                            locationField = GetRowsField(strValue);
                            break;

                        case "Columns":
                            locationField = GetColumnsField(strValue);
                            break;

                        // For example, a non-vial TrayNumber of T4 becomes a group number field
                        // holding Tray4. A vial TrayNumber is replaced by the Name of the Location
                        // row whose LocationID matches it.
                        case "TrayNumber":
                            bool isVial;
                            GetSampleContainerGroupName(containerGroupTypeField, out isVial);
                            strValue = GetTrayLocation(strValue, isVial);
                            locationField = GetContainerGroupNumberField(strValue);
                            break;
                    }
                }
                return locationField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// GetTrayLocation function gets tray location
        /// </summary>
        /// <param name="locationID">location id attribute value</param>
        /// <param name="isVial">is vial</param>
        /// <returns></returns>
        private string GetTrayLocation(string locationID, bool isVial)
        {
            // Converts a TrayNumber attribute into the string used as a group key or as a
            // location. Vial trays look it up in the Location table and return the row's Name.
            // Every other tray replaces each T with Tray, so T10 gives Tray10.
            string FUNC = "SampleContainerInfoMgr::GetTrayLocation";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                if (isVial)
                {
                    // Only the first matching Location row is used. A missing row, or a row that
                    // is not a typed LocationRow, leads to IDS_COULD_NOT_GET_LOCATION_ROWS.
                    DataRow[] locationRows = m_containerDS.Location.Select("LocationID = '" + EscapeFilterValue(locationID) + "'");
                    if ((locationRows == null) || (locationRows.Length <= 0))
                    {
                        TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "#Error: Could not get location rows.");
                        ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_LOCATION_ROWS);
                    }

                    SampleContainerInfo.LocationRow location = locationRows[0] as SampleContainerInfo.LocationRow;
                    if (location == null)
                    {
                        TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "#Error: Could not get location rows.");
                        ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_LOCATION_ROWS);
                    }

                    return location.Name;
                } 
                //Right now HIP 5 has trays numbered from 1 to 10 where as locationID in LocationID as xml has numbers from T1 to T10
                return locationID.Replace("T","Tray");               
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// Returns the Name of the Container row whose ContainerID equals the tray type. It
        /// supplies PlateName for a vial tray whose plate XML group lacks that attribute.
        /// </summary>
        private string GetVialTrayName(ITallalorVoyField containerGroupTypeField)
        {
            string FUNC = "SampleContainerInfoMgr::GetVialTrayName";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                SampleContainerInfo.ContainerRow container = GetContainerRow(containerGroupTypeField);
                return container.Name;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// Returns the Columns text of the same Container row, for a vial tray with no Columns
        /// attribute. The text is passed on unparsed.
        /// </summary>
        private string GetVialTrayColumns(ITallalorVoyField containerGroupTypeField)
        {
            string FUNC = "SampleContainerInfoMgr::GetVialTrayColumns";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                SampleContainerInfo.ContainerRow container = GetContainerRow(containerGroupTypeField);
                return container.Columns;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// Returns the Rows text of that Container row, for a vial tray without a Rows attribute.
        /// Each of these three helpers repeats the lookup through GetContainerRow rather than
        /// sharing one row.
        /// </summary>
        private string GetVialTrayRows(ITallalorVoyField containerGroupTypeField)
        {
            string FUNC = "SampleContainerInfoMgr::GetVialTrayRows";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                SampleContainerInfo.ContainerRow container = GetContainerRow(containerGroupTypeField);
                return container.Rows;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// Finds the first Container row whose ContainerID equals the tray type value, escaping
        /// quotes first. This is the lookup behind the three vial tray helpers above, and an empty
        /// match is routed to IDS_COULD_NOT_GET_CONTAINER_ROWS.
        /// </summary>
        private SampleContainerInfo.ContainerRow GetContainerRow(ITallalorVoyField containerGroupTypeField)
        {
            string FUNC = "<FunctionName>";

            TraceMe.Entry(TraceMe.INTERNAL_FUNCTIONS, FUNC);
            try
            {
                DataRow[] containerRows = m_containerDS.Container.Select("ContainerID = '" + EscapeFilterValue(containerGroupTypeField.Value) + "'");
                if ((containerRows == null) || (containerRows.Length <= 0))
                {
                    if ((containerRows == null) || (containerRows.Length <= 0))
                    {
                        TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "#Error: Could not get container group type rows.");
                        ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_CONTAINER_ROWS);
                    }
                }

                SampleContainerInfo.ContainerRow container = containerRows[0] as SampleContainerInfo.ContainerRow;
                if (container == null)
                {
                    if ((containerRows == null) || (containerRows.Length <= 0))
                    {
                        TraceMe.TracePrint(TraceMe.INTERNAL_FUNCTIONS, FUNC, "#Error: Could not get container group type rows.");
                        ExceptionHandler.ThrowAgtVoyException(Resources.IDS_COULD_NOT_GET_CONTAINER_ROWS);
                    }
                }

                return container;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_FUNCTIONS, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_FUNCTIONS, FUNC);
            }
        }

        /// <summary>
        /// EscapeFilterValue function doubles single quotes so that a value can be used inside a quoted row filter literal.
        /// </summary>
        /// <param name="value">value to be escaped</param>
        /// <returns>escaped value</returns>
        private static string EscapeFilterValue(string value)
        {
            // Doubling quotes follows the DataTable expression syntax for string literals, so a'b
            // becomes a''b. A null value stays null, and string concatenation then treats it as
            // empty, which gives a filter such as ContainerTypeID = ''.
            return (value == null) ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// GetContainerGroupNumberField function returns ITallalorVoyField for container group number field
        /// </summary>
        /// <param name="value">value to be set for field</param>
        /// <returns></returns>
        private static ITallalorVoyField GetContainerGroupNumberField(string value)
        {
            // Wraps a value as a ContainerGroupNumber field of type string, with its display label
            // taken from resources. It serves group keys such as Tray3 or VialTray1, configuration
            // group IDs such as CETray, and vial tray locations.
            string FUNC = "SampleContainerInfoMgr::GetContainerGroupNumberField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField containerGroupNumberField = new TallalorVoyField("ContainerGroupNumber",
                                                                         Resources.IDS_CONTAINER_GROUP_NUMBER,
                                                                         value,
                                                                         "string");
                return containerGroupNumberField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// GetContainerGroupTypeField function returns ITallalorVoyField for container group type field
        /// </summary>
        /// <param name="value">value to be set for field</param>
        /// <returns></returns>
        private static ITallalorVoyField GetContainerGroupTypeField(string value)
        {
            // Wraps the TrayType value from the plate XML. The Value of this field is what the
            // ContainerType and Container lookups filter on.
            string FUNC = "SampleContainerInfoMgr::GetContainerGroupTypeField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField containerGroupTypeField = new TallalorVoyField("ContainerGroupType",
                                                                         Resources.IDS_CONTAINER_GROUP_TYPE,
                                                                         value,
                                                                         "string");
                return containerGroupTypeField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// GetContainerGroupNameField function returns ITallalorVoyField for container group name field
        /// </summary>
        /// <param name="value">value to be set for field</param>
        /// <returns></returns>
        private static ITallalorVoyField GetContainerGroupNameField(string value)
        {
            // Wraps a GroupName from the ContainerGroup table. AddFixedUnits compares this value
            // against CTCPAL to decide whether a group gets a fixed unit.
            string FUNC = "SampleContainerInfoMgr::GetContainerGroupNameField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField containerGroupNameField = new TallalorVoyField("ContainerGroupName",
                                                                       Resources.IDS_CONTAINER_GROUP_NAME,
                                                                       value,
                                                                       "string");
                return containerGroupNameField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// GetLocationField function returns ITallalorVoyField for location field
        /// </summary>
        /// <param name="value">value to be set for field</param>
        /// <returns></returns>
        private static ITallalorVoyField GetLocationField(string value)
        {
            // Wraps a location string. GetFixedUnit passes an empty string, the configuration
            // walks pass Location row names, and plates pass their PlateNumber.
            string FUNC = "SampleContainerInfoMgr::GetLocationField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField locationField = new TallalorVoyField("Location",
                                                             Resources.IDS_LOCATION,
                                                             value,
                                                             "string");
                return locationField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// GetContainerNameField function returns ITallalorVoyField for container name field
        /// </summary>
        /// <param name="value">value to be set for field</param>
        /// <returns></returns>
        private static ITallalorVoyField GetContainerNameField(string value)
        {
            // Wraps a container or plate name, taken either from the plate XML PlateName or from a
            // Container row Name.
            string FUNC = "SampleContainerInfoMgr::GetContainerNameField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField containerNameField = new TallalorVoyField("ContainerName",
                                                                  Resources.IDS_CONTAINER_NAME,
                                                                  value,
                                                                  "string");
                return containerNameField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }


        /// <summary>
        /// GetRowsField function returns ITallalorVoyField for rows field
        /// </summary>
        /// <param name="value">value to be set for field</param>
        /// <returns></returns>
        private static ITallalorVoyField GetRowsField(string value)
        {
            // Rows is tagged int, but the value stays the text it was given. No parsing or range
            // check happens here, and a null from the vial fallback is wrapped as it is.
            string FUNC = "SampleContainerInfoMgr::GetRowsField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField rowsField = new TallalorVoyField("Rows", Resources.IDS_ROWS,
                                                         value,
                                                         "int");
                return rowsField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// GetColumnsField function returns ITallalorVoyField for columns field
        /// </summary>
        /// <param name="value">value to be set for field</param>
        /// <returns></returns>
        private static ITallalorVoyField GetColumnsField(string value)
        {
            // As with rows, the columns text is tagged int and kept unparsed. For a vial tray
            // without a Columns attribute it comes from the Container table.
            string FUNC = "SampleContainerInfoMgr::GetColumnsField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField columnsField = new TallalorVoyField("Columns", Resources.IDS_COLUMNS,
                                                            value,
                                                            "int");
                return columnsField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// GetShape function returns ITallalorVoyField for shape field
        /// </summary>        
        /// <returns></returns>
        private static ITallalorVoyField GetShapeField()
        {
            // Every container gets the shape Unknown, which no input can change. A new field
            // instance is created on each call.
            string FUNC = "SampleContainerInfoMgr::GetShapeField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField shapeField = new TallalorVoyField("Shape", Resources.IDS_SHAPE,
                                                          "Unknown",
                                                          "string");
                return shapeField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// GetIsVialField function returns ITallalorVoyField for is vial field
        /// </summary>
        /// <param name="value">value to be set for field</param>
        /// <returns></returns>
        private static ITallalorVoyField GetIsVialField(string value)
        {
            // IsVial is tagged bool but receives text: either True or False from bool.ToString, or
            // the raw IsVial value of a Container row.
            string FUNC = "SampleContainerInfoMgr::GetIsVialField";
            TraceMe.Entry(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);

            try
            {
                ITallalorVoyField isVialField = new TallalorVoyField("IsVial",
                                                             Resources.IDS_IS_VIAL,
                                                             value,
                                                             "bool");
                return isVialField;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC, "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_CLASS_FUNCTIONS_MINOR, FUNC);
            }
        }

        /// <summary>
        /// Method GetSamplerResourceID returns sampler resource id
        /// </summary>
        /// <returns></returns>
        private static string GetSamplerResourceID()
        {
            // Reads the sampler device IDs from the default instrument configuration XML and keeps
            // only the first, so any further sampler has no effect on choosing the CE path.
            string FUNC = "SampleContainerInfoMgr.GetSamplerResourceID";
            TraceMe.Entry(TraceMe.INTERNAL_FUNCTIONS_MINOR, FUNC);

            // Starts as an empty string, so a configuration without samplers returns empty rather
            // than null, and GetCurrentContainerGroup takes the plate path.
            string bstrResourceID = string.Empty;

            try
            {
                IFensaVanRW pInstrConfigRW = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());

                //Read the DeviceID
                string[] strSamplerIDs = null;
                pInstrConfigRW.GetSamplerDeviceIDs(out strSamplerIDs);
                if (strSamplerIDs != null && strSamplerIDs.Length > 0)
                {
                    bstrResourceID = strSamplerIDs[0];
                }
                else
                {
                    TraceMe.TraceInfo(TraceMe.INTERNAL_FUNCTIONS_MINOR, FUNC, "Sampler is not configured.");
                }
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TraceMe.INTERNAL_FUNCTIONS_MINOR, FUNC, e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.INTERNAL_FUNCTIONS_MINOR, FUNC);
            }
            // Returned after the try, so both the found and the not-configured cases pass through
            // the finally trace before returning.
            return bstrResourceID;
        }
        #endregion

        #endregion
    }
}
