/*
 * Ends every running process whose name matches the first command-line argument, then, when that
 * argument is /REFRESH_TRAY or /R, repaints the taskbar notification area. Main strips an optional
 * .exe suffix before the lookup and prints any exception, including the one raised when no
 * argument is given. RefreshSysTray blocks user input and sends a command to the tray's button. It
 * then calls RefreshNotificationArea, which finds the notification toolbar windows and hands each
 * to RefreshWindow, and sends the same command again before unblocking input.
 */
using System;
using System.Runtime.InteropServices;

namespace Kill_Process
{
    internal class Program
    {
        /// <summary>
        /// Mirrors the Win32 RECT layout; for GetClientRect, left and top are zero, so right and
        /// bottom give the client width and height.
        /// </summary>
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
        public struct Point
        {
            public int x;
            public int y;
        }
        [DllImport("user32.dll")]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);

        [DllImport("user32.dll")]
        static extern bool GetClientRect(IntPtr handle, out RECT rect);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr handle, uint message, int wParam, int lParam);

        [DllImport("user32.dll")]
        static extern int GetDlgCtrlID(IntPtr hwndCtl);

        [DllImport("USER32.DLL")]
        public static extern bool BlockInput(bool fBlockIt);

        static void Main(string[] args)
        {
            try
            {
                System.Diagnostics.Process[] myProcesses;
                // With no arguments this indexing throws, and the catch below prints the exception
                // instead of letting the program fail.
                string argument = args[0];
                string extensionname = ".exe";
                bool matched = argument.EndsWith(extensionname, StringComparison.OrdinalIgnoreCase);
                if (matched)
                {
                    // Only the trailing extension is removed, whatever its case.
                    myProcesses = System.Diagnostics.Process.GetProcessesByName(argument.Substring(0, argument.Length - extensionname.Length));
                }
                else
                {
                    myProcesses = System.Diagnostics.Process.GetProcessesByName(argument);
                }
                
                foreach (System.Diagnostics.Process myProcess in myProcesses)
                {
                    myProcess.Kill();
                    // Prints once per killed process, so three matching processes print the same
                    // name three times.
                    Console.WriteLine("Killed: " + argument);
                }

                // The switch is tested after the kill loop, so /R first looks for a process
                // literally named /R, which normally finds nothing.
                if (argument.Equals("/REFRESH_TRAY", StringComparison.CurrentCultureIgnoreCase) || argument.Equals("/R", StringComparison.CurrentCultureIgnoreCase))
                {
                       RefreshSysTray();
                }
               
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        private static void RefreshWindow(IntPtr windowHandle)
        {
            RECT rectangle;
            GetClientRect(windowHandle, out rectangle);
            // Visits every client point, so the message count is width times height, e.g. a 200 by
            // 40 toolbar costs 8000 messages.
            for (var x = 0; x < rectangle.right; x++)
            {
                for (var y = 0; y < rectangle.bottom; y++)
                {
                    // 0x200 is WM_MOUSEMOVE; lParam packs y into the high word and x into the low
                    // word, so x=3, y=2 gives (2 << 16) + 3 = 131075.
                    SendMessage(windowHandle, 0x200, 0, ((y << 16) + x));
                }
            }
        }

        /// <summary>
        /// Refreshes notification area graphically
        /// </summary>
        private static void RefreshNotificationArea()
        {
            IntPtr systemTrayContainerHandle = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "Shell_TrayWnd", String.Empty);
            IntPtr systemTrayHandle = FindWindowEx(systemTrayContainerHandle, IntPtr.Zero, "TrayNotifyWnd", String.Empty);
            IntPtr sysPagerHandle = FindWindowEx(systemTrayHandle, IntPtr.Zero, "SysPager", String.Empty);
            IntPtr notificationAreaHandle = FindWindowEx(sysPagerHandle, IntPtr.Zero, "ToolbarWindow32", "Notification Area");
            // When the toolbar titled Notification Area is absent, the promoted area is used
            // instead and the separate overflow window is swept as well.
            if (notificationAreaHandle == IntPtr.Zero)
            {
                notificationAreaHandle = FindWindowEx(sysPagerHandle, IntPtr.Zero, "ToolbarWindow32", "User Promoted Notification Area");
                var notifyIconOverflowWindowHandle = FindWindow("NotifyIconOverflowWindow", null);
                var overflowNotificationAreaHandle = FindWindowEx(notifyIconOverflowWindowHandle, IntPtr.Zero, "ToolbarWindow32", "Overflow Notification Area");
                RefreshWindow(overflowNotificationAreaHandle);
            }
            RefreshWindow(notificationAreaHandle);

        }
        private static void RefreshSysTray()
        {
            // Input stays blocked during the sweep; the catch-all below keeps any exception from
            // skipping the unblock call.
            BlockInput(true);
            try
            {
                IntPtr systemTrayContainerHandle = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "Shell_TrayWnd", String.Empty);
                IntPtr systemTrayHandle = FindWindowEx(systemTrayContainerHandle, IntPtr.Zero, "TrayNotifyWnd", String.Empty);
                IntPtr toolbarHandle = FindWindowEx(systemTrayHandle, IntPtr.Zero, "Button", String.Empty);
                int Id = GetDlgCtrlID(toolbarHandle);
                // 0x0111 is WM_COMMAND carrying the tray button's control ID; the identical
                // message is sent again after the refresh.
                SendMessage(systemTrayHandle, 0x0111, Id, 0);
                RefreshNotificationArea();
                SendMessage(systemTrayHandle, 0x0111, Id, 0);
            }
            catch
            {
            }
            BlockInput(false);
        }
    }
}
