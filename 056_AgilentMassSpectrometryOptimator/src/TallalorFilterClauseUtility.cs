using System;
using System.Collections.Generic;
using System.Linq;


using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    /// <summary>
    /// Class that facilites development of filter clauses for sql queries against
    /// schemea compliant tables
    /// </summary>
    internal sealed class TallalorFilterClauseUtility
    {
        /// <summary>
        /// The filter clause that is used in this class
        /// </summary>
        private class FilterClause
        {
            public string m_FieldName;
            public OperatorType m_OperType;
            public string m_Value;
            public ClauseCombinationOperator m_ClauseCombination;

            public FilterClause(string FieldName, OperatorType OptType, string Value,
                ClauseCombinationOperator ClauseCombination)
            {
                m_FieldName = FieldName.ToUpper();
                m_OperType = OptType;
                m_Value = Value;
                m_ClauseCombination = ClauseCombination;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TallalorFilterClauseUtility()
        {
            m_CurrentIndex = 0;
            m_TotalNumberOfFilters = 0;
            m_mapFilterClauses = new Dictionary<string, FilterClause>();
            m_ArrayList = new ArrayList();
        }

        /// <summary>Adds a filter to the Filter collection.</summary>
        /// <remarks>
        /// Call like this:
        /// TallalorFilterClauseUtility Filter = new TallalorFilterClauseUtility();
        /// Filter.Add("TableName", OperatorType.OPER_EQUAL, "COMPOUND");
        /// </remarks>
        /// <param name="FieldName">The field name.</param>
        /// <param name="OptType">The operator.</param>
        /// <param name="Value">The value.</param>
        /// <param name="ClauseCombination">Clause for combination with another part of expression.</param>
        /// <returns>Returns true if added to the filter collection or false if not.</returns>
        public bool AddFilter(string FieldName, OperatorType OptType, string Value, ClauseCombinationOperator ClauseCombination)
        {
            // A second condition on the same field, in any letter case, is rejected with false.
            string key = FieldName.ToUpper();
            if (m_mapFilterClauses.ContainsKey(key))
            {
                return false;
            }

            FilterClause newFilter = new FilterClause(FieldName, OptType, Value, ClauseCombination);
            m_mapFilterClauses.Add(key, newFilter);
            // The list preserves insertion order for GetNextFilterClause, which the dictionary
            // does not guarantee.
            m_ArrayList.Add(key);
            m_TotalNumberOfFilters = m_mapFilterClauses.Count;
            return true;
        }

        /// <summary>Deletes a specific filter (if it exists).</summary>
        /// <remarks>
        /// Call like this:
        /// TallalorFilterClauseUtility Filter = new TallalorFilterClauseUtility();
        /// Filter.Add("TableName", OperatorType.OPER_EQUAL, "COMPOUND");
        /// Filter.Delete("TableName");
        /// </remarks>
        /// <param name="FieldName">The filter name.</param>
        /// <returns>True if deletion was successful and false if not.</returns>
        public bool DeleteFilter(string FieldName)
        {
            string key = FieldName.ToUpper();
            if (m_mapFilterClauses.ContainsKey(key))
            {
                m_mapFilterClauses.Remove(key);
                m_ArrayList.Remove(key);
                m_TotalNumberOfFilters = m_mapFilterClauses.Count;
                return true;
            }
            return false;
        }

        /// <summary>Returns a specific filter if existing in this filter class.</summary>
        /// <remarks>
        /// Call like this:
        /// TallalorFilterClauseUtility Filter = new TallalorFilterClauseUtility();
        /// Filter.Add("TableName", OperatorType.OPER_EQUAL, "COMPOUND");
        /// Filter.Add("Name", OperatorType.OPER_LIKE, "Caffeine%");
        /// 
        /// To read returned values from function:
        /// Assert.AreEqual(Filter.GetFilterClause("Name", ref m_OperType, ref m_Value, ref m_ClauseCombination), true);
        /// Assert.AreEqual(m_OperType, OperatorType.OPER_LIKE);
        /// Assert.AreEqual(m_Value, "Caffeine%");
        /// </remarks>
        /// <param name="FieldName">The field name.</param>
        /// <param name="OptType">The operator.</param>
        /// <param name="Value"></param>
        /// <param name="ClauseCombination">Clause combination operator.</param>
        /// <returns>returns true if filter clause successfully read, otherwise false.</returns>
        public bool GetFilterClause(string FieldName, ref OperatorType OptType,
                                ref string Value, ref ClauseCombinationOperator ClauseCombination)
        {
            string key = FieldName.ToUpper();
            if (m_mapFilterClauses.ContainsKey(key))
            {
                FilterClause filterclause = m_mapFilterClauses[key];
                OptType = filterclause.m_OperType;
                Value = filterclause.m_Value;
                ClauseCombination = filterclause.m_ClauseCombination;
                return true;
            }
            return false;
        }

        /// <summary>Returns the next filter. Call StartFromFirstFilterClause()
        /// to reset the pointer to a start position.</summary>
        /// <remarks>All parameter values are returned by reference like this:
        /// <code>
        /// Function GetNextFilterClause(ByRef sColumnName As String, ByRef enumOperType As enumOperatorType, 
        ///                                  ByRef sData As String, 
        ///                                  ByRef enumNextOperation As enumOperator) As Boolean    
        /// </code>
        /// </remarks>
        /// <returns>Returns true if the filter is valid or false if not.</returns>
        public bool GetNextFilterClause(ref string FieldName, ref OperatorType OptType,
                    ref string Value, ref ClauseCombinationOperator ClauseCombination)
        {
            FieldName = "";
            OptType = OperatorType.NONE;
            Value = "";
            ClauseCombination = ClauseCombinationOperator.NONE;

            // Iteration ends once all clauses have been returned; call StartFromFirstFilterClause
            // to start over.
            if (m_CurrentIndex < m_TotalNumberOfFilters)
            {
                //m_ArrayList[m_CurrentIndex].ToString() returns a key, m_mapFilterClauses[key] gets the value the key mapping.
                FilterClause mapValue = m_mapFilterClauses[m_ArrayList[m_CurrentIndex].ToString()];
                FieldName = mapValue.m_FieldName;
                OptType = mapValue.m_OperType;
                Value = mapValue.m_Value;
                ClauseCombination = mapValue.m_ClauseCombination;
                m_CurrentIndex++;
                return true;
            }
            return false;
        }

        /// <summary>Tests whether the filter clause exists or not.</summary>
        public bool HasFilterClause(string FieldName)
        {
            return m_mapFilterClauses.ContainsKey(FieldName.ToUpper());
        }

        /// <summary>Resets the pointer to the beginning.</summary>
        public void StartFromFirstFilterClause()
        {
            m_CurrentIndex = 0;
        }

        /// <summary>Clear the Filter.</summary>
        public void ClearFilter()
        {
            m_ArrayList.Clear();
            m_CurrentIndex = 0;
            m_TotalNumberOfFilters = 0;
            m_mapFilterClauses.Clear();
        }

        private int m_CurrentIndex;
        private int m_TotalNumberOfFilters;
        private ArrayList m_ArrayList;
        private Dictionary<string, FilterClause> m_mapFilterClauses;
    }

}
