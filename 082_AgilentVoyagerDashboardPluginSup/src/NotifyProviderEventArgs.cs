using System;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// Class for carrying event data representing a notify provider command. 
    /// The notify provider event is led by Configuration management and 
    /// consists of a XML document details the command and associated parameters.
    /// </summary>
    public class NotifyProviderEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceNumber"> This is the Device Number for Notify</param>
        /// <param name="Xmldata">Notify event Data in XML</param>
       public NotifyProviderEventArgs(int deviceNumber, string Xmldata)
       {
        // Stored exactly as given, with no check that the XML is valid, so consumers must handle
        // null or malformed data.
        XmlData = Xmldata;
        // The device number tells subscribers which device sent the command, since one handler may
        // serve several devices.
        DeviceNumber = deviceNumber;
       }
       

       /// <summary>
       /// The XML (string) command encapsulated in this event.
       /// </summary>
       public string XmlData { get; private set; }

       /// <summary>
       /// The Device Number encapsulated in this event.
       /// </summary>
       public int DeviceNumber {get; private set;}
    }
}
