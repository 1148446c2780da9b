/*
 * Predefined Windows registry root keys as UIntPtr handles, the form that native registry
 * functions take for an HKEY.
 */
using System;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    // http://msdn.microsoft.com/en-us/library/windows/desktop/ms724836(v=vs.85).aspx
    public static class RegHive
    {
        public static UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        public static UIntPtr HKEY_CURRENT_USER = new UIntPtr(0x80000001u);
    }
}
