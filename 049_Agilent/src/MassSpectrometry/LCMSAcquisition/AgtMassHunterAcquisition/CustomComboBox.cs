/*
 * Tool-strip combo box that lists a most-recently-used set of strings, optionally reduced to file
 * names, and shows a tooltip with the full entry for the item under the mouse in the open
 * dropdown. Opening the dropdown reads the native combo info to get the list window handle and
 * attaches a DropdownWindow to it. That window watches mouse-move and scroll messages, asks the
 * list for the hovered index and its rectangle, maps it to screen coordinates and calls the
 * combo's OnSelect to place the tooltip. Closing the dropdown detaches the window and hides the
 * tooltip. ShowOnlyFileName is read only when DisplayText or MRUList is assigned, so set it first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;


namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition
{
    /// <summary>
    /// Class to support custom combobox
    /// </summary>
    public class CustomComboBox : ToolStripComboBox
    {
        #region Private Constants
        /// <summary>
        /// Backslash is used to access subfolder while constructing the path
        /// </summary>
        private const string m_backslash    = "\\";        

        #endregion Private Constants

        #region Private Variables
        /// <summary>
        /// Class object that deals with dropdown details
        /// </summary>
        private DropdownWindow m_dropdown;
        /// <summary>
        /// True if only filename is to be shown
        /// </summary>
        private bool m_showOnlyFileName;
        /// <summary>
        /// Field variable for DisplayText properties
        /// </summary>
        private string m_displayText;
        /// <summary>
        /// Field variable for MRUList properties
        /// </summary>
        private string[] m_mruList; 
        #endregion Private Variables

        #region function declarations
        /// <summary>
        /// Three SendMessageW calls that differ only in the type of the last argument, so each
        /// struct is passed by reference. user32's calls go to its stand-in (stubs/User32), which answers from Mono's WinForms.
        /// </summary>
        private static IntPtr SendMessageCb(IntPtr hWnd, int msg, IntPtr wp, ref COMBOBOXINFO lp) { return User32.NativeMethods.SendMessage(hWnd, msg, wp, ref lp); }
        /// <summary>
        /// Overload taking a RECT by reference; the native side fills it with an item rectangle.
        /// </summary>
        private static IntPtr SendMessageRc(IntPtr hWnd, int msg, IntPtr wp, ref RECT lp) { return User32.NativeMethods.SendMessage(hWnd, msg, wp, ref lp); }
        private static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp) { return User32.NativeMethods.SendMessage(hWnd, msg, wp, lp); }
        /// <summary>
        /// With cPoints 2, the RECT is treated as two points (top-left and bottom-right); a zero
        /// target handle maps them to screen coordinates.
        /// </summary>
        private static int MapWindowPoints(IntPtr hwndFrom, IntPtr hwndTo, ref RECT lpPoints, int cPoints) { return User32.NativeMethods.MapWindowPoints(hwndFrom, hwndTo, ref lpPoints, cPoints); }


        #endregion

        #region structures

        /// <summary>
        /// Sequential layout and field order must match the native structure, because it is filled
        /// in place by SendMessage; cbSize has to be set before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)] private struct COMBOBOXINFO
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
        /// The four ints in Left, Top, Right, Bottom order let the same memory be read as two
        /// points by MapWindowPoints.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)] 
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        #endregion structures
        /// <summary>
        /// One tooltip per combo, shared by every show and hide call in OnSelect.
        /// </summary>
        private ToolTip m_toolTip = new ToolTip();

        #region Public Properties
        /// <summary>
        /// Changing this later does not refresh the existing items or text; it only affects the
        /// next assignment of DisplayText or MRUList.
        /// </summary>
        public bool ShowOnlyFileName 
        {
            get { return m_showOnlyFileName;  }
            set { m_showOnlyFileName = value; }
        }

        /// <summary>
        /// The getter returns the full stored string, not the shortened Text; for example, with
        /// ShowOnlyFileName on, "C:\Worklists\a.wkl" shows "a.wkl" but DisplayText still returns
        /// the full path.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return m_displayText;
            }
            set
            {
                const string METHOD_NAME = "CustomComboBox.set_DisplayText";

                TraceMe.Entry(TMSeverityLevel.Low, METHOD_NAME);

                try
                {
                    // Store first, because UpdateTextBox reads the field rather than the value.
                    m_displayText = value;
                    UpdateTextBox();
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TMSeverityLevel.Low, METHOD_NAME, ex);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TMSeverityLevel.Low, METHOD_NAME);
                }
            }
        }

        /// <summary>
        /// MRU List. List of strings that has to be displayed as dropdown
        /// </summary>
        public string[] MRUList
        {
            get
            {
                return m_mruList;
            }
            set
            {
                const string METHOD_NAME = "CustomComboBox.set_MRUList";

                TraceMe.Entry(TMSeverityLevel.Low, METHOD_NAME);
                try
                {
                    // Only the array reference is kept, so later edits to the caller's array
                    // change the tooltip text, which is read from m_mruList by index.
                    m_mruList = value;
                    // Items are built from the new list right away, using the current
                    // ShowOnlyFileName setting.
                    UpdateComboItemList();
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TMSeverityLevel.Low, METHOD_NAME, ex);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TMSeverityLevel.Low, METHOD_NAME);
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public CustomComboBox()
        {           
            const string METHOD_NAME = "CustomComboBox.ctor";                             

            TraceMe.Entry(TMSeverityLevel.Low, METHOD_NAME);
           
            try
            {
                // Both constructors share this setup, so the style is the same whichever one is
                // used.
                Intialize();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TMSeverityLevel.Low, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TMSeverityLevel.Low, METHOD_NAME);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomComboBox(string name): base(name)
        {
            const string METHOD_NAME = "CustomComboBox.ctor";

            TraceMe.Entry(TMSeverityLevel.Low, METHOD_NAME);

            try
            {
                Intialize();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TMSeverityLevel.Low, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TMSeverityLevel.Low, METHOD_NAME);
            }
        }
        
        #endregion Constructors       

        #region Private Methods


        #region Overidden Events
        /// <summary>
        /// Custom Drawing
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            const string METHOD_NAME = "CustomComboBox.OnDropDown";

            TraceMe.Entry(TMSeverityLevel.Low, METHOD_NAME);

            try
            {
                // The base event runs first; the native list window handle is read only after
                // that.
                base.OnDropDown(e);
                var info = new COMBOBOXINFO();
                // The native side checks this size field, so it must hold the managed struct size
                // before the message is sent.
                info.cbSize = Marshal.SizeOf(info);
                // Fills info with the combo's native parts; only hwndList, the dropdown list
                // window, is used afterwards.
                SendMessageCb(ComboBox.Handle, (0x0164), IntPtr.Zero, ref info);
                // A fresh listener is made on every open, so the hovered index starts again at -1.
                m_dropdown = new DropdownWindow(this);
                // Attaching to the list handle routes the list's window messages through
                // DropdownWindow.WndProc.
                m_dropdown.AssignHandle(info.hwndList);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TMSeverityLevel.Low, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TMSeverityLevel.Low, METHOD_NAME);
            }
        }

        /// <summary>
        /// Custom Drawing
        /// </summary>
        protected override void OnDropDownClosed(EventArgs e)
        {
            const string METHOD_NAME = "CustomComboBox.OnDropDownClosed";

            TraceMe.Entry(TMSeverityLevel.Low, METHOD_NAME); 

            try
            {
                // Relies on OnDropDown having set m_dropdown; the handle is released before the
                // reference is dropped so the list window stops calling back into it.
                m_dropdown.ReleaseHandle();                
                m_dropdown = null;
                base.OnDropDownClosed(e);               
                // remove tooltip
                OnSelect(-1, Rectangle.Empty,true);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TMSeverityLevel.Low, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TMSeverityLevel.Low, METHOD_NAME); 
            }
        }
        #endregion Overidden Events

        #region Custom Methods                        

        /// <summary>
        /// item -1 or less hides the tooltip. Otherwise pos is the item rectangle in screen
        /// coordinates; it is turned into combo client coordinates and the tooltip is shown at its
        /// bottom-right corner for 2000 ms.
        /// </summary>
        private void OnSelect(int item, Rectangle pos, bool scroll)
        {
            const string METHOD_NAME = "CustomComboBox.OnSelect";

            TraceMe.Entry(TMSeverityLevel.Verbose, METHOD_NAME); 

            try
            {
                // DropdownWindow passes -1 when no item is hovered, and OnDropDownClosed passes it
                // to clear the tooltip.
                if (item <= -1)
                {
                    m_toolTip.Hide(ComboBox);
                    return;
                }
                
                // The index must fall inside the list; with 6 entries, indexes 0 to 5 show a
                // tooltip and 6 falls to the else branch.
                if(m_mruList != null &&  m_mruList.Count() > 0  && m_mruList.Count() > item)
                {                
                    // show tooltip
                    pos = ComboBox.RectangleToClient(pos);
                    // Bottom-right of the item; for a client rectangle from (0,40) to (120,56),
                    // width 120 and height 16 give the point (120,56).
                    Point pt = new Point(pos.X + pos.Width, pos.Y + pos.Height);
                    // The tooltip shows the full MRU string even when only file names are listed.
                    string value = m_mruList[item];
                    m_toolTip.Show(value, ComboBox, pt, 2000);
                }
                else
                {
                    // Recorded as an exception trace, but nothing is thrown; the method just
                    // returns.
                    TraceMe.TraceException(TMSeverityLevel.Low, METHOD_NAME, "Either MRU list is null or MRU list count is less than or equal to 0 or index of selected item is greater than MRU list count");
                    return;
                }
                
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TMSeverityLevel.Verbose, METHOD_NAME, ex);

                throw;
            }
            finally
            {
                TraceMe.Exit(TMSeverityLevel.Verbose, METHOD_NAME); 
            }
        }

        /// <summary>
        /// Custom inialize
        /// </summary>
        private void Intialize()
        {
            const string METHOD_NAME = "CustomComboBox.Intialize";
            TraceMe.Entry(TMSeverityLevel.Verbose, METHOD_NAME);
            // List-only style, so the user picks from items instead of typing text.
            DropDownStyle = ComboBoxStyle.DropDownList;
            TraceMe.Exit(TMSeverityLevel.Verbose, METHOD_NAME);
        }

        private void UpdateTextBox()
        {
            const string METHOD_NAME = "CustomComboBox.UpdateTextBox";

            TraceMe.Entry(TMSeverityLevel.Verbose, METHOD_NAME);

            try
            {
                // The empty check keeps Path.GetFileName away from null; for example,
                // "D:\Worklists\run1.wkl" becomes "run1.wkl".
                if (m_showOnlyFileName && !string.IsNullOrEmpty(m_displayText))
                {
                    Text = Path.GetFileName(m_displayText);
                }
                else
                {
                    Text = m_displayText;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TMSeverityLevel.Verbose, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TMSeverityLevel.Verbose, METHOD_NAME);
            }            
        }

        private void UpdateComboItemList()
        {
            const string METHOD_NAME = "CustomComboBox.UpdateComboItemList";

            TraceMe.Entry(TMSeverityLevel.Verbose, METHOD_NAME);

            try
            {
                // A null or empty list leaves the current items unchanged.
                if (m_mruList == null || m_mruList.Count() <= 0)
                {
                    return;
                }

                if (ShowOnlyFileName)
                {
                    foreach (string item in m_mruList)
                    {
                        // Blank entries are skipped only in file-name mode; the other branch keeps
                        // them as empty strings.
                        if (string.IsNullOrEmpty(item))
                        {
                            TraceMe.TraceWarning(TMSeverityLevel.Verbose, METHOD_NAME, "Item is null or empty. Not added in the list.");
                            continue;
                        }
                        // Keeps the part after the last directory separator, so "C:\Data\x.wkl" is
                        // added as "x.wkl".
                        var value = Path.GetFileName(item);
                        this.Items.Add(value);
                    }
                }
                else
                {
                    // The full strings are added here; null entries are added as empty strings so indexes match m_mruList.
                    this.Items.AddRange(m_mruList.Select(s => s ?? string.Empty).ToArray());
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TMSeverityLevel.Verbose, METHOD_NAME, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TMSeverityLevel.Verbose, METHOD_NAME);
            }
        }
       
        #endregion Custom Methods
   
        #endregion

        #region internal classes
        /// <summary>
        /// Listens to the native dropdown list window and turns hover and scroll into tooltip
        /// updates on the owning combo.
        /// </summary>
        private class DropdownWindow : NativeWindow
        {
            private CustomComboBox m_parent;
            /// <summary>
            /// Index of the last hovered item; it starts at -1 so the first hover always counts as
            /// a change.
            /// </summary>
            private int m_item;

            public DropdownWindow(CustomComboBox parent)
            {
                const string METHOD_NAME = "DropdownWindow.ctor";

                TraceMe.Entry(TMSeverityLevel.Low, METHOD_NAME); 
                m_parent = parent;
                m_item = -1;
                TraceMe.Exit(TMSeverityLevel.Low, METHOD_NAME);
            }

            protected override void WndProc(ref Message m)
            {
                const string METHOD_NAME = "DropdownWindow.WndProc";

                TraceMe.Entry(TMSeverityLevel.High, METHOD_NAME); 

                try
                {
                    // The list handles the message normally first, so the index and rectangles
                    // queried afterwards reflect its updated state.
                    base.WndProc(ref m);
                    if (m.Msg == (0x0200))
                    {
                        // mouse moved
                        var index = (int)SendMessage(Handle, 0x0188, IntPtr.Zero, IntPtr.Zero);
                        // Acting only on a change keeps the tooltip from being re-shown on every
                        // pixel of mouse movement within one item.
                        if (index != m_item)
                        {
                            m_item = index;
                            OnSelect(false);
                        }
                    }
                    else if (m.Msg == (0x0115))
                    {
                        // scrolled
                        OnSelect(true);
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TMSeverityLevel.High, METHOD_NAME, ex);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TMSeverityLevel.High, METHOD_NAME); 
                }
            }

            /// <summary>
            /// Asks the list for the rectangle of m_item in its own client coordinates, converts
            /// both corners to screen coordinates and hands them to the combo. If nothing has been
            /// hovered yet, m_item is -1 and the combo just hides the tooltip.
            /// </summary>
            private void OnSelect(bool scroll)
            {
                const string METHOD_NAME = "DropdownWindow.OnSelect";

                TraceMe.Entry(TMSeverityLevel.High, METHOD_NAME);

                try
                {
                    RECT rect = new RECT();
                    SendMessageRc(Handle, (0x0198), (IntPtr)m_item, ref rect);
                    // The combo converts screen coordinates back with RectangleToClient, so the
                    // mapping here must target the screen.
                    MapWindowPoints(Handle, IntPtr.Zero, ref rect, 2);
                    m_parent.OnSelect(m_item, Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom), scroll);
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(TMSeverityLevel.High, METHOD_NAME, ex);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TMSeverityLevel.High, METHOD_NAME); 
                }
            }
        }        

        #endregion internal classes
    }
}
