using System;
using Agilent.MassSpectrometry.Optimator.Shared;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.Optimator.CompoundsBrowser
{
   
    #region Public Interface
    /// <summary>
    /// Defines the basic inteface for the CompoundsBrowser class.
    /// </summary>
    [ComVisible(true)]
    [Guid("CD187CD5-1248-40bc-8B35-C7A781D33F78")]
    public interface ICyveRo
    {
        #region Methods
        /// <summary>
        /// Sets the Browser mode in which the Compounds Browser needs to be displayed. 
        /// </summary>
        /// <param name="mode">Mode in which the Browser to be displayed.</param>
        [DispId(1)]
        void SetBrowserMode(COMPOUNDS_BROWSER_MODE mode); 
       
        /// <summary>
        /// Gets the mode in which the compounds browser is launched. 
        /// </summary>
        [DispId(2)]
        COMPOUNDS_BROWSER_MODE GetBrowserMode();

        /// <summary>
        /// Imports records to the compounds browser.
        /// </summary>        
        /// <returns>The result of the import.</returns>
        [DispId(3)]
        string ImportRecords();

        /// <summary>
        /// Sets the Optimator mode with which the Compounds Browser would be called. 
        /// </summary>
        /// <param name="optimatorMode">Optimator mode in which the Browser to be displayed.</param>
        [DispId(4)]
        void SetOptimatorMode(OPTIMATOR_MODE optimatorMode);
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets the HTML version of the help file for Compound Browser.
        /// </summary>
        [DispId(5)]
        String HelpFile
        {
            // The help file path the host gives to the browser.
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the HTML version of the global help Id for Compound Browser 
        /// when called separately. 
        /// </summary>
        [DispId(6)]
        long HelpId
        {
            // Declared as a C# long, which is 64 bits; COM callers must pass a 64-bit value, not a
            // 32-bit one.
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets a flag indicating whether MRM Optimzer project is being saved from optimzer.
        /// </summary>
        [DispId(7)]
        bool IsOptimizerProjectSaved
        {
            // Set by the optimizer host to say whether its MRM project has been saved.
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets optimzer application mode. 
        /// </summary>
        [DispId(8)]
        OPTIMIZER_APPMODE OptimizerApplicationMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a path of the default database path used by the application. 
        /// </summary>
        [DispId(9)]
        string DefaultDatabasePath
        {
            // Read only: callers can find out the database location but cannot change it through
            // this interface.
            get;
        }

        /// <summary>
        /// Returns the records which have been deleted in the browser.
        /// </summary>
        [DispId(10)]
        string GetDeletedRecords(); 
       
        #endregion
    }
    #endregion
   
}
