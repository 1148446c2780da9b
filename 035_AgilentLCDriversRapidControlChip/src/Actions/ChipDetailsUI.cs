/*
 * Read-only panel that shows chip-cube status as label/value rows in four titled groups. The
 * constructor creates one root BindingSource typed for ChipCubeStatus and derives child sources
 * from it by member name. Every row is built against one of these sources before any data exists.
 * Initialize later points the root at the live status object, which supplies the values the rows
 * display. The layout is a stack of top-docked group boxes, each holding a two-column table, above
 * a button strip whose Close button calls DoClose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;
using Agilent.LCDrivers.RapidControl.RCDriverBase;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using System.IO;
using ColumnStyle = System.Windows.Forms.ColumnStyle;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    internal partial class ChipDetailsUI : ActionUIBase
    {
        /// <summary>
        /// Keys for the four row groups. GetGroupDisplayName maps each key to its caption and
        /// throws for any other value.
        /// </summary>
        enum InformationGroupEnum
        {
            General,
            AnalyticalColumn,
            EnrichementColumn,
            DiagnosticData
        };

        /// <summary>
        /// Root of the binding chain: every child source and every value row hangs off it. It is
        /// created before CreateLayout runs and only receives its real data in Initialize.
        /// </summary>
        readonly private BindingSource m_chipCubeStatusBindingSource;

        /// <summary>
        /// Maps each group key to its rows in display order. It is filled once in CreateLayout and
        /// read by CreateGroupBox, which assumes the requested key is present.
        /// </summary>
        private class NameValueMappings : Dictionary<InformationGroupEnum, List<NameValueMapping>>
        {
            public static string GetGroupDisplayName(InformationGroupEnum groupEnum)
            {
                switch (groupEnum)
                {
                    case InformationGroupEnum.General:
                        return "General Information";
                    case InformationGroupEnum.AnalyticalColumn:
                        return "Analytical Column";
                    case InformationGroupEnum.EnrichementColumn:
                        return "Enrichement Column";
                    case InformationGroupEnum.DiagnosticData:
                        return "Diagnostic Information";
                    default:
                        throw new ArgumentOutOfRangeException(string.Format("Received an unknown enum {0}", groupEnum));
                }                
            }
        }

        /// <summary>
        /// Immutable description of one row: the label text, the source that supplies the value,
        /// and the property name that the value editor binds to on that source.
        /// </summary>
        private class NameValueMapping
        {
            readonly private string m_propertyDisplayName;
            readonly private BindingSource m_bindingSource;
            readonly private string m_propertyName;

            public NameValueMapping(string propertyDisplayName, BindingSource bindingSource, string propertyName)
            {
                m_propertyDisplayName = propertyDisplayName;
                m_bindingSource = bindingSource;
                m_propertyName = propertyName;
            }

            public string PropertyDisplayName
            {
                get { return m_propertyDisplayName; }
            }

            public BindingSource BindingSource
            {
                get { return m_bindingSource; }
            }

            public string PropertyName
            {
                get { return m_propertyName; }
            }
        }



        /// <summary>
        /// The ChipDetailsUI constructor.
        /// </summary>
        public ChipDetailsUI()
        {
            // If the style library file is missing or cannot be read, the exception is swallowed
            // and construction continues without that style library.
            try
            {
                StyleManager.Load(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\AgilentLC.isl");
            }
            catch { }
            
            // Order matters here. The designer controls, including groupBoxContainerPanel and
            // buttonUltraGroupBox, must exist before CreateLayout adds boxes and reads the strip
            // height. The root source must also exist before child sources are derived from it.
            InitializeComponent();
            m_chipCubeStatusBindingSource = CreateBindingSource(typeof(ChipCubeStatus));
            CreateLayout();
            InitHelp(helpProviderChipDetailsUI, "RC1200ChipCubeEnu.chm", "LC_ChipCube_Control_ChipDetails.htm");
        }

        /// <summary>
        /// Creates the layout of user controls.
        /// </summary>
        private void CreateLayout()
        {
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();

            var nameValueMappings = new NameValueMappings();

            // Each child source is derived from the source passed as its parent. nv1 follows
            // ChipTag, nv2 Configuration, and nv3 ChipType under nv2. nv4 and nv5 follow
            // AnalyticalColumn and EnrichmentColumn under nv3.
            var nv1BindingSource = CreateBindingSource(m_chipCubeStatusBindingSource, "ChipTag");
            var nv2BindingSource = CreateBindingSource(m_chipCubeStatusBindingSource, "Configuration");
            var nv3BindingSource = CreateBindingSource(nv2BindingSource, "ChipType");
            var nv4BindingSource = CreateBindingSource(nv3BindingSource, "AnalyticalColumn");
            var nv5BindingSource = CreateBindingSource(nv3BindingSource, "EnrichmentColumn");
           
            // Rows appear in the order they are added. The General group mixes the root source
            // (ChipId) with ChipTag members.
            nameValueMappings[InformationGroupEnum.General] = new List<NameValueMapping>();
            nameValueMappings[InformationGroupEnum.General].Add(new NameValueMapping(DriverResources.String_ProductNumber, m_chipCubeStatusBindingSource, "ChipId"));
            nameValueMappings[InformationGroupEnum.General].Add(new NameValueMapping(DriverResources.String_SerialNumber, nv1BindingSource, "SerialNumber"));
            nameValueMappings[InformationGroupEnum.General].Add(new NameValueMapping(DriverResources.String_RevisionNumber, nv1BindingSource, "Revision"));
            nameValueMappings[InformationGroupEnum.General].Add(new NameValueMapping(DriverResources.String_Comment, nv1BindingSource, "Comment"));
            nameValueMappings[InformationGroupEnum.General].Add(new NameValueMapping(DriverResources.String_MaximumPressure, nv1BindingSource, "MaximumPressureWithUnit"));

            nameValueMappings[InformationGroupEnum.AnalyticalColumn] = new List<NameValueMapping>();            
            nameValueMappings[InformationGroupEnum.AnalyticalColumn].Add(new NameValueMapping(DriverResources.String_Length, nv4BindingSource, "LengthWithUnit"));
            nameValueMappings[InformationGroupEnum.AnalyticalColumn].Add(new NameValueMapping(DriverResources.String_Diameter, nv4BindingSource, "DiameterWithUnit"));
            nameValueMappings[InformationGroupEnum.AnalyticalColumn].Add(new NameValueMapping(DriverResources.String_ParticleSize, nv4BindingSource, "ParticalSizeWithUnit"));
            nameValueMappings[InformationGroupEnum.AnalyticalColumn].Add(new NameValueMapping(DriverResources.String_ParticleMaterial, nv4BindingSource, "PackingMaterial"));
            nameValueMappings[InformationGroupEnum.AnalyticalColumn].Add(new NameValueMapping(DriverResources.String_PoreSize, nv4BindingSource, "PoreSizeWithUnit"));

            nameValueMappings[InformationGroupEnum.EnrichementColumn] = new List<NameValueMapping>();            
            nameValueMappings[InformationGroupEnum.EnrichementColumn].Add(new NameValueMapping(DriverResources.String_Volume, nv5BindingSource, "VolumeWithUnit"));
            nameValueMappings[InformationGroupEnum.EnrichementColumn].Add(new NameValueMapping(DriverResources.String_ParticleSize, nv5BindingSource, "ParticalSizeWithUnit"));
            nameValueMappings[InformationGroupEnum.EnrichementColumn].Add(new NameValueMapping(DriverResources.String_ParticleMaterial, nv5BindingSource, "PackingMaterial"));
            nameValueMappings[InformationGroupEnum.EnrichementColumn].Add(new NameValueMapping(DriverResources.String_PoreSize, nv5BindingSource, "PoreSizeWithUnit"));

            nameValueMappings[InformationGroupEnum.DiagnosticData] = new List<NameValueMapping>();
            // Diagnostic rows draw from two levels: injection count and load times come from
            // ChipTag, and operating time comes from the root status object.
            nameValueMappings[InformationGroupEnum.DiagnosticData].Add(new NameValueMapping(DriverResources.String_NumberOfInjections, nv1BindingSource, "NumberOfInjections"));
            nameValueMappings[InformationGroupEnum.DiagnosticData].Add(new NameValueMapping(DriverResources.String_TimeInOperate, m_chipCubeStatusBindingSource, "TotalOperationTimeOfChipWithUnit"));
            nameValueMappings[InformationGroupEnum.DiagnosticData].Add(new NameValueMapping(DriverResources.String_FirstUsedOn, nv1BindingSource, "TimeOfFirstLoad"));
            nameValueMappings[InformationGroupEnum.DiagnosticData].Add(new NameValueMapping(DriverResources.String_LastUsedOn, nv1BindingSource, "TimeOfLastLoad"));
           
            AutoSize = true;
            
            // Boxes are added bottom-first. With DockStyle.Top, the control added last docks at
            // the very top, so General appears first on screen and Diagnostic last.
            var diagnosticInfoBox = CreateGroupBox(nameValueMappings, InformationGroupEnum.DiagnosticData);
            groupBoxContainerPanel.Controls.Add(diagnosticInfoBox);

            var enrichementInfoBox = CreateGroupBox(nameValueMappings, InformationGroupEnum.EnrichementColumn);            
            groupBoxContainerPanel.Controls.Add(enrichementInfoBox);

            var analyticalInfoBox = CreateGroupBox(nameValueMappings, InformationGroupEnum.AnalyticalColumn);
            // Only the Analytical and General boxes are assigned a height of 135. The other two
            // keep whatever size CreateGroupBox left them with.
            analyticalInfoBox.Height = 135;
            groupBoxContainerPanel.Controls.Add(analyticalInfoBox);

            var generalInfoBox = CreateGroupBox(nameValueMappings, InformationGroupEnum.General);
            generalInfoBox.Height = 135;
            groupBoxContainerPanel.Controls.Add(generalInfoBox);

            // Total height is the button strip plus the four boxes. For example, a 30-pixel strip
            // gives 30 + 135 + 135 + the enrichment height + the diagnostic height. Width is fixed
            // at 500 whatever the content.
            Height = buttonUltraGroupBox.Height + generalInfoBox.Height + analyticalInfoBox.Height + enrichementInfoBox.Height + diagnosticInfoBox.Height;
            Width = 500;

            PerformLayout();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Builds one titled, top-docked box for a group. Inside is a two-column table: a fixed
        /// 200-pixel label column and an auto-sized value column, with one row per mapping placed
        /// at the mapping's list index.
        /// </summary>
        private static UltraGroupBox CreateGroupBox(NameValueMappings nameValueMappings, InformationGroupEnum informationGroupEnum)
        {
            var ultraGroupBox = new UltraGroupBox();

            ultraGroupBox.Dock = DockStyle.Top;
            ultraGroupBox.Text = NameValueMappings.GetGroupDisplayName(informationGroupEnum);
            ultraGroupBox.AutoSize = true;
            
            var tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel.AutoSize = true;
            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));                        

            for (var i = 0; i < nameValueMappings[informationGroupEnum].Count; i++)
            {
                AddRow(tableLayoutPanel, nameValueMappings[informationGroupEnum][i], i);
            }

            ultraGroupBox.Controls.Add(tableLayoutPanel);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.PerformLayout();
            return ultraGroupBox;
        }

        /// <summary>
        /// Puts a label editor in column 0 and a bound value editor in column 1 of the given row.
        /// RowCount becomes row + 1, so calls for rows 0, 1 and 2 in sequence leave RowCount at 3.
        /// </summary>
        private static void AddRow(TableLayoutPanel tableLayoutPanel, NameValueMapping nameValueMapping, int row)
        {
            var propertyDisplayNameTextEditor = new UltraTextEditor();
            SetCommonTextEditorStyle(propertyDisplayNameTextEditor);
                        
            // Docked right so the label sits against the value column inside the 200-pixel label
            // column; 140 by 17 is its minimum size.
            propertyDisplayNameTextEditor.Dock = DockStyle.Right;
            propertyDisplayNameTextEditor.Text = nameValueMapping.PropertyDisplayName;
            propertyDisplayNameTextEditor.MinimumSize = new Size(140, 17);

            var propertyValueTextEditor = new UltraTextEditor();

            SetCommonTextEditorStyle(propertyValueTextEditor);
            propertyValueTextEditor.Dock = DockStyle.Fill;
            // formattingEnabled is true so the bound value is formatted for display.
            // DataSourceUpdateMode.Never means editor text is never written back to the status
            // object.
            propertyValueTextEditor.DataBindings.Add(new Binding("Text", nameValueMapping.BindingSource, nameValueMapping.PropertyName, true, DataSourceUpdateMode.Never));
            

            tableLayoutPanel.RowCount = row + 1;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            
            tableLayoutPanel.Controls.Add(propertyDisplayNameTextEditor, 0, row);
            tableLayoutPanel.Controls.Add(propertyValueTextEditor, 1, row);
        }

        private static void SetCommonTextEditorStyle(UltraTextEditor textEditor)
        {
            // Label and value editors share this style: read-only, borderless, transparent and
            // excluded from app styling, so both read as plain text rather than input fields.
            textEditor.ReadOnly = true;
            textEditor.Appearance.BackColor = Color.Transparent;
            textEditor.UseAppStyling = false;
            textEditor.BorderStyle = UIElementBorderStyle.None;
            textEditor.Appearance.TextHAlign = HAlign.Left;
            textEditor.DisplayStyle = EmbeddableElementDisplayStyle.Office2000;
        }  

        /// <summary>
        /// Initializes the UI component.
        /// </summary>
        /// <param name="configBO">Configuration BO for the module.</param>
        /// <param name="statusBO">Status BO for the module.</param>
        /// <param name="serviceProvider">Service Provider for the UI.</param>
        public override void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            base.Initialize(configBO, statusBO, serviceProvider);
            // The source is first set to the ChipCubeStatus type and then to the live status
            // object. The second assignment supplies the data that the derived sources and the
            // bound value editors draw on.
            m_chipCubeStatusBindingSource.DataSource = typeof(ChipCubeStatus);
            m_chipCubeStatusBindingSource.DataSource = statusBO.Status;
        }

        /// <summary>
        /// Closes the UI control.
        /// </summary>
        /// <param name="sender">Object that sends the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ultraButtonClose_Click(object sender, EventArgs e)
        {
            DoClose();
        }
    }
}
