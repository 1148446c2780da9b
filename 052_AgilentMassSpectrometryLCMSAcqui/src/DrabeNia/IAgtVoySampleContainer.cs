using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// Each attribute comes back as an IAgtVoyField, so its name, display text and value type
    /// travel with its string value.
    /// </summary>
    [ComVisible(true)]
    [Guid("8B8C4BAC-ED58-4b7b-9734-ADD7DDDD56AB")]
    public interface IAgtVoySampleContainer : IAgtSampleContainerBase
    {
        /// <summary>
        /// The Location attribute for container. 
        /// This attribute can be Vial.
        /// </summary>
        IAgtVoyField Location
        {
            get;
        }

        /// <summary>
        /// The display name of the container.
        /// This attribute value will be combination of container type for e.g. "Tray" with container number e.g. "1"
        /// </summary>
        IAgtVoyField ContainerName
        {
            get;
        }

        /// <summary>
        /// Total number of rows in a container.
        /// This attribute is available only when Shape is "Array".
        /// </summary>
        IAgtVoyField Rows
        {
            // Rows and Columns are only meaningful for an array shape, so callers should check
            // Shape before reading them.
            get;
        }

        /// <summary>
        /// Total number of columns in a container.
        /// This attribute is available only when Shape is "Array".
        /// </summary>
        IAgtVoyField Columns
        {
            get;
        }

        /// <summary>
        /// Type of container. This is derived from Location container attribute. 
        /// Descriminating factor used to define the shape value can be whether Location is array or linear
        /// </summary>
        IAgtVoyField Shape
        {
            get;
        }

        /// <summary>
        /// This member has no description here; its meaning depends on the implementation.
        /// </summary>
        IAgtVoyField IVial
        {
            get;
        }
    }
}
