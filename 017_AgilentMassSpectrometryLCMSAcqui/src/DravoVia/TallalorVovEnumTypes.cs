/*
 * Defines the COM-visible selectors for method parameters and the method type values that the
 * method information interfaces pass around.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.DravoVia
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("FD5510CA-1271-48a0-AC02-83616CF41976"), ComVisible(true)]
    public enum EnumMethodParam
    {
        MU_PRERUN_SCRIPT,
        MU_POSTRUN_SCRIPT,
        MU_DESCRIPTION,
        MU_DAOPERATIONS,
        MU_ACQ_DA_DESCRIPTION
    }

    [ComVisible(true), Guid("145AB599-BFE9-4dba-B7B4-EF61FC073EE3")]
    public enum EnumMethodType
    {
        /// <summary>
        /// The values run 0, 1 and 2, and the alias names below share them, so Enum.ToString on
        /// such a value may return either of its two names.
        /// </summary>
        MU_MTYPE_ACQ,
        MU_MTYPE_DA,
        MU_MTYPE_ACQ_DA,
        // The names the add-multiple-samples dialog (005) uses for the same method types.
        AcqMethod = MU_MTYPE_ACQ,
        DAMethod = MU_MTYPE_DA,
        AcqAndDAMethod = MU_MTYPE_ACQ_DA
    }
}
