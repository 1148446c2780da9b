namespace CalveRa {
    
    
    /// <summary>
    /// Ids of the supplemental interfaces ISupplementalAccess hands out, which the type library's import holds and the
    /// part's files lack; named as the callers name them.
    /// </summary>
    public enum SuppIfcID {
        
        TYPEID_QQQDRIVER,
    }
}
