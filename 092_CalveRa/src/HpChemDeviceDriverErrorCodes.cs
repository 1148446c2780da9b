namespace CalveRa {
    
    
    /// <summary>
    ///Enum HpChemDeviceDriverErrorCodes
    ///</summary>
    public enum HpChemDeviceDriverErrorCodes {
        
        /// <summary>
        ///Enumerator hpcdderrDopErr (0x80040201)
        ///</summary>
        hpcdderrDopErr = -2147220991,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidLocationString (0x80040202)
        ///</summary>
        hpcdderrInvalidLocationString = -2147220990,
        
        /// <summary>
        ///Enumerator hpcdderrUnknownFormat (0x80040203)
        ///</summary>
        hpcdderrUnknownFormat = -2147220989,
        
        /// <summary>
        ///Enumerator hpcdderrBLOBAccessNotSupported (0x80040204)
        ///</summary>
        hpcdderrBLOBAccessNotSupported = -2147220988,
        
        /// <summary>
        ///Enumerator hpcdderrVARIANTAccessNotSupported (0x80040205)
        ///</summary>
        hpcdderrVARIANTAccessNotSupported = -2147220987,
        
        /// <summary>
        ///Enumerator hpcdderrVARIANTTypeMismatch (0x80040206)
        ///</summary>
        hpcdderrVARIANTTypeMismatch = -2147220986,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidRegister (0x80040207)
        ///</summary>
        hpcdderrInvalidRegister = -2147220985,
        
        /// <summary>
        ///Enumerator hpcdderrRegisterAlreadyLocked (0x80040208)
        ///</summary>
        hpcdderrRegisterAlreadyLocked = -2147220984,
        
        /// <summary>
        ///Enumerator hpcdderrRegisterAlreadyExists (0x80040209)
        ///</summary>
        hpcdderrRegisterAlreadyExists = -2147220983,
        
        /// <summary>
        ///Enumerator hpcdderrRegisterDoesNotExist (0x8004020A)
        ///</summary>
        hpcdderrRegisterDoesNotExist = -2147220982,
        
        /// <summary>
        ///Enumerator hpcdderrObjectDoesNotExist (0x8004020B)
        ///</summary>
        hpcdderrObjectDoesNotExist = -2147220981,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidNdrName (0x8004020C)
        ///</summary>
        hpcdderrInvalidNdrName = -2147220980,
        
        /// <summary>
        ///Enumerator hpcdderrNdrDoesAlreadyExists (0x8004020D)
        ///</summary>
        hpcdderrNdrDoesAlreadyExists = -2147220979,
        
        /// <summary>
        ///Enumerator hpcdderrNdrDoesNotExist (0x8004020E)
        ///</summary>
        hpcdderrNdrDoesNotExist = -2147220978,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidAxisName (0x8004020F)
        ///</summary>
        hpcdderrInvalidAxisName = -2147220977,
        
        /// <summary>
        ///Enumerator hpcdderrDataRowIndexInvalid (0x80040218)
        ///</summary>
        hpcdderrDataRowIndexInvalid = -2147220968,
        
        /// <summary>
        ///Enumerator hpcdderrDataColumnIndexInvalid (0x80040219)
        ///</summary>
        hpcdderrDataColumnIndexInvalid = -2147220967,
        
        /// <summary>
        ///Enumerator hpcdderrDataOverflow (0x8004021A)
        ///</summary>
        hpcdderrDataOverflow = -2147220966,
        
        /// <summary>
        ///Enumerator hpcdderrNdrIsNotATable (0x80040210)
        ///</summary>
        hpcdderrNdrIsNotATable = -2147220976,
        
        /// <summary>
        ///Enumerator hpcdderrHeaderDoesNotExist (0x80040212)
        ///</summary>
        hpcdderrHeaderDoesNotExist = -2147220974,
        
        /// <summary>
        ///Enumerator hpcdderrColumnDoesNotExist (0x80040216)
        ///</summary>
        hpcdderrColumnDoesNotExist = -2147220970,
        
        /// <summary>
        ///Enumerator hpcdderrTableIndexOutOfRange (0x80040215)
        ///</summary>
        hpcdderrTableIndexOutOfRange = -2147220971,
        
        /// <summary>
        ///Enumerator hpcdderrTypeNotSupported (0x80040211)
        ///</summary>
        hpcdderrTypeNotSupported = -2147220975,
        
        /// <summary>
        ///Enumerator hpcdderrMemory (0x8004021B)
        ///</summary>
        hpcdderrMemory = -2147220965,
        
        /// <summary>
        ///Enumerator hpcdderrArrayDimInvalid (0x8004021C)
        ///</summary>
        hpcdderrArrayDimInvalid = -2147220964,
        
        /// <summary>
        ///Enumerator hpcdderrArrayBoundsInvalid (0x8004021D)
        ///</summary>
        hpcdderrArrayBoundsInvalid = -2147220963,
        
        /// <summary>
        ///Enumerator hpcdderrBadElementType (0x8004021E)
        ///</summary>
        hpcdderrBadElementType = -2147220962,
        
        /// <summary>
        ///Enumerator hpcdderrAnnotationDoesNotExist (0x80040229)
        ///</summary>
        hpcdderrAnnotationDoesNotExist = -2147220951,
        
        /// <summary>
        ///Enumerator hpcdderrAnnotationAlreadyExists (0x8004022A)
        ///</summary>
        hpcdderrAnnotationAlreadyExists = -2147220950,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidAnnotationName (0x8004021F)
        ///</summary>
        hpcdderrInvalidAnnotationName = -2147220961,
        
        /// <summary>
        ///Enumerator hpcdderrHeaderAlreadyExists (0x80040220)
        ///</summary>
        hpcdderrHeaderAlreadyExists = -2147220960,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidHeaderName (0x80040221)
        ///</summary>
        hpcdderrInvalidHeaderName = -2147220959,
        
        /// <summary>
        ///Enumerator hpcdderrColumnAlreadyExists (0x80040222)
        ///</summary>
        hpcdderrColumnAlreadyExists = -2147220958,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidColumnName (0x80040223)
        ///</summary>
        hpcdderrInvalidColumnName = -2147220957,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidNumberOfRows (0x80040224)
        ///</summary>
        hpcdderrInvalidNumberOfRows = -2147220956,
        
        /// <summary>
        ///Enumerator hpcdderrActionNotSupported (0x80040225)
        ///</summary>
        hpcdderrActionNotSupported = -2147220955,
        
        /// <summary>
        ///Enumerator hpcdderrDataBlockAlreadyExists (0x80040226)
        ///</summary>
        hpcdderrDataBlockAlreadyExists = -2147220954,
        
        /// <summary>
        ///Enumerator hpcdderrDataBlockDoesNotExist (0x8004023C)
        ///</summary>
        hpcdderrDataBlockDoesNotExist = -2147220932,
        
        /// <summary>
        ///Enumerator hpcdderrRowNumberInvalid (0x80040227)
        ///</summary>
        hpcdderrRowNumberInvalid = -2147220953,
        
        /// <summary>
        ///Enumerator hpcdderrColumnNumberInvalid (0x80040228)
        ///</summary>
        hpcdderrColumnNumberInvalid = -2147220952,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadValue (0x8004022B)
        ///</summary>
        hpcdderrAnnBadValue = -2147220949,
        
        /// <summary>
        ///Enumerator hpcdderrAnnReadOnlyValue (0x8004022C)
        ///</summary>
        hpcdderrAnnReadOnlyValue = -2147220948,
        
        /// <summary>
        ///Enumerator hpcdderrAnnUnknownValueName (0x8004022D)
        ///</summary>
        hpcdderrAnnUnknownValueName = -2147220947,
        
        /// <summary>
        ///Enumerator hpcdderrAnnNEwValueOutOfRange (0x8004022E)
        ///</summary>
        hpcdderrAnnNEwValueOutOfRange = -2147220946,
        
        /// <summary>
        ///Enumerator hpcdderrAnnPointIndexOutOfRange (0x8004022F)
        ///</summary>
        hpcdderrAnnPointIndexOutOfRange = -2147220945,
        
        /// <summary>
        ///Enumerator hpcdderrAnnINvalidNumberOfPoints (0x80040230)
        ///</summary>
        hpcdderrAnnINvalidNumberOfPoints = -2147220944,
        
        /// <summary>
        ///Enumerator hpcdderrInvalidFontName (0x80040231)
        ///</summary>
        hpcdderrInvalidFontName = -2147220943,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadSize (0x80040232)
        ///</summary>
        hpcdderrAnnBadSize = -2147220942,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadColor (0x80040233)
        ///</summary>
        hpcdderrAnnBadColor = -2147220941,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadFitInto (0x80040234)
        ///</summary>
        hpcdderrAnnBadFitInto = -2147220940,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadAttachTo (0x80040235)
        ///</summary>
        hpcdderrAnnBadAttachTo = -2147220939,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadBrush (0x80040236)
        ///</summary>
        hpcdderrAnnBadBrush = -2147220938,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadHatchStyle (0x80040237)
        ///</summary>
        hpcdderrAnnBadHatchStyle = -2147220937,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadMarkerStyle (0x80040238)
        ///</summary>
        hpcdderrAnnBadMarkerStyle = -2147220936,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadLineStyle (0x80040239)
        ///</summary>
        hpcdderrAnnBadLineStyle = -2147220935,
        
        /// <summary>
        ///Enumerator hpcdderrAnnBadLineWidth (0x8004023A)
        ///</summary>
        hpcdderrAnnBadLineWidth = -2147220934,
        
        /// <summary>
        ///Enumerator hpcdderrAnnNoPolyline (0x8004023B)
        ///</summary>
        hpcdderrAnnNoPolyline = -2147220933,
        
        /// <summary>
        ///Enumerator hpcdderrAccessDenied (0x8004023D)
        ///</summary>
        hpcdderrAccessDenied = -2147220931,
    }
}
