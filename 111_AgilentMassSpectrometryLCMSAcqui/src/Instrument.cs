/*
 * Holds an instrument method as two lists of per-module entries, one for the method proper and one
 * for pretreatment. Each ModuleMethod carries a module type, a name, the method text, an ordinal
 * and an inconsistency string, all freely settable. The copy constructor of InstrumentMethod
 * builds fresh ModuleMethod objects, so changing an entry in the copy does not change the source.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Agilent.MassSpectrometry.LCMSAcquisition.BralaLix
{
    public class InstrumentMethod 
    {        
        /// <summary>
        /// Both lists are created here and their properties have no setter, so callers always get a
        /// non-null list and fill it in place.
        /// </summary>
        private List<ModuleMethod> m_ModuleMethods = new List<ModuleMethod>(); 
        private List<ModuleMethod> m_Pretreatment = new List<ModuleMethod>(); 
        
        // Constructor
        public InstrumentMethod()
        {
        }

        #region Properties
        public List<ModuleMethod> ModuleMethods
        {
            get { return m_ModuleMethods; }
        }
        public List<ModuleMethod> Pretreatment
        {
            get { return m_Pretreatment; }
        }
        #endregion
        
        // Deep Clone
        public InstrumentMethod(InstrumentMethod instrMethod)
        {
            // Each entry is rebuilt through the four-argument constructor; InconsistentStr is not
            // passed, so copied entries start with it null. A null instrMethod throws
            // NullReferenceException here.
            for (int i = 0; i < instrMethod.ModuleMethods.Count; i++)
                this.m_ModuleMethods.Add(new ModuleMethod(instrMethod.ModuleMethods[i].ModuleType,
                                         instrMethod.ModuleMethods[i].ModuleName,instrMethod.ModuleMethods[i].Method,instrMethod.ModuleMethods[i].OrdinalNum));

            for (int i = 0; i < instrMethod.Pretreatment.Count; i++)
                this.m_Pretreatment.Add(new ModuleMethod(instrMethod.Pretreatment[i].ModuleType,
                                        instrMethod.Pretreatment[i].ModuleName, instrMethod.Pretreatment[i].Method, instrMethod.Pretreatment[i].OrdinalNum));
        }

    }

    public class ModuleMethod  // one Module
    {      
        /// <summary>
        /// ModuleType and Method start as empty strings while ModuleName and InconsistentStr start
        /// null, so readers must check them differently; e.g. the two-argument constructor leaves
        /// ModuleName null and OrdinalNum 0.
        /// </summary>
        private string m_ModuleType = string.Empty;
        private string m_Method = string.Empty;
        private int m_OrdinalNum;
        private string m_ModuleName;
        private string m_InconsistentStr;
        

        public ModuleMethod()
        {
        }

        public ModuleMethod(string ModuleType, string Method)
        {
            this.m_Method = Method;
            this.m_ModuleType = ModuleType;
        }

        public ModuleMethod(string ModuleType, string Method, int iOrderNum)
        {
            this.m_Method = Method;
            this.m_ModuleType = ModuleType;
            this.m_OrdinalNum = iOrderNum;
        }

        /// <summary>
        /// This is the only constructor that sets ModuleName; the InstrumentMethod copy constructor
        /// relies on it to carry the name over.
        /// </summary>
        public ModuleMethod(string ModuleType, string Name, string Method, int iOrderNum)
        {
            this.m_Method = Method;
            this.m_ModuleType = ModuleType;
            this.m_OrdinalNum = iOrderNum;
            this.m_ModuleName = Name;
        }

        public string ModuleType 
        {
            get
            {
                return m_ModuleType;
            }
            set
            {
                m_ModuleType = value;
            }
        }
        public string Method
        {
            get
            {
                return m_Method;
            }
            set
            {
                m_Method = value;
            }
        }
        public int OrdinalNum
        {
            get
            {
                return m_OrdinalNum;
            }
            set
            {
                m_OrdinalNum = value;
            }
        }

        public string ModuleName
        {
            get
            {
                return m_ModuleName;
            }
            set
            {
                m_ModuleName = value;
            }
        }

        public string InconsistentStr
        {
            get
            {
                return m_InconsistentStr;
            }
            set
            {
                m_InconsistentStr = value;
            }
        }
    }

}
