/*
 * Holds a snapshot of an optimization run's progress: overall and per-compound percentages and
 * text, status type, error text, estimated time, active compound, method and precursor ion. Other
 * code in the same assembly writes the internal fields directly, and callers read them through
 * read-only properties, with ErrorText the only one they can set. The copy constructor takes a
 * separate snapshot whose fields no longer follow later changes to the source object.
 */
using Agilent.MassSpectrometry.Optimator.Optimizer;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
	/// <summary>
	/// OptimatorStatus - one of several structs which comprise the Optimator's response interface
	/// </summary>
	public class OptimatorStatus : Optimator.Optimizer.IOptimatorStatus
	{
		/// <summary>
		/// Internal, so code elsewhere in this assembly can update progress without going through
		/// the properties.
		/// </summary>
		internal int        optPercentComplete;
		internal int        cmpdPercentComplete;
		internal string     optProgressString;
		internal string     cmpdProgressString;
		private string     errorString;
		internal OPTIMATOR_STATUS_TYPE statusType;
		internal int        estTime;
		internal string     activeCompoundName;
		internal string		activeCompoundID; // compound under optimization
		internal string		activeMethodID; // name of tune file if any
		internal	        float precursorIon;

		
		/// <summary>
		/// default constructor
		/// </summary>
		public OptimatorStatus()
		{
			// A new status reads as idle with zero progress; precursorIon is not assigned here, so
			// it keeps the float default of 0.
			statusType = OPTIMATOR_STATUS_TYPE.IDLE;
			errorString = "No Error";
			cmpdProgressString = "Not Yet Begun";
			optProgressString = "Not Yet Begun";
			cmpdPercentComplete = 0;
			optPercentComplete = 0;
			activeCompoundName = "";
			activeCompoundID = "";
			activeMethodID = "";
			estTime = 0;
		
		}

		/// <summary>
		/// Copies every field one by one; a null argument throws NullReferenceException on the
		/// first read.
		/// </summary>
		public OptimatorStatus( OptimatorStatus objStatus )
		{
			statusType = objStatus.statusType;
			errorString = objStatus.errorString;
			cmpdProgressString = objStatus.cmpdProgressString;
			optProgressString = objStatus.optProgressString;
			cmpdPercentComplete = objStatus.cmpdPercentComplete;
			optPercentComplete = objStatus.optPercentComplete;
			estTime= objStatus.estTime;
			activeCompoundName = objStatus.activeCompoundName;
			activeCompoundID = objStatus.activeCompoundID;
			activeMethodID = objStatus.activeMethodID;
			precursorIon = objStatus.precursorIon;
		}

		public int OptimatorProgressPercent { get { return optPercentComplete; } }
		public int CompoundProgressPercent { get { return cmpdPercentComplete;} }
		public string OptimatorProgressText { get { return optProgressString; } }
		public string CompoundProgressText { get { return cmpdProgressString; }}
		public string ErrorText { get { return errorString; } set { errorString = value; } }
		/// <summary>
		/// Widens the int estTime to float, so 90 is returned as 90.0.
		/// </summary>
		public float EstimatedTime { get { return estTime; } }
		public OPTIMATOR_STATUS_TYPE StatusType { get { return statusType; } }
		public string ActiveCompoundName { get { return activeCompoundName; } }
		public string ActiveCompoundID { get { return activeCompoundID; } }
		public string ActiveMethodID { get { return activeMethodID; } }

		public float PrecursorIon { get { return precursorIon; } }
			
	
	
	
	}//end class


}//end namespace
