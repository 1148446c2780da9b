namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    using System;
    using System.Runtime.InteropServices;
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

    /// <summary>
    /// Describes one acquired data file. Every member is a read-only string, CaptureTime included,
    /// so callers parse any values themselves.
    /// </summary>
    [ComVisible(true), Guid("2762D723-4323-44c9-B13E-B3648FBA4234")]
    public interface IDataFileInfo
    {
        /// <summary>
        /// Get single sample resource id (e.g. "CaptureTime=xxx;TgtC1=100;TgtC2=150")
        /// </summary>
        string ResourceId
        {
            get;
        }

        /// <summary>
        /// Get Sample name (e.g. "Order#001")
        /// </summary>
        string ResourceName
        {
            get;
        }

        /// <summary>
        /// Get Display display (e.g. "Order#001[1,100,00]")
        /// </summary>
        string DisplayName
        {
            get;
        }

        /// <summary>
        /// Get data file capture time
        /// </summary>
        string CaptureTime
        {
            get;
        }

        /// <summary>
        /// Get sample device id
        /// </summary>
        string DeviceId
        {
            get;
        }

        /// <summary>
        /// Get sample device id display
        /// </summary>
        string DeviceDisplayName
        {
            get;
        }

        /// <summary>
        /// Get device unit info
        /// </summary>
        string Unit
        {
            get;
        }
    }

    /// <summary>
    /// Adds a single value to the data file description, one per parameter.
    /// </summary>
    [ComVisible(true), Guid("EFA8C073-91DB-4f5f-A034-C6EC5ED33618")]
    public interface IDataFileParamInfo : IDataFileInfo
    {
        /// <summary>
        /// Get parameter info or value
        /// </summary>
        string Value
        {
            get;
        }
    }

    /// <summary>
    /// Groups several parameter entries that share the same data file description.
    /// </summary>
    [ComVisible(true), Guid("2A67B831-A7FE-4743-B48A-578A936A65AC")]
    public interface IDataFileTableInfo : IDataFileInfo
    {
        /// <summary>
        /// Each element also carries its own IDataFileInfo members.
        /// </summary>
        IDataFileParamInfo[] Values
        {
            get;
        }
    }

    /// <summary>
    /// ISpecialInfo Interface 
    /// </summary>
    [ComVisible(true), Guid("12A3BF66-F4EE-4b65-9263-938756C245EA")]
    public interface ISpecialInfo
    {
        /// <summary>
        /// Initialize object during creation based on provided parameters
        /// </summary>
        void Initialize(string initParams);

        /// <summary>
        /// Obtain Array of sample info IDataFileInfo information based on an optional capture time parameter
        /// </summary>
        IDataFileInfo[] GetItemInfo(string captureTime);
    }    
}
