/*
 * Holds numeric help identifiers for the Quant method page and its two browse dialogs.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.JalvoTec
{
    class MethodDAQuantHelpID
    {
        public const long HLP_METHOD_DA_QUANT = 53001;
        public const long HLP_METHOD_DA_QUANT_METHBROWSEDLG = 53821;
        public const long HLP_METHOD_DA_QUANT_RPTTEMPLATEBROWSEDLG = 53821;  //same doc id as method browser.
    }
}
