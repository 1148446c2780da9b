using System;
using System.Data;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions.Configuration
{
    /// <summary>
    /// The worklist column provider configuration (WorklistColumnProviderConfig.xml), read as a data set
    /// whose tables follow the file.
    /// </summary>
    [Serializable]
    public class WorklistColumnProviderConfig : DataSet
    {
        public WorklistColumnProviderConfig()
        {
            DataSetName = "WorklistColumnProviderConfig";
        }
    }
}
