using System;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    /// <summary>
    /// The dynamic MRM editor as a host opens it: the editor form on a QQQ method, shown modally;
    /// what the form hands back when it is closed is returned.
    /// </summary>
    public class DMRMEditor : IDMRMEditor
    {
        bool _faimsSupported;

        #region IDMRMEditor Members

        public string ViewDMRM(string qqqMethod, string methodPath)
        {
            using (DMRMEditorForm form = new DMRMEditorForm(FAIMSSupported))
            {
                form.MethodPath = methodPath;
                // A method that is not a readable DynamicMRM method is not opened (PopulateTable
                // has said why when the method is of another scan type).
                if (!form.PopulateTable(qqqMethod))
                    return string.Empty;
                form.ShowDialog();
                return form.GetCurrentMethod();
            }
        }

        public bool FAIMSSupported
        {
            get { return _faimsSupported; }
            set { _faimsSupported = value; }
        }

        #endregion
    }
}
