/*
 * Declares the handler signatures for the eight AxSpectrumPlot events. Each handler receives the
 * sender, which the multicaster sets to the AxSpectrumPlot, and the matching event object; for
 * parameters the control passes by ref, field changes made by a handler go back to the control.
 */
#pragma warning disable 1591

namespace AxevvaNia {
    
    using System;
    
    
    /// <summary>
    /// A handler that writes e.eMode or e.lDeviceId changes the values the control gets back.
    /// </summary>
    [Serializable()]
    public delegate void __SpectrumPlot_OnDeviceAxisModeEventHandler(object sender, AxevvaNia.__SpectrumPlot_OnDeviceAxisModeEvent e);
    
    [Serializable()]
    public delegate void __SpectrumPlot_OnEnableSpectrumStreamEventHandler(object sender, AxevvaNia.__SpectrumPlot_OnEnableSpectrumStreamEvent e);
    
    [Serializable()]
    public delegate void __SpectrumPlot_OnFreezeSpectrumStreamEventHandler(object sender, AxevvaNia.__SpectrumPlot_OnFreezeSpectrumStreamEvent e);

    [Serializable()]
    public delegate void __SpectrumPlot_OnGraphPixelsChangeEventHandler(object sender, AxevvaNia.__SpectrumPlot_OnGraphPixelsChangeEvent e);
    
    [Serializable()]
    public delegate void __SpectrumPlot_OnSelectTOFLinePeakEventHandler(object sender, AxevvaNia.__SpectrumPlot_OnSelectTOFLinePeakEvent e);
    
    [Serializable()]
    public delegate void __SpectrumPlot_OnSpectrumStreamSelectedEventHandler(object sender, AxevvaNia.__SpectrumPlot_OnSpectrumStreamSelectedEvent e);
    
    /// <summary>
    /// The event object carries no value back, so edits to its fields have no effect on the
    /// control.
    /// </summary>
    [Serializable()]
    public delegate void __SpectrumPlot_OnUpdateDynButtonStatusEventHandler(object sender, AxevvaNia.__SpectrumPlot_OnUpdateDynButtonStatusEvent e);

    [Serializable()]
    public delegate void __SpectrumPlot_OnUpdateEditButtonStatusEventHandler(object sender, AxevvaNia.__SpectrumPlot_OnUpdateEditButtonStatusEvent e);
}

#pragma warning restore 1591
