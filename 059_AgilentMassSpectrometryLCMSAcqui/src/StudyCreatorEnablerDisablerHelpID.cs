using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.StudyCreatorEnabler
{
    /// <summary>
    /// Topic ids inside the acquisition help file.
    /// </summary>
    class StudyCreatorEnablerDisablerHelpID
    {
        /// <summary>
        /// help topic Id for Study Creator Enabler
        /// </summary>
        public const Int64 STUDY_CREATOR_ENABLER = 57131;
    }
}
