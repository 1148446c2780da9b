/*
 * Builds the list of plate choices shown for selection: a leading "None" entry, then one entry per
 * plate group in the XML from the plate assignment manager, each marked when the study engine
 * reports that plate as in use. GetPlatesInUse runs first and gets the study engine through the
 * engine launcher; it returns null on any failure, which the caller treats as no plates in use.
 * Errors in the main method are traced and rethrown, and the manager is disposed only when it
 * implements IDisposable.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using AgtVoyPlateInfoXMLHelper = Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo.TallalorVoyPlateInfoXMLHelper;
using IAgtVoyNameValueItem = Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo.ITallalorVoyNameValueItem;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SolveRia
{
  static internal class PlateAssignment
  {
    /// <summary>
    /// Each entry is the plate number, then a space and the name, then the in-use suffix when it
    /// applies; for example, plate "3" named "Plate A" and in use gives "3 Plate A" followed by the
    /// resource text.
    /// </summary>
    internal static string[] GetAvailablePlateInformation()
    {      
      IAgtPlateAssignment oPlateAssignMgr = null;
      try
      {
        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(2, "PlateAssignment::GetAvailablePlateInformation");

        List<string> oListStrings = new List<string>();
        // Because "None" is added before anything can fail, every returned array starts with it.
        oListStrings.Add("None");

        //Get the Plate Refs in Use
        string[] refsInUse = GetPlatesInUse();

        oPlateAssignMgr = new AgtPlateAssignMgr();
        string xmlString = oPlateAssignMgr.GetPlateInfoListXml();
        // Null or empty XML returns only the "None" entry, with no parsing.
        if (string.IsNullOrEmpty(xmlString))
          return oListStrings.ToArray();

        //Create a XMLNameValue Helper.
        IDalvoZo oNameValueHelper = new AgtVoyPlateInfoXMLHelper();
        oNameValueHelper.SetNameValueXMLString(xmlString);

        string[] groups = null;
        //Enumerate through the different groups.
        oNameValueHelper.GroupEnumerator(out groups);

        List<string> oLabNames = new List<string>();
        oLabNames.Add("PlateNumber");
        oLabNames.Add("PlateType");
        oLabNames.Add("PlateName");

        foreach (string strGroup in groups)
        {
          IAgtVoyNameValueItem[] oItems = null;
          oNameValueHelper.GetNameValueItems(strGroup, oLabNames.ToArray(),
                                             out oItems);

          // Any field missing from a group stays an empty string, so an entry can have an empty
          // plate number.
          string plateNum = string.Empty;
          string plateType = string.Empty;
          string plateName = string.Empty;

          foreach (IAgtVoyNameValueItem oItem in oItems)
          {
            // Items with any other name are ignored.
            switch (oItem.Name)
            {
              case "PlateNumber":
                plateNum = oItem.Value;
                 break;
              case "PlateType":
                plateType = oItem.Value;
                break;
              case "PlateName":
                plateName = oItem.Value;
                break;
            }
          }
          //Figure out if a given plateNum is in use.
          bool oInUse = false;
          // A null list, from a failure in GetPlatesInUse, leaves every plate not in use.
          if (refsInUse != null)
          {
            foreach (string str in refsInUse)
            {
              if (!string.IsNullOrEmpty(str))
              {
                // An entry matches, ignoring case, either as a whole or, when it contains commas,
                // through any one of its comma-separated parts; for example, "2,5" marks plate "5"
                // as in use.
                if (string.Equals(str, plateNum,
                                  StringComparison.OrdinalIgnoreCase))
                {
                  oInUse = true;
                }
                else if (str.Contains(","))
                {
                  string[] verdicts = str.Split(',');
                  foreach (string strVerdict in verdicts)
                  {
                    if (string.Equals(strVerdict, plateNum,
                                      StringComparison.OrdinalIgnoreCase))
                    {
                      oInUse = true;
                      break;
                    }
                  }
                }
          
                // Scanning of the remaining entries stops at the first match.
                if (oInUse)
                break;
                }            
              }
            }
      
          string plateDesc = plateName;
          if (oInUse)
          {
            // The suffix is appended with no separator of its own.
            plateDesc += Agilent.MassSpectrometry.LCMSAcquisition.SolveRia.Properties.Resource.IDS_STR_PLATE_IN_USE;
          }

          string plateAvailabilityString = plateNum;
          // With an empty description, the entry is just the plate number.
          if (!string.IsNullOrEmpty(plateDesc))
          {
            plateAvailabilityString += " " + plateDesc;
          }
          oListStrings.Add(plateAvailabilityString);
        
        }
        return oListStrings.ToArray();
      }
      catch (Exception oException)
      {
        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(2, "PlateAssignment::GetAvailablePlateInformation", "Error: " + oException.Message);
        // The original exception propagates, and the finally block still disposes the manager and
        // traces the exit.
        throw;
      }
      finally
      {
        if (oPlateAssignMgr != null)
        {
          if (oPlateAssignMgr is IDisposable)
            ((IDisposable)oPlateAssignMgr).Dispose();
        }

        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(2, "PlateAssignment::GetAvailablePlateInformation");
      }  
    
    }

    private static string[] GetPlatesInUse()
    {
      string[] platesInUse = null;
      try
      {
        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Entry(3, "PlateAssignment::GetPlatesInUse");
        TelriVio.ITallalorStudyEng pAgtStdyEng = null;

        AgtVoyEngLauncherLib.IAgtVoyEngLauncher pAgtVoyEngLauncher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();   
        object pObjAgtEng = null;

        // If the returned object lacks the study engine interface, the cast yields null, the next
        // call throws, and the catch returns null.
        pAgtVoyEngLauncher.GetEngine("StudyEng", ref pObjAgtEng);
        pAgtStdyEng = pObjAgtEng as TelriVio.ITallalorStudyEng;

        Array PlatesInUseArray = null;
        pAgtStdyEng.GetPlatesInUse(ref PlatesInUseArray);
        // A returned array that is not a string[] also gives null.
        platesInUse = PlatesInUseArray as string[];
        
        // These releases run only when every call before them succeeds.
        if (System.Runtime.InteropServices.Marshal.IsComObject(pAgtVoyEngLauncher)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pAgtVoyEngLauncher);
        if (System.Runtime.InteropServices.Marshal.IsComObject(pAgtStdyEng)) System.Runtime.InteropServices.Marshal.ReleaseComObject(pAgtStdyEng);

        pAgtVoyEngLauncher = null;
        pAgtStdyEng = null;
        return platesInUse;
      }
      catch (Exception oException)
      {
        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.TracePrint(3, "PlateAssignment::GetPlatesInUse", "Error: " + oException.Message);
        // The failure is traced and swallowed, so plate listing still goes ahead.
        return null;
      }
      finally
      {
        Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe.Exit(3, "PlateAssignment::GetPlatesInUse");
      }
    }
  }
}
