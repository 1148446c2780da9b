/*
 * One parameter update request: a name to match against method XML, a positive and a negative
 * value plus a second value of each, a text field sPofix, and the polarity to write. MethodUpdater
 * reads sName, PosValue, NegValue and Pos1Value, and uses updateParity to decide which polarity
 * elements to overwrite.
 */
using System;

namespace WinFormGrid
{
    public class ParamInfo : ICloneable
    {
        public string sName
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public double PosValue
        {
            get { return m_PosValue; }
            set { m_PosValue = value; }
        }

        public double Pos1Value
        {
            get { return m_Pos1Value; }
            set { m_Pos1Value = value; }
        }

        public double NegValue
        {
            get { return m_NegValue; }
            set { m_NegValue = value; }
        }

        public double Neg1Value
        {
            get { return m_Neg1Value; }
            set { m_Neg1Value = value; }
        }

        public string sPofix
        {
            get { return m_sPofix; }
            set { m_sPofix = value; }
        }

        public EParity updateParity
        {
            get { return m_updateParity; }
            set { m_updateParity = value; }
        }
        /// <summary>
        /// Numbering starts at 1, so a new ParamInfo holds 0 in updateParity, which is none of the
        /// named members; MethodUpdater.UpdateItem treats that value like BOTH.
        /// </summary>
        public enum EParity
        {
            BOTH = 1,
            POSITIVE,
            NEGATIVE
        }

        # region Member variables
        private string m_sName = String.Empty;
        private string m_sPofix = String.Empty;
        private EParity m_updateParity;
        private double m_PosValue;
        private double m_Pos1Value;

        private double m_NegValue;
        private double m_Neg1Value;
        #endregion

        public ParamInfo()
        {

        }

        /// <summary>
        /// Clone copies all seven fields into a new instance; the strings are immutable, so the
        /// copy and the original can be changed independently.
        /// </summary>
        public object Clone()
        {
            ParamInfo paramInfo = new ParamInfo();
            
            paramInfo.m_NegValue = m_NegValue;
            paramInfo.m_PosValue = m_PosValue;
            paramInfo.m_Neg1Value =m_Neg1Value;
            paramInfo.m_Pos1Value = m_Pos1Value;

            paramInfo.m_sName = m_sName;
            paramInfo.m_sPofix = m_sPofix;
            paramInfo.m_updateParity = m_updateParity;
            return paramInfo;
        }

    }
}
