#region

using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;


#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo
{
    /// <summary>
    /// Script Browse interface
    /// </summary>
    [ComVisible(true), Guid("06CA9A5C-9D69-4cf7-96D3-45B6F76464EF")]
    public interface IRalvoRo
    {
        /// <summary>
        /// Open Script Browse Script
        /// </summary>
        /// <param name="ScriptInfo">Script info </param>
        void GetScriptInfo(
            ref ITallalorVoyScriptInfo ScriptInfo);  
    }
}
