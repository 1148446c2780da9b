using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator.DataSourceManager
{
    /// <summary>
    /// specifies the communication mode 
    /// </summary>
    public enum COMMUNICATION_MODE
    {
        /// <summary>
        /// NONE is the first member and therefore the default value of an unset field. Code that
        /// reads the mode should treat it as "no communication".
        /// </summary>
        NONE,
        REQUEST,
        SENT,
        RECIEVED
    }

    /// <summary>
    /// specifies the Table view object
    /// </summary>
    public enum TABLE_VIEW_OBJECT
    {
        /// <summary>
        /// NONE is the default value of an unset view field and does not name any view.
        /// </summary>
        NONE,
        COMPOUND_VIEW,
        SUMMARY_VIEW,
        METHOD_VIEW
    }

    /// <summary>
    /// specifies the operators used to build filter clause
    /// </summary>
    public enum OperatorType
    {
        /// <summary>
        /// EQUAL is the first member, so an unset OperatorType means EQUAL, not NONE. NONE is last
        /// and can only be set explicitly.
        /// </summary>
        EQUAL,
        NOT_EQUAL,
        LIKE,
        IN,
        LESSTHAN,
        GREATERTHAN,
        LESSTHAN_EQUAL,
        GREATERTHAN_EQUAL,
        BETWEEN,
        NONE
    }

    /// <summary>
    /// specifies the clause combination operators used to combine the filter clauses
    /// </summary>
    public enum ClauseCombinationOperator
    {
        /// <summary>
        /// AND is the default value, so an unset combination operator joins clauses with AND.
        /// </summary>
        AND,
        OR,
        NONE
    }

    /// <summary>
    /// event that is raised when the view is updated with the data.
    /// </summary>
    /// <param name="sender">specifies the sender</param>
    /// <param name="e">specifies the event arguments</param>
    public delegate void EventAfterDataChanged(object sender, DataChangedArgs e);

}
