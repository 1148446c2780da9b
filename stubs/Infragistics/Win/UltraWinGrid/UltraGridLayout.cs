// Stand-in for the third-party UI suite's grid layout: the bands (columns) and the display settings of a grid, saved and loaded as XML.
using System.Linq;
namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridLayout
    {
        public Scrollbars Scrollbars { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public bool UseFixedHeaders { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public EmptyRowSettings EmptyRowSettings { get; } = new EmptyRowSettings();
        public AutoFitStyle AutoFitStyle { get; set; }
        public UltraGridLayout()
        {
            Bands = new BandsCollection();
        }

        public BandsCollection Bands { get; private set; }
        /// <summary>The element of the whole grid, which finds the element drawn at a point.</summary>
        public UIElement UIElement { get; internal set; }
        public BandsCollection BandsSerializer { get { return Bands; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraGridOverride Override { get; private set; } = new UltraGridOverride();
        /// <summary>The value lists the layout's drop-down columns use.</summary>
        public AddNewBox AddNewBox { get; } = new AddNewBox();
        public Appearance CaptionAppearance { get; set; } = new Appearance();
        public UltraWinScrollBar.ScrollBarLook ScrollBarLook { get; set; } = new UltraWinScrollBar.ScrollBarLook();
        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
        public GroupByBox GroupByBox { get; private set; } = new GroupByBox();
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public TabNavigation TabNavigation { get; set; }

        internal UltraGrid Grid { get; set; }

        /// <summary>The grid's rows.</summary>
        public RowsCollection Rows { get { return Grid.Rows; } }

        /// <summary>The grid's one row scroll region and one column scroll region.</summary>
        public RowScrollRegion[] RowScrollRegions { get { return new[] { Grid.ActiveRowScrollRegion }; } }
        public ColScrollRegion[] ColScrollRegions { get { return new[] { Grid.ActiveColScrollRegion }; } }

        /// <summary>Writes the first band's columns (key, width, hidden, position, sort) as XML.</summary>
        public void SaveAsXml(System.IO.Stream stream)
        {
            new System.Xml.Linq.XElement("Layout", Bands.Count == 0 ? null : Bands[0].Columns.Select(c => new System.Xml.Linq.XElement("Column",
                new System.Xml.Linq.XAttribute("Key", c.Key), new System.Xml.Linq.XAttribute("Width", c.Width), new System.Xml.Linq.XAttribute("Hidden", c.Hidden),
                new System.Xml.Linq.XAttribute("Position", c.Header.VisiblePosition), new System.Xml.Linq.XAttribute("Sort", c.SortIndicator)))).Save(stream);
        }

        public void SaveAsXml(string fileName)
        {
            using (var stream = System.IO.File.Create(fileName))
                SaveAsXml(stream);
        }

        /// <summary>Gives the first band's columns of the same keys the saved width, hidden state, position and sort.</summary>
        public void LoadFromXml(System.IO.Stream stream)
        {
            foreach (var saved in System.Xml.Linq.XElement.Load(stream).Elements("Column"))
            {
                string key = (string)saved.Attribute("Key");
                if (Bands.Count == 0 || !Bands[0].Columns.Contains(key))
                    continue;
                UltraGridColumn column = Bands[0].Columns[key];
                column.Width = (int)saved.Attribute("Width");
                column.Hidden = (bool)saved.Attribute("Hidden");
                column.Header.VisiblePosition = (int)saved.Attribute("Position");
                column.SortIndicator = (SortIndicator)System.Enum.Parse(typeof(SortIndicator), (string)saved.Attribute("Sort"));
            }
        }

        public void LoadFromXml(string fileName)
        {
            using (var stream = System.IO.File.OpenRead(fileName))
                LoadFromXml(stream);
        }
    }
}
