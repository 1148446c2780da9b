// Stand-in for the Windows registry calls of advapi32 (RegOpenKeyEx, RegQueryValueEx, RegEnumValue, RegCloseKey), answered from Mono's registry (one view serves both the 32- and 64-bit views).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace Advapi32
{
    public static class RegistryMethods
    {
        const int ERROR_SUCCESS = 0, ERROR_FILE_NOT_FOUND = 2, ERROR_INVALID_HANDLE = 6, ERROR_MORE_DATA = 234, ERROR_NO_MORE_ITEMS = 259;

        static readonly Dictionary<IntPtr, RegistryKey> openKeys = new Dictionary<IntPtr, RegistryKey>();
        static long nextHandle = 0x1000;

        static RegistryKey Key(IntPtr hKey)
        {
            // Of the predefined keys, only HKEY_LOCAL_MACHINE is known here. Any other predefined
            // handle, such as HKEY_CURRENT_USER, gets ERROR_INVALID_HANDLE in this stub, while
            // Windows opens it.
            if ((uint)hKey.ToInt64() == 0x80000002) return Registry.LocalMachine;
            RegistryKey key;
            lock (openKeys) return openKeys.TryGetValue(hKey, out key) ? key : null;
        }

        public static int RegOpenKeyEx(IntPtr hKey, string lpSubKey, int ulOptions, int samDesired, out IntPtr phkResult)
        {
            phkResult = IntPtr.Zero;
            RegistryKey parent = Key(hKey);
            if (parent == null) return ERROR_INVALID_HANDLE;
            RegistryKey key = parent.OpenSubKey(lpSubKey ?? string.Empty, (samDesired & 0x6) != 0);
            if (key == null) return ERROR_FILE_NOT_FOUND;
            lock (openKeys)
            {
                phkResult = new IntPtr(nextHandle++);
                openKeys.Add(phkResult, key);
            }
            return ERROR_SUCCESS;
        }

        public static int RegQueryValueEx(IntPtr hKey, string lpValueName, IntPtr lpReserved, out int lpType, byte[] lpData, ref int lpcbData)
        {
            lpType = 0;
            RegistryKey key = Key(hKey);
            if (key == null) return ERROR_INVALID_HANDLE;
            object value = key.GetValue(lpValueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            if (value == null) return ERROR_FILE_NOT_FOUND;
            byte[] bytes;
            switch (key.GetValueKind(lpValueName))
            {
                case RegistryValueKind.String: lpType = 1; bytes = Encoding.Unicode.GetBytes(value + "\0"); break;
                case RegistryValueKind.ExpandString: lpType = 2; bytes = Encoding.Unicode.GetBytes(value + "\0"); break;
                case RegistryValueKind.DWord: lpType = 4; bytes = BitConverter.GetBytes(Convert.ToInt32(value)); break;
                case RegistryValueKind.MultiString: lpType = 7; bytes = Encoding.Unicode.GetBytes(string.Concat(((string[])value).Select(s => s + "\0")) + "\0"); break;
                case RegistryValueKind.QWord: lpType = 11; bytes = BitConverter.GetBytes(Convert.ToInt64(value)); break;
                default: lpType = 3; bytes = (byte[])value; break;
            }
            int size = lpcbData;
            lpcbData = bytes.Length;
            if (lpData == null) return ERROR_SUCCESS;
            if (size < bytes.Length || lpData.Length < bytes.Length) return ERROR_MORE_DATA;
            Array.Copy(bytes, lpData, bytes.Length);
            return ERROR_SUCCESS;
        }

        public static int RegEnumValue(IntPtr hKey, int dwIndex, StringBuilder lpValueName, ref int lpcValueName, IntPtr lpReserved, IntPtr lpType, IntPtr lpData, IntPtr lpcbData)
        {
            RegistryKey key = Key(hKey);
            if (key == null) return ERROR_INVALID_HANDLE;
            // lpType, lpData and lpcbData are never written, so only the value's name comes back.
            // Windows also fills in the type, data and size when those pointers are not null.
            string[] names = key.GetValueNames();
            if (dwIndex < 0 || dwIndex >= names.Length) return ERROR_NO_MORE_ITEMS;
            if (names[dwIndex].Length >= lpcValueName) return ERROR_MORE_DATA;
            lpValueName.Length = 0;
            lpValueName.Append(names[dwIndex]);
            lpcValueName = names[dwIndex].Length;
            return ERROR_SUCCESS;
        }

        public static int RegCloseKey(IntPtr hKey)
        {
            RegistryKey key;
            lock (openKeys)
            {
                if (!openKeys.TryGetValue(hKey, out key)) return ERROR_INVALID_HANDLE;
                openKeys.Remove(hKey);
            }
            key.Close();
            return ERROR_SUCCESS;
        }
    }
}
