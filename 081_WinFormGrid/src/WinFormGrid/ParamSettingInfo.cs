/*
 * A settings row held mostly as text: the start, end, step and repeat values are strings, the two
 * wait times are doubles, and the pump and checked flags are bools. Nothing is parsed or validated
 * here, so callers must convert the strings themselves. Clone returns an independent copy with
 * every field carried over.
 */
using System;

namespace WinFormGrid
{
    public class ParamSettingInfo : ICloneable
    {
        #region Declare
        /// <summary>
        /// String members start empty rather than null, so they can be shown or compared before
        /// being set; the doubles start at 0 and the bools at false.
        /// </summary>
        string m_sType = string.Empty;
        string m_sEquMethod = string.Empty;
        string m_sStartVal = string.Empty;
        string m_sEndVal = string.Empty;
        string m_sSteps = string.Empty;
        string m_sRepeats = string.Empty;
        bool m_bPumpOff = false;
        double m_dWait;
        bool m_bChecked = false;
        double m_dPreWait;
        #endregion

        #region Constructor
        public ParamSettingInfo()
        {
        }
        #endregion


        public string sType
        {
            get { return m_sType; }
            set { m_sType = value; }
        }

        public string sEquMethod
        {
            get { return m_sEquMethod; }
            set { m_sEquMethod = value; }
        }

        public string sStartVal
        {
            get { return m_sStartVal; }
            set { m_sStartVal = value; }
        }

        public string sEndVal
        {
            get { return m_sEndVal; }
            set { m_sEndVal = value; }
        }

        public string sSteps
        {
            get { return m_sSteps; }
            set { m_sSteps = value; }
        }

        public string sRepeats
        {
            get { return m_sRepeats; }
            set { m_sRepeats = value; }
        }

        public bool bPumpOff
        {
            get { return m_bPumpOff; }
            set { m_bPumpOff = value; }
        }

        public double dWait
        {
            get { return m_dWait; }
            set { m_dWait = value; }
        }

        public bool bChecked
        {
            get { return m_bChecked; }
            set { m_bChecked = value; }
        }

        public double dPreWait
        {
            get { return m_dPreWait; }
            set { m_dPreWait = value; }
        }

        /// <summary>
        /// Copies all ten values: the first five through the fields and the rest through their
        /// properties, which has the same effect because the properties only get and set. A field
        /// added later must be copied here as well, or clones will hold its default.
        /// </summary>
        public object Clone()
        {
            ParamSettingInfo info = new ParamSettingInfo();
            info.m_sEndVal = m_sEndVal;
            info.m_sEquMethod = m_sEquMethod;
            info.m_sStartVal = m_sStartVal;
            info.m_sSteps = m_sSteps;
            info.m_sType = m_sType;

            info.sRepeats = sRepeats;
            info.bPumpOff = bPumpOff;
            info.dWait = dWait;
            info.bChecked = bChecked;
            info.dPreWait = dPreWait;
            return info;
        }

    }
}
