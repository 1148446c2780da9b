// Stand-in for the Windows window-message calls of user32 (SendMessage, MapWindowPoints), answered from Mono's WinForms, whose windows are its controls.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace User32
{
    /// <summary>
    /// A window handle is a control's (Control.FromHandle). A combo box answers CB_GETCOMBOBOXINFO; its drop-down list
    /// (Mono's ComboBox.ComboListBox, a window of its own while the list is open) answers LB_GETCURSEL with the item the
    /// open list highlights under the mouse and LB_GETITEMRECT with an item's rectangle in its client coordinates.
    /// Other messages are refused (NotSupportedException). A structure is passed as the native call passes it: by its
    /// marshalled layout in memory.
    /// </summary>
    public static class NativeMethods
    {
        const int CB_GETCOMBOBOXINFO = 0x164, LB_GETCURSEL = 0x188, LB_GETITEMRECT = 0x198, LB_ERR = -1, STATE_SYSTEM_PRESSED = 0x8;
        const BindingFlags Inner = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static IntPtr SendMessage<T>(IntPtr hWnd, int msg, IntPtr wParam, ref T lParam) where T : struct
        {
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            try
            {
                Marshal.StructureToPtr(lParam, buffer, false);
                IntPtr result = SendMessage(hWnd, msg, wParam, buffer);
                lParam = (T)Marshal.PtrToStructure(buffer, typeof(T));
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control window = Control.FromHandle(hWnd);
            if (window == null)
            {
                return IntPtr.Zero;
            }
            ComboBox combo = window as ComboBox;
            if (combo != null && msg == CB_GETCOMBOBOXINFO)
            {
                // COMBOBOXINFO: cbSize, rcItem, rcButton, stateButton, hwndCombo, hwndItem, hwndList.
                if (Marshal.ReadInt32(lParam) != 40 + 3 * IntPtr.Size)
                {
                    return IntPtr.Zero;
                }
                WriteRect(lParam, 4, (Rectangle)Field(combo, "text_area"));
                WriteRect(lParam, 20, (Rectangle)Field(combo, "button_area"));
                Marshal.WriteInt32(lParam, 36, combo.DroppedDown ? STATE_SYSTEM_PRESSED : 0);
                Control edit = (Control)Field(combo, "textbox_ctrl"), list = (Control)Field(combo, "listbox_ctrl");
                Marshal.WriteIntPtr(lParam, 40, hWnd);
                Marshal.WriteIntPtr(lParam, 40 + IntPtr.Size, edit == null ? IntPtr.Zero : edit.Handle);
                Marshal.WriteIntPtr(lParam, 40 + 2 * IntPtr.Size, list == null ? IntPtr.Zero : list.Handle);
                return (IntPtr)1;
            }
            if (window.GetType().FullName == "System.Windows.Forms.ComboBox+ComboListBox" && (msg == LB_GETCURSEL || msg == LB_GETITEMRECT))
            {
                if (msg == LB_GETCURSEL)
                {
                    return (IntPtr)(int)window.GetType().GetProperty("HighlightedIndex", Inner).GetValue(window, null);
                }
                int index = wParam.ToInt32();
                if (index < 0 || index >= ((ComboBox)Field(window, "owner")).Items.Count)
                {
                    return (IntPtr)LB_ERR;
                }
                object[] args = { index, Field(window, "top_item") };
                WriteRect(lParam, 0, (Rectangle)window.GetType().GetMethod("GetItemDisplayRectangle", Inner).Invoke(window, args));
                return (IntPtr)1;
            }
            throw new NotSupportedException(string.Format("Message 0x{0:X} to a {1} window", msg, window.GetType().Name));
        }

        public static int MapWindowPoints<T>(IntPtr hWndFrom, IntPtr hWndTo, ref T lpPoints, int cPoints) where T : struct
        {
            IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            try
            {
                Marshal.StructureToPtr(lpPoints, buffer, false);
                int result = MapWindowPoints(hWndFrom, hWndTo, buffer, cPoints);
                lpPoints = (T)Marshal.PtrToStructure(buffer, typeof(T));
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Moves cPoints POINTs from the client coordinates of one window to another's (IntPtr.Zero: the screen);
        /// returns the horizontal shift in the low word and the vertical one in the high word, 0 for a handle that is no window.
        /// </summary>
        public static int MapWindowPoints(IntPtr hWndFrom, IntPtr hWndTo, IntPtr lpPoints, int cPoints)
        {
            Control from = Control.FromHandle(hWndFrom), to = Control.FromHandle(hWndTo);
            if ((from == null && hWndFrom != IntPtr.Zero) || (to == null && hWndTo != IntPtr.Zero))
            {
                return 0;
            }
            Point shift = from == null ? Point.Empty : from.PointToScreen(Point.Empty);
            if (to != null)
            {
                shift = to.PointToClient(shift);
            }
            for (int i = 0; i < cPoints; i++)
            {
                Marshal.WriteInt32(lpPoints, 8 * i, Marshal.ReadInt32(lpPoints, 8 * i) + shift.X);
                Marshal.WriteInt32(lpPoints, 8 * i + 4, Marshal.ReadInt32(lpPoints, 8 * i + 4) + shift.Y);
            }
            return (shift.X & 0xFFFF) | (shift.Y << 16);
        }

        /// <summary>A private field of the target's class or of a class it derives from (a tool strip's combo box derives from ComboBox).</summary>
        static object Field(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetField(name, Inner) == null)
            {
                type = type.BaseType;
            }
            return type.GetField(name, Inner).GetValue(target);
        }

        static void WriteRect(IntPtr rect, int offset, Rectangle value)
        {
            Marshal.WriteInt32(rect, offset, value.Left);
            Marshal.WriteInt32(rect, offset + 4, value.Top);
            Marshal.WriteInt32(rect, offset + 8, value.Right);
            Marshal.WriteInt32(rect, offset + 12, value.Bottom);
        }
    }
}
