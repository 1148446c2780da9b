// Stand-in for the mass spectrometer's shared types library (COM type library): states of the instrument (power, vacuum, acquisition), as the callers name them (two names for the powered-off state).
namespace AGTQQQSHAREDTYPESLib
{
    public enum InstrumentState
    {
        NotAvailable,
        ACQ_INSTR_OFF,
        INSTRUMENT_POWERED_OFF = ACQ_INSTR_OFF,
        ACQ_INSTR_STANDBY,
        ACQ_INSTR_OPERATING,
        ACQ_INSTR_ANALYZING,
        ACQ_INSTR_RUNNING,
        ACQ_INSTR_VENTING,
        ACQ_INSTR_VENTED,
        ACQ_INSTR_PUMPING_DOWN,
    }
}
