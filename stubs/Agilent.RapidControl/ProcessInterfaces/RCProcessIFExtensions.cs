// Stand-in for the device-control framework's process interface of a module driver (outside code): the current method and pretreatment
// settings, as callers ask them of IRCProcessIFMethod and IRCProcessIFPretreat; answered by a driver that implements IRCProcessIFSettings.
using System;

namespace Agilent.RapidControl.ProcessInterfaces
{
    public static class RCProcessIFExtensions
    {
        public static void GetMethodSettings(this IRCProcessIFMethod driver, out string methodSettings)
        {
            Settings(driver).GetMethodSettings(out methodSettings);
        }

        public static void GetPretreatSettings(this IRCProcessIFPretreat driver, out string pretreatSettings)
        {
            Settings(driver).GetPretreatSettings(out pretreatSettings);
        }

        static IRCProcessIFSettings Settings(object driver)
        {
            var settings = driver as IRCProcessIFSettings;
            if (settings == null)
                throw new NotSupportedException("The driver does not hand out its current settings");
            return settings;
        }
    }
}
