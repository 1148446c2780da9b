// Stand-in for the mass spectrometer's shared types library (COM type library): states of the calibrant delivery valve, as the callers name them.
namespace AGTQQQSHAREDTYPESLib
{
    public enum CDSValveState
    {
        CDS_INLET_LC,
        CDS_VALVE_COMMAND_EXECUTING,
        CDS_VALVE_STATUS_ON,
    }
}
