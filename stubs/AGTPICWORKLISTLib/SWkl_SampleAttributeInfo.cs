// Stand-in for the worklist type library's (COM) sample of a job as the engine hands it on: its standard columns, and its added columns with their names.
namespace AGTPICWORKLISTLib
{
    public struct SWkl_SampleAttributeInfo
    {
        public string m_bstrSampleID;
        public string m_bstrSampleName;
        public string m_bstrRackCode;
        public string m_bstrRackPosition;
        public string m_bstrPlateCode;
        public string m_bstrPlatePosition;
        public string m_bstrSamplePosition;
        public string m_bstrAcqMethod;
        public string m_bstrDAMethod;
        public string m_bstrDataFileName;
        public string m_bstrSampleType;
        public string m_bstrMethodExecutionType;
        public string m_bstrBalanceType;
        public double m_dInjectionVolume;
        public double m_dEquilibrationTime;
        public double m_dDilutionFactor;
        public double m_dWeightPerVolume;
        public string m_bstrDescription;
        public string m_bstrBarcode;
        public string m_bstrCalibLevelName;
        public string m_bstrSampleGroup;
        public string m_bstrSampleInformation;
        public System.Array m_pSampleAttribDataArray;
    }
}
