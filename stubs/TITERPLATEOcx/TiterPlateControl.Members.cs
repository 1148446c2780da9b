// Stand-in for the plate control (continued): its settings, each held as it was set (read back unchanged, none drawn
// but the ones the drawing uses), and the operations the add-multiple-samples dialog does not use, which it does not offer.
using System;
using TITERPLATELib;

namespace TITERPLATEOcx
{
    public partial class TiterPlateControl
    {
        void ITiterPlateControl.resetSettings() { throw NotOffered("resetSettings"); }
        void ITiterPlateControl.clearAllResultInfos() { throw NotOffered("clearAllResultInfos"); }
        void ITiterPlateControl.clearResultInfo(int vid) { throw NotOffered("clearResultInfo"); }
        void ITiterPlateControl.clearResultInfoForUID(int uid) { throw NotOffered("clearResultInfoForUID"); }
        void ITiterPlateControl.clearResultInfos(object vid) { throw NotOffered("clearResultInfos"); }
        void ITiterPlateControl.clearResultInfoForUIDs(object uid) { throw NotOffered("clearResultInfoForUIDs"); }
        void ITiterPlateControl.clearResultInfoOfWellWithUID(int vid, int uid) { throw NotOffered("clearResultInfoOfWellWithUID"); }
        void ITiterPlateControl.clearResultInfoOfWellForUIDs(int vid, object uid) { throw NotOffered("clearResultInfoOfWellForUIDs"); }
        void ITiterPlateControl.clearAllWellInfos() { throw NotOffered("clearAllWellInfos"); }
        void ITiterPlateControl.clearWellInfo(int vid) { throw NotOffered("clearWellInfo"); }
        void ITiterPlateControl.clearWellInfos(object VIDS) { throw NotOffered("clearWellInfos"); }
        void ITiterPlateControl.clearSelectionOfWell(int vid) { throw NotOffered("clearSelectionOfWell"); }
        void ITiterPlateControl.clearSelectionOfResultInfo(int uid) { throw NotOffered("clearSelectionOfResultInfo"); }
        void ITiterPlateControl.clearSelectionOfWells(object VIDS) { throw NotOffered("clearSelectionOfWells"); }
        void ITiterPlateControl.clearSelectionForResultInfos(object uids) { throw NotOffered("clearSelectionForResultInfos"); }
        void ITiterPlateControl.clearSelectionOfWellForResultInfos(int vid, object uids) { throw NotOffered("clearSelectionOfWellForResultInfos"); }
        void ITiterPlateControl.selectAll() { throw NotOffered("selectAll"); }
        void ITiterPlateControl.setSelectionOfWell(int vid) { throw NotOffered("setSelectionOfWell"); }
        void ITiterPlateControl.setSelectionOfResultInfo(int uid) { throw NotOffered("setSelectionOfResultInfo"); }
        void ITiterPlateControl.setSelectionOfWells(object vid) { throw NotOffered("setSelectionOfWells"); }
        void ITiterPlateControl.setSelectionOfResultInfos(object uid) { throw NotOffered("setSelectionOfResultInfos"); }
        void ITiterPlateControl.setSelectionOfWellForResultInfos(int vid, object uid) { throw NotOffered("setSelectionOfWellForResultInfos"); }
        void ITiterPlateControl.addResultInfo(int vid, object ResultInfos) { throw NotOffered("addResultInfo"); }
        void ITiterPlateControl.setWellInfo(int vid, object wellInfo) { throw NotOffered("setWellInfo"); }
        void ITiterPlateControl.getWellShortLabel(int vid, ref string pVal) { throw NotOffered("getWellShortLabel"); }
        void ITiterPlateControl.setWellShortLabel(int vid, string newVal) { throw NotOffered("setWellShortLabel"); }
        void ITiterPlateControl.getSurfaceColorOfWell(int vid, ref int color) { throw NotOffered("getSurfaceColorOfWell"); }
        void ITiterPlateControl.setSurfaceColorOfWell(int vid, int color) { throw NotOffered("setSurfaceColorOfWell"); }
        void ITiterPlateControl.getResultInfoColor(int uid, ref int color) { throw NotOffered("getResultInfoColor"); }
        void ITiterPlateControl.setResultInfoColor(int uid, int color) { throw NotOffered("setResultInfoColor"); }
        void ITiterPlateControl.getZoomQuadrant(ref int quadrant, ref int zoomLevel) { throw NotOffered("getZoomQuadrant"); }
        void ITiterPlateControl.setZoomQuadrant(int quadrant, int zoomLevel) { throw NotOffered("setZoomQuadrant"); }
        void ITiterPlateControl.getWellPercentArea(ref int percentage) { throw NotOffered("getWellPercentArea"); }
        void ITiterPlateControl.setWellPercentArea(int percentage) { throw NotOffered("setWellPercentArea"); }
        void ITiterPlateControl.getVID(int uid, ref int vid) { throw NotOffered("getVID"); }
        void ITiterPlateControl.getUID(int vid, ref object uids) { throw NotOffered("getUID"); }
        void ITiterPlateControl.getSelectedResultInfosOfWell(int vid, ref object uids) { throw NotOffered("getSelectedResultInfosOfWell"); }
        void ITiterPlateControl.getSelection(ref object uids) { throw NotOffered("getSelection"); }
        void ITiterPlateControl.getBlinkFlagOfWell(int vid, ref int pVal) { throw NotOffered("getBlinkFlagOfWell"); }
        void ITiterPlateControl.setBlinkFlagOfWell(int vid, int newVal) { throw NotOffered("setBlinkFlagOfWell"); }
        void ITiterPlateControl.getSelectFlagOfWell(int vid, ref int pVal) { throw NotOffered("getSelectFlagOfWell"); }
        void ITiterPlateControl.setSelectFlagOfWell(int vid, int newVal) { throw NotOffered("setSelectFlagOfWell"); }
        void ITiterPlateControl.getWellInfo(int vid, ref object wellInfo) { throw NotOffered("getWellInfo"); }
        void ITiterPlateControl.getResultInfoCount(int vid, ref int pVal) { throw NotOffered("getResultInfoCount"); }
        void ITiterPlateControl.getResultInfos(int vid, ref object resultInfoData) { throw NotOffered("getResultInfos"); }
        void ITiterPlateControl.getSelectionByVID(ref object VIDS) { throw NotOffered("getSelectionByVID"); }
        void ITiterPlateControl.showNavigator() { throw NotOffered("showNavigator"); }
        void ITiterPlateControl.setCheckOfResultInfos(object uid) { throw NotOffered("setCheckOfResultInfos"); }
        void ITiterPlateControl.clearCheckOfResultInfos(object uids) { throw NotOffered("clearCheckOfResultInfos"); }
        void ITiterPlateControl.setCheckedOfWell(int vid) { throw NotOffered("setCheckedOfWell"); }
        void ITiterPlateControl.clearCheckedOfWell(int vid) { throw NotOffered("clearCheckedOfWell"); }
        void ITiterPlateControl.getChecked(ref object uids) { throw NotOffered("getChecked"); }
        void ITiterPlateControl.checkAll() { throw NotOffered("checkAll"); }
        void ITiterPlateControl.unCheckAll() { throw NotOffered("unCheckAll"); }
        short ITiterPlateControl.PlateSize { get { return Get<short>("PlateSize"); } set { Set("PlateSize", value); } }
        short ITiterPlateControl.MasterPolicy { get { return Get<short>("MasterPolicy"); } set { Set("MasterPolicy", value); } }
        short ITiterPlateControl.SelectionPolicy { get { return Get<short>("SelectionPolicy"); } set { Set("SelectionPolicy", value); } }
        uint ITiterPlateControl.ControlBackColor { get { return Get<uint>("ControlBackColor"); } set { Set("ControlBackColor", value); } }
        uint ITiterPlateControl.TooltipBackColor { get { return Get<uint>("TooltipBackColor"); } set { Set("TooltipBackColor", value); } }
        uint ITiterPlateControl.TooltipTextColor { get { return Get<uint>("TooltipTextColor"); } set { Set("TooltipTextColor", value); } }
        uint ITiterPlateControl.FocusColor { get { return Get<uint>("FocusColor"); } set { Set("FocusColor", value); } }
        uint ITiterPlateControl.SelectionColor { get { return Get<uint>("SelectionColor"); } set { Set("SelectionColor", value); } }
        uint ITiterPlateControl.LineColor { get { return Get<uint>("LineColor"); } set { Set("LineColor", value); } }
        uint ITiterPlateControl.DefaultSurfaceColor { get { return Get<uint>("DefaultSurfaceColor"); } set { Set("DefaultSurfaceColor", value); } }
        uint ITiterPlateControl.DefaultWellColor { get { return Get<uint>("DefaultWellColor"); } set { Set("DefaultWellColor", value); } }
        uint ITiterPlateControl.DefaultFrameColor { get { return Get<uint>("DefaultFrameColor"); } set { Set("DefaultFrameColor", value); } }
        uint ITiterPlateControl.PlateColor { get { return Get<uint>("PlateColor"); } set { Set("PlateColor", value); } }
        uint ITiterPlateControl.LabelColor { get { return Get<uint>("LabelColor"); } set { Set("LabelColor", value); } }
        uint ITiterPlateControl.WellFrameColor { get { return Get<uint>("WellFrameColor"); } set { Set("WellFrameColor", value); } }
        uint ITiterPlateControl.MasterColor { get { return Get<uint>("MasterColor"); } set { Set("MasterColor", value); } }
        int ITiterPlateControl.ToolTip { get { return Get<int>("ToolTip"); } set { Set("ToolTip", value); } }
        int ITiterPlateControl.SampleInfo { get { return Get<int>("SampleInfo"); } set { Set("SampleInfo", value); } }
        short ITiterPlateControl.WellShape { get { return Get<short>("WellShape"); } set { Set("WellShape", value); } }
        short ITiterPlateControl.MinWidth { get { return Get<short>("MinWidth"); } set { Set("MinWidth", value); } }
        short ITiterPlateControl.MinHeight { get { return Get<short>("MinHeight"); } set { Set("MinHeight", value); } }
        int ITiterPlateControl.BlinkFlag { get { return Get<int>("BlinkFlag"); } set { Set("BlinkFlag", value); } }
        int ITiterPlateControl.Navigator { get { return Get<int>("Navigator"); } set { Set("Navigator", value); } }
        int ITiterPlateControl.WellTooltipCoordinates { get { return Get<int>("WellTooltipCoordinates"); } set { Set("WellTooltipCoordinates", value); } }
        int ITiterPlateControl.WellTooltipLongLabel { get { return Get<int>("WellTooltipLongLabel"); } set { Set("WellTooltipLongLabel", value); } }
        int ITiterPlateControl.WellTooltipResultColorLabel { get { return Get<int>("WellTooltipResultColorLabel"); } set { Set("WellTooltipResultColorLabel", value); } }
        int ITiterPlateControl.WellTooltipResultColor { get { return Get<int>("WellTooltipResultColor"); } set { Set("WellTooltipResultColor", value); } }
        int ITiterPlateControl.WellTooltipComment { get { return Get<int>("WellTooltipComment"); } set { Set("WellTooltipComment", value); } }
        int ITiterPlateControl.WellToolTipSelection { get { return Get<int>("WellToolTipSelection"); } set { Set("WellToolTipSelection", value); } }
        int ITiterPlateControl.SurfaceTooltipCoordinates { get { return Get<int>("SurfaceTooltipCoordinates"); } set { Set("SurfaceTooltipCoordinates", value); } }
        int ITiterPlateControl.SurfaceTooltipColor { get { return Get<int>("SurfaceTooltipColor"); } set { Set("SurfaceTooltipColor", value); } }
        int ITiterPlateControl.SurfaceTooltipColorLabel { get { return Get<int>("SurfaceTooltipColorLabel"); } set { Set("SurfaceTooltipColorLabel", value); } }
        short ITiterPlateControl.MasterWell { get { return Get<short>("MasterWell"); } set { Set("MasterWell", value); } }
        short ITiterPlateControl.FocusWell { get { return Get<short>("FocusWell"); } set { Set("FocusWell", value); } }
        int ITiterPlateControl.SurfaceTooltip { get { return Get<int>("SurfaceTooltip"); } set { Set("SurfaceTooltip", value); } }
        int ITiterPlateControl.WellTooltip { get { return Get<int>("WellTooltip"); } set { Set("WellTooltip", value); } }
        int ITiterPlateControl.WellColorVisibility { get { return Get<int>("WellColorVisibility"); } set { Set("WellColorVisibility", value); } }
        int ITiterPlateControl.SurfaceColorVisibility { get { return Get<int>("SurfaceColorVisibility"); } set { Set("SurfaceColorVisibility", value); } }
        short ITiterPlateControl.LabelingScheme { get { return Get<short>("LabelingScheme"); } set { Set("LabelingScheme", value); } }
        short ITiterPlateControl.CutOutEdge { get { return Get<short>("CutOutEdge"); } set { Set("CutOutEdge", value); } }
        short ITiterPlateControl.Orientation { get { return Get<short>("Orientation"); } set { Set("Orientation", value); } }
        int ITiterPlateControl.WellTooltipChecked { get { return Get<int>("WellTooltipChecked"); } set { Set("WellTooltipChecked", value); } }
        int ITiterPlateControl.ContextMenu { get { return Get<int>("ContextMenu"); } set { Set("ContextMenu", value); } }
        uint ITiterPlateControl.TooltipSelectionHighlightColor { get { return Get<uint>("TooltipSelectionHighlightColor"); } set { Set("TooltipSelectionHighlightColor", value); } }
        uint ITiterPlateControl.BlinkColor { get { return Get<uint>("BlinkColor"); } set { Set("BlinkColor", value); } }
        stdole.IFontDisp ITiterPlateControl.LabelFont { get { return Get<stdole.IFontDisp>("LabelFont"); } set { Set("LabelFont", value); } }
        stdole.IFontDisp ITiterPlateControl.SampleInfoFont { get { return Get<stdole.IFontDisp>("SampleInfoFont"); } set { Set("SampleInfoFont", value); } }
        stdole.IFontDisp ITiterPlateControl.ToolTipFont { get { return Get<stdole.IFontDisp>("ToolTipFont"); } set { Set("ToolTipFont", value); } }
        void ITiterPlateControl.let_LabelFont(stdole.IFontDisp pVal) { throw NotOffered("let_LabelFont"); }
        void ITiterPlateControl.let_SampleInfoFont(stdole.IFontDisp pVal) { throw NotOffered("let_SampleInfoFont"); }
        void ITiterPlateControl.let_ToolTipFont(stdole.IFontDisp pVal) { throw NotOffered("let_ToolTipFont"); }
        void ITiterPlateControl.setLabelFontSize(int newVal) { throw NotOffered("setLabelFontSize"); }
        short ITiterPlateControl.PlateMode { get { return Get<short>("PlateMode"); } set { Set("PlateMode", value); } }
        short ITiterPlateControl.SipperType { get { return Get<short>("SipperType"); } set { Set("SipperType", value); } }
        int ITiterPlateControl.AllowDuplicatesInSelection { get { return Get<int>("AllowDuplicatesInSelection"); } set { Set("AllowDuplicatesInSelection", value); } }
        short ITiterPlateControl.RowRatio { get { return Get<short>("RowRatio"); } set { Set("RowRatio", value); } }
        short ITiterPlateControl.ColumnRatio { get { return Get<short>("ColumnRatio"); } set { Set("ColumnRatio", value); } }
        int ITiterPlateControl.RowLabelVisiblity { get { return Get<int>("RowLabelVisiblity"); } set { Set("RowLabelVisiblity", value); } }
        int ITiterPlateControl.ColumnLabelVisiblity { get { return Get<int>("ColumnLabelVisiblity"); } set { Set("ColumnLabelVisiblity", value); } }
        short ITiterPlateControl.NumberOfRows { get { return Get<short>("NumberOfRows"); } set { Set("NumberOfRows", value); } }
        short ITiterPlateControl.NumberOfColumns { get { return Get<short>("NumberOfColumns"); } set { Set("NumberOfColumns", value); } }
        short ITiterPlateControl.LabelOrigin { get { return Get<short>("LabelOrigin"); } set { Set("LabelOrigin", value); } }
        short ITiterPlateControl.XLabelIncrement { get { return Get<short>("XLabelIncrement"); } set { Set("XLabelIncrement", value); } }
        short ITiterPlateControl.YLabelIncrement { get { return Get<short>("YLabelIncrement"); } set { Set("YLabelIncrement", value); } }
        short ITiterPlateControl.XStart { get { return Get<short>("XStart"); } set { Set("XStart", value); } }
        short ITiterPlateControl.YStart { get { return Get<short>("YStart"); } set { Set("YStart", value); } }
        string ITiterPlateControl.LabelPrefixString { get { return Get<string>("LabelPrefixString"); } set { Set("LabelPrefixString", value); } }
        int ITiterPlateControl.XAxisPresent { get { return Get<int>("XAxisPresent"); } set { Set("XAxisPresent", value); } }
        int ITiterPlateControl.YAxisPresent { get { return Get<int>("YAxisPresent"); } set { Set("YAxisPresent", value); } }
        short ITiterPlateControl.SelectionReturnPolicy { get { return Get<short>("SelectionReturnPolicy"); } set { Set("SelectionReturnPolicy", value); } }
        void ITiterPlateControl.getDisplayStringForVID(int vid, ref string pVal) { throw NotOffered("getDisplayStringForVID"); }
        void ITiterPlateControl.getVIDfromDisplayString(string displayString, ref int pVal) { throw NotOffered("getVIDfromDisplayString"); }
        short ITiterPlateControl.InterLeavePercentage { get { return Get<short>("InterLeavePercentage"); } set { Set("InterLeavePercentage", value); } }
        short ITiterPlateControl.InterLeaveDirection { get { return Get<short>("InterLeaveDirection"); } set { Set("InterLeaveDirection", value); } }
        int ITiterPlateControl.viewSurfaceAreaOfWell { get { return Get<int>("viewSurfaceAreaOfWell"); } set { Set("viewSurfaceAreaOfWell", value); } }
        short ITiterPlateControl.SampleRowNumberOffset { get { return Get<short>("SampleRowNumberOffset"); } set { Set("SampleRowNumberOffset", value); } }
        short ITiterPlateControl.OptimzationPercentage { get { return Get<short>("OptimzationPercentage"); } set { Set("OptimzationPercentage", value); } }
        int ITiterPlateControl.BorderAroundFrameLessView { get { return Get<int>("BorderAroundFrameLessView"); } set { Set("BorderAroundFrameLessView", value); } }
        int ITiterPlateControl.ViewSampleRowNumber { get { return Get<int>("ViewSampleRowNumber"); } set { Set("ViewSampleRowNumber", value); } }
        void ITiterPlateControl.setTagValueOfWell(int index, int pVal) { throw NotOffered("setTagValueOfWell"); }
        void ITiterPlateControl.getTagValueOfWell(int index, ref int pVal) { throw NotOffered("getTagValueOfWell"); }
        short ITiterPlateControl.HorizontalAlignment { get { return Get<short>("HorizontalAlignment"); } set { Set("HorizontalAlignment", value); } }
        short ITiterPlateControl.VerticalAlignment { get { return Get<short>("VerticalAlignment"); } set { Set("VerticalAlignment", value); } }
        short ITiterPlateControl.SelectionDrawMode { get { return Get<short>("SelectionDrawMode"); } set { Set("SelectionDrawMode", value); } }
        int ITiterPlateControl.EnableSelection { get { return Get<int>("EnableSelection"); } set { Set("EnableSelection", value); } }
        int ITiterPlateControl.Stretched { get { return Get<int>("Stretched"); } set { Set("Stretched", value); } }
        string ITiterPlateControl.PlateLabel { get { return Get<string>("PlateLabel"); } set { Set("PlateLabel", value); } }
    }
}
