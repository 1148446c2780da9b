using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.MassSpectrometry.Optimator.OptimizerDataValidator
{
    /// <summary>
    /// Optimization Data Validation interface.
    /// </summary>
    public interface IOptDataValidator
    {
        /// <summary>
        /// Validates database is valid or not.
        /// </summary>
        /// <param name="databasePath">Database path to be validated.</param>
        /// <param name="errorMessage">returns the error message from validation.</param>
        /// <returns>Returns true if database is valid, otherwise false.</returns>
        bool ValidateDatabaseName(string databasePath, out string errorMessage);
        
        /// <summary>
        /// Validates project is valid or not.
        /// </summary>
        /// <param name="databasePath">Database path.</param>
        /// <param name="projectName">Project name to be validated.</param>
        /// <param name="errorMessage">returns the error message from validation.</param>
        /// <returns>Returns true if project is valid, otherwise false.</returns>        
        bool ValidateProjectName(string databasePath, string projectName, out string errorMessage);
        
        /// <summary>
        /// Validates method is valid or not.
        /// </summary>
        /// <param name="methodName">Method name to be validated.</param>
        /// <param name="errorMessage">returns the error message from validation.</param>
        /// <returns>Returns true if method is valid, otherwise false.</returns>     
        bool ValidateMethodName(string methodName, out string errorMessage);
        
        /// <summary>
        /// Validates re-optimize date is valid or not.
        /// </summary>
        /// <param name="days">Reoptimize days to be validated.</param>
        /// <param name="errorMessage">returns the error message from validation.</param>
        /// <returns>Returns true if reoptimize date is valid, otherwise false.</returns>     
        bool ValidateReoptimizeDays(int days, out string errorMessage);

        /// <summary>
        /// Validates whether database is valid or not.
        /// </summary>
        /// <param name="databasePath">Database to be validated</param>
        /// <param name="errors">List of errors after validation</param>
        /// <returns>Returns true if database is valid else false</returns>
        bool ValidateDatabase(string databasePath, out List<string> errors);

        /// <summary>
        /// Validates whether project is valid is not.
        /// </summary>
        /// <param name="databasePath">Database</param>
        /// <param name="projectName">Project to be validated</param>
        /// <param name="errors">List of errors after validation</param>
        /// <returns>Returns true if project is valid else false</returns>
        bool ValidateProject(string databasePath, string projectName, out List<string> errors);

        /// <summary>
        /// Validates whether method is valid is not.
        /// </summary>
        /// <param name="methodName">Method to be validated</param>
        /// <param name="errors">List of errors after validation</param>
        /// <returns>Returns true if method is valid else false</returns>
        bool ValidateMethod(string methodName, out List<string> errors);

        /// <summary>
        /// Validates wheather compound name is valid or not.
        /// </summary>
        /// <param name="compoundName">Compound name to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid, otherwise false</returns>
        bool ValidateCompoundName(string compoundName, out string errorMessage);

        /// <summary>
        /// Validates whether formula. Validations as per agilent general guidelines.
        /// </summary>
        /// <param name="formula">Formula to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid, otherwise false.</returns>
        bool ValidateFormula(string formula, out string errorMessage);

        /// <summary>
        /// Validates whether mass is valid or not as per agilent guidelines.
        /// </summary>
        /// <param name="mass">Mass to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateMass(float mass, out string errorMessage);

        /// <summary>
        /// Validates whether sample position is valid or not.
        /// </summary>       
        /// <param name="samplePosition">Sample Position value to be validated.</param>
        /// <param name="validSamplePosition">Valid sample Position string</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid, otherwise false</returns>
        bool ValidateSamplePosition(string samplePosition, out string validSamplePosition, out string errorMessage);

        /// <summary>
        /// Validates whether Adducts is valid or not. 
        /// Validations as per agilent guidelines.
        /// </summary>
        /// <param name="adducts">Adduct to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateAdducts(string adducts, out string errorMessage);

        /// <summary>
        /// Validates whether charges are valid or not.
        /// </summary>
        /// <param name="charges">charges value to be validated.</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateCharges(string charges, out string errorMessage);

        /// <summary>
        /// Validates whether neutral losses are valid or not as per agilent guiidelines.
        /// </summary>
        /// <param name="neutralLosses">neutral losses value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateNeutralLosses(string neutralLosses, out string errorMessage);

        /// <summary>
        /// Validates whether spectogram settings that is config for qqq device is valid or not.
        /// Abundance validation as per agilent guidelines.
        /// </summary>
        /// <param name="abundance">abundance value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateMinAbundance(float abundance, out string errorMessage);

        /// <summary>
        /// Validates whether spectogram settings that is config for qqq device is valid or not.
        /// Min. scan (absolute) validation as per agilent guidelines.
        /// </summary>
        /// <param name="scanAbsolute">scanAbsolute value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateMinScanAbsolute(float scanAbsolute, out string errorMessage);

        /// <summary>
        /// Validates whether spectogram settings that is config for qqq device is valid or not.
        /// Min. scan (percent) validation as per agilent guidelines.
        /// </summary>
        /// <param name="scanPercent">scanPercent value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateMinScanPercent(float scanPercent, out string errorMessage);

        /// <summary>
        /// Validates whether acqmethod(m_sampleItroduction) is there for qqq device config.
        /// </summary>
        /// <param name="sampleIntro">sampleIntro value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateSampleIntro(string sampleIntro, out string errorMessage);

        /// <summary>
        /// Validates whether acqmethod(m_dwellTime) is there for qqq device config.
        /// </summary>
        /// <param name="dwellTime">dwellTime value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateDwellTime(float dwellTime, out string errorMessage);

        /// <summary>
        /// Validates whether Fragmentor Range properties(MethodOptimizationFragmentorStart AND MethodOptimizationFragmentorEnd) that is
        /// config for qqq device is valid or not.
        /// </summary>
        /// <param name="fromVoltage">fromVoltage Fragmentor Start Method property value</param>
        /// <param name="toVoltage">toVoltage Fragmentor End Method property value</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateFragRange(float fromVoltage, float toVoltage, out string errorMessage);

        /// <summary>
        /// Validates whether Fragmentor (step size) method that is
        /// config for qqq device is valid or not. 1 to 150.
        /// </summary>
        /// <param name="stepSize">stepSize value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateFragStepSize(float stepSize, out string errorMessage);

        /// <summary>
        /// Validates whether fixed fragmentor validation as per method range for the
        /// configured qqq device.
        /// </summary>
        /// <param name="fixedFrag">FIxed fragmentor value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateFixedFrag(float fixedFrag, out string errorMessage);

        /// <summary>
        /// Validates whether CE properties(MethodOptimizationCeStart AND MehtodOptimizationCeEnd)
        /// that is config for qqq device is valid or not.
        /// </summary>
        /// <param name="fromVoltage">fromVoltage Collision start voltage value</param>
        /// <param name="toVoltage">fromVoltage Collision end voltage value</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateCERange(float fromVoltage, float toVoltage, out string errorMessage);

        /// <summary>
        /// Validates whether CE Slope that is config for qqq device is valid at the currently configured 
        /// adduct.
        /// </summary>
        /// <param name="CESlope">CESlope value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateCESlope(float CESlope, out string errorMessage);

        /// <summary>
        /// Validates whether CE Intercept that is config for qqq device is valid at the currently configured 
        /// adduct.
        /// </summary>
        /// <param name="CEIntercept">CEIntercept value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateCEIntercept(float CEIntercept, out string errorMessage);

        /// <summary>
        /// Validates whether fixed cell accelerator voltage is valid or not.
        /// </summary>
        /// <param name="fixedCellAccelV">fixed cell accelerator voltage to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateFixedCellAccelV(float fixedCellAccelV, out string errorMessage);

        /// <summary>
        /// Validates whether polarity is valid or not.
        /// </summary>
        /// <param name="polarity">polarity value to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>    
        bool ValidatePolarity(string polarity, out string errorMessage);

        /// <summary>
        /// Validates whether ion source name is valid or not.
        /// </summary>
        /// <param name="ionSource">ion source name to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateIonSource(string ionSource, out string errorMessage);

        /// <summary>
        /// Validates whether ion mode is valid or not.
        /// </summary>
        /// <param name="ionMode">ion mode to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateIonMode(string ionMode, out string errorMessage);

        /// <summary>
        /// Validates whether worklist name is valid one or not.
        /// </summary>
        /// <param name="worklistName">worklist name to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateWorklistName(string worklistName, out string errorMessage);

        /// <summary>
        /// Validates whether acquisition method name is valid or not.
        /// </summary>
        /// <param name="acqMethodName">acquisition method name to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateAcqMethod(string acqMethodName, out string errorMessage);

        /// <summary>
        /// Validates whether the output path of custom directory is valid or not.
        /// </summary>
        /// <param name="outputPath">acquisition method name to be validated</param>
        /// <param name="errorMessage">error message if any</param>
        /// <returns>Returns true if valid otherwise false</returns>
        bool ValidateDataOutputPath(string outputPath, out string errorMessage);

        /// <summary>
        /// To be named as , also to be used to optimizer device and
        /// project loader to validate the data available in project file is configuration matching
        /// with current configured hardware.
        /// </summary>
        /// <param name="methodPath">Method path configured for qqq device.</param>
        /// <returns>True if fast scan supported else false.</returns>
        bool IsFastScanMethod(string methodPath);
    }
}
