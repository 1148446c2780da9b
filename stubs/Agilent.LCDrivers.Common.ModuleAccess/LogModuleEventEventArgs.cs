// Stand-in for the LC driver framework's module log entry (outside code).
using System;

namespace Agilent.LCDrivers.Common.ModuleAccess
{
    public class LogModuleEventEventArgs : EventArgs
    {
        public enum ModuleEventTypeEnum
        {
            Info,
            Warning,
            Error
        }

        public LogModuleEventEventArgs(ModuleEventTypeEnum eventType, string localizedMessage, string message)
        {
            EventType = eventType;
            LocalizedMessage = localizedMessage;
            Message = message;
        }

        public ModuleEventTypeEnum EventType { get; private set; }
        public string LocalizedMessage { get; private set; }
        public string Message { get; private set; }
    }
}
