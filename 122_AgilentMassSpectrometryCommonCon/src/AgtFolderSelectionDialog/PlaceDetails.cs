/*
 * A plain record of one place; MinValue and empty strings mean not yet set.
 */
namespace Agilent.MassSpectrometry.CommonControls.AgtFolderSelectionDialog
{
    class PlaceDetails
    {
        public int PlaceID = int.MinValue;
        public string PlaceName = string.Empty;
        public string PlacePath = string.Empty;
        public int IconIndex = int.MinValue;
    }
}
