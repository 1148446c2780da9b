/*
 * Holds six field objects that describe one sample container and exposes each through a read-only
 * property. GetValue and GetSupportedAttributes inspect the object's public properties by
 * reflection, so they look a field up by its property name rather than by any stored key. Clone
 * builds a new container from copies of the six fields. Each method records trace entry and exit,
 * with exit done in a finally block, and it logs any exception before rethrowing it.
 */
using System;
using System.Collections;
using System.Reflection;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// This interface provides details regarding single sample container.
    /// </summary>
    public class SampleContainer : IAgtVoySampleContainer, IAgtSampleContainerBase, ICloneable
    {
        #region Member Variables

        /// <summary>
        /// Any of these fields may be null. A null field is left out of GetSupportedAttributes, and
        /// GetValue throws when asked for its name.
        /// </summary>
        IAgtVoyField m_location;
        IAgtVoyField m_containerName;
        IAgtVoyField m_rows;
        IAgtVoyField m_columns;
        IAgtVoyField m_shape;
        IAgtVoyField m_isVial;

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Creates a sample container from the given fields.
        /// </summary>
        /// <param name="location">A NameValuePair object</param>
        /// <param name="containerName">A NameValuePair object</param>
        /// <param name="rows">A NameValuePair object</param>
        /// <param name="columns">A NameValuePair object</param>
        /// <param name="shape">A NameValuePair object</param>
        /// <param name="isVial">A NameValuePair object</param>
        public SampleContainer(IAgtVoyField location, IAgtVoyField containerName, IAgtVoyField rows, IAgtVoyField columns, IAgtVoyField shape, IAgtVoyField isVial)
        {
            string strMethodName = "SampleContainer::SampleContainer";

            TraceMe.Entry(1, strMethodName);

            try
            {
                // The references are stored as given, with no null checks and no copies. Later
                // changes to a passed field object therefore show through this container.
                m_location = location;
                m_containerName = containerName;
                m_rows = rows;
                m_columns = columns;
                m_shape = shape;
                m_isVial = isVial;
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
        /// Gives location of container.
        /// </summary>
        public IAgtVoyField Location
        {
            get
            {
                return m_location;
            }
        }

        /// <summary>
        /// Gives containername of container.
        /// </summary>
        public IAgtVoyField ContainerName
        {
            get
            {
                return m_containerName;
            }
        }

        /// <summary>
        /// Gives number of rows in container.
        /// </summary>
        public IAgtVoyField Rows
        {
            get
            {
                return m_rows;
            }
        }

        /// <summary>
        /// Gives number of columns in container.
        /// </summary>
        public IAgtVoyField Columns
        {
            get
            {
                return m_columns;
            }
        }

        /// <summary>
        /// Gives shape of container.
        /// </summary>
        public IAgtVoyField Shape
        {
            get
            {
                return m_shape;
            }
        }

        /// <summary>
        /// Gives info regarding whether container is vial or not.
        /// </summary>
        public IAgtVoyField IVial  
        {
            // The reflection lookups see this field under the property name "IVial", so callers of
            // GetValue must pass that exact string.
            get
            {
                return m_isVial;
            }
        }

        /// <summary>
        /// Returns the Value of the field whose public property name equals fieldName. The property
        /// is found by reflection on the runtime type, so properties added by a derived type take
        /// part too.
        /// </summary>
        public string GetValue(string fieldName)
        {
            string strMethodName = "SampleContainer::GetValue";

            TraceMe.Entry(1, strMethodName);
            try
            {
                Type t = this.GetType();

                PropertyInfo[] pInfo = t.GetProperties();

                // The match is case-sensitive and ordinal, and it requires the property's current
                // value to be a non-null IAgtVoyField. For example, "Rows" matches but "rows" does
                // not, and "Shape" fails while m_shape is null.
                IEnumerable<PropertyInfo> possibleFieldInfos = pInfo.Where(property => property.GetValue(this, null) is IAgtVoyField && string.Equals(fieldName, property.Name));

                // First throws InvalidOperationException when nothing matched, whether the name is
                // unknown or the field is null. The catch block then traces that exception and
                // rethrows it.
                PropertyInfo fieldProperty = possibleFieldInfos.First();

                object result = fieldProperty.GetValue(this, null);

                IAgtVoyField resultObject = result as IAgtVoyField;

                // A null field never gets this far, because it fails the filter above. In practice
                // the String.Empty branch is not reached for a field that stays unchanged.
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

        /// <summary>
        /// Lists the names of all public properties whose current value is a non-null IAgtVoyField.
        /// For example, with only m_shape null, the array holds five names and leaves out "Shape".
        /// With every field null, the array is empty.
        /// </summary>
        public string[] GetSupportedAttributes()
        {
            string strMethodName = "SampleContainer::GetValue";

            TraceMe.Entry(1, strMethodName);

            try
            {
                Type t = this.GetType();

                PropertyInfo[] pInfo = t.GetProperties();

                // Reflection does not promise an order of properties, so callers should not depend
                // on the order of the names.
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
        /// Builds an independent SampleContainer whose fields are each field's own Clone result.
        /// </summary>
        public object Clone()
        {
            string strMethodName = "SampleContainer::GetValue";

            TraceMe.Entry(1, strMethodName);

            try
            {
                // Each non-null field must implement ICloneable; a null field stays null in the
                // copy, and one that does not implement it throws before the copy is built, and
                // the trace records the exception before rethrowing.
                IAgtVoySampleContainer container = new SampleContainer(m_location == null ? null : ((ICloneable)m_location).Clone()
                                                               as IAgtVoyField,
                                                               m_containerName == null ? null : ((ICloneable)m_containerName).Clone()
                                                               as IAgtVoyField,
                                                               m_rows == null ? null : ((ICloneable)m_rows).Clone()
                                                               as IAgtVoyField,
                                                               m_columns == null ? null : ((ICloneable)m_columns).Clone()
                                                               as IAgtVoyField,
                                                               m_shape == null ? null : ((ICloneable)m_shape).Clone()
                                                               as IAgtVoyField,
                                                               m_isVial == null ? null : ((ICloneable)m_isVial).Clone()
                                                               as IAgtVoyField);

                return container;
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
