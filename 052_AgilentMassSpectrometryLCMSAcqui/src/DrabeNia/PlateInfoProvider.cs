namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
    using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
    using AgtVoyAcgEngLib;
    using AgtVoyEngLauncherLib;
    using HpChemIfc;

    /// <summary>
    /// Reads the plates the sampler holds and writes them as a plate information list (one group a plate, in the
    /// name/value form of TallalorVoyPlateInfoXMLHelper). A module of the device-control framework (RC) keeps its
    /// trays and well plates in its configuration settings; any other sampler reports them through its driver
    /// object's data access, as the rows of its "Wellplates" table.
    /// </summary>
    internal sealed class PlateInfoProvider
    {
        const string DEFAULT_FORMAT = "";
        IAgtVoyAcqEng m_acqEng;

        /// <summary>Gets the acquisition engine, through which the sampler's driver is reached (left null when the engine can't be had).</summary>
        public void DoOnlineConnection()
        {
            TraceMe.Entry(3, "PlateInfoProvider::DoOnlineConnection");
            try
            {
                if (m_acqEng != null)
                    return;
                object engine = null;
                new AgtVoyEngLauncherClass().GetEngine("AcqEng", ref engine);
                m_acqEng = engine as IAgtVoyAcqEng;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "PlateInfoProvider::DoOnlineConnection", "Exception:- " + e.ToString());
            }
            finally
            {
                TraceMe.Exit(3, "PlateInfoProvider::DoOnlineConnection");
            }
        }

        /// <summary>The plate information list XML of the sampler; empty when it holds no plate.</summary>
        public string GetPlateInformation(string samplerResID)
        {
            TraceMe.Entry(3, "PlateInfoProvider::GetPlateInformation");
            try
            {
                IFensaVanRW instrConfigRW = new FensaVanRW(ConfigHelper.GetDefaultInstrConfigXml());
                List<PlateData> plates;
                if (instrConfigRW.IsRCConfigDevice(samplerResID))
                {
                    string configXml;
                    instrConfigRW.GetRCConfigXML(samplerResID, out configXml);
                    plates = ReadRCPlates(configXml);
                }
                else
                {
                    plates = ReadWellplates(m_acqEng == null ? null : m_acqEng.GetSCICDDIMO(samplerResID) as IChemDataAccess);
                }
                if (plates.Count == 0)
                    return string.Empty;

                IDalvoZo helper = new TallalorVoyPlateInfoXMLHelper();
                for (int i = 0; i < plates.Count; i++)
                {
                    PlateData plate = plates[i];
                    string group = Globals.PLATE_INFO + (i + 1).ToString(CultureInfo.InvariantCulture);
                    Add(helper, group, Globals.PLATE_NUMBER, Globals.PLATE_NUMBER_PREFIX + plate.Plate, Globals.VALUE_TYPE_STRING);
                    Add(helper, group, Globals.TRAY_NUMBER, "T" + plate.Tray.ToString(CultureInfo.InvariantCulture), Globals.VALUE_TYPE_STRING);
                    Add(helper, group, Globals.TRAY_TYPE, plate.TrayType, Globals.VALUE_TYPE_STRING);
                    // A vial tray has no plate of its own: its name, rows and columns come from the container catalogue.
                    if (!plate.IsVial)
                    {
                        Add(helper, group, Globals.PLATE_NAME, plate.UnitID, Globals.VALUE_TYPE_STRING);
                        Add(helper, group, Globals.ROWS, plate.NumRows.ToString(CultureInfo.InvariantCulture), Globals.VALUE_TYPE_INT);
                        Add(helper, group, Globals.COLUMNS, plate.NumCols.ToString(CultureInfo.InvariantCulture), Globals.VALUE_TYPE_INT);
                    }
                    Add(helper, group, Globals.AVAILABLE, bool.TrueString, Globals.VALUE_TYPE_BOOL);
                    Add(helper, group, Globals.ISVIAL, plate.IsVial.ToString(), Globals.VALUE_TYPE_BOOL);
                    Add(helper, group, Globals.INUSE, bool.FalseString, Globals.VALUE_TYPE_BOOL);
                }
                string xml;
                helper.GetNameValueXMLString(out xml);
                return xml;
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(1, "PlateInfoProvider::GetPlateInformation", "Exception:- " + e.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "PlateInfoProvider::GetPlateInformation");
            }
        }

        /// <summary>Lets the engine go.</summary>
        public void CleanUp()
        {
            m_acqEng = null;
        }

        static void Add(IDalvoZo helper, string group, string name, string value, string type)
        {
            helper.AddNameValueItem(group, new TallalorVoyPlateInfoItem { Name = name, DisplayName = name, Value = value ?? string.Empty, ValueType = type });
        }

        /// <summary>
        /// The trays of an RC sampler from its configuration settings (keys, as its driver keeps them, or elements named as in
        /// Globals.RC_NET_RESOURCE_STRINGS_FOR_PLATE_INFO): tray 1 holds up to two well plates, tray 2 one, tray 3 none.
        /// A tray with no well plate is a vial tray.
        /// </summary>
        static List<PlateData> ReadRCPlates(string configXml)
        {
            var plates = new List<PlateData>();
            if (string.IsNullOrEmpty(configXml))
                return plates;
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(configXml);
            var trays = new[] { new[] { "Tray", "Tray_Wellplate", "Tray_Wellplate2" }, new[] { "Tray2", "Tray2_Wellplate" }, new[] { "Tray3" } };
            for (int t = 0; t < trays.Length; t++)
            {
                string trayType = Value(doc, trays[t][0] + "_Type");
                if (string.IsNullOrEmpty(trayType))
                    continue;
                bool hasPlate = false;
                for (int w = 1; w < trays[t].Length; w++)
                {
                    string id = Value(doc, trays[t][w] + "_Identifier");
                    if (string.IsNullOrEmpty(id))
                        continue;
                    hasPlate = true;
                    plates.Add(new PlateData
                    {
                        Tray = t + 1, Unit = w, UnitID = id, TrayType = trayType, IsWellPlate = true,
                        Plate = (plates.Count + 1).ToString(CultureInfo.InvariantCulture),
                        NumRows = Number(Value(doc, trays[t][w] + "_NumberOfRows")),
                        NumCols = Number(Value(doc, trays[t][w] + "_NumberOfColumns")),
                        Volume = Number(Value(doc, trays[t][w] + "_WellVolume"))
                    });
                }
                if (!hasPlate)
                    plates.Add(new PlateData { Tray = t + 1, TrayType = trayType, IsVial = true, Plate = (plates.Count + 1).ToString(CultureInfo.InvariantCulture) });
            }
            return plates;
        }

        /// <summary>The rows of the sampler driver's "Wellplates" table, one plate a row.</summary>
        static List<PlateData> ReadWellplates(IChemDataAccess dataAccess)
        {
            var plates = new List<PlateData>();
            if (dataAccess == null)
                return plates;
            int count = (int)Number(Convert.ToString(dataAccess.Get(Globals.NUMBER_OF_ROWS_LOC_STRING, DEFAULT_FORMAT, -1), CultureInfo.InvariantCulture));
            for (int row = 1; row <= count; row++)
            {
                Func<string, string> cell = loc => Convert.ToString(dataAccess.Get(string.Format(CultureInfo.InvariantCulture, loc, row), DEFAULT_FORMAT, -1), CultureInfo.InvariantCulture);
                plates.Add(new PlateData
                {
                    Tray = Number(cell(Globals.TRAY_LOC_STRING)), Unit = Number(cell(Globals.UNIT_LOC_STRING)), UnitID = cell(Globals.UNITID_LOC_STRING),
                    Volume = Number(cell(Globals.VOLUME_LOC_STRING)), NumRows = Number(cell(Globals.NUMROWS_LOC_STRING)), NumCols = Number(cell(Globals.NUMCOLS_LOC_STRING)),
                    Stack = cell(Globals.STACK_LOC_STRING), Plate = cell(Globals.PLATE_LOC_STRING), TrayType = cell(Globals.TRAYTYPE_LOC_STRING), IsWellPlate = true
                });
            }
            return plates;
        }

        static string Value(XmlDocument doc, string name)
        {
            XmlNode node = doc.SelectSingleNode("//" + name + " | //Key[@ID='" + name + "']");
            return node == null ? null : node.InnerText.Trim();
        }

        static double Number(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
