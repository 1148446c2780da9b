namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    #region IFilterClause
    /// <summary>
    /// IFilterClause is defined for the clients in order to access the contents in
    /// the viewers.  This interface is exposed to clients through DataSourceManager.
    /// </summary>
    public interface ITallalorFilterClause
    {
        /// <summary>
        /// constructs a filter clause based on the tablename field name,Operator,FilterValue and the Clause combination operator.
        /// </summary>
        /// <param name="FieldName">specifies the field name to filter</param>
        /// <param name="OptType">specifies the Operator type</param>
        /// <param name="Value">specifies the filter value</param>
        /// <param name="ClauseCombination">specifies the clause combination operator</param>
        /// <returns>true if succeeded in adding, false if the view doesnot contains the field requested.</returns>
        bool AddFilter(string FieldName, OperatorType OptType, string Value, ClauseCombinationOperator ClauseCombination);

        /// <summary>
        /// adds sub filter clause to this filter clause
        /// </summary>
        /// <param name="SubFilter">specifies the sub filter clause</param>
        /// <param name="ClauseCombination">specifies the clause combination operator</param>
        /// <returns>true if succeeded in adding, false otherwise</returns>
        bool AddFilter(ITallalorFilterClause SubFilter, ClauseCombinationOperator ClauseCombination);

        /// <summary>
        /// deletes a filter clause based on the field name.
        /// </summary>
        /// <param name="FieldName">specifies the field name to be deleted.</param>
        /// <returns>returns true, if removal is successfull, false otherwise</returns>
        bool DeleteFilter(string FieldName);

        /// <summary>
        /// gets the next filter clause
        /// </summary>
        /// <param name="FieldName">specify the field name</param>
        /// <param name="OptType">specifies the opertaor type</param>
        /// <param name="Value">specifies the filter value</param>
        /// <param name="ClauseCombination">specifies the clause combination operator</param>
        /// <returns>returns true if the present key name and other members are initialized.</returns>
        bool GetNextFilterClause(ref string FieldName, ref OperatorType OptType, ref string Value, ref ClauseCombinationOperator ClauseCombination);

        /// <summary>
        /// Gets the filter clauses based on field name.
        /// </summary>
        /// <param name="FieldName">specifies the field name.</param>
        /// <param name="OptType">returns operator type</param>
        /// <param name="Value">returns the value like filter</param>
        /// <param name="ClauseCombination">returns the clause combination type</param>
        /// <returns>returns true, if field name exists, false otherwise.</returns>
        bool GetFilterClause(string FieldName, ref OperatorType OptType, ref string Value, ref ClauseCombinationOperator ClauseCombination);

        /// <summary>
        /// gets the filter string which could be used for filtering the data.
        /// </summary>
        /// <returns>returns the filter string based on the filter clauses.</returns>
        string GetFilterString();

        /// <summary>
        /// determines if this clause contains the field being searched
        /// </summary>
        bool HasFilterClause(string FieldName);


        /// <summary>
        /// resets the search to begin from the first item in the list.
        /// </summary>
        void StartFromFirstFilterClause();

        /// <summary>
        /// clears the filter clause list.
        /// </summary>
        void ClearFilter();

        /// <summary>
        /// checks if the filter clause list is empty.
        /// </summary>
        /// <returns>true if empty, false if filter clause is not empty</returns>
        bool IsEmpty();

        /// <summary>
        /// gets the number of filter clauses available.
        /// </summary>
        int GetFilterCount();
    }
    #endregion
}
