// Stand-in for the LC driver framework's XML enumeration UnitEnum (outside code).
namespace Agilent.DriverBase.DriverBaseBO.Serializer
{
    public enum UnitEnum
    {
        Undefined, NoUnit, Time_h, Time_m, Time_s, Time_ms, Time_mus, Pressure_mbar, Pressure_bar, Pressure_psi, Volume_l, Volume_ml, Volume_mul, Flow_ml_min, Flow_mul_min, FlowRamp_ml_min2, Percent, Compress_1_bar, Temperature_C, Wavelength_nm, Absorbance_mAU, Absorbance_AU, Luminescence_LU, RefractiveIndex_nRIU, Counts, Length_cm, Length_mm, Length_mum, Pressure_kPa, Voltage_V, Voltage_mV, Current_A, Current_mA, Current_muA, Voltage_KV, Power_W, Power_mW, Pressure_MPa, Viscosity_cP, Molarity_mM, Volume_nl, Flow_nl_min, Angstrom
    }
}
