using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
/// <summary>
/// Utility methods for building filter strings and joined tables.
/// </summary>
internal sealed class TallalorUtility
{
    #region private and internal variables
    /// <summary>
    /// local instance variable.
    /// </summary>
    private static volatile TallalorUtility instance = null;
    /// <summary>
    /// object lock.
    /// </summary>
    private static object syncRoot = new Object();
    #endregion	//private and internal variables

    /// <summary>
    /// returns a instance of the class.
    /// </summary>
    /// <returns></returns>
    public static TallalorUtility Instance()
    {	
        // Double-checked locking: the volatile field lets the first check skip the lock once the
        // instance exists.
        if (instance == null) 
        {
            lock (syncRoot) 
            { 
                // Checked again inside the lock so two threads racing past the first check build
                // only one instance.
                if (instance == null) 
                    instance = new TallalorUtility();
            }
        }
        return instance;
    }
	
    /// <summary>
    /// Constructor is made private can not be instantiated from outside.
    /// </summary>
    private TallalorUtility()
    {
    }

    /// <summary>
    /// finds the combination between the filters.
    /// </summary>
    /// <param name="ClauseCombOper"></param>
    /// <returns></returns>
    public static System.String GetCluaseCombinationOper(ClauseCombinationOperator ClauseCombOper)
    {
        string returnStr="";
        switch(ClauseCombOper)
        {
            case ClauseCombinationOperator.AND:
                returnStr = " AND ";
                break;
            case ClauseCombinationOperator.OR:
                returnStr = " OR ";
                break;
            // NONE yields an empty string, so the first clause gets no leading AND or OR.
            case ClauseCombinationOperator.NONE:
                returnStr = "";
                break;
            default:
                // Enum values with no mapping are rejected instead of producing a malformed
                // filter.
                throw(new ArgumentException("Invalid Clause combination operator"));
        }
        return returnStr;
    }

    /// <summary>
    /// returns the operator.
    /// </summary>
    /// <param name="OperType"></param>
    /// <returns></returns>
    public static System.String GetOperatorType(OperatorType OperType)
    {
        string returnString="";
        
        switch(OperType)
        {
            case OperatorType.EQUAL:
                returnString = " = ";
                break;
            case OperatorType.GREATERTHAN:
                returnString =  " > ";
                break;
            case OperatorType.GREATERTHAN_EQUAL:
                returnString =  " >= ";
                break;
            case OperatorType.IN:
                returnString =  " IN ";
                break;
            case OperatorType.LESSTHAN:
                returnString =  " < ";
                break;
            case OperatorType.LESSTHAN_EQUAL:
                returnString =  " <= ";
                break;
            case OperatorType.LIKE:
                returnString =  " LIKE ";
                break;
            case OperatorType.NOT_EQUAL:
                returnString =  " <> ";
                break;
			
            // BETWEEN is returned as it stands here; GetFilterString1 rewrites it into two
            // comparisons.
            case OperatorType.BETWEEN:
                returnString =  " BETWEEN ";
                break;
            default:
                throw(new ArgumentException("Invalid clause operator"));
        };
        return returnString;
    }

    /// <summary>
    /// returns the filter clause 
    /// </summary>
    /// <param name="filterClause"></param>
    /// <returns></returns>
    public string GetFilterString1(ITallalorFilterClause filterClause)
    {
        StringBuilder returnStr = new StringBuilder();
        int count=0;
        string fieldName = "";
        string fieldValue = "";
        OperatorType oType = OperatorType.NONE;
        ClauseCombinationOperator ccType = ClauseCombinationOperator.NONE;
		
        // A null clause gives an empty filter string.
        if(filterClause == null)
        {
            return returnStr.ToString();
        }
        else
        {
            filterClause.StartFromFirstFilterClause();
            while (filterClause.GetNextFilterClause(ref fieldName,ref oType,ref fieldValue,ref ccType))
            {
                // The combiner is written before every clause except the first, so each clause's
                // combiner joins it to the one before.
                if (count != 0)
                {
                    returnStr.Append(GetCluaseCombinationOper(ccType).ToString());
                }
				
                if(oType == OperatorType.BETWEEN)
                {
                    Regex reg = new Regex(" +");
                    // The value is split on runs of spaces and the first and third parts are used.
                    // Example: "5 AND 10" gives Field >= 5 AND Field <= 10.
                    string[] arr = reg.Split(fieldValue);
                    returnStr.Append(fieldName + GetOperatorType(OperatorType.GREATERTHAN_EQUAL) + arr[0] + GetCluaseCombinationOper(ClauseCombinationOperator.AND));
                    returnStr.Append(fieldName + GetOperatorType(OperatorType.LESSTHAN_EQUAL) + arr[2]);
                }
                else
                {
                    returnStr.Append(fieldName + GetOperatorType(oType) +fieldValue);
                }
                count++;
            }
        }
        return returnStr.ToString();
    }

    /// <summary>
    /// returns the filter clause 
    /// </summary>
    /// <param name="filterClause"></param>
    /// <param name="filterFields"></param>
    /// <returns></returns>
    public static System.String GetFilterString(ITallalorFilterClause filterClause, List<String> filterFields)
    {
        // A null or empty field list gives an empty filter.
        if(filterFields == null || filterFields.Count <= 0)
            return string.Empty;

		
        string fieldName = String.Empty;
        string fieldValue = String.Empty;
        OperatorType oType = OperatorType.NONE;
        ClauseCombinationOperator ccType = ClauseCombinationOperator.NONE;
        ITallalorFilterClause returnClObj = new TallalorFilterClause();
        bool firstClause = true;
        filterClause.StartFromFirstFilterClause();
        while ( filterClause.GetNextFilterClause(ref fieldName,ref oType,ref fieldValue,ref ccType) )
        {
            // Only clauses on the listed fields are kept, and the rest are dropped.
            if(filterFields.Contains(fieldName))
            {
                if( firstClause )
                {
                    // The first kept clause loses its combiner so the result never starts with AND
                    // or OR.
                    ccType = ClauseCombinationOperator.NONE;
                    firstClause = false;
                }
				
                returnClObj.AddFilter( fieldName, oType, fieldValue, ccType);
            }
        }
        return returnClObj.GetFilterString();
    }
	
    /// <summary>
    /// Builds a left outer join of PrimaryTable and the child table of RelationName from
    /// comma-separated column lists, adds a copy to the data set and returns the original.
    /// </summary>
    public static DataTable CreateInsertLeftOuterJoinTable(ref DataSet DataSetObj, string RelationName, string NewDataTableName, DataTable PrimaryTable , string PrimaryFieldsList, string SecondaryFieldList)
    {	
        try
        {
            //create new datatable, set namespace...
            DataTable joinedDT = new DataTable(@NewDataTableName);

            // split the primary field list to an array
            string[] arr1 = PrimaryFieldsList.Split(',');

            //loop through the array, create columns for the new datatable
            //copy the column information from the corrsepounding field in the primary table,
            //add the new columns to the new datatable
            for(int count=0; count<arr1.Length; count++)
            {
                DataColumn dc= PrimaryTable.Columns[arr1[count].Trim()];
                // This assignment reads the property back from the same column, so it leaves the
                // column unchanged.
                dc.AllowDBNull = PrimaryTable.Columns[arr1[count].Trim()].AllowDBNull;
                // Only name, type and expression are copied; keys and constraints are not carried
                // into the joined table.
                joinedDT.Columns.Add(dc.ColumnName, dc.DataType, dc.Expression);
            }

            // split the secondary field list to an array
            string[] arr2 = SecondaryFieldList.Split(',');

            //loop through the array, create columns for the new datatable
            //copy the column information from the corrsepounding field in the secondary table,
            //add the new columns to the new datatable
            for(int count1=0; count1<arr2.Length; count1++)
            {
                DataColumn dcS = PrimaryTable.ChildRelations[RelationName].ChildTable.Columns[arr2[count1].Trim()];
                dcS.AllowDBNull = PrimaryTable.ChildRelations[RelationName].ChildTable.Columns[arr2[count1].Trim()].AllowDBNull;
                // A child column with the same name as a primary column is not added again; its
                // value later overwrites the primary value in that row.
                if(!joinedDT.Columns.Contains(dcS.ColumnName))
                    joinedDT.Columns.Add(dcS.ColumnName, dcS.DataType, dcS.Expression);
            }

            //read primary data row by row
            DataRow[] pDtRows = PrimaryTable.Select();
            foreach(DataRow pDataRow in pDtRows)
            {
                DataRow newRow = null;
                DataRow[] pDtRelatedRows = pDataRow.GetChildRows(RelationName);
                //if a row does not have any child rows, add the primary row to the joined table as is
                if(pDtRelatedRows.Length < 1)
                {
                    newRow = joinedDT.NewRow();
                    for( int count=0; count<arr1.Length; count++)
                    {
                        newRow[arr1[count].Trim()] = pDataRow[arr1[count].Trim()];
                    }
                    joinedDT.Rows.Add(newRow);
                }
                else
                {
                    // Each child row gives its own joined row, so a parent with three children
                    // appears three times.
                    foreach (DataRow pDataRelatedRow in pDtRelatedRows)
                    {	
                        newRow = joinedDT.NewRow();
                        for( int count=0; count<arr1.Length; count++)
                        {
                            newRow[arr1[count].Trim()] = pDataRow[arr1[count].Trim()];
                        }
                        //if there are child rows, traverse to each child a row by a row,
                        //add the corresponding column to the new joined table
                        for( int count1=0; count1<arr2.Length; count1++)
                        {
                            newRow[arr2[count1].Trim()] = pDataRelatedRow[arr2[count1].Trim()];
                        }
                        joinedDT.Rows.Add(newRow);
                    }
                }
            }
			
            // The data set gets a copy, so later changes to the returned table do not reach it; a
            // table name already in the data set makes Add throw.
            DataSetObj.Tables.Add(joinedDT.Copy());
            return joinedDT;
        }
        catch(System.Exception e)
        {
            System.Console.WriteLine(e.Message);
            throw;
        }
    }

    /// <summary>
    /// Like the left outer join, but primary rows with no child rows are left out.
    /// </summary>
    public static DataTable CreateInsertInnerJoinTable(ref DataSet DataSetObj, string RelationName, string NewDataTableName, DataTable PrimaryTable , string PrimaryFieldsList, string SecondaryFieldList)
    {	
        int count;
        int count1;
        try
        {
            DataTable joinedDT = new DataTable(@NewDataTableName);

            // split the primary field list to an array
            string[] arr1 = PrimaryFieldsList.Split(',');

            //loop through the array, create columns for the new datatable
            //copy the column information from the corrsepounding field in the primary table,
            //add the new columns to the new datatable
            for(count=0; count<arr1.Length; count++)
            {
                DataColumn dc= PrimaryTable.Columns[arr1[count].Trim()];
                dc.AllowDBNull = PrimaryTable.Columns[arr1[count].Trim()].AllowDBNull;
                joinedDT.Columns.Add(dc.ColumnName, dc.DataType, dc.Expression);
            }

            // split the secondary field list to an array
            string[] arr2 = SecondaryFieldList.Split(',');

            //loop through the array, create columns for the new datatable
            //copy the column information from the corrsepounding field in the secondary table,
            //add the new columns to the new datatable
            for(count1=0; count1<arr2.Length; count1++)
            {
                DataColumn dcS = PrimaryTable.ChildRelations[RelationName].ChildTable.Columns[arr2[count1].Trim()];
                dcS.AllowDBNull = PrimaryTable.ChildRelations[RelationName].ChildTable.Columns[arr2[count1].Trim()].AllowDBNull;
                if(!joinedDT.Columns.Contains(dcS.ColumnName))
                    joinedDT.Columns.Add(dcS.ColumnName, dcS.DataType, dcS.Expression);
            }

            //read primary data row by row
            DataRow[] pDtRows = PrimaryTable.Select();
            foreach(DataRow pDataRow in pDtRows)
            {				
                DataRow newRow = null;
                DataRow[] pDtRelatedRows = pDataRow.GetChildRows(RelationName);
                //read child rows row by row if any child rows exist
                //do not insert null rows
                if(pDtRelatedRows.Length > 0)
                {
                    foreach (DataRow pDataRelatedRow in pDtRelatedRows)
                    {	
                        newRow = joinedDT.NewRow();
                        for( count=0; count<arr1.Length; count++)
                        {
                            newRow[arr1[count].Trim()] = pDataRow[arr1[count].Trim()];
                        }
                        for( count1=0; count1<arr2.Length; count1++)
                        {
                            newRow[arr2[count1].Trim()] = pDataRelatedRow[arr2[count1].Trim()];
                        }
                        joinedDT.Rows.Add(newRow);
                    }
                }
            }			
            // The data set gets a copy, and the returned table stays separate from it.
            DataSetObj.Tables.Add(joinedDT.Copy());
            return joinedDT;
        }
        catch(System.Exception)
        {		
            throw;
        }
    }
}
}
