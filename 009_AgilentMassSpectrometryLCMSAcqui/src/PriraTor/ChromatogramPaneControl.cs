/*
 * Hosts an ActiveX realtime plot that shows chromatogram traces fed from the acquisition engine's
 * signal buffer service, as a pane inside a console framework. The constructor builds a per-user
 * layout file path, sets trace colors and wires help topics. Init must come next: it obtains the
 * signal buffer through the engine launcher, connects the plot, then restores the saved layout.
 * SetContext enables the pane and its context menu according to allowed actions and stores the
 * context that GenerateReport later checks. Report generation renders the plot to an image and
 * adds method and data file names read from the acquisition and worklist engines, and
 * PerformClosingOperations and ClosePane save the layout and release the COM references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using REALTIMEPLOTLib;
using SIGNALBUFFERSERVICELib;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using System.IO;
using ITallalorVoyEngLauncher = AgtVoyEngLauncherLib.IAgtVoyEngLauncher;
using TallalorVoyEngLauncherClass = AgtVoyEngLauncherLib.AgtVoyEngLauncherClass;
using TallalorVoyWklsEng = AgtVoyWklsEngLib.AgtVoyWklsEng;
using ITallalorVoyAcqEng = AgtVoyAcgEngLib.IAgtVoyAcqEng;
using TallalorVoyAcqEng = AgtVoyAcgEngLib.AgtVoyAcqEng;
using System.Xml;
using Agilent.MassSpectrometry.Reporting;
using Agilent.MassSpectrometry.Reporting.XmlProviders;
using System.Security.Principal;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PriraTor
{
	public class ChromatogramPaneControl : UserControl, ITallalorVoyConsolePane, ITallalorVoyConsolePaneEvents, ITallalorVoyContext
	{
		/// <summary>
		/// XPath that locates the control node inside the embedded help-mapping XML resource read
		/// in the constructor.
		/// </summary>
		private const string ControlNodeXPath = "//Pane/Control";

		/// <summary>
		/// COM interface taken from the ActiveX host in the constructor; every plot operation in
		/// this class goes through it.
		/// </summary>
		private IChemDualRealtimePlot m_DualRealTimePlot;
		/// <summary>
		/// Signal buffer service obtained in Init and released in ClosePane; the plot must be
		/// disconnected from it before release.
		/// </summary>
		private SignalBuffer m_SignalBuffer;
		/// <summary>
		/// Backing store for the explicit add/remove accessors of CommandExecutionCompleted.
		/// </summary>
		private event PaneCommandEventHandler m_PaneEvtHandler;
		private event PaneToConsoleEventHandler m_UpdateMRUEvent;
		/// <summary>
		/// Path segment for the layout file: the last part of the Windows account name when
		/// compliance is on, otherwise "_default".
		/// </summary>
		private string m_UserName;
		private string m_ConfigFilePath;
		private string m_ConfigDirectory;
		private ITallalorVoyContextInfo m_contextInfo;
		/// <summary>
		/// Key names written into each saved Setting element; SaveLayout picks entry i - 1 for
		/// configuration column i, so a lower bound of 1 maps column 1 to "GridSetting".
		/// </summary>
		private string[] keyArray = new string[]{"GridSetting",
												 "X-Axis",
												 "Unused3",
												 "Unused4",
												 "Unused5",
												 "Unused6",
												 "Unused7",
												 "Unused8"};
		/// <summary>
		/// Set to true in ApplyContext when the context allows the report action.
		/// </summary>
		private bool m_bGenerateReport;

		/// <summary>
		/// Maps each control to its help topic ID string; filled from the XML resource in the
		/// constructor and read by HelpRequestedEventHandler.
		/// </summary>
		private Dictionary<Control, string> _helpIDMappings = new Dictionary<Control, string>();
		private PelriBex.PelriBex _systemHelper;
		private ITallalorVoyInitOptions m_initOptions;
		/// <summary>
		/// Single-item menu built in Init; tsbGenerateReport_EnabledChanged keeps its Enabled flag
		/// in step with a toolbar item.
		/// </summary>
		private IMenuInfo[] m_chromatogramMenu;
		private string m_paneID;

		private System.ComponentModel.IContainer components;
		private AxREALTIMEPLOTLib.AxRealtimePlot RealtimePlot;

		public ChromatogramPaneControl()
		{
			// The module is set before Entry so that all following trace lines carry the pane's
			// tag.
			TraceMe.TR_SET_MODULE("ChromatogramPane");
			TraceMe.Entry(1, "ChromatogramPaneControl..ctor");

			try
			{
				InitializeComponent();
				PelriBex.IPelriBex systemHelper = new PelriBex.PelriBex();
				string customerHome = systemHelper.GetCustomerHome();

				if (systemHelper.IsComplianceOn() == true)
				{
					char[] Separator = new char[] { '\\' };

					string[] userInfo = null;
					m_UserName = (WindowsIdentity.GetCurrent().Name).ToString();
					userInfo = m_UserName.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
					m_UserName = userInfo[userInfo.Length - 1];
				}
				else
				{
					m_UserName = "_default";
				}

				char sep = Path.DirectorySeparatorChar;
				// customerHome is joined without adding a separator, so it must already end with
				// one; the result is customerHome + AppStore\<user>\Console\ + the resource file
				// name.
				m_ConfigFilePath = customerHome + "AppStore" + sep + m_UserName + sep + "Console" + sep + global::Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.Properties.Resources.IDS_STR_FILENAME;
				m_ConfigDirectory = customerHome + "AppStore" + sep + m_UserName + sep + "Console";

				// The as-cast leaves the field null if the OCX lacks the interface; the next
				// indexer call then throws, and the catch traces and rethrows it.
				m_DualRealTimePlot = RealtimePlot.GetOcx() as IChemDualRealtimePlot;

				// Each index from 0 to 7 receives the integer color used for that trace slot.
				m_DualRealTimePlot[0] = 16711680;
				m_DualRealTimePlot[1] = 255;
				m_DualRealTimePlot[2] = Color.FromArgb(0, 138, 35).ToArgb();		//Color=RGB(00,8A,23);	EIC 3
				m_DualRealTimePlot[3] = Color.FromArgb(128, 64, 64).ToArgb();	//Color=RGB(80,40,40);	EIC 4
				m_DualRealTimePlot[4] = 16711935;
				m_DualRealTimePlot[5] = Color.FromArgb(1, 128, 217).ToArgb();	//Color=RGB(01,80,D9);	EIC 6
				m_DualRealTimePlot[6] = 8355839;
				m_DualRealTimePlot[7] = Color.FromArgb(96, 1, 126).ToArgb();		//Color=RGB(60,01,7E);	BPC
				
                m_DualRealTimePlot.HelpFile = systemHelper.GetAcqHelpFile();
				
				// A separate helper instance is kept in a field because help file lookups also
				// happen later, when help is requested.
				_systemHelper = new PelriBex.PelriBex();
				HelpEventHandler helpEventHandler = new HelpEventHandler(HelpRequestedEventHandler);

				// The resource holds XML text rather than a path; if parsing fails or the node is
				// missing, the result is null and no help IDs are assigned.
				XmlElement controlElement = GetXMLElement(global::Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.Properties.Resources.Chromatogram, 
					ControlNodeXPath);
				if (controlElement != null)
				{
					_helpIDMappings = _systemHelper.AssignHelpIds(this, controlElement, helpEventHandler);
					string helpIdstore;
					int helpId;
					// The pane's own help entry is forwarded to the plot only when it parses as an
					// integer, so the ActiveX plot opens the same topic.
					if (_helpIDMappings.TryGetValue(this, out helpIdstore) && !string.IsNullOrEmpty(helpIdstore) && int.TryParse(helpIdstore, out helpId))
					{
						m_DualRealTimePlot.HelpID = helpId;
					}
				}
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(1, "ChromatogramPaneControl..ctor", "Exception :- " + exc.ToString());
				throw;
			}

			finally
			{
				TraceMe.Exit(1, "ChromatogramPaneControl..ctor");
			}
		}

		#region ITallalorVoyConsolePane Members

		/// <summary>
		/// Subscriptions are forwarded to the private m_PaneEvtHandler event.
		/// </summary>
		public event PaneCommandEventHandler CommandExecutionCompleted
		{
			add { m_PaneEvtHandler += value; }
			remove { m_PaneEvtHandler -= value; }
		}

		event PaneToConsoleEventHandler ITallalorVoyConsolePaneEvents.NotifyPaneDataChanged
		{
			add { m_UpdateMRUEvent += value; }
			remove { m_UpdateMRUEvent -= value; }
		}

		public string PaneID
		{
			get
			{
				return m_paneID;
			}
			set
			{
				m_paneID = value;
			}
		}
		/// <summary>
		/// Returns true only for the two recognised commands; an unknown command returns false with
		/// an empty errMsg, and any exception returns false with its message in errMsg.
		/// </summary>
		public bool ExecuteCommand(string command,
									object[] parameters,
									out object result,
									out string errMsg)
		{

			result = null;
			errMsg = string.Empty;
			try
			{
				TraceMe.Entry(1, "ChromatogramPaneControl::ExecuteCommand()"); 			

				switch (command)
				{
					case "GetReportXmlPath":
						// Expects a report manager at parameters[0] and options at parameters[1];
						// a short array or wrong types throws, and the catch below turns that into
						// false.
						RdlReportManager reportManager = (RdlReportManager)parameters[0];
						IReportOptions options = (IReportOptions)parameters[1];
						GenerateReportSourceXml(reportManager, options); 
						return true;
					case "ChromatogramPane.GenerateReport":
						GenerateReport();
						return true;
                    default:
                        break;
				}
				return false;
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(1, "", "Exception :- " + exc.Message.ToString());
				errMsg = exc.Message;
				return false;
			}
			finally
			{
				TraceMe.Exit(1, "ChromatogramPaneControl::ExecuteCommand()"); 			
			}
		}
		/// <summary>
		/// Accepts any command and reports success without acting on it.
		/// </summary>
		public bool ExecuteCommandAsynchronously(string command, object[] parameters, out string errMsg)
		{
			errMsg = string.Empty;
			return true;
		}
		public void GetCurrentMenu(out IMenuInfo[] MenuItems)
		{
			MenuItems = null;
		}
		public void GetDynamicMenuName(out string mainMenu)
		{
			mainMenu = null;
		}

		/// <summary>
		/// SaveLayout catches its own exceptions, so this normally returns true; the catch here
		/// only sees failures in tracing.
		/// </summary>
		public bool PerformClosingOperations()
		{
			TraceMe.Entry(1, "ChromatogramPaneControl.PerformClosingOperations"); 

			try
			{
				SaveLayout();
				return true;
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(1, "", "Exception :- " + exc.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(1, "ChromatogramPaneControl.PerformClosingOperations"); 
			}
		}
		public void ClosePane()
		{
			TraceMe.Entry(1, "ChromatogramPaneControl.ClosePane"); 

			try
			{
				if (m_DualRealTimePlot != null)
				{
					// RealtimePlot (ComponentModel.cs) should be disconnected from signalbuffer. Because, if plot still 
					// connects to signal buffer, siganl buffer service would not unload its all modules.

					try
					{
						m_DualRealTimePlot.DisconnectFromCurrentSignalBuffer();
					}
					catch (COMException exc)
					{
						TraceMe.TracePrint(1, "",
							"#Warning: Failed to disconnet RealTimePlot (ChromatogramPane) from signal buffer service. Exception :- " + exc.ToString());
					}
				}

				// The field is nulled after release so that a second ClosePane call, for example
				// from Dispose, does not release the same wrapper twice.
				if (m_SignalBuffer != null && Marshal.IsComObject(m_SignalBuffer))
				{
					Marshal.ReleaseComObject(m_SignalBuffer);
					m_SignalBuffer = null;
				}
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(1, "", "Exception :- " + exc.ToString());
				throw;
			}
			finally
			{
				TraceMe.Exit(1, "ChromatogramPaneControl.ClosePane"); 
			}
		}
		#endregion ITallalorVoyConsolePane Members

		#region ITallalorVoyConsolePane Members

		void ITallalorVoyConsolePane.Init(ITallalorVoyInitOptions initOptions)
		{
			const string PERFORM_LOADING_OPERATIONS = "ChromatogramPaneControl.Init";
			TraceMe.Entry(1, PERFORM_LOADING_OPERATIONS); 

			ITallalorVoyEngLauncher Launcher = null;
			ITallalorVoyAcqEng AcqMethodEngine = null;

			try
			{
				m_initOptions = initOptions;

				// A MenuInfo[] is stored in an IMenuInfo[] field through array covariance; it
				// holds just the report item.
				m_chromatogramMenu = new MenuInfo[1];
				IMenuInfo miGenerateReport = new MenuInfo();
				miGenerateReport.Name = "ChromatogramPane.GenerateReport";
				miGenerateReport.DisplayName = global::Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.Properties.Resources.CHROM_GenerateReport;
				miGenerateReport.Checked = false;
				miGenerateReport.Enabled = true;
				miGenerateReport.Separator = false;
				m_chromatogramMenu[0] = miGenerateReport;

				// StartupEngines runs before GetEngine; the launcher is released and nulled at
				// once so the finally block does not release it a second time.
				Launcher = new TallalorVoyEngLauncherClass();
				Launcher.StartupEngines();
				Object engine = null;
				Launcher.GetEngine("AcqEng", ref engine);
				ReleaseComObject(Launcher);
				Launcher = null;

				// If the returned object is not the acquisition engine, the else branch still
				// releases whatever COM object came back.
				AcqMethodEngine = engine as ITallalorVoyAcqEng;
				if (AcqMethodEngine != null)
				{
					object signalBufferService = null;
					AcqMethodEngine.GetSignalBufferService(ref signalBufferService);
					// Only the engine reference is released here; the signal buffer service it
					// returned is a separate reference kept in m_SignalBuffer.
					ReleaseComObject(AcqMethodEngine);
					AcqMethodEngine = null;
					// If the service is not a SignalBuffer, the plot stays unconnected, but the
					// layout, view style and menu settings below are still applied.
					m_SignalBuffer = signalBufferService as SignalBuffer;
					if (m_SignalBuffer != null)
					{
						m_DualRealTimePlot.ConnectToSignalBuffer(m_SignalBuffer);
					}
				}
				else if (engine != null)
				{
					// AcqEng is missing & engine contains something which should be released before leaving.
					if (Marshal.IsComObject(engine) == true)
						Marshal.ReleaseComObject(engine);
				}

				// The layout is restored after the buffer connection, and the context menu starts
				// disabled; a later SetContext may enable it.
				LoadLayout();

                m_DualRealTimePlot.ViewStyle = E_VIEW_STYLE.E_SINGLE_SIGNAL_VIEW;               

				m_DualRealTimePlot.EnableContextMenu(false);
			}
			catch (System.Exception exc)
			{
				TraceMe.TraceException(1, PERFORM_LOADING_OPERATIONS, exc);
				throw;
			}
			finally
			{
				// These releases run only when an exception struck while a reference was still
				// held; errors are swallowed so the original exception is the one that propagates.
				if (Launcher != null && Marshal.IsComObject(Launcher))
				{
					try { Marshal.ReleaseComObject(Launcher); }
					catch { }
				}

				if (AcqMethodEngine != null && Marshal.IsComObject(AcqMethodEngine))
				{
					try { Marshal.ReleaseComObject(AcqMethodEngine); }
					catch { }
				}

				TraceMe.Exit(1, PERFORM_LOADING_OPERATIONS); 
			}
		}
		void ITallalorVoyConsolePane.SetReadonlyMode(bool readonlyMode)
		{ }

		void ITallalorVoyConsolePane.PerformLoadingOperations(ILoadOptions loadOptions)
		{ }
		#endregion ITallalorVoyConsolePane Members

		#region ITallalorVoyContext Members
		/// <summary>
		/// Never blocks a context switch: Ready is always true, and the catch can only be reached
		/// if tracing throws.
		/// </summary>
		public bool ReadyToSwitch(ITallalorVoyContextInfo pNextContextInfo, out bool Ready, out string Reason)
		{
			Ready = true;
			Reason = "";
			try
			{
				TraceMe.Entry(1, "ChromatogramPaneControl::ReadyToSwitch()"); 			
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
			finally
			{
				TraceMe.Exit(1, "ChromatogramPaneControl::ReadyToSwitch()"); 			
			}
		}

		/// <summary>
		/// Any exception from ApplyContext is traced and swallowed, so a bad context never escapes
		/// to the caller.
		/// </summary>
		public void SetContext(ITallalorVoyContextInfo ContextInfo)
		{
			try
			{
				TraceMe.Entry(1, "ChromatogramPaneControl::SetContext()"); 			
				m_contextInfo = ContextInfo;
				ApplyContext(m_contextInfo);
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(1, "", "Exception :- " + exc.Message.ToString());
			}
			finally
			{
				TraceMe.Exit(1, "ChromatogramPaneControl::SetContext()"); 			
			}
		}

		private void ApplyContext(ITallalorVoyContextInfo context)
		{
			try
			{
				TraceMe.Entry(1, "ChromatogramPaneControl::ApplyContext()"); 			
				// A null context throws into this method's own catch, which traces it, so the
				// pane's state is left as it was.
				if (context == null)
					throw new TallalorVoyException(new TallalorVoyUserMessage(UserMessageType.Error, global::Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.Properties.Resources.IDS_CONTEXT_OBJECT_NULL),
						-2147217503);

				{
					// Pane and menu are reset to disabled first so that permissions from a
					// previous context do not linger; only allowed actions turn them back on.
					m_DualRealTimePlot.EnableContextMenu(false);
					this.Enabled = false;
					//enable this control
					if (context.IsAllowedAction("ChromatogramPane.EnablePane"))
					{
						this.Enabled = true;
						m_DualRealTimePlot.EnableContextMenu(true);
					}

					// Lets the context menu work even when EnablePane is not granted and the pane
					// itself stays disabled.
					if (context.IsAllowedAction("ChromatogramPane.EnableContextMenu"))
					{
						m_DualRealTimePlot.EnableContextMenu(true);
					}

					if (context.IsAllowedAction("ChromatogramPane.GenerateReport"))
					{
						m_bGenerateReport = true;
					}
				}
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(1, "", "Exception :- " + exc.Message.ToString());
			}
			finally
			{
				TraceMe.Exit(1, "ChromatogramPaneControl::ApplyContext()"); 			
			}
		}
		#endregion ITallalorVoyContext Members

		private void SaveLayout()
		{
			TraceMe.Entry(3, "ChromatogramPaneControl.SaveLayout"); 

			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				object userConfigurationObject = m_DualRealTimePlot.UserConfiguration;
				Array userConfigurationArray = userConfigurationObject as Array;

				// The bounds of dimension 1 give the column range, and values are read from row
				// index 1; the upper bound column is excluded, so bounds 1..9 give columns 1 to 8
				// and keys 0 to 7.
				int min = userConfigurationArray.GetLowerBound(1);
				int max = userConfigurationArray.GetUpperBound(1);

				string strValue = string.Empty;
				for (int i = min; i < max; ++i)
				{
					if (i == min)
						strValue = (string)userConfigurationArray.GetValue(1, i);
					else
						strValue = strValue + "," + (string)userConfigurationArray.GetValue(1, i);
				}

				// The directory is created first because the writer below cannot create a file in
				// a missing folder.
				if (!Directory.Exists(m_ConfigDirectory))
					Directory.CreateDirectory(m_ConfigDirectory);

				// An existing file is loaded so OfflineSettings and any other content are kept;
				// otherwise a file holding only an empty PaneSettings root is written, because
				// closing the writer also closes the open element, and then loaded.
				if (File.Exists(m_ConfigFilePath))
				{
					xmlDocument.Load(m_ConfigFilePath);
				}
				else
				{
					XmlTextWriter xtw = new XmlTextWriter(m_ConfigFilePath, Encoding.UTF8);
					xtw.Formatting = Formatting.Indented;
					xtw.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
					xtw.WriteComment("Real TIme Plot Pane layout persistence file");
					xtw.WriteStartElement("PaneSettings");
					xtw.Close();
					xmlDocument.Load(m_ConfigFilePath);

				}



				XmlNode xmlMainNode = xmlDocument.DocumentElement;
				XmlNode xmlSettingNode;
				// The path is relative to the document node, so it matches OnlineSettings directly
				// under the PaneSettings root; missing sections are created and appended.
				if ((xmlSettingNode = xmlDocument.SelectSingleNode("PaneSettings/OnlineSettings")) == null)
				{
					xmlSettingNode = xmlDocument.CreateNode(XmlNodeType.Element, "OnlineSettings", "");
					xmlMainNode.AppendChild(xmlSettingNode);
				}


				XmlNode xmlOfflineSettingNode;
				if ((xmlOfflineSettingNode = xmlDocument.SelectSingleNode("PaneSettings/OfflineSettings")) == null)
				{
					xmlOfflineSettingNode = xmlDocument.CreateNode(XmlNodeType.Element, "OfflineSettings", "");
					xmlMainNode.AppendChild(xmlOfflineSettingNode);
				}

				// Clearing the section makes each save replace the online settings instead of
				// adding duplicates.
				xmlSettingNode.RemoveAll();
				for (int i = min; i < max; ++i)
				{
					XmlNode xmlNode;
					XmlNode xmlSubKeyNode;
					XmlNode xmlValueNode;
					XmlNode xmlTextValueNode;

					// Each column becomes <Setting Key="..."><Value>text</Value></Setting> inside
					// OnlineSettings.
					xmlNode = xmlDocument.CreateNode(XmlNodeType.Element, "Setting", "");
					xmlSubKeyNode = xmlDocument.CreateNode(XmlNodeType.Attribute, "Key", "");
					xmlSubKeyNode.Value = keyArray[i - 1];
					xmlNode.Attributes.SetNamedItem(xmlSubKeyNode);

					xmlValueNode = xmlDocument.CreateNode(XmlNodeType.Element, "Value", "");
					xmlTextValueNode = xmlDocument.CreateNode(XmlNodeType.Text, "", "");
					xmlTextValueNode.Value = (string)userConfigurationArray.GetValue(1, i);
					xmlValueNode.AppendChild(xmlTextValueNode);
					xmlNode.AppendChild(xmlValueNode);

					xmlSettingNode.AppendChild(xmlNode);

					xmlSubKeyNode = null;
					xmlValueNode = null;
					xmlNode = null;
				}

				// Any failure above is traced and swallowed, so closing continues even when the
				// layout cannot be written.
				xmlDocument.Save(m_ConfigFilePath);
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(3, "", "Exception :- " + exc.Message.ToString());
			}
			finally
			{
				TraceMe.Exit(3, "ChromatogramPaneControl.SaveLayout"); 
			}
		}
		private void LoadLayout()
		{
			TraceMe.Entry(3, "ChromatogramPaneControl.LoadLayout"); 

			try
			{

				// With no file, the plot keeps its default configuration.
				if (!File.Exists(m_ConfigFilePath))
				{
					TraceMe.TracePrint(3,
						"ChromatogramPaneControl.LoadLayout",
						"#INFO: Layout cannot be loaded no configuration file found.");
					return;
				}

				object o = m_DualRealTimePlot.UserConfiguration;
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;

				xmlDocument.Load(m_ConfigFilePath);
				// If OnlineSettings is missing, the null node throws inside the loop; the catch
				// traces it and the plot configuration is left unchanged.
				XmlNode onlineSettingsNode = xmlDocument.SelectSingleNode("//PaneSettings/OnlineSettings");

				// The n-th Setting child goes to row 1, column n+1; Key attributes are not read,
				// so element order alone decides each value's column.
				for (int i = 0; i < onlineSettingsNode.ChildNodes.Count; i++)
				{
					((Array)o).SetValue(onlineSettingsNode.ChildNodes[i].InnerText, 1, i + 1);
				}

				// The edited array is assigned back to the property to apply the values to the
				// plot.
				m_DualRealTimePlot.UserConfiguration = o;
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(3, "", "Exception :- " + exc.Message.ToString());
			}
			finally
			{
				TraceMe.Exit(3, "ChromatogramPaneControl.LoadLayout"); 
			}
		}
		#region Reporting
		private void GenerateReport()
		{
			TraceMe.Entry(5, "ChromatogramPaneControl.GenerateReport");

			try
			{
				string dummyStr = string.Empty;
				// m_contextInfo is set only by SetContext; before that, this throws and the catch
				// shows the error in a message box.
				if (m_contextInfo.CanExecuteAction("ChromatogramPane.GenerateReport", out dummyStr) == true)
				{
					RdlReportManager rm = new RdlReportManager();
					IReportOptions options;
					// ShowOptions returns false when the user cancels, and then nothing is
					// generated.
					if (rm.ShowOptions("Chromatogram", out options))
					{
						GenerateReportSourceXml(rm, options);
						// The error handler is attached before generation so that failures during
						// it reach rm_Error; a new manager is created per report, so handlers do
						// not pile up.
						rm.Error += this.rm_Error;
						rm.GenerateReport(options, true);
					}
				}                      
			}
			catch (Exception exc)
			{
				TraceMe.TraceException(1, "ChromatogramPaneControl.GenerateReport", exc);
				MessageBox.Show(this, exc.Message, global::Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				TraceMe.Exit(5, "ChromatogramPaneControl.GenerateReport");
			}
		}
        /// <summary>
        /// Builds the report source for one plot image and hands it to the XML provider together
        /// with the method and data file names.
        /// </summary>
        private void GenerateReportSourceXml(RdlReportManager reportManager, IReportOptions reportOptions)
        {
            RtpImageInfo imageInfo = new RtpImageInfo();

            //Get WMF image
            string wmfPath = reportManager.GetTempFilePath(reportOptions.AssociatedReport, "wmf");
            // The plot renders a 640x480 WMF into the report's temp location, which is then
            // reloaded and saved as PNG.
            m_DualRealTimePlot.CreateWMF(wmfPath, 640, 480);
            RtpXmlProvider xmlProvider;
            // The using block disposes the image so the WMF file is not left open; the path
            // variable then points to the PNG.
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(wmfPath))
            {
                string pngPath = reportManager.GetTempFilePath(reportOptions.AssociatedReport, "png");
                image.Save(pngPath, System.Drawing.Imaging.ImageFormat.Png);
                wmfPath = pngPath;
            }

            imageInfo.ImagePath = wmfPath;
            imageInfo.Title = Properties.Resources.MessageBoxTitle;
            imageInfo.PaneType = RtpReportType.Chromatogram;
            xmlProvider = new RtpXmlProvider(new IRtpImageInfo[1] { imageInfo });
            string destinationFolder = reportManager.GetTempFolderPath(reportOptions.AssociatedReport);
            
            string methodName, dataFileName;
            // The bool result is not needed, because empty strings are passed when neither name
            // can be found.
            TryGetInfo(out methodName, out dataFileName);
            xmlProvider.SetXmlSourceFilePath(reportOptions, destinationFolder, methodName, dataFileName);
        }

        /// <summary>
        /// Safe to call with null or a non-COM object; only runtime-callable wrappers are released.
        /// </summary>
        private static void ReleaseComObject(object obj)
        {
            if (obj == null) { return; }

            if (Marshal.IsComObject(obj))
            {
                Marshal.ReleaseComObject(obj);
            }
        }
        /// <summary>
        /// Returns true when at least one of the method name or data file name was found; after an
        /// exception it returns false, although a method name may already be set.
        /// </summary>
        private bool TryGetInfo(out string methodName, out string dataFileName)
        {
            const string METHOD_NAME = "ChromatogramPaneControl.TryGetInfo";
            TraceMe.Entry(4, METHOD_NAME);
            TallalorVoyAcqEng acqEng = null;
            TallalorVoyEngLauncherClass engLauncher = null;
            TallalorVoyWklsEng wklsEng = null;
            methodName = dataFileName = string.Empty;
            try
            {
                // Each engine reference is released and nulled right after use, so the outer
                // finally releases only what an exception left behind.
                engLauncher = new TallalorVoyEngLauncherClass();
                object engine = null;
                engLauncher.GetEngine("AcqEng", ref engine);
                acqEng = engine as TallalorVoyAcqEng;
                if (acqEng != null)
                {
                    try
                    {
                        // A COM failure here only leaves the method name empty; the worklist
                        // lookup still runs.
                        acqEng.GetMethodNameLoaded(ref methodName);
                    }
                    catch (COMException exc)
                    {
                        TraceMe.TraceWarning(1, METHOD_NAME,
                            "Failed to get method name from AcqEng. #Exception: [" + exc.GetType().Name + "]- " + exc.ToString());
                    }
                    finally
                    {
                        ReleaseComObject(acqEng);
                        acqEng = null;
                    }
                }

                engLauncher.GetEngine("WklsEng", ref engine);
                ReleaseComObject(engLauncher);
                engLauncher = null;
                wklsEng = engine as TallalorVoyWklsEng;
                if (wklsEng != null)
                {
                    // When no worklist is running, the data file name is a resource message
                    // instead of a file name.
                    if (wklsEng.IsRunning())
                    {
                        string sampleInfoXml = null;
                        object collection = null;
                        try
                        {
                            wklsEng.GetCurrentAcquisitionSampleInfo2(out collection, out sampleInfoXml);
                        }
                        catch (COMException exc)
                        {
                            TraceMe.TraceWarning(4, METHOD_NAME,
                                "Failed to get SampleInfo XML from worklist engine. Data file name cannot be obtained. #Exception: " + exc.ToString());
                            sampleInfoXml = string.Empty;
                        }
                        finally
                        {
                            ReleaseComObject(wklsEng);
                            wklsEng = null;
                        }
                        // The helper is null-safe, so a collection that was never filled is
                        // skipped.
                        ReleaseComObject(collection);
                        dataFileName = GetDataFileName(sampleInfoXml);
                    }
                    else
                    {
                        dataFileName = Properties.Resources.ReportMsg_DataFileNotAcquiring;
                    }
                }
                return string.IsNullOrEmpty(methodName) == false || string.IsNullOrEmpty(dataFileName) == false;
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(1, "ChromatogramPaneControl.TryGetInfo", "[" + exc.GetType().Name + "]- " + exc.ToString());
                TraceMe.TraceError(1, "ChromatogramPaneControl.TryGetInfo",
                    "Failed to obtain data file name & method name.");
            }
            finally
            {
                ReleaseComObject(engLauncher);
                ReleaseComObject(acqEng);
                ReleaseComObject(wklsEng);
                TraceMe.Exit(4, "ChromatogramPaneControl.TryGetInfo");
            }
            return false;
        }
        /// <summary>
        /// Parses the sample info XML into a DataSet, takes the "Field" table and returns the Value
        /// of the first row whose Name equals "Data File", ignoring case; bad XML or a missing
        /// table gives an empty string.
        /// </summary>
        private string GetDataFileName(string sampleInfoXml)
        {
            if (string.IsNullOrEmpty(sampleInfoXml)) { return string.Empty; }

            DataSet sampleInfoDs = new DataSet();
            System.IO.StringReader xmlReader = new System.IO.StringReader(sampleInfoXml);
            try
            {
                sampleInfoDs.ReadXml(xmlReader);
            }
            catch (System.Xml.XmlException exc)
            {
                TraceMe.TraceWarning(1, "RtpXmlProvider.GetDataFileName",
                    "Invalid sampleInfo xml. Unable to get data file name for RealtimePlot report(s). #Exception: " + exc.ToString());
                return string.Empty;
            }
            if (sampleInfoDs.Tables.Count < 1)
            {
                TraceMe.TraceWarning(1, "RtpXmlProvider.GetDataFileName",
                    "Failed to create dataset from sampleInfoXml. Unable to get data file name for RealtimePlot report(s).");
                return string.Empty;
            }
            DataTable dataTable = sampleInfoDs.Tables["Field"];
            if (dataTable == null)
            {
                TraceMe.TraceWarning(1, "RtpXmlProvider.GetDataFileName",
                    "Failed to get table 'Field' from dataset of sampleInfoXml. Unable to get data file name for RealtimePlot report(s).");
                return string.Empty;
            }

            // FirstOrDefault returns null when no row matches, so callers can get null rather than
            // an empty string here; for example, a row with Name "data file" and Value "x.d"
            // returns "x.d".
            string dataFileName = dataTable.Rows
                .OfType<DataRow>()
                .Where(row => StringComparer.OrdinalIgnoreCase.Equals(row["Name"] as string, "Data File"))
                .Select(row => row["Value"] as string).FirstOrDefault<string>();
            if (string.IsNullOrEmpty(dataFileName))
            {
                TraceMe.TraceWarning(1, "RtpXmlProvider.GetDataFileName",
                    "Failed to obtain data file name from dataset of sampleInfoXml for RealtimePlot report(s).");
            }    
            return dataFileName;
        }
        /// <summary>
        /// Shows report generation errors in a message box.
        /// </summary>
        void rm_Error(IReportOptions reportOptions, Exception error)
        {
            MessageBox.Show(error.Message, global::Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.Properties.Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
		#endregion
		/// <summary>
		/// Copies the Enabled state of the ToolStripItem sender onto the matching menu item; a
		/// different sender type or a call before Init throws, and the error is only traced.
		/// </summary>
		private void tsbGenerateReport_EnabledChanged(object sender, EventArgs e)
		{
			string FUNCTION_NAME = "ChromatogramPaneControl::tsbGenerateReport_EnabledChanged";
			TraceMe.Entry(1, FUNCTION_NAME);

			try
			{
				foreach (IMenuInfo miItem in m_chromatogramMenu)
				{
					if (miItem.Name.Equals("ChromatogramPane.GenerateReport", StringComparison.OrdinalIgnoreCase))
					{
						miItem.Enabled = ((ToolStripItem)sender).Enabled;
					}
				}
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(7, FUNCTION_NAME, "Exception:- " + exc.ToString());
			}
			finally
			{
				TraceMe.Exit(7, FUNCTION_NAME);
			}
		}

		/// <summary>
		/// Opens the topic for the sender's help ID when the help file exists, otherwise shows a
		/// "help unavailable" message; either way the event is marked handled so it does not bubble
		/// up to a parent control.
		/// </summary>
		void HelpRequestedEventHandler(object sender, HelpEventArgs e)
		{
			TraceMe.Entry(2, "ChromatogramPaneControl.HelpRequestedEventHandler");
			try
			{
				string helpId;
				if (_helpIDMappings.TryGetValue(sender as Control, out helpId) &&
					!string.IsNullOrEmpty(helpId) &&
					File.Exists(_systemHelper.GetAcqHelpFile()))
				{
					Help.ShowHelp(sender as Control, _systemHelper.GetAcqHelpFile(), HelpNavigator.TopicId, helpId);
				}
				else
				{
					MessageBox.Show(this,
						global::Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.Properties.Resources.HelpUnavailable,
						global::Agilent.MassSpectrometry.LCMSAcquisition.PriraTor.Properties.Resources.MessageBoxTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				e.Handled = true;
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(2, "Exception:ChromatogramPaneControl.HelpRequestedEventHandler", exc.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(2, "Exit:ChromatogramPaneControl.HelpRequestedEventHandler");
			}
		}

		/// <summary>
		/// The first parameter is XML content passed to LoadXml; returns null on a parse error,
		/// when nothing matches, or when the match is not an element.
		/// </summary>
		private XmlElement GetXMLElement(string HelpXMLPath, string xPath)
		{
			TraceMe.Entry(2, "ChromatogramPaneControl.GetXMLElement");
			XmlDocument xmlDoc;
			XmlElement xEle = null;
			try
			{

				xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(HelpXMLPath);

				xEle = xmlDoc.SelectSingleNode(xPath) as XmlElement;
			}
			catch (System.Exception exc)
			{
				TraceMe.TracePrint(2, "Exception:ChromatogramPaneControl.GetXMLElement", exc.Message);
			}
			finally
			{
				TraceMe.Exit(2, "Exit:ChromatogramPaneControl.GetXMLElement");
			}
			return xEle;
		}

		/// <summary>
		/// When disposing with a component container, ClosePane runs first, and its exceptions are
		/// swallowed so that disposal always completes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				try
				{
					ClosePane();
				}
				catch
				{
				}
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// BeginInit/EndInit bracket the ActiveX setup so OcxState is applied as one unit; the
		/// 594x268 plot sits at (3,3) inside the 600x274 pane, leaving a 3-pixel margin, and is
		/// anchored on all sides so it resizes with the pane.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChromatogramPaneControl));
			this.RealtimePlot = new AxREALTIMEPLOTLib.AxRealtimePlot();
			((System.ComponentModel.ISupportInitialize)(this.RealtimePlot)).BeginInit();
			this.SuspendLayout();
			// 
			// RealtimePlot
			// 
			this.RealtimePlot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.RealtimePlot.Enabled = true;
			this.RealtimePlot.Location = new System.Drawing.Point(3, 3);
			this.RealtimePlot.Name = "RealtimePlot";
			this.RealtimePlot.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("RealtimePlot.OcxState")));
			this.RealtimePlot.Size = new System.Drawing.Size(594, 268);
			this.RealtimePlot.TabIndex = 0;
			// 
			// ChromatogramPaneControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.RealtimePlot);
			this.Name = "ChromatogramPaneControl";
			this.Size = new System.Drawing.Size(600, 274);
			((System.ComponentModel.ISupportInitialize)(this.RealtimePlot)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
