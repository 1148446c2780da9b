/*
 * Extends a tool-strip combo box that lists recently used entries, optionally cut down to file
 * names, and shows the full entry of the list row under the mouse as a tooltip. While the
 * drop-down is open, a private NativeWindow subclasses the native list window found through
 * CB_GETCOMBOBOXINFO. That subclass watches mouse moves and scrolls, asks the list for the hot row
 * and its rectangle, and passes both to the combo's OnSelect, which shows or hides the shared
 * tooltip. Closing the drop-down releases the subclass and hides the tooltip.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.IO;
namespace Agilent.MassSpectrometry.LCMSAcquisition.TallalorMassHunterAcquisition
{
	public class CustomComboBox : ToolStripComboBox
	{
		#region Private Data
		const string m_backslash = "\\";
		/// <summary>
		/// Win32 combo and list-box message ids, plus the two window messages the drop-down
		/// subclass reacts to.
		/// </summary>
		private const int CB_GETCOMBOBOXINFO = 0x164;
		private const int WM_MOUSEMOVE = 0x200;
		private const int WM_VSCROLL = 0x115;
		private const int LB_GETCURSEL = 0x188;
		private const int LB_GETITEMRECT = 0x198;
		/// <summary>
		/// Set only between OnDropDown and OnDropDownClosed; null otherwise.
		/// </summary>
		private DropdownWindow m_dropdown;
		/// <summary>
		/// MRUList and DisplayText read this once, when they fill the box, so it has to be set
		/// before them; its own setter refreshes nothing.
		/// </summary>
		private bool m_showOnlyFileName = false;
		private string m_displayText;
		/// <summary>
		/// Full entries as given; OnSelect indexes this array with the list row number to get the
		/// tooltip text.
		/// </summary>
		private string[] m_mruList;
		/// <summary>
		/// One tooltip shared by all hovers; it is hidden when the drop-down closes or the row is
		/// -1.
		/// </summary>
		private ToolTip m_toolTip = new ToolTip();
		#endregion
		#region Public Properties
		public bool ShowOnlyFileName
		{
			get
			{
				return m_showOnlyFileName;
			}
			set
			{
				m_showOnlyFileName = value;
			}
		}
		/// <summary>
		/// Stores the value and rewrites the box text at once. With ShowOnlyFileName set, a value
		/// such as "D:/Methods/Run1.m" shows as "Run1.m", while the getter still returns the full
		/// value.
		/// </summary>
		public string DisplayText
		{
			get { return m_displayText; }
			set
			{
				string mehtodname = "CustomComboBox.set_DisplayText";
				TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MIN, mehtodname);
				try
				{
					m_displayText = value;
					UpdateTextBox();
				}
				catch (Exception ex)
				{
					TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MIN, mehtodname, ex);
					throw;
				}
				finally
				{
					TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MIN, mehtodname);
				}
			}
		}
		/// <summary>
		/// Assigning an array adds its entries as items; a null or empty array leaves the items as
		/// they are.
		/// </summary>
		public string[] MRUList
		{
			get { return m_mruList; }
			set
			{
				string mehtodname = "CustomComboBox.set_MRUList";
				TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MIN, mehtodname);
				try
				{
					m_mruList = value;
					UpdateComboItemList();
				}
				catch (Exception ex)
				{
					TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MIN, mehtodname, ex);
					throw;
				}
				finally
				{
					TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MIN, mehtodname);
				}
			}
		}
		#endregion
		#region Ctor
		/// <summary>
		/// The two constructors differ only in passing the name to the base; each forces the
		/// drop-down list style.
		/// </summary>
		public CustomComboBox()
		{
			string methodName = "CustomComboBox.ctor";
			TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			try
			{
				Intialize();
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MIN, methodName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			}
		}
		public CustomComboBox(string name) : base(name)
		{
			string methodName = "CustomComboBox.ctor";
			TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			try
			{
				Intialize();
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MIN, methodName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			}
		}
		#endregion
		#region Protected methods
		/// <summary>
		/// Calls the base first, then asks the native combo for its parts. cbSize must hold the
		/// struct size, as the Win32 COMBOBOXINFO contract requires. hwndList is the drop-down
		/// list, which a new DropdownWindow subclasses so that the list's messages pass through
		/// WndProc below.
		/// </summary>
		protected override void OnDropDown(EventArgs e)
		{
			string methodName = "CustomComboBox.OnDropDown";
			TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			try
			{
				base.OnDropDown(e);
				COMBOBOXINFO comboBoxInfo = new COMBOBOXINFO();
				comboBoxInfo.cbSize = Marshal.SizeOf(comboBoxInfo);
				SendMessageCb(ComboBox.Handle, CB_GETCOMBOBOXINFO, IntPtr.Zero, ref comboBoxInfo);
				m_dropdown = new DropdownWindow(this);
				m_dropdown.AssignHandle(comboBoxInfo.hwndList);
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MIN, methodName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			}
		}
		/// <summary>
		/// Releases the subclass before the base close handling, then passes row -1 so OnSelect
		/// hides any tooltip still showing.
		/// </summary>
		protected override void OnDropDownClosed(EventArgs e)
		{
			string methodName = "CustomComboBox.OnDropDownClosed";
			TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			try
			{
				m_dropdown.ReleaseHandle();
				m_dropdown = null;
				base.OnDropDownClosed(e);
				OnSelect(-1, Rectangle.Empty, true);
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MIN, methodName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			}
		}
		#endregion
		#region Private data types
		/// <summary>
		/// Subclass of the native drop-down list; m_item remembers the last hot row, so moving the
		/// mouse within one row does not re-show the tooltip.
		/// </summary>
		private class DropdownWindow : NativeWindow
		{
			CustomComboBox m_parent;
			int m_item;
			// Ctor
			public DropdownWindow(CustomComboBox parent)
			{
				string methodName = "DropdownWindow.ctor";
				TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
				m_parent = parent;
				m_item = -1;
				TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MIN, methodName);
			}
			/// <summary>
			/// Base processing runs first, so the list has already updated its current row when
			/// LB_GETCURSEL reads it. A mouse move reports only a change of row. A vertical scroll
			/// always re-reports the current row, because that row's screen rectangle has moved.
			/// </summary>
			protected override void WndProc(ref Message m)
			{
				string methodName = "DropdownWindow.WndProc";
				TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MAX, methodName);
				try
				{
					base.WndProc(ref m);
					// always let base process the received messge 
					if (m.Msg == WM_MOUSEMOVE)
					{
						int sel = (int)SendMessage(this.Handle, LB_GETCURSEL, IntPtr.Zero, IntPtr.Zero);
						if (sel != m_item)
						{
							m_item = sel;
							OnSelect(false);
						}
					}
					if (m.Msg == WM_VSCROLL)
					{
						OnSelect(true);
					}
				}
				catch (Exception ex)
				{
					TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MAX, methodName, ex);
					throw;
				}
				finally
				{
					TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MAX, methodName);
				}
			}
			/// <summary>
			/// Gets the row's rectangle in list client coordinates and converts it to screen
			/// coordinates (a zero target handle, and two points for the RECT's two corners). It
			/// then forwards the row and rectangle to the parent.
			/// </summary>
			private void OnSelect(bool scroll)
			{
				string methodName = "DropdownWindow.OnSelect";
				TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_MAX, methodName);
				try
				{
					RECT rc = new RECT();
					SendMessageRc(this.Handle, LB_GETITEMRECT, (IntPtr)m_item, ref rc);
					MapWindowPoints(this.Handle, IntPtr.Zero, ref rc, 2);
					m_parent.OnSelect(m_item, Rectangle.FromLTRB(rc.Left, rc.Top, rc.Right, rc.Bottom), scroll);
				}
				catch (Exception ex)
				{
					TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MAX, methodName, ex);
					throw;
				}
				finally
				{
					TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_MAX, methodName);
				}
			}
		}
		#region PInvoke deco
		// user32's calls go to its stand-in (stubs/User32), which answers from Mono's WinForms.
		private static IntPtr SendMessageCb(IntPtr hWnd, int msg, IntPtr wp, ref COMBOBOXINFO lp)
		{ return User32.NativeMethods.SendMessage(hWnd, msg, wp, ref lp); }
		private static IntPtr SendMessageRc(IntPtr hWnd, int msg, IntPtr wp, ref RECT lp)
		{ return User32.NativeMethods.SendMessage(hWnd, msg, wp, ref lp); }
		private static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp)
		{ return User32.NativeMethods.SendMessage(hWnd, msg, wp, lp); }


		private static int MapWindowPoints(IntPtr hwndFrom, IntPtr hwndTo,
			ref RECT lpPoints, int cPoints)
		{ return User32.NativeMethods.MapWindowPoints(hwndFrom, hwndTo, ref lpPoints, cPoints); }

		/// <summary>
		/// Field order and types mirror the Win32 COMBOBOXINFO layout that the message writes into;
		/// reordering them breaks the marshalling.
		/// </summary>
		private struct COMBOBOXINFO
		{
			public int cbSize;
			public RECT rcItem;
			public RECT rcButton;
			public int buttonState;
			public IntPtr hwndCombo;
			public IntPtr hwndEdit;
			public IntPtr hwndList;
		}
		/// <summary>
		/// Same layout as the Win32 RECT, so it can be passed by reference to the list-box and
		/// point-mapping calls.
		/// </summary>
		private struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}
		#endregion
		#endregion
		#region Private methods
		/// <summary>
		/// A row of -1 or below hides the tooltip, and a row past the end of the MRU array is
		/// traced and ignored. Otherwise the screen rectangle is brought back to combo client
		/// coordinates and the tip appears at its bottom-right corner for 2000 ms. For example, a
		/// row at client left 0, top 40, width 150, height 16 puts the tip at (150, 56).
		/// </summary>
		private void OnSelect(int item, Rectangle pos, bool scroll)
		{
			string methodName = "CustomComboBox.OnSelect";
			TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_FLOW, methodName);
			try
			{
				if (item <= -1)
				{
					m_toolTip.Hide(this.ComboBox);
					return;
				}
				if ((m_mruList == null) ||
					(m_mruList.Count() <= 0) ||
					(m_mruList.Count() <= item))
				{
					TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_MIN, methodName,
						"Either MRU list is null or MRU list count is less than or equal to 0 or index of selected item is greater than MRU list count");
					return;
				}
				pos = ComboBox.RectangleToClient(pos);
				Point p = new Point(pos.X + pos.Width, pos.Y + pos.Height);
				string sItem = m_mruList[item];
				m_toolTip.Show(sItem, ComboBox, p, 2000);
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_FLOW, methodName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_FLOW, methodName);
			}
		}
		/// <summary>
		/// DropDownList style stops the user from typing into the box.
		/// </summary>
		private void Intialize()
		{
			string methodName = "CustomComboBox.Intialize";
			TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_FLOW, methodName);
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_FLOW, methodName);
		}
		/// <summary>
		/// Null or empty text skips GetFileName and is assigned unchanged.
		/// </summary>
		private void UpdateTextBox()
		{
			string methodName = "CustomComboBox.UpdateTextBox";
			TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_FLOW, methodName);
			try
			{
				if (m_showOnlyFileName && !string.IsNullOrEmpty(m_displayText))
				{
					this.Text = Path.GetFileName(m_displayText);
				}
				else
				{
					this.Text = m_displayText;
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_FLOW, methodName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_FLOW, methodName);
			}
		}
		/// <summary>
		/// With ShowOnlyFileName set, null or empty entries are traced and skipped, and the rest
		/// are cut to their file name. Otherwise every entry is added as is, with null turned into
		/// an empty string.
		/// </summary>
		private void UpdateComboItemList()
		{
			string methodName = "CustomComboBox.UpdateComboItemList";
			TraceMe.Entry(TraceDefinitions.TR_ACQMAIN_FLOW, methodName);
			try
			{
				if ((m_mruList == null) ||
					(m_mruList.Count() <= 0))
					return;
				if (m_showOnlyFileName)
				{
					foreach (string methodFile in m_mruList)
					{
						if (string.IsNullOrEmpty(methodFile))
						{
							TraceMe.TraceWarning(TraceDefinitions.TR_ACQMAIN_FLOW, methodName, "Item is null or empty. Not added in the list.");
							continue;
						}
						string methodName1 = Path.GetFileName(methodFile);
						this.Items.Add(methodName1);
					}
				}
				else
				{
					this.Items.AddRange(m_mruList.Select(s => s ?? string.Empty).ToArray());
				}
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_ACQMAIN_FLOW, methodName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_ACQMAIN_FLOW, methodName);
			}
		}
		#endregion
	}
}
