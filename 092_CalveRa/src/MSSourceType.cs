namespace CalveRa {
    
    
    /// <summary>
    /// The ion source type IInstrumentXmlStore.GetIonSource returns, which the type library's import holds and the
    /// part's files lack. No caller names a value.
    /// </summary>
    public enum MSSourceType {
    }
}
