/*
 * Groups method data for each module of an instrument. InstrumentMethod owns one SortedList of
 * ModuleMethod entries keyed by a string. Each ModuleMethod carries a module type, a name, an
 * ordinal number, and either a method string or a setpoint object. Each constructor fills a
 * different set of these fields, and the others keep their initial values.
 */
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.LCMSAcquisition.QuareTra
{
    public class InstrumentMethod
    {
        /// <summary>
        /// The SortedList keeps entries ordered by key whatever the insertion order. Add throws on
        /// a null key or a duplicate key, while the indexer setter replaces an existing entry.
        /// </summary>
        private SortedList<string, ModuleMethod> m_ModuleMethods = new SortedList<string, ModuleMethod>();
        /// <summary>
        /// There is only a getter, so callers fill and edit this same list in place and cannot
        /// replace it.
        /// </summary>
        public SortedList<string, ModuleMethod> ModuleMethods
        {
            get
            {
                return m_ModuleMethods;
            }
        }
    }

    public class ModuleMethod
    {
        public ModuleMethod()
        {
        }    
        
        public ModuleMethod(string ModuleType, string Method)
        {
            m_Method = Method;
            m_ModuleType = ModuleType;
        }

        public ModuleMethod(string ModuleType, string Method, int iOrderNum)
        {
            m_Method = Method;
            m_ModuleType = ModuleType;
            m_OrdinalNum = iOrderNum;
        }

        public ModuleMethod(string ModuleType, string Name, string Method, int iOrderNum)
        {
            m_Method = Method;
            m_ModuleType = ModuleType;
            m_OrdinalNum = iOrderNum;
            m_ModuleName = Name;
        }

        /// <summary>
        /// This constructor describes a module by a setpoint object instead of a method string, so
        /// ModuleType and Method stay string.Empty.
        /// </summary>
        public ModuleMethod(string Name, object setPointIMO, int iOrderNum)
        {
            m_ModuleName = Name;
            m_SetpointIMO = setPointIMO;
            m_OrdinalNum = iOrderNum;
        }

        private string m_ModuleType = string.Empty;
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


        private string m_Method = string.Empty;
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

        /// <summary>
        /// This stays 0 when the parameterless or two-argument constructor is used.
        /// </summary>
        private int m_OrdinalNum;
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

        /// <summary>
        /// Unlike ModuleType and Method, this starts as null, and only the four-argument and
        /// setpoint constructors set it.
        /// </summary>
        private string m_ModuleName;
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

        private object m_SetpointIMO;
        public object SetpointIMO
        {
            get
            {
                return m_SetpointIMO;
            }
            set
            {
                m_SetpointIMO = value;
            }
        }
     }
}
