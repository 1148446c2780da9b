/*
 * Groups sample containers under three group fields: number, type and name. A group starts with no
 * containers, AddSampleContainer appends them one at a time and turns away null, and
 * SampleContainers hands back an array snapshot. GetValue and GetSupportedAttributes read the
 * group fields by property name through reflection, just as SampleContainer does. The
 * SampleContainers array is never an IAgtVoyField, so they always skip it. Clone copies the group
 * fields and then each container, adding the copies through AddSampleContainer so the same null
 * rule applies.
 */
using System;
using System.Collections;
using Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// This interface provides details regarding sample container group.
    /// </summary>
    public class SampleContainerGroup : IAgtVoySampleContainerGroup, IAgtSampleContainerBase, ICloneable
    {
        #region Constructor

        /// <summary>
        /// Creates a sample container group from the given fields.
        /// </summary>
        /// <param name="containerGroupNumber">A NameValuePair object</param>
        /// <param name="containerGroupType">A NameValuePair object</param>
        /// <param name="containerGroupName">A NameValuePair object</param>
        public SampleContainerGroup(IAgtVoyField containerGroupNumber, IAgtVoyField containerGroupType, IAgtVoyField containerGroupName)
        {
            string strMethodName = "SampleContainerGroup::SampleContainerGroup";

            TraceMe.Entry(1, strMethodName);

            try
            {
                // The field references are stored uncopied, and null is accepted for any of them.
                m_containerGroupNumber = containerGroupNumber;
                m_containerGroupType = containerGroupType;
                m_containerGroupName = containerGroupName;

                // The list is created here, so a new group reports an empty SampleContainers array
                // until something is added.
                m_sampleContainers = new List<IAgtVoySampleContainer>();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, strMethodName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethodName);
            }
        }

        #endregion

        #region Member Variables

        IAgtVoyField m_containerGroupNumber;
        IAgtVoyField m_containerGroupType;
        IAgtVoyField m_containerGroupName;

        /// <summary>
        /// Keeps containers in the order they were added and does not check for duplicates. The
        /// same instance can be added more than once and is then listed, and cloned, once per
        /// addition.
        /// </summary>
        List<IAgtVoySampleContainer> m_sampleContainers;

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// This method adds a SampleContainer object to the SampleContainerGroup object.
        /// </summary>
        /// <param name="sampleContainer">
        /// A SampleContainer type object.
        /// </param>
        public void AddSampleContainer(IAgtVoySampleContainer sampleContainer)
        {
            string strMethodName = "SampleContainerGroup::AddSampleContainer";

            TraceMe.Entry(1, strMethodName);

            try
            {
                // A null container is traced as an error and handed to
                // ExceptionHandler.ThrowAgtVoyException with the resource message. The catch block
                // below traces whatever that raises a second time before rethrowing it.
                if (sampleContainer == null)
                {
                    TraceMe.TracePrint(1, strMethodName, "#Error: Cannot add null sample container.");
                    ExceptionHandler.ThrowAgtVoyException(Resources.IDS_CANNOT_ADD_NULL_SAMPLECONTAINER);
                }
                
                m_sampleContainers.Add(sampleContainer);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, strMethodName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethodName);
            }
        }

        /// <summary>
        /// This method returns the SampleContainer objects in the SampleContainerGroup object.
        /// </summary>
        public IAgtVoySampleContainer[] SampleContainers
        {
            get
            {
                // ToArray makes a new array on each call. Changing that array does not change the
                // group, but its elements are the same container objects the group holds.
                return m_sampleContainers.ToArray();
            }
        }

        /// <summary>
        /// Gives number of container group.
        /// </summary>
        public IAgtVoyField ContainerGroupNumber
        {
            get
            {
                return m_containerGroupNumber;
            }
        }

        /// <summary>
        /// Gives type of container group.
        /// </summary>
        public IAgtVoyField ContainerGroupType
        {
            get
            {
                return m_containerGroupType;
            }
        }

        /// <summary>
        /// Gives name of container group.
        /// </summary>
        public IAgtVoyField ContainerGroupName
        {
            get
            {
                return m_containerGroupName;
            }
        }

        /// <summary>
        /// Works like SampleContainer.GetValue over ContainerGroupNumber, ContainerGroupType and
        /// ContainerGroupName. Asking for "SampleContainers", an unknown name, or a field that is
        /// null leaves the filter empty, so First throws.
        /// </summary>
        public string GetValue(string fieldName)
        {
            string strMethodName = "SampleContainerGroup::GetValue";

            TraceMe.Entry(1, strMethodName);

            try
            {
                Type t = this.GetType();

                PropertyInfo[] pInfo = t.GetProperties();

                IEnumerable<PropertyInfo> possibleFieldInfos = pInfo.Where(property => property.GetValue(this, null) is IAgtVoyField && string.Equals(fieldName, property.Name));

                PropertyInfo fieldProperty = possibleFieldInfos.First();

                object result = fieldProperty.GetValue(this, null);

                IAgtVoyField resultObject = result as IAgtVoyField;

                return result != null ?  resultObject.Value : String.Empty;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, strMethodName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethodName);
            }
        }

        public string[] GetSupportedAttributes()
        {
            string strMethodName = "SampleContainerGroup::GetSupportedAttributes";

            TraceMe.Entry(1, strMethodName);

            try
            {
                Type t = this.GetType();

                PropertyInfo[] pInfo = t.GetProperties();

                // With all three group fields set, this yields three names. SampleContainers never
                // appears, because an array is not an IAgtVoyField.
                IEnumerable<PropertyInfo> supportedAttributes = pInfo.Where(property => (property.GetValue(this,null) as IAgtVoyField) != null);

                List<string> supportedAttributeNames = new List<string>();

                foreach (PropertyInfo attribute in supportedAttributes)
                {
                    supportedAttributeNames.Add(attribute.Name);
                }

                string[] supportedAttributeArray = supportedAttributeNames.ToArray();

                return supportedAttributeArray;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, strMethodName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethodName);
            }
        }

        /// <summary>
        /// Makes a group with cloned fields, then clones each container in list order into it.
        /// </summary>
        public object Clone()
        {
            string strMethodName = "SampleContainerGroup::Clone";

            TraceMe.Entry(1, strMethodName);

            try
            {

                // Each non-null group field must implement ICloneable, otherwise the cast or the
                // Clone call throws; a null field stays null in the copy.
                SampleContainerGroup containerGroup = new SampleContainerGroup(m_containerGroupNumber == null ? null : ((ICloneable)m_containerGroupNumber).Clone() as IAgtVoyField,
                                                                               m_containerGroupType == null ? null : ((ICloneable)m_containerGroupType).Clone() as IAgtVoyField,
                                                                               m_containerGroupName == null ? null : ((ICloneable)m_containerGroupName).Clone() as IAgtVoyField);

                foreach (IAgtVoySampleContainer container in m_sampleContainers)
                {
                    // Each container must implement ICloneable or the cast throws. A clone that is
                    // not an IAgtVoySampleContainer turns into null through "as", and
                    // AddSampleContainer then rejects it. When that happens, Clone fails instead
                    // of returning a partial group.
                    containerGroup.AddSampleContainer(((ICloneable)container).Clone() as IAgtVoySampleContainer);
                }

                return containerGroup;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, strMethodName, "Exception:- " + ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strMethodName);
            }
        }

        #endregion
    }
}
