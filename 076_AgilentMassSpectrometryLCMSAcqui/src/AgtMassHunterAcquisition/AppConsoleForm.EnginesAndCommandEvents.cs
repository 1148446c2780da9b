/*
 * Connects the console form's panes to each other and to the engines obtained from the launcher,
 * and keeps console state in step with runs. AppConsoleForm_ExecutionStateChanged passes a
 * command's state to each command-capable pane except its owner, then updates the running flag,
 * control enabling and the method and worklist combo boxes; AppConsoleForm_QueryCanExecute asks
 * the same panes for permission. StartEngines must run before InitializeEngines, because it fills
 * the m_AcqEng and m_WklsEng fields that InitializeEngines subscribes to. InitializeStudyEng adds
 * the study engine, and CleanUp unsubscribes and releases all of them along with the launcher. The
 * remaining members handle docking and key events, session locking, settings broadcast and layout
 * load and save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win;
using System.IO;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Microsoft.Win32;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using System.Security.AccessControl;
using Agilent.MassSpectrometry.CommonControls.LansaLio;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using TelriVio;
using AgtVoyWklsEngLib;
using AgtVoyAcgEngLib;
using static Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo.ComplianceHandler;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes;
using System.Threading;
using AGTPICSYSSERVICESLib;
using AgtVoyEngLauncherLib;
using Agilent.MassSpectrometry.LCMSAcquisition.ObvoVio;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using AgtStudyEng = TelriVio.TallalorStudyEng;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
	public partial class AppConsoleForm : Form
	{
		#region Method

		#region Events And Methods

		/// <summary>
		/// Execution State method for performing the Application Domain Command Requests.
		/// </summary>
		/// <param name="commnadState">Voyager command execution state information</param>
		private void AppConsoleForm_ExecutionStateChanged(IVoyCommandInfo commandInfo, IVoyCommandState commnadState)
		{

			string strLogMarker = "AppConsoleForm.AppConsoleForm_ExecutionStateChanged";
			TraceMe.Entry(TraceEventType.Debug, strLogMarker);
			try
			{
				// Both arguments are checked before any pane is touched, so a null argument
				// reaches no pane and changes no console state; the ArgumentNullException goes
				// through the outer catch, where it is traced and rethrown.
				if (commandInfo == null)
				{
					throw new ArgumentNullException("commnadInfo", "Passed IVoyCommandInfo object is null.");
				}
				if (commnadState == null)
				{
					throw new ArgumentNullException("commnadState", "Passed IVoyCommandState object is null.");
				}
				//iterates thought the 'add-in' panes and check  whether these panes implementICommandHandler and notifies execution state.
				List<Exception> panesThrewError = new List<Exception>();
				// Each pane that implements IVoyCommand is notified except the pane whose ID
				// matches the command owner, compared ordinally and ignoring case. A pane that
				// throws does not stop the loop: its exception is collected, so the remaining
				// panes still receive the state change.
				foreach (IAgtVoyConsolePane consolePane in m_paneMgr.PaneControlList.Values)
				{
					IVoyCommand voyhost = consolePane as IVoyCommand;
					if (commandInfo != null && voyhost != null &&
						!(String.Equals(commandInfo.CommandOwner, consolePane.PaneID, StringComparison.OrdinalIgnoreCase)))
					{
						try
						{
							voyhost.NotifyExecutionState(commandInfo, commnadState);
						}
						catch (Exception ex)
						{
							TraceMe.TraceException(TraceEventType.Error, strLogMarker, ex.ToString());
							TraceMe.TraceError(TraceEventType.Error, strLogMarker, "Unable to execute NotifyExecutionState method on Pane: " + consolePane.PaneID);
							//Cannot just throw a exception, can not relay this information to the panes that passed 
							//the execute command.
							panesThrewError.Add(ex);
						}
					}
				}

				// For the run commands, Started sets the running flag and calls
				// EnableDisableConsoleControls(true). Completed clears the flag only when a study
				// engine exists and is not locked, so with no study engine or a locked one the
				// flag stays set here. Any other state changes nothing in this block.
				if ((commandInfo.CommandID.Equals("WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase)) ||
					(commandInfo.CommandID.Equals("SampleRunPane.RunSample", StringComparison.OrdinalIgnoreCase)))
				{
					if (commnadState.ExecutionState == ExecutionState.Started)
					{
						m_appMenuMgr.IsWklsEngRunning = true;
						EnableDisableConsoleControls(true);
					}
					else
					{
						if (m_studyEng != null && !m_studyEng.Lock &&
							commnadState.ExecutionState == ExecutionState.Completed)
						{
							m_appMenuMgr.IsWklsEngRunning = false;
							EnableDisableConsoleControls(false);
						}
					}
				}
				else if ((commandInfo.CommandID.Equals("Console.Stop", StringComparison.OrdinalIgnoreCase)) ||
					(commandInfo.CommandID.Equals("SampleRunPane.Stop", StringComparison.OrdinalIgnoreCase)))
				{
					// Only the Completed state of a stop command matters; a Started stop leaves
					// the running flag as it is.
					if (commnadState.ExecutionState == ExecutionState.Completed)
					{
						// On stop, the running flag is kept while the study engine holds its lock.
						// With no study engine, the running flag is cleared.
						if (m_studyEng == null || !m_studyEng.Lock)
						{
							m_appMenuMgr.IsWklsEngRunning = false;
						}
					}
				}

				// This block covers RunWorklist and the two stop commands but not RunSample, so a
				// completed sample run leaves m_mruRunStarted and the combo boxes untouched.
				// Example: RunWorklist Started sets m_mruRunStarted; its Completed clears it,
				// calls EnableDisableConsoleControls(false), blanks the method combo through
				// UpdateMRUMethodsComboboxState(false, true, ...) and blanks the worklist combo if
				// no worklist name is loaded.
				if (string.Equals(commandInfo.CommandID, "WorklistPane.RunWorklist", StringComparison.OrdinalIgnoreCase) ||
					string.Equals(commandInfo.CommandID, "Console.Stop", StringComparison.OrdinalIgnoreCase) ||
					string.Equals(commandInfo.CommandID, "SampleRunPane.Stop", StringComparison.OrdinalIgnoreCase))
				{
					if (commnadState.ExecutionState == ExecutionState.Completed)
					{
						m_mruRunStarted = false;
						EnableDisableConsoleControls(false);
						this.UpdateMRUMethodsComboboxState(m_mruRunStarted, true, m_statusBarMgr.LoadedMethod);

						// Clear current worklist only if no worklist is loaded by user from Worklist Pane UI.
						if (string.IsNullOrEmpty(m_statusBarMgr.LoadedWorklist))
						{
							ShowBlankWorklistInMRU();
						}
					}
					else if (commnadState.ExecutionState == ExecutionState.Started)
					{
						// A stop command that reports Started never marks a run as started.
						if (!String.Equals(commandInfo.CommandID, "Console.Stop", StringComparison.OrdinalIgnoreCase))
						{
							m_mruRunStarted = true;
						}
					}
				}

				// Pane failures are reported only after all console state above is updated,
				// bundled in one ApplicationException whose Data["InternalErrors"] holds the
				// collected list.
				if (panesThrewError.Count > 0)
				{
					ApplicationException ex = new ApplicationException("Unable to execute NotifyExecutionState method on some of the panes. Obtain excetptions from 'InternalErrors' key from Data dictionary.");
					ex.Data.Add("InternalErrors", panesThrewError);
					throw ex;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceEventType.Debug, strLogMarker, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Debug, strLogMarker);
			}
		}

		/// <summary>
		/// This method checks whether the specified Voyager command can be executed currently..
		/// </summary>
		/// <param name="commnadInfo">Voyager command information</param>
		/// <returns>true if the Method Shell panes can execute the specific Voyager command else false.</returns>
		private bool AppConsoleForm_QueryCanExecute(IVoyCommandInfo commnadInfo, out String reason)
		{
			string strLogMarker = "AppConsoleForm::AppConsoleForm_QueryCanExecute";
			TraceMe.Entry(TraceEventType.Debug, strLogMarker);
			try
			{
				// reason is an out parameter and must be set before any exit; it stays empty when
				// every asked pane agrees.
				reason = String.Empty;
				bool canExecue = true;

				foreach (IAgtVoyConsolePane consolePane in m_paneMgr.PaneControlList.Values)
				{
					String localReason = String.Empty;

					// With a null commnadInfo no pane is asked and the method returns true. The
					// owning pane is skipped, compared here with plain string Equals.
					if (commnadInfo != null && consolePane is IVoyCommand &&
						!(commnadInfo.CommandOwner.Equals(consolePane.PaneID)))
					{
						// canExecue is overwritten for each pane, but the loop breaks on the first
						// refusal, so the result is false if any asked pane refused and true
						// otherwise. Example: pane A returns true and pane B returns false with
						// "busy"; the result is false with reason "busy" plus a newline, and a
						// pane C after B is never asked.
						canExecue = (consolePane as IVoyCommand).CanExecute(commnadInfo, out localReason);
						if (!canExecue)
						{
							if (!string.IsNullOrEmpty(localReason))
							{
								reason += localReason + Environment.NewLine;
								break;
							}
							else
							{
								// A refusal without a reason still returns false, but with an
								// empty reason; only the trace records which pane refused.
								TraceMe.TraceInfo(TraceEventType.Error, strLogMarker,
									String.Format("Empty reason returned by pane: {0}", consolePane.PaneID));
								break;
							}
						}
					}
				}
				return canExecue;
			}
			catch (Exception ex)
			{
				// Any exception, including one thrown by a pane's CanExecute, becomes a refusal
				// that carries the exception message instead of propagating.
				TraceMe.TraceException(TraceEventType.Debug, strLogMarker, ex.ToString());
				reason = ex.Message;
				return false;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Debug, strLogMarker);
			}
		}

		/// <summary>Event Handler for the <see cref="UltraDockManager.AfterPaneButtonClick"/> event.</summary>
		private void DockManager_AfterPaneButtonClick(object sender,
			Infragistics.Win.UltraWinDock.PaneButtonEventArgs e)
		{
			TraceMe.Entry(TraceEventType.Verbose, "AppConsoleForm :: DockManager_AfterPaneButtonClick()");
			try
			{
				// Menu items are matched by Name against the pane key. Find with false searches
				// only the top-level items of msConsoleApplication and returns an empty array when
				// none match, so no match means no change.
				string paneName = e.Pane.Key.ToString();
				ToolStripItem[] toolStripItem = msConsoleApplication.Items.Find(paneName, false);
				foreach (ToolStripItem menuItem in toolStripItem)
				{
					menuItem.Visible = false;
				}
			}
			catch (Exception ex)
			{
				// Errors are only traced and never leave the handler.
				TraceMe.TracePrint(TraceEventType.Verbose, "", "Exception :- " + ex.Message.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Verbose, "AppConsoleForm :: DockManager_AfterPaneButtonClick()");
			}
		}

		/// <summary>Event Handler for the <see cref="UltraDockManager.PaneHidden"/> event.</summary>
		private void DockManager_PaneHidden(object sender, Infragistics.Win.UltraWinDock.PaneHiddenEventArgs e)
		{
			TraceMe.Entry(TraceEventType.Verbose, "AppConsoleForm :: DockManager_PaneHidden()");
			try
			{
				// Hiding a pane makes its matching menu items visible, the reverse of the
				// pane-button handler above.
				string paneName = e.Pane.Key.ToString();
				ToolStripItem[] toolStripItem = msConsoleApplication.Items.Find(paneName, false);

				foreach (ToolStripItem menuItem in toolStripItem)
				{
					menuItem.Visible = true;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TracePrint(TraceEventType.Verbose, "", "Exception :- " + ex.Message.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Verbose, "AppConsoleForm :: DockManager_PaneHidden()");
			}
		}

		/// <summary>Event Handler for the <see cref="UltraDockManager.PaneDisplayed"/> event.</summary>
		private void DockManager_PaneDisplayed(object sender, Infragistics.Win.UltraWinDock.PaneDisplayedEventArgs e)
		{
			TraceMe.Entry(TraceEventType.Verbose, "AppConsoleForm :: DockManager_PaneDisplayed()");
			try
			{
				// Displaying a pane also makes its matching menu items visible.
				string paneName = e.Pane.Key.ToString();
				ToolStripItem[] toolStripItem = msConsoleApplication.Items.Find(paneName, false);
				foreach (ToolStripItem menuItem in toolStripItem)
				{
					menuItem.Visible = true;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TracePrint(TraceEventType.Verbose, "", "Exception :- " + ex.Message.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Verbose, "AppConsoleForm :: DockManager_PaneDisplayed()");
			}
		}

		#region Key Events

		/// <summary>
		/// Handles the <see cref="AppConsoleForm.KeyDown"/> event.
		/// </summary>
		private void AppConsoleForm_KeyDown(object sender, KeyEventArgs e)
		{
			string strLogMarker = "AppConsoleForm::AppConsoleForm_KeyDown";
			TraceMe.Entry(TraceEventType.Error, strLogMarker);
			try
			{
				// KeyData includes modifier flags, so a lock key pressed together with Shift, Ctrl
				// or Alt matches no case and the status bar is not updated.
				switch (e.KeyData)
				{
				case Keys.Scroll:
					m_statusBarMgr.UpdateScrollLock();
					break;

				case Keys.NumLock:
					m_statusBarMgr.UpdateNUMLock();
					break;

				case Keys.CapsLock:
					m_statusBarMgr.UpdateCAPSLock();
					break;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TracePrint(TraceEventType.Debug, strLogMarker, "Exception:- " + ex.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Debug, strLogMarker);
			}
		}

		/// <summary>
		/// Handles the <see cref="AppConsoleForm.Activated"/> event.
		/// </summary>
		private void AppConsoleForm_Activated(object sender, EventArgs e)
		{
			string strLogMarker = "AppConsoleForm::AppConsoleForm_Activated";
			TraceMe.Entry(TraceEventType.Error, strLogMarker);
			try
			{
				// All lock-key indicators are refreshed on activation, because key presses made
				// while the form is inactive do not raise its KeyDown.
				m_statusBarMgr.UpdateKeys();
			}
			catch (Exception ex)
			{
				TraceMe.TracePrint(TraceEventType.Debug, strLogMarker, "Exception:- " + ex.ToString());
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Debug, strLogMarker);
			}
		}

		#endregion

		/// <summary>
		/// runStarted wins over showBlankMethod. In the running case, method is shown as text in a
		/// disabled editable box. Otherwise, if showBlankMethod is set, the text and selection are
		/// cleared. With neither flag set, only the list-only style is restored. method is used
		/// only in the running case.
		/// </summary>
		private void UpdateMRUMethodsComboboxState(bool runStarted, bool showBlankMethod, string method)
		{
			string strLogMarker = "AppConsoleForm.UpdateMRUMethodsComboboxState";
			TraceMe.Entry(TraceEventType.Debug, strLogMarker);
			try
			{
				ddlMethod.ShowOnlyFileName = true;
				if (runStarted)
				{
					ddlMethod.DropDownStyle = ComboBoxStyle.DropDown;
					ddlMethod.Enabled = false;

					// m_methodPerformSelectIndexChange is false exactly while the current method
					// and its text are set from code; the inner finally sets it back to true even
					// if setting them throws.
					m_methodPerformSelectIndexChange = false;
					try
					{
						m_currentMethod = method;
						ddlMethod.DisplayText = m_currentMethod;
					}
					finally
					{
						m_methodPerformSelectIndexChange = true;
					}
				}
				else if (showBlankMethod)
				{
					// SelectedIndex -1 removes the selection, so no method appears chosen.
					ddlMethod.DropDownStyle = ComboBoxStyle.DropDownList;
					ddlMethod.DisplayText = string.Empty;

					m_methodPerformSelectIndexChange = false;
					try
					{
						m_currentMethod = string.Empty;
						ddlMethod.SelectedIndex = -1;
					}
					finally
					{
						m_methodPerformSelectIndexChange = true;
					}
				}
				else
				{
					ddlMethod.DropDownStyle = ComboBoxStyle.DropDownList;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceEventType.Debug, strLogMarker, ex);
				// The list-only style is restored before the rethrow, so a failure does not leave
				// the box in its editable running style.
				ddlMethod.DropDownStyle = ComboBoxStyle.DropDownList;
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Debug, strLogMarker);
			}
		}
		#endregion

		/// <summary>
		/// Blanks the worklist combo box by clearing its text, emptying m_currentWklst and removing
		/// the selection. m_wklstPerformSelectIndexChange is false during the change and is set
		/// back to true in the finally.
		/// </summary>
		private void ShowBlankWorklistInMRU()
		{
			string strLogMarker = "AppConsoleForm.ShowBlankWorklistInMRU";
			TraceMe.Entry(TraceEventType.Debug, strLogMarker);
			try
			{
				this.ddlWorklist.DisplayText = string.Empty;
				m_wklstPerformSelectIndexChange = false;
				try
				{
					this.m_currentWklst = string.Empty;
					this.ddlWorklist.SelectedIndex = -1;
				}
				finally
				{
					m_wklstPerformSelectIndexChange = true;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceEventType.Debug, strLogMarker, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Debug, strLogMarker);
			}
		}

		/// <summary>
		/// Retrieves the AcqEng and WklsEng objects from the Engine Launcher.
		/// Calls StartupEngines at first.
		/// If any error occurs at any point during engine retrieval or typecast, throws an AgtVoyException.
		/// </summary>
		/// <param name="launcher"> reference to the Voyager Engine Launcher.</param>
		private void StartEngines(IAgtVoyEngLauncher launcher)
		{
			TraceMe.Entry(TraceEventType.Information, "AppConsoleForm.StartEngines");

			// The raw references live outside the try, so the finally can release whichever engine
			// was already obtained when a later step fails.
			object rawAcqEng = null;
			object rawWklsEng = null;
			try
			{
				try
				{
					// Engines are started before GetEngine is asked for them.
					launcher.StartupEngines();
				}
				catch (Exception ex)
				{
					TraceMe.TraceError(TraceEventType.Error, "AppConsoleForm.StartEngines", "launcher.StartupEngines call failed. #Exception: " + ex.Message);
					//If the thrown exception is already of AgtVoyException type, do not add an additional wrapper
					if (ex is AgtVoyException || ex is COMException)
					{
						throw;
					}
					// ThrowVoyException always throws, so reaching it ends StartEngines. Any
					// exception other than the two rethrown types is wrapped with the resource
					// text, formatted with the exception message and the logbook hint.
					ThrowVoyException(ex, UserMessageType.Error, Resources.Error_Launcher_StatupEngineCallFailed, ex.Message, Resources.Msg_CheckLogbook);
				}

				try
				{
					// The launcher fills rawAcqEng by reference. A call that throws, a null result
					// and an object that does not implement IAgtVoyAcqEng are each traced
					// separately, and each raises an AgtVoyException carrying the same user
					// message.
					launcher.GetEngine("AcqEng", ref rawAcqEng);
				}
				catch (Exception ex)
				{
					TraceMe.TraceError(TraceEventType.Error, "AppConsoleForm.StartEngines", "Launcher.GetEngine call failed for AcqEngine.");
					ThrowVoyException(ex, UserMessageType.Error, Resources.Error_Engine_NotReturnedByLauncher, Resources.AcqEngine, Environment.NewLine + Resources.ExceptionString + ex.Message);
					throw;
				}
				if (rawAcqEng == null)
				{
					TraceMe.TraceError(TraceEventType.Error, "AppConsoleForm.StartEngines", "Launcher.GetEngine call returned null AcqEngine object.");
					ThrowVoyException(UserMessageType.Error, Resources.Error_Engine_NotReturnedByLauncher, Resources.AcqEngine, String.Empty);
				}
				IAgtVoyAcqEng voyAcqEng = rawAcqEng as IAgtVoyAcqEng;
				if (voyAcqEng == null)
				{
					TraceMe.TraceError(TraceEventType.Error, "AppConsoleForm.StartEngines", "Launcher.GetEngine call failed to return AgtVoyAcgEngLib.IAgtVoyAcqEng object (Typecast failed).");
					ThrowVoyException(UserMessageType.Error, Resources.Error_Engine_NotReturnedByLauncher, Resources.AcqEngine, String.Empty);
				}

				try
				{
					// The worklist engine goes through the same steps. If any of them fails, the
					// acquisition engine is still held only in rawAcqEng and is released by the
					// finally.
					launcher.GetEngine("WklsEng", ref rawWklsEng);
				}
				catch (Exception ex)
				{
					ThrowVoyException(ex, UserMessageType.Error, Resources.Error_Engine_NotReturnedByLauncher, Resources.WorklistEngine, Environment.NewLine + Resources.ExceptionString + ex.Message);
					throw;
				}
				if (rawWklsEng == null)
				{
					TraceMe.TraceError(TraceEventType.Error, "AppConsoleForm.StartEngines", "Launcher.GetEngine call returned null WorklistEngine object.");
					ThrowVoyException(UserMessageType.Error, Resources.Error_Engine_NotReturnedByLauncher, Resources.WorklistEngine, String.Empty);
				}

				IAgtVoyWklsEng voyWklsEng = rawWklsEng as IAgtVoyWklsEng;
				if (voyWklsEng == null)
				{
					TraceMe.TraceError(TraceEventType.Error, "AppConsoleForm.StartEngines", "Launcher.GetEngine call failed to return AgtVoyWklsEngLib.IAgtVoyWklsEng object (Typecast failed).");
					ThrowVoyException(UserMessageType.Error, Resources.Error_Engine_NotReturnedByLauncher, Resources.WorklistEngine, String.Empty);
				}

				// The console keeps both engines (InitializeEngines listens to them, CleanUp releases them).
				m_AcqEng = (AgtVoyAcqEng)voyAcqEng;
				m_WklsEng = (AgtVoyWklsEng)voyWklsEng;
				// Clearing the raw references hands ownership to the fields, so the release calls
				// in the finally see null and the engines stay alive.
				rawAcqEng = null;
				rawWklsEng = null;
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceEventType.Error, "AppConsoleForm.StartEngines", ex.ToString());
				throw;
			}
			finally
			{
				// On failure the raw engine references are released here; on success the console
				// holds them.
				ReleaseComObject(rawAcqEng);
				ReleaseComObject(rawWklsEng);
				TraceMe.Exit(TraceEventType.Information, "AppConsoleForm.StartEngines");
			}
		}

		/// <summary>
		/// Listens to the notifications of the acquisition and worklist engines.
		/// </summary>
		private void InitializeEngines()
		{
			// Requires StartEngines to have set m_AcqEng and m_WklsEng. Each subscription made
			// here is removed in CleanUp, and a second call would attach every handler twice.
			TraceMe.Entry(TraceEventType.Information, "AppConsoleForm.InitializeEngines");
			try
			{
				m_AcqEng.NotifyMsgChanges += m_AcqEng_NotifyMsgChanges;
				m_WklsEng.NotifyChange += m_WklsEng_NotifyChange;
				m_WklsEng.OnAcquisitionSampleRunEnd += m_WklsEng_OnAcquisitionSampleRunEnd;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Information, "AppConsoleForm.InitializeEngines");
			}
		}

		/// <summary>
		/// Gets the study engine from the launcher and follows its lock: a locked study engine puts
		/// the console in read-only mode.
		/// </summary>
		private void InitializeStudyEng()
		{
			TraceMe.Entry(TraceEventType.Information, "AppConsoleForm.InitializeStudyEng");
			try
			{
				object rawStudyEng = null;
				// Reads from the m_pLauncher field, so the launcher must already be assigned. The
				// direct cast throws InvalidCastException if the returned object is not of the
				// study engine type.
				m_pLauncher.GetEngine("StudyEng", ref rawStudyEng);
				m_studyEng = (AgtStudyEng)rawStudyEng;
				m_studyEng.NotifyChanged += studyEng_NotifyChanged;
				// The lock is read once here; after this, changes reach the console only through
				// studyEng_NotifyChanged.
				if (m_studyEng.Lock)
				{
					SetReadonlyMode(true);
				}
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Information, "AppConsoleForm.InitializeStudyEng");
			}
		}

		/// <summary>
		/// Stops listening to the engines and releases them and the launcher.
		/// </summary>
		private void CleanUp()
		{
			TraceMe.Entry(TraceEventType.Information, "AppConsoleForm.CleanUp");
			try
			{
				// Each engine is unsubscribed before it is released and its field is then set to
				// null, so a second CleanUp call skips it. The launcher is released last;
				// ReleaseComObject ignores null, so an already cleared launcher causes no error.
				if (m_studyEng != null)
				{
					m_studyEng.NotifyChanged -= studyEng_NotifyChanged;
					ReleaseComObject(m_studyEng);
					m_studyEng = null;
				}
				if (m_AcqEng != null)
				{
					m_AcqEng.NotifyMsgChanges -= m_AcqEng_NotifyMsgChanges;
					ReleaseComObject(m_AcqEng);
					m_AcqEng = null;
				}
				if (m_WklsEng != null)
				{
					m_WklsEng.NotifyChange -= m_WklsEng_NotifyChange;
					m_WklsEng.OnAcquisitionSampleRunEnd -= m_WklsEng_OnAcquisitionSampleRunEnd;
					ReleaseComObject(m_WklsEng);
					m_WklsEng = null;
				}
				ReleaseComObject(m_pLauncher);
				m_pLauncher = null;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Information, "AppConsoleForm.CleanUp");
			}
		}

		/// <summary>
		/// Overload without an inner exception; like the overload below, it never returns normally.
		/// </summary>
		private static void ThrowVoyException(UserMessageType msgType, string errMessage, params object[] formatArgs)
		{
			ThrowVoyException(null, msgType, errMessage, formatArgs);
		}

		private static void ThrowVoyException(Exception innerException, UserMessageType msgType, string errMessage, params object[] formatArgs)
		{
			// errMessage goes through String.Format only when arguments are given, so a message
			// without arguments keeps its braces literally. Example: "{0} failed{1}" with
			// arguments "X" and an empty string gives "X failed".
			string formattedErrorMessage = (formatArgs != null && formatArgs.Length > 0 ? String.Format(errMessage, formatArgs) : errMessage);
			if (innerException == null)
			{
				throw new AgtVoyException(new AgtVoyUserMessage(msgType, formattedErrorMessage));
			}

			throw new AgtVoyException(new AgtVoyUserMessage(msgType, formattedErrorMessage), innerException);
		}

		private static void ReleaseComObject(object obj)
		{
			// Objects that are not COM wrappers are skipped, because Marshal.ReleaseComObject
			// throws ArgumentException for them; for a wrapper, one reference count is released.
			if (obj != null && Marshal.IsComObject(obj))
			{
				Marshal.ReleaseComObject(obj);
			}
		}

		/// <summary>
		/// Locks the Console.Gives an opportuity to user to override the lock
		/// </summary>
		private void LockSession()
		{
			string strLogMarker = "AppConsoleForm.LockSession";
			TraceMe.Entry(TraceEventType.Error, strLogMarker);
			try
			{
				bool bLocked = m_complianceHandler.LockApplication();
				// When the lock fails, the user chooses. Yes closes the form with
				// m_performClosingOperations cleared. No calls LockSession again, so the prompt
				// repeats until the lock succeeds or the user picks Yes, and each retry adds one
				// nested call.
				if (!bLocked)
				{
					TraceMe.TraceInfo(TraceEventType.Error, strLogMarker, "Failed to lock the console.");
					string message =
						Resources.IDS_STR_OVERRIDE_LOCK_PROMPT1 +
						Environment.NewLine +
						Resources.IDS_STR_OVERRIDE_LOCK_PROMPT2;
					DialogResult dlgResult = MessageBox.Show(this, message,
						Resources.Console_MessageBoxTitle,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dlgResult == DialogResult.Yes)
					{
						// The flag is cleared before Close, so it is already false while the form
						// closes.
						m_performClosingOperations = false;
						Close();
					}
					else
					{
						LockSession();
					}
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceEventType.Debug, strLogMarker, ex.ToString());
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Debug, strLogMarker);
			}
		}

		/// <summary>
		/// Notifies the listeners about a new settings value.
		/// </summary>
		/// <param name="commandID">The command ID.</param>
		/// <param name="value">New settings value.</param>
		private void NotifyChangedSetting(string commandID, object value)
		{
			const string functionName = "AppConsoleForm.NotifyChangedSetting";
			TraceMe.Entry(TraceEventType.Warning, functionName);

			try
			{
				object exceptionString = null;
				string loggedMethod = null;

				//
				// Get the CCT here
				//
				object[] newCCT = new object[1];
				// The value is wrapped as the single element of the parameter array that every
				// non-null pane receives. An exception from any pane ends the loop and is
				// rethrown, so panes after it miss the change.
				newCCT[0] = value;

				//
				// Notify all 'add-in' panes about change in settings values
				//
				foreach (IAgtVoyConsolePane consolePane in m_paneMgr.PaneControlList.Values)
				{
					//
					// if the console pane is a host
					//
					if (consolePane != null && consolePane is IVoyCommand)
					{
						CommandInfo localCommandInfo = new CommandInfo();
						//
						// Check whether this is global or host command.If host command is sent,
						// get the host name from action manager and inform the host.
						//
						IContextActionInfo actionInfo = null;
						// The same commandID is looked up for each pane, so every pane gets the
						// same result. When the current context defines the action, the pane
						// receives a command built from it: requester and owner are both the
						// action's owner ID, the call is asynchronous or not according to
						// IsASynchronous, and the returned reason is discarded.
						actionInfo = m_contextManager.CurrentContext.GetActionInfo(commandID);
						if (actionInfo != null)
						{
							localCommandInfo.CommandID = actionInfo.ActionID;
							localCommandInfo.Requester = actionInfo.OwnerID;
							localCommandInfo.CommandOwner = actionInfo.OwnerID;
							localCommandInfo.Parameters = newCCT;
							String queryReason = string.Empty;
							(consolePane as IVoyCommand).Execute(localCommandInfo, actionInfo.IsASynchronous, out queryReason);
						}
						else
						{
							// Without a matching action, the raw command ID goes to
							// ExecuteCommand, as it does for panes that do not implement
							// IVoyCommand. exceptionString and loggedMethod are overwritten for
							// each pane and never read.
							consolePane.ExecuteCommand(commandID, newCCT, out exceptionString, out loggedMethod);
						}
					}
					else if (consolePane != null && consolePane != null)
					{
						consolePane.ExecuteCommand(commandID, newCCT, out exceptionString, out loggedMethod);
					}
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceEventType.Error, functionName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Warning, functionName);
			}
		}

		/// <summary>
		/// Toggle tag names between SampleRunPane and Console.Stop
		/// </summary>
		private void ToggleTagNames(object sender)
		{
			// sender is cast to ToolStripItem, so a sender of another type throws
			// InvalidCastException. Find returns an empty array when nothing matches, so the
			// Length checks decide whether a copy happens, and only the first Stop item is
			// updated.
			ToolStripItem[] toolStripStop = ConsoleToolStrip.Items.Find("Console.Stop", false);
			// A sender named RunSample or RunWorklist copies that button's Tag onto the Stop
			// button, so Stop carries the Tag of the last run button passed in.
			if (((ToolStripItem)sender).Name.Equals("SampleRunPane.RunSample"))
			{
				ToolStripItem[] toolStripRunSample = ConsoleToolStrip.Items.Find("SampleRunPane.RunSample", false);
				if ((toolStripRunSample != null && toolStripRunSample.Length > 0)
					&& (toolStripStop != null && toolStripStop.Length > 0))
				{
					toolStripStop[0].Tag = toolStripRunSample[0].Tag;
				}
			}
			else if (((ToolStripItem)sender).Name.Equals("WorklistPane.RunWorklist"))
			{
				ToolStripItem[] toolStripRunWorklist = ConsoleToolStrip.Items.Find("WorklistPane.RunWorklist", false);
				if ((toolStripRunWorklist != null && toolStripRunWorklist.Length > 0)
					&& (toolStripStop != null && toolStripStop.Length > 0))
				{
					toolStripStop[0].Tag = toolStripRunWorklist[0].Tag;
				}
			}
			else if (((ToolStripItem)sender).Name.Equals("Console.Stop"))
			{
				// For the Stop button itself, the Tag becomes the owner of the RunWorklist action
				// in the current context when one with an owner exists; otherwise the Tag is left
				// unchanged.
				IContextActionInfo actionInfo = m_contextManager.CurrentContext.GetActionInfo("WorklistPane.RunWorklist");
				if ((actionInfo != null) && (!string.IsNullOrEmpty(actionInfo.OwnerID)))
				{
					((ToolStripItem)sender).Tag = actionInfo.OwnerID;
				}
			}
		}

		/// <summary>
		/// This method is used to load an existing layout
		/// </summary>
		private void LoadLayout()
		{
			string strLogMarker = "AppConsoleForm.LoadLayout";
			TraceMe.Entry(TraceEventType.Information, strLogMarker);
			try
			{
				//When the project is loaded, m_settingsManager.Context is not set for SetLayoutComboBox()
				//method, thus not retaining the current context.
				SaveLastUsedLayout(m_contextManager.CurrentContext.Name, m_contextManager.CurrentContextLayout);

				// The current context's last used layout is saved before the dialog opens. On OK,
				// the chosen layout is selected in comboLayout and SetLayoutComboBox is called for
				// the context.
				Layout dlg = new Layout(m_contextManager.CurrentContext.Name, m_contextManager.CurrentContextLayout,
					m_contextManager, m_settingsManager, LayoutDlgMode.Load, m_layoutManager);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					//Purpose of this code is to set the selection on selected layout after load.
					this.comboLayout.SelectedItem = dlg.SelectedLayout;
					SetLayoutComboBox(m_contextManager.CurrentContext.Name, false, true);
					m_IsLayoutDirty = false;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceEventType.Error, strLogMarker, ex);
				// Load errors are shown to the user and not rethrown; the finally still clears the
				// dirty flag, even after a cancel or an error.
				MessageBox.Show(this, Resources.IDS_STR_LAYOUTERROR, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				//Load Layout doesn't need to trigger the IsLayoutDirty flag.
				m_IsLayoutDirty = false;
				TraceMe.Exit(TraceEventType.Information, strLogMarker);
			}
		}

		/// <summary>
		/// This method can be used to invoke the Save Layout dialog.
		/// </summary>
		private void SaveLayout()
		{
			string strLogMarker = "AppConsoleForm.SaveLayout";
			TraceMe.Entry(TraceEventType.Information, strLogMarker);
			try
			{
				//Get the default layout name for save layout dialog
				string contextName = m_contextManager.CurrentContext.Name;

				// A layout whose name contains "(sys)" is never written in place: the Save dialog
				// is shown instead, and on OK the layout combo is refreshed unless a context
				// switch is in progress. Any other layout is written directly under the customer
				// home folder.
				string layoutName = m_contextManager.CurrentContextLayout;

				//Check if current Layout is System Layout
				if (layoutName.Contains("(sys)"))
				{
					Layout dlg = new Layout(contextName, layoutName, m_contextManager,
						m_settingsManager, LayoutDlgMode.Save, m_layoutManager);
					if (dlg != null)
					{
						if (dlg.ShowDialog() == DialogResult.OK)
						{
							m_IsLayoutDirty = false;

							if (!m_bContextSwitching)
							{
								SetLayoutComboBox(m_contextManager.CurrentContext.Name, false, false);
							}
						}
					}
				}
				else
				{
					//Path for saving Layout file.
					string strLayoutFilePath = System.IO.Path.Combine(m_CustomerHome,
						Path.Combine("Contexts", contextName));
					// Example: context "Tune" and layout "Mine" give
					// m_CustomerHome\Contexts\Tune\Mine.
					strLayoutFilePath = System.IO.Path.Combine(strLayoutFilePath, layoutName);
					m_layoutManager.SaveLayout(strLayoutFilePath);
					m_IsLayoutDirty = false;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceEventType.Information, strLogMarker, ex);
				// Unlike in LoadLayout, save errors are rethrown to the caller after tracing, and
				// the dirty flag stays set.
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceEventType.Information, strLogMarker);
			}
		}
		#endregion
	}
}
