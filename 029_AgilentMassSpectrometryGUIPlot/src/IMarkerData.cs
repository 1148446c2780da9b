namespace Agilent.MassSpectrometry.GUI.Plot
{
    /// <summary>
    /// Markers a pane draws at data positions when DrawMarkers is set.
    /// </summary>
    public interface IMarkerData
    {
        int GetCount();
        bool DisplayMarker(int index);
        void GetMarker(int index, ref double x, ref double y, ref Marker marker);
    }
}
