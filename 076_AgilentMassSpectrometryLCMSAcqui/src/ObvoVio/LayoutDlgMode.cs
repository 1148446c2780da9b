namespace Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio
{
    /// <summary>
    /// What the layout dialog is opened for: picking a layout to load, or naming one to save.
    /// </summary>
    public enum LayoutDlgMode
    {
        Load,
        Save
    }
}
