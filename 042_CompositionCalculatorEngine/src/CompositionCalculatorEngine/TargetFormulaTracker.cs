/*
 * Records a known target formula and the diagnostics gathered while candidate formulas are
 * generated for it. Every member is an explicit ITargetFormulaTracker implementation, so it can be
 * reached only through that interface. Setting FormulaString parses the formula, stores its Hill
 * form and an element-to-count map, and resets the three counters, so it should be set before
 * counting starts. The message list is created on the first AppendMessage.
 */
using System;
using System.Collections.Generic;
using Agilent.MassSpectrometry.DataAnalysis;

namespace CompositionCalculatorEngine
{
    public class TargetFormulaTracker : ITargetFormulaTracker
    {
        #region ITargetFormulaTracker Members
        void ITargetFormulaTracker.AppendMessage(string message)
        {
            if (m_messages == null)
                m_messages = new List<string>();
            m_messages.Add(message);
        }
        
        int ITargetFormulaTracker.EvaluatedFormulas
        {
            get
            {
                return m_numEvaluated;
            }
            set
            {
                m_numEvaluated = value;
            }
        }
        
        string ITargetFormulaTracker.FormulaString
        {
            get
            {
                return m_formulaString;
            }
            set
            {
                // Clearing first means a formula that fails to parse leaves ParsedFormula null,
                // which makes RelationshipTightener skip its checks; the previous formula string
                // stays in that case.
                m_parsedFormula = null;

                Molecule molecule = Molecule.Parse(value);
                if (molecule != null)
                {
                    m_formulaString = molecule.HillFormula;
                    m_parsedFormula = new Dictionary<string, int>();
                    string[] elements = molecule.Elememts;
                    foreach (string e in elements)
                    {
                        // Deuterium, which the parser reports as "D", is stored under the key
                        // "[2H]".
                        if (e == "D")
                            m_parsedFormula.Add("[2H]", molecule.GetAtomCountOf(e));
                        else
                            m_parsedFormula.Add(e, molecule.GetAtomCountOf(e));
                    }
                }

                // Each new target formula starts all three counters from zero.
                m_numEvaluated = 0;
                m_numScoredFully = 0;
                m_numPlausible = 0;
            }
        }

        int ITargetFormulaTracker.FullyScoredFormulas
        {
            get
            {
                return m_numScoredFully;
            }
            set
            {
                m_numScoredFully = value;
            }
        }
        
        string ITargetFormulaTracker.GetMessage(int index)
        {
            // Any index outside the recorded messages, or a call made before the first message,
            // returns an empty string instead of throwing.
            if (m_messages != null && index >= 0 && index < m_messages.Count)
                return m_messages[index];
            return string.Empty;
        }
        
        int ITargetFormulaTracker.MessageCount
        {
            get 
            {
                if (m_messages != null)
                    return m_messages.Count;
                return 0;
            }
        }

        Dictionary<string, int> ITargetFormulaTracker.ParsedFormula
        {
            get 
            {
                return m_parsedFormula; 
            }
        }
        
        int ITargetFormulaTracker.PlausibleFormulas
        {
            get
            {
                return m_numPlausible;
            }
            set
            {
                m_numPlausible = value;
            }
        }
        #endregion

        string m_formulaString;
        Dictionary<string, int> m_parsedFormula;
        /// <summary>
        /// Stays null until the first message is appended, which MessageCount treats as zero
        /// messages.
        /// </summary>
        List<string> m_messages;
        int m_numEvaluated;
        int m_numPlausible;
        int m_numScoredFully;
        public TargetFormulaTracker()
        {
            m_formulaString = string.Empty;
            m_parsedFormula = null;
            m_messages = null;
            m_numEvaluated = 0;
            m_numPlausible = 0;
            m_numScoredFully = 0;
        }


    }

    
}
