// Stand-in for the LC driver framework's unit helper (outside code): the display text of a unit.
using Agilent.DriverBase.DriverBaseBO.Serializer;

namespace Agilent.DriverBase.DriverLibrary
{
    public static class UnitHelper
    {
        public static string GetUnitString(UnitEnum unit)
        {
            switch (unit)
            {
                case UnitEnum.Undefined:
                case UnitEnum.NoUnit: return string.Empty;
                case UnitEnum.Time_h: return "h";
                case UnitEnum.Time_m: return "min";
                case UnitEnum.Time_s: return "s";
                case UnitEnum.Time_ms: return "ms";
                case UnitEnum.Time_mus: return "\u00b5s";
                case UnitEnum.Pressure_bar: return "bar";
                case UnitEnum.Pressure_mbar: return "mbar";
                case UnitEnum.Pressure_psi: return "psi";
                case UnitEnum.Pressure_kPa: return "kPa";
                case UnitEnum.Pressure_MPa: return "MPa";
                case UnitEnum.Volume_l: return "l";
                case UnitEnum.Volume_ml: return "ml";
                case UnitEnum.Volume_mul: return "\u00b5l";
                case UnitEnum.Volume_nl: return "nl";
                case UnitEnum.Flow_ml_min: return "ml/min";
                case UnitEnum.Flow_mul_min: return "\u00b5l/min";
                case UnitEnum.Flow_nl_min: return "nl/min";
                case UnitEnum.Percent: return "%";
                case UnitEnum.Temperature_C: return "\u00b0C";
                case UnitEnum.Wavelength_nm: return "nm";
                case UnitEnum.Absorbance_mAU: return "mAU";
                case UnitEnum.Absorbance_AU: return "AU";
                case UnitEnum.Voltage_V: return "V";
                case UnitEnum.Voltage_mV: return "mV";
                case UnitEnum.Voltage_KV: return "kV";
                case UnitEnum.Current_A: return "A";
                case UnitEnum.Current_mA: return "mA";
                case UnitEnum.Current_muA: return "\u00b5A";
                case UnitEnum.Length_cm: return "cm";
                case UnitEnum.Length_mm: return "mm";
                case UnitEnum.Length_mum: return "\u00b5m";
                default: return unit.ToString();
            }
        }
    }
}
