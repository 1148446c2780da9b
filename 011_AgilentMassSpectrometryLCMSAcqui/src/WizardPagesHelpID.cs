using System;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
    /// <summary>
    /// Context help identifiers for the wizard pages; each page passes its constant when help is
    /// requested, so changing a value changes which help topic opens.
    /// </summary>
    class WizardPagesHelpID
    {
        public const Int64 WORKLIST_ONLY_WIZARD_PAGE = 57100 ;   // Worklist Only page
        public const Int64 IMPORT_WIZARD_PAGE = 57110 ;          // Create from file page
        public const Int64 QUANT_WIZARD_PAGE = 57113;            // Quantitaion Operation page
        public const Int64 ACQUISITION_WIZARD_PAGE = 57111 ;     // Acquistion Operation page
        /// <summary>
        /// Falls outside the 571xx range used by the other pages.
        /// </summary>
        public const Int64 WORKLIST_WIZARD_PAGE = 56004;         // Worklist info
        public const Int64 WORKLIST_IMPORT_WIZARD_PAGE = 57114;  // Worklist Create Page
        public const Int64 WORKLIST_QUANT_WIZARD_PAGE = 57115;   // Worklist quant page
    }
}
