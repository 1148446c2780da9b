using System;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    public interface IDMRMEditor
    {
        /// <summary>
        /// Import a QQQ Method from QQQ .xml (not method only file)
        /// </summary>
        /// <param name="qqqMethod"></param>
        string ViewDMRM(string qqqMethod, string methodPath);

        bool FAIMSSupported
        {
            get; set;
        }
    }

    public interface IDMRMScheduler
    {
        /// <summary>
        /// Times, windows and ions are passed as plain doubles; polarity is free text.
        /// </summary>
        void AddMRM(long timesegID, long scansegID, String compoundName, double precursorIon, double productIon, double retTime, double window, String polarity);
        void RemoveAll();

        /// <summary>
        /// Add the selected MRMs as Dynamic MRMs to method file
        /// </summary>
        bool GenerateDynamicMRM();
    }
}
