/*
 * Declares the COM-visible dialog interface for adding several samples and the ControlSet enum
 * that names its fields. The fixed Guid attributes are the types' identities for COM clients.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TorroVo
{
    [ComVisible(true), Guid("587E5227-B4A9-45c9-B60E-C702214BF34B")]
    public interface ITallalorAddMultipleSamples
    {
        void Init(string dialogTitle, bool batchContext, ITallalorVoyMultipleSamplesInfo multipleSampleInfo, bool editSamples, string partOfMethodToRun);


        /// <summary>
        /// The result is returned as an int out parameter, not a bool.
        /// </summary>
        void ShowAddMultipleSamplesDialog(out int bOK);

        string GetPlateTrayPrefix();

        void EnableSpecificControls(ControlSet controlSet, out int specificControl);

        string GetSamplePositon(int index);

        ITallalorVoyMultipleSamplesInfo AddMultipleSampleInfo
        {
            get;
        }

        int SampleRowNumber
        {
            get;
            set;
        }

    }

    [ComVisible(true), Guid("30692351-B8F7-43c4-B1C7-88DCC81E1E02")]
    public enum ControlSet
    {
        /// <summary>
        /// The members take the values 0 to 5 in declaration order. COM callers see these numbers,
        /// so reordering or inserting a member changes what each number means.
        /// </summary>
        SampleName,

        SamplePosition,

        DataFile,

        AcqMethod,

        DAMethod,

        InjectionVolume
    }
}
