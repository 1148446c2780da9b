/*
 * Abstract base for column configuration parts whose data lives in a separate ColumnDataType
 * object supplied by each subclass. Every property here is a thin pass-through to ColumnType,
 * covering the particle size, packing material and pore size values together with their unit,
 * format and input-mask strings. This class holds no state and raises no notifications of its own,
 * so any reaction to a change comes from the object behind ColumnType.
 */
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public abstract class ConfigColumnDataType : DriverBase.DriverBaseBO.ConfigPart, IColumnDataType
    {
        /// <summary>
        /// Evaluated on every property access, so a subclass must return a non-null object, and
        /// returning different instances between calls would split reads and writes across objects.
        /// </summary>
        protected abstract ColumnDataType ColumnType { get; }

        protected ConfigColumnDataType(bool isInfrastructure, ChipCubeConfig root, ConfigColumnDataType defaultData)
            : base(isInfrastructure, root, defaultData)
        { }

        /// <summary>
        /// Reads and writes go straight to ColumnType; no value is cached in this part.
        /// </summary>
        public double ParticalSize
        {
            get { return ColumnType.ParticalSize; }
            set { ColumnType.ParticalSize = value; }
        }
        /// <summary>
        /// Read-only, with the text produced by ColumnType.
        /// </summary>
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string ParticalSizeWithUnit { get { return ColumnType.ParticalSizeWithUnit; } }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string ParticalSize_FormatString
        {
            get { return ColumnType.ParticalSize_FormatString; }
            set { ColumnType.ParticalSize_FormatString = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string ParticalSize_InputMask
        {
            get { return ColumnType.ParticalSize_InputMask; }
            set { ColumnType.ParticalSize_InputMask = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string ParticalSize_Unit
        {
            get { return ColumnType.ParticalSize_Unit; }
            set { ColumnType.ParticalSize_Unit = value; }
        }

        /// <summary>
        /// Unlike the numeric values, it has no unit, format or input-mask companions.
        /// </summary>
        public string PackingMaterial
        {
            get { return ColumnType.PackingMaterial; }
            set { ColumnType.PackingMaterial = value; }
        }

        public double PoreSize
        {
            get { return ColumnType.PoreSize; }
            set { ColumnType.PoreSize = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string PoreSizeWithUnit { get { return ColumnType.PoreSizeWithUnit; } }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string PoreSize_FormatString
        {
            get { return ColumnType.PoreSize_FormatString; }
            set { ColumnType.PoreSize_FormatString = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string PoreSize_InputMask
        {
            get { return ColumnType.PoreSize_InputMask; }
            set { ColumnType.PoreSize_InputMask = value; }
        }
        [NoLimitCheck(true), IncludeIntoReport(false)]
        public string PoreSize_Unit
        {
            get { return ColumnType.PoreSize_Unit; }
            set { ColumnType.PoreSize_Unit = value; }
        }
    }
}
