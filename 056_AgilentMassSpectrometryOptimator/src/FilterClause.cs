using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    /// <summary>Class that defines a set of filter ifnormations that can be used for filtering out rows in DataTable or a table in database.</summary>
    /// <remarks>
    /// This class can be used to add simple filter expressions, e.g.: GetTallalorFilterClause().AddFilter("DatabaseID", OperatorType.LESSTHAN_EQUAL,
    ///      "4", ClauseCombinationOperator.AND) 
    /// and nested sub filters, which are enclosed in parentheses.
    /// </remarks>

    public class TallalorFilterClause : ITallalorFilterClause
    {
        private int m_CurrentIndex;
        private int m_TotalNumberOfFilters;
        //We need to maintain a method to iterate the dictionary, so an ArrayList is used.
        private ArrayList m_ArrayList;
        private Dictionary<string, Object> m_mapFilterClauses;
        /// <summary>
        /// Stores the field name in upper case and the value as given.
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
        private class SubFilterClause 
        {
            public TallalorFilterClause m_filter;
            public ClauseCombinationOperator m_ClauseCombination;

            public SubFilterClause(TallalorFilterClause filter,
                ClauseCombinationOperator ClauseCombination)
            {
                m_filter = filter;
                m_ClauseCombination = ClauseCombination;
            }
        }

        public TallalorFilterClause()
        {
            m_CurrentIndex = 0;
            m_TotalNumberOfFilters = 0;
            m_mapFilterClauses = new Dictionary<string, Object>();
            m_ArrayList = new ArrayList();
        }
        #region ITallalorFilterClause Members

        bool ITallalorFilterClause.AddFilter(string FieldName, OperatorType OptType,
                    string Value, ClauseCombinationOperator ClauseCombination)
        {

            // Each added filter gets a fresh GUID key, so the same field can be filtered more than
            // once; the ContainsKey check matches only if a GUID repeats.
            string key =  Guid.NewGuid().ToString();
            if (m_mapFilterClauses.ContainsKey(key))
            {
                return false;
            }

            FilterClause newFilter = new FilterClause(FieldName, OptType, Value, ClauseCombination);
            m_mapFilterClauses.Add(key, newFilter);
            m_ArrayList.Add(key);
            m_TotalNumberOfFilters = m_mapFilterClauses.Count;
            return true;

        }

        bool ITallalorFilterClause.AddFilter(ITallalorFilterClause SubFilter, ClauseCombinationOperator ClauseCombination)
        {
            String key = string.Empty;
            key =  Guid.NewGuid().ToString();

            // A sub-filter that is not a TallalorFilterClause becomes null here, and building the
            // filter string then fails on it.
            SubFilterClause newSubFilter = new SubFilterClause(SubFilter as TallalorFilterClause, ClauseCombination);
            if (m_mapFilterClauses.ContainsKey(key))
            {
                return false;
            }
            m_mapFilterClauses.Add(key, newSubFilter);
            m_ArrayList.Add(key);
            m_TotalNumberOfFilters = m_mapFilterClauses.Count;
            return true;
        }
        public bool DeleteFilter(string FieldName)
        {
            // Entries are keyed by GUID, so the key of the first clause on the field is looked up.
            string key = FindFilterKey(FieldName);
            if (m_mapFilterClauses.ContainsKey(key))
            {
                m_mapFilterClauses.Remove(key);
                m_ArrayList.Remove(key);
                m_TotalNumberOfFilters = m_mapFilterClauses.Count;
                return true;
            }
            return false;
        }

        public bool DeleteFilter(TallalorFilterClause subFilter)
        {
            return false;
        }

        private string FindFilterKey(string FieldName)
        {
            string name = FieldName.ToUpper();
            foreach (object key in m_ArrayList)
            {
                FilterClause fc = m_mapFilterClauses[key.ToString()] as FilterClause;
                if (null != fc && fc.m_FieldName == name) return key.ToString();
            }
            return string.Empty;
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

            if (m_CurrentIndex < m_TotalNumberOfFilters)
            {
                //m_ArrayList[m_CurrentIndex].ToString() returns a key, m_mapFilterClauses[key] gets the value the key mapping.
                FilterClause mapValue = m_mapFilterClauses[m_ArrayList[m_CurrentIndex].ToString()] as FilterClause;
                if (null == mapValue)
                {
                    m_CurrentIndex++;
                    return GetNextFilterClause(ref FieldName, ref OptType, ref Value, ref ClauseCombination);
                }
                FieldName = mapValue.m_FieldName;
                OptType = mapValue.m_OperType;
                Value = mapValue.m_Value;
                ClauseCombination = mapValue.m_ClauseCombination;
                m_CurrentIndex++;
                return true;
            }
            return false;
        }

        /// <summary>Returns a specific filter if existing in this filter class.</summary>
        /// <remarks>
        /// Call like this:
        /// <code>
        /// TallalorFilterClause Filter = new TallalorFilterClause();
        /// Filter.Add("TableName", OperatorType.OPER_EQUAL, "COMPOUND");
        /// Filter.Add("Name", OperatorType.OPER_LIKE, "Caffeine%");
        /// 
        /// To read returned values from function:
        /// Assert.AreEqual(Filter.GetFilterClause("Name", ref m_OperType, ref m_Value, ref m_ClauseCombination), true);
        /// Assert.AreEqual(m_OperType, OperatorType.OPER_LIKE);
        /// Assert.AreEqual(m_Value, "Caffeine%");
        /// </code>
        /// </remarks>
        /// <param name="FieldName">The field name.</param>
        /// <param name="OptType">The operator.</param>
        /// <param name="Value"></param>
        /// <param name="ClauseCombination">Clause combination operator.</param>
        /// <returns>returns true if filter clause successfully read, otherwise false.</returns>
        public bool GetFilterClause(string FieldName, ref OperatorType OptType,
                                ref string Value, ref ClauseCombinationOperator ClauseCombination)
        {
            string key = FindFilterKey(FieldName);
            if (m_mapFilterClauses.ContainsKey(key))
            {
                if (m_mapFilterClauses[key] is TallalorFilterClause) return false;
                if (m_mapFilterClauses[key] is FilterClause)
                {
                    FilterClause filterclause = m_mapFilterClauses[key] as FilterClause;
                    OptType = filterclause.m_OperType;
                    Value = filterclause.m_Value;
                    ClauseCombination = filterclause.m_ClauseCombination;
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>Tests whether the filter clause exists or not.</summary>
        public bool HasFilterClause(string FieldName)
        {
            return m_mapFilterClauses.ContainsKey(FindFilterKey(FieldName));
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
        

        /// <summary>
        /// Escapes a LIKE operand: *, [ and ] are each wrapped in brackets so they match literally;
        /// for example a*b becomes a[*]b.
        /// </summary>
        private static string EscapeLikeValue(string valueWithoutWildcards)
        {
            if (string.IsNullOrEmpty(valueWithoutWildcards))
            {
                return valueWithoutWildcards;
            }

            //Because after importing from the oracle database and exporting to the SQL Server database the string field 
            //will have some trailing blank if the length is less than its maximum, the trailing blank will affect the 
            //match of string field. As a result this trimming is implemented.
            valueWithoutWildcards = valueWithoutWildcards.Trim();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < valueWithoutWildcards.Length; i++)
            {
                Char ch = valueWithoutWildcards[i];
                switch (ch)
                {
                    case '*':
                    case '[':
                    case ']':
                        sb.Append("[").Append(ch).Append("]");
                        break;
                    // An inner quote is doubled, while a quote at the first or last position is
                    // kept as the delimiter of the literal; for example 'O'Neil' becomes
                    // 'O''Neil'.
                    case '\'':
                        //The single quote mark in the first and last position will be treated as a part of sql expression, e.g. '11'11'22''
                        if (0 < i && i < valueWithoutWildcards.Length - 1)
                        {
                            sb.Append("''");
                        }
                        else
                        {
                            sb.Append(ch);
                        }
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }

            return sb.ToString();
        }

        /// <summary>Returns the active filter string.</summary>
        /// <remarks>
        /// The filter string can be used for DataView, like this:
        ///
        ///    DataRow[] rows = sqlData.Select(GetTallalorFilterClause().GetFilterString(), "", DataViewRowState.CurrentRows);            
        /// 
        /// This method returns a filter expression like: "(PARENTID LIKE '%%' OR PARENTID IS NULL)"
        /// </remarks>
        /// <returns>The active filter string.</returns>
        /// 
        public string GetFilterString()
        {
            try
            {
                //We use one space at the start of each filter string. This is needed to e. g. "DataRow[] rows = dataTable.Select(FilterString);
                StringBuilder FilterString = new StringBuilder(" ");
                int index = 0;
                // The operator between clauses comes from the second and later entries; the first
                // entry's combination operator is never written.
                foreach (KeyValuePair<string, Object> kvp in m_mapFilterClauses)
                {
                    if(kvp.Value is FilterClause)
                    {
                        FilterClause fc = kvp.Value as FilterClause;
                        if (0 != index++)
                        {
                            FilterString.Append(TallalorUtility.GetCluaseCombinationOper(fc.m_ClauseCombination).ToString());
                        }

                        // BETWEEN values are expected to be "low AND high" split on runs of
                        // spaces, so the bounds are parts 0 and 2; for example "1 AND 5" becomes
                        // FIELD >= 1 AND FIELD <= 5.
                        if (OperatorType.BETWEEN == fc.m_OperType)
                        {
                            //We don't support SQL with between clause, so change it to traditional sql
                            Regex re = new Regex(" +");
                            string[] filterIn = re.Split(fc.m_Value);
                            FilterString.Append(fc.m_FieldName + TallalorUtility.GetOperatorType(OperatorType.GREATERTHAN_EQUAL) +
                                    filterIn[0] + TallalorUtility.GetCluaseCombinationOper(ClauseCombinationOperator.AND));
                            FilterString.Append(fc.m_FieldName + TallalorUtility.GetOperatorType(OperatorType.LESSTHAN_EQUAL) + filterIn[2]);
                        }
                        else if (OperatorType.LIKE == fc.m_OperType)
                        {
                            FilterString.Append(fc.m_FieldName + TallalorUtility.GetOperatorType(fc.m_OperType) + EscapeLikeValue(fc.m_Value));
                        }
                        else
                        {
                            FilterString.Append(fc.m_FieldName + TallalorUtility.GetOperatorType(fc.m_OperType) + fc.m_Value);
                        }

                    }
                    else if (kvp.Value is SubFilterClause)
                    {
                        SubFilterClause sfc = kvp.Value as SubFilterClause;

                        if (0 != index++)
                        {
                            FilterString.Append(TallalorUtility.GetCluaseCombinationOper(sfc.m_ClauseCombination).ToString());
                        }

                        FilterString.Append(" ( " + sfc.m_filter.GetFilterString() + " ) ");
                    }
                }
                return FilterString.ToString();

            }
            catch (Exception ex)
            {
                // Any failure while building the string is passed on to the caller.
                Console.WriteLine(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Same as GetFilterString but keeps only clauses on fields in colList; names are compared
        /// in upper case, so the list must hold upper-case names.
        /// </summary>
        public string GetFilterString(List<String> colList)
        {
            try
            {
                // A null or empty column list gives an empty string, which leaves the rows
                // unfiltered.
                if(null == colList || colList.Count <= 0)
                    return string.Empty;

                StringBuilder FilterString = new StringBuilder(" ");
                int index = 0;
                foreach (KeyValuePair<string, Object> kvp in m_mapFilterClauses)
                {
                    if (kvp.Value is FilterClause)
                    {
                        FilterClause fc = kvp.Value as FilterClause;

                        if (!colList.Contains(fc.m_FieldName))
                        {
                            continue;
                        }

                        if (0 != index++)
                        {
                            FilterString.Append(TallalorUtility.GetCluaseCombinationOper(fc.m_ClauseCombination).ToString());
                        }

                        if (OperatorType.BETWEEN == fc.m_OperType)
                        {
                            //We don't support SQL with between clause, so change it to traditional sql
                            Regex re = new Regex(" +");
                            string[] filterIn = re.Split(fc.m_Value);
                            FilterString.Append(fc.m_FieldName + TallalorUtility.GetOperatorType(OperatorType.GREATERTHAN_EQUAL) +
                                filterIn[0] + TallalorUtility.GetCluaseCombinationOper(ClauseCombinationOperator.AND));
                            FilterString.Append(fc.m_FieldName + TallalorUtility.GetOperatorType(OperatorType.LESSTHAN_EQUAL) + filterIn[2]);
                        }
                        else
                        {
                            FilterString.Append(fc.m_FieldName + TallalorUtility.GetOperatorType(fc.m_OperType) + fc.m_Value);
                        }

                    }
                    else if (kvp.Value is SubFilterClause)
                    {
                        SubFilterClause sfc = kvp.Value as SubFilterClause;
                        string sfcFilterString = sfc.m_filter.GetFilterString(colList);
                        // Sub-filters with no matching columns are skipped entirely, so no empty
                        // "( )" group and no dangling combination operator are written.
                        if (string.IsNullOrEmpty(sfcFilterString.Trim()))
                        {
                            continue;
                        }

                        if (0 != index++)
                        {
                            FilterString.Append(TallalorUtility.GetCluaseCombinationOper(sfc.m_ClauseCombination).ToString());
                        }

                        FilterString.Append(" ( " + sfcFilterString + " ) ");
                    }
                }
                return FilterString.ToString();

            }
            catch (Exception ex)
            {
                // Any failure while building the string is passed on to the caller.
                Console.WriteLine(ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Counts plain clauses, including those inside nested sub-filters, so the total can exceed
        /// the number of top-level entries.
        /// </summary>
        public int GetFilterCount()
        {
            int iRet = 0;
            try
            {
                foreach (KeyValuePair<string, Object> kvp in m_mapFilterClauses)
                {
                    if (kvp.Value is FilterClause)
                    {
                        iRet++;
                    }
                    else if (kvp.Value is SubFilterClause)
                    {
                        SubFilterClause sfc = kvp.Value as SubFilterClause;
                        iRet += sfc.m_filter.GetFilterCount();
                    }
                }

                return iRet;

            }
            catch (Exception)
            {
            }
            return iRet;
        }

        bool ITallalorFilterClause.IsEmpty()
        {
            // Counts top-level entries, so a filter holding only an empty sub-filter is not empty.
            return (0 >= m_ArrayList.Count);
        }
        #endregion

        #region ITallalorFilterClause Members

        int ITallalorFilterClause.GetFilterCount()
        {
            return GetFilterCount();
        }

        
        #endregion
    }
}
