/*
 * Holds two internal string constants; TraceKey has the same value the plugin base passes to
 * TR_SET_MODULE.
 */
using System;

namespace Agilent.Voyager.DashboardPluginSupport
{
    internal class Globals
    {
            public const String TraceKey = "DashboardPluginSupport";
            public const String StrAgilent = @"Agilent";
    }
}
