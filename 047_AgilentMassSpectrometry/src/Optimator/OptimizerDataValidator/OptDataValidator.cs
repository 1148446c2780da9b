#region Using Directives

using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Agilent.MassSpectrometry.Optimator.Optimizer;

using Agilent.MassSpectrometry.Optimator.Shared;
using Agilent.MassSpectrometry.LCMSAcquisition;
using AGTQQQSHAREDTYPESLib;
using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace.TraceMe;

#endregion

namespace Agilent.MassSpectrometry.Optimator.OptimizerDataValidator
{
    #region OptDataValidator

    /// <summary>
    /// Class containing methods for validating data. 
    /// This class does not provide any exception handling and all exceptions are 
    /// bubbled up to the calling module.
    /// </summary>
    public class OptDataValidator : IOptDataValidator
    {
        #region Filed Constants
        /// <summary> Constant string for trace information of this scope </summary>
        private const string TRACEKEY_OPTIMIZERDATAVALIDATOR = "OptDataValidator";

        #endregion

        /// <summary>
        /// Regular expression to check whether it is alpha or numeric
        /// </summary>
        private static Regex REGEXP_NUMERIC_OR_ALPHANUMERIC_SIGNED = new Regex(@"((^[+,-]?\d+(\.\d+)?)|(^[+,-]?[A-za-z]\w*))$");

        /// <summary>
        /// Rgular expression to check for valid compound name
        /// </summary>
        private static Regex REGEXP_COMPOUNDNAME = new Regex("^[^\\\\/:*?<>|\"']*$");

        /// <summary>
        /// Regular expression to check for valid integer
        /// </summary>
        private static Regex REGEXP_INTEGER = new Regex("0-9");

        #region variables

        /// <summary> Reference to Voyager Adapter class holding instance of IOptVoyagerAdapter </summary>
        private IOptVoyagerAdapter m_voyagerAdaptor;

        /// <summary> Reference to database accessing class holding instance of IOptDataProvider </summary>
        private IDataProvider m_pDatabaseAccessor;

        #endregion variables

        #region constructors

        /// <summary>
        /// Creates an instance of the OptDataValidator class
        /// </summary>
        /// <param name="pOptVoyagerAdapter">Voyager Adapter object</param>
        public OptDataValidator(IOptVoyagerAdapter pOptVoyagerAdapter)
        {
            // All range and model checks read the adapter's current instrument values on each
            // call, so results follow the instrument state at the time of the call and are not
            // fixed at construction.
            m_voyagerAdaptor = pOptVoyagerAdapter;
            m_pDatabaseAccessor = new DataProvider();

            TraceMe.TR_SET_MODULE(OptDataValidator.TRACEKEY_OPTIMIZERDATAVALIDATOR);
        }

        #endregion constructors

        #region functions

        #region database level

        /// <summary>
        /// To check whether the given database name is valid
        /// </summary>
        /// <param name="databasePath">database path</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if database path is valid, false otherwise </returns>
        public bool ValidateDatabaseName(String databasePath, out string errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(1, "ValidateDatabaseName");
            try
            {
                if (Directory.Exists(databasePath))
                {
                    // A folder only counts as a database if it holds QQQOptProject.xml. An
                    // existing folder without it gives the invalid-database message, and a missing
                    // folder gives the not-exist message.
                    if (!File.Exists(databasePath + "/QQQOptProject.xml"))
                    {
                        errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_DATABASE;
                        valid = false;
                    }
                }
                else
                {
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_DB_FOLDER_NOT_EXIST;
                    valid = false;
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(2, "OptDataValidator::ValidateDatabaseName", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ValidateDatabaseName");
            }
        }

        /// <summary>
        /// To check whether the given project name is exist in the database
        /// </summary>
        /// <param name="databasePath">database path</param>
        /// <param name="projectName">project name</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if project name is valid, false otherwise </returns>
        public bool ValidateProjectName(String databasePath, String projectName, out string errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(1, "ValidateProjectName");
            try
            {
                List<String> projectList = new List<String>();
                // Only MRM-type projects are listed, so a project of another type in the same
                // database is reported as not existing. The name match is exact and
                // case-sensitive.
                projectList = m_pDatabaseAccessor.GetProjectList(OPTIMIZER_PROJECT_TYPE.NORMAL, databasePath);

                if (!projectList.Contains(projectName))
                {
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_PROJECT_NOT_EXIST_IN_DB_PARAM2, projectName, databasePath);
                    valid = false;
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(2, "OptDataValidator::ValidateProjectName", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ValidateProjectName");
            }
        }

        /// <summary>
        /// To check whether the given method path is valid.
        /// </summary>
        /// <param name="methodName">method path</param>
        /// <param name="errorMessage">errorMessage</param>
        /// <returns>true, if method path is valid. false if not</returns>
        public bool ValidateMethodName(String methodName, out string errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(1, "ValidateMethodName");
            try
            {
                // check that method path used exists and is valid
                if (!Directory.Exists(methodName))
                {
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_METHOD_NOT_EXIST_PARAM1, methodName);
                    valid = false;
                    return valid;
                }

                // The folder must end in ".m", which is case-sensitive, and must hold 192_1.xml.
                // Either failure gives the same not-a-QQQ-method message.
                if (!methodName.EndsWith(".m") || !File.Exists(methodName + "\\192_1.xml"))
                {
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_NOT_QQQ_METHOD_PARAM1, methodName);
                    valid = false;
                    return valid;
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(2, "OptDataValidator::ValidateMethodName", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ValidateMethodName");
            }
        }

        /// <summary>
        /// To check whether the reoptimize days is between 0 to 365
        /// </summary>
        /// <param name="days">days</param>
        /// <param name="errorMessage">errorMessage</param>
        /// <returns>true, if days is between 0 to 365 . false if not</returns>
        public bool ValidateReoptimizeDays(int days, out string errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            // Both 0 and 365 are accepted.
            if ((days < 0) || (days > 365))
            {
                valid = false;
                errorMessage = OptimizerDataValidator.Properties.Resources.ERR_REOPTIMIZE_DAY_SHOULD_BE_0_TO_365;
            }
            return valid;
        }

        /// <summary>
        /// Validates that all required settings for database are included and are valid.
        /// </summary>
        /// <param name="databasePath">database name</param>
        /// <param name="errors">error</param>
        /// <returns>true if database is valid; false otherwise</returns>
        public bool ValidateDatabase(String databasePath, out List<String> errors)
        {
            bool valid = true;
            /* always return true */
            errors = null;

            return valid;
        }
        #endregion database level

        #region project level

        /// <summary>
        /// Validates that all required settings for project are included and are valid.
        /// </summary>
        /// <param name="databasePath">database name</param>
        /// <param name="projectName">project name</param>
        /// <param name="errors">error</param>
        /// <returns>true if project is valid; false otherwise</returns>
        public bool ValidateProject(String databasePath, String projectName, out List<String> errors)
        {
            bool valid = true;
            errors = new List<String>();
            String tempError = "";
            IDataProvider dbAccess = new DataProvider();
            // The project is loaded through a new DataProvider before tracing starts, so a failure
            // here propagates without the trace entry or exit.
            IOptimizerProjectInfo projInfo = dbAccess.GetProjectInfo(projectName, databasePath);

            TraceMe.Entry(1, "ValidateProject");
            try
            {
                //--- Fragmentor
                bool bIsSingle = false;
                Single fragmentorFixed = 0;

                projInfo.GetFixedFragmentor(out fragmentorFixed, out bIsSingle);

                // A single fixed fragmentor and a fragmentor range are exclusive. Only the setting
                // in use is validated, and the fine step is checked only when fine fragmentor is
                // on.
                if (bIsSingle)
                {
                    if (!ValidateFixedFrag(fragmentorFixed, out tempError))
                    {
                        valid = false;
                        errors.Add(tempError);
                    }
                }
                else
                {
                    bool bUseFineFragmentor = false;
                    float stepSize = 0;

                    if (!ValidateFragRange(projInfo.FragmentorRange.From, projInfo.FragmentorRange.To, out tempError))
                    {
                        valid = false;
                        errors.Add(tempError);
                    }

                    projInfo.GetFineFragmentor(out stepSize, out bUseFineFragmentor);

                    if ((bUseFineFragmentor) && !ValidateFragStepSize(stepSize, out tempError))
                    {
                        valid = false;
                        errors.Add(tempError);
                    }
                }

                //--- CE range
                if (!ValidateCERange(projInfo.CERange.From, projInfo.CERange.To, out tempError))
                {
                    valid = false;
                    errors.Add(tempError);
                }

                //--- validate pos adducts
                List<string> posAdducts = projInfo.PositiveAdducts;
                // The adduct lists are joined back into "a, b, c" form so that the same string
                // validator the UI uses can be reused. An empty list joins to "" and is reported
                // as needing at least one adduct.
                string adducts = "";
                foreach (string str in posAdducts)
                {
                    if (adducts.Length > 0)
                        adducts = adducts + ", " + str;
                    else
                        adducts = str;
                }

                if (!ValidateAdducts(adducts, out tempError))
                {
                    valid = false;
                    errors.Add(tempError);
                }

                //--- validate neg adducts
                List<string> negAdducts = projInfo.NegativeAdducts;
                adducts = "";

                foreach (string str in negAdducts)
                {
                    if (adducts.Length > 0)
                        adducts = adducts + ", " + str;
                    else
                        adducts = str;
                }

                if (!ValidateAdducts(adducts, out tempError))
                {
                    valid = false;
                    errors.Add(tempError);
                }

                //--- validate charges
                List<float> floatCharges = projInfo.ChargeStates;
                string charges = "";

                // The charges are formatted with the current culture. A fractional charge such as
                // 1.5 gives text that later fails the short parse.
                foreach (float item in floatCharges)
                {
                    Single theNum = (Single)item;
                    if (charges.Length > 0)
                        charges = charges + ", " + theNum.ToString();
                    else
                        charges = theNum.ToString();
                }

                if (!ValidateCharges(charges, out tempError))
                {
                    valid = false;
                    errors.Add(tempError);
                }

                //--- validate minimum scan mass (absolute or percent)
                if (projInfo.LowMassCutOffChecked == 0)
                {
                    if (!ValidateMass(projInfo.MinimumScanMassAbsolute, out tempError))
                    {
                        valid = false;
                        errors.Add(tempError);
                    }
                }
                else // percent
                {
                    if ((projInfo.MinimumScanMassPercent >= 0) && (projInfo.MinimumScanMassPercent <= 100))
                    {
                    }
                    else
                    {
                        valid = false;
                        errors.Add(OptimizerDataValidator.Properties.Resources.ERR_INVALID_SCAN_MASS);
                    }
                }

                Single cellAccelVFixed = 0;
                bool cellAccelVFixedExists = false;
                // The fixed accelerator voltage is validated whether or not the exists flag comes
                // back set, so the returned value (0 when unset) must also lie within the
                // instrument range.
                projInfo.GetFixedCellAccelVoltage(out cellAccelVFixed, out cellAccelVFixedExists);

                if (!ValidateFixedCellAccelV(cellAccelVFixed, out tempError))
                {
                    valid = false;
                    errors.Add(tempError);
                }

                // Every check runs and adds its own message, so the caller gets all project
                // problems at once rather than the first only.
                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(2, "OptDataValidator::ValidateProject", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ValidateProject");
            }
        }

        #endregion project level

        #region method level

        /// <summary>
        /// Validates that all required settings for method are included and are valid.
        /// </summary>
        /// <param name="methodName">method name</param>
        /// <param name="errors">error</param>
        /// <returns>true if method is valid; false otherwise</returns>
        public bool ValidateMethod(String methodName, out List<String> errors)
        {
            bool valid = true;
            errors = new List<String>();

            /* Always return true from here */
            return valid;
        }

        #endregion method level

        #region compound level

        /// <summary>
        /// To check whether the given string is valid name for compound.
        /// </summary>
        /// <param name="compoundName">string to be checked</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given string is valid, false otherwise </returns>
        public bool ValidateCompoundName(String compoundName, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(2, "ValidateCompoundName");
            try
            {
                string tempCompoundName = compoundName;

                //--- leading and trailing spaces in the name are ignored in validation.
                if (string.IsNullOrEmpty(compoundName) || string.IsNullOrEmpty(compoundName.Trim()))
                {
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_COMP_NAME_IS_EMPTY;
                    return valid;
                }

                // The pattern rejects any of \ / : * ? < > | " and the single quote anywhere in
                // the name.
                if (!REGEXP_COMPOUNDNAME.IsMatch(tempCompoundName.Trim()))
                {
                    valid = false;
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_INVALID_COMP_NAME_PARAM1, compoundName);
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "OptDataValidator::ValidateCompoundName", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(2, "ValidateCompoundName");
            }
        }

        /// <summary>
        /// To check whether the given string is valid molecular formula.
        /// </summary>
        /// <param name="formula">string to be checked</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given string is valid, false otherwise </returns>
        public bool ValidateFormula(String formula, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(3, "ValidateFormula");
            try
            {
                if (SharedGlobals.ValidateFormula(formula) == false)
                {
                    valid = false;
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_INVALID_FORMULA_PARAM1, formula);
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateFormula", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateFormula");
            }
        }

        /// <summary>
        /// To check whether the given mass is valid.
        /// </summary>
        /// <param name="mass">mass to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given mass is valid, false otherwise </returns>
        public bool ValidateMass(float mass, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(3, "ValidateMass");
            try
            {
                AGTQQQSHAREDTYPESLib.SteppedRange massRange;
                massRange = m_voyagerAdaptor.InstrumentMassRange;

                // The bounds are inclusive and come from the instrument's current mass range, so
                // the same mass can pass on one instrument and fail on another.
                if ((mass < massRange.low) || (mass > massRange.high))
                {
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_MASS;
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateMass", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateMass");
            }
        }

        /// <summary>
        /// To check whether the given sample position is valid.
        /// </summary>
        /// <param name="samplePosition">sample position to be validated</param>
        /// <param name="validSamplePosition">ValidSamplePosition</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given sample position is valid, false otherwise </returns>
        public bool ValidateSamplePosition(String samplePosition, out string validSamplePosition, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(3, "ValidateSamplePosition");
            try
            {
                // Only a null or empty position is rejected here. Any other text is passed to the
                // adapter, whose normalized result is returned in validSamplePosition and valid
                // stays true.
                if (String.IsNullOrEmpty(samplePosition))
                {
                    validSamplePosition = string.Empty;
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_VIAL_POS_SHOULD_NOT_EMPTY;
                }
                else
                {
                    validSamplePosition = m_voyagerAdaptor.ValidateVialPositionString(samplePosition);
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateSamplePosition", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateSamplePosition");
            }
        }

        /// <summary>
        /// To check whether the given string is valid name pos/neg adduct.
        /// </summary>
        /// <param name="adducts">string to be checked</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given string is valid, false otherwise </returns>
        public bool ValidateAdducts(String adducts, out String errorMessage)
        {
            bool valid = true;
            string tempMsg = "";
            errorMessage = "";
            TraceMe.Entry(3, "ValidateAdducts");
            try
            {
                string[] adductArray = new string[1];
                // Split never returns an empty array, so the Length==0 test can only be met
                // through an empty input string. "" splits into one empty element and is caught
                // here by adducts.Length.
                adductArray = adducts.Split(',');

                if ((adducts.Length == 0) || (adductArray.Length == 0))
                {
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_AT_LEAST_ONE_ADDUCT_REQUIRED;
                    return valid;
                }

                string adduct = string.Empty;
                // Items are checked from the last to the first. With several invalid items the
                // message that is kept is the one for the first bad item in the list, since each
                // failure overwrites the message.
                for (int i = (int)(adductArray.Length - 1); i >= 0; i--)
                {
                    string adductStr = "";
                    adduct = adductArray[i].Trim();
                    // A leading sign is stripped before the item is parsed: "+2" gives "2", and
                    // "-H2O" gives "H2O", which is then checked as a formula. An item that is
                    // empty after trimming, as in "Na, ,K", is reported as an invalid adduct.
                    if (adduct.Length == 0)
                    {
                        valid = false;
                        errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_ADDUCT;
                        continue;
                    }
                    if (adduct[0] == '+' || adduct[0] == '-')
                    {
                        adductStr = adduct.Remove(0, 1);
                    }
                    else
                    {
                        adductStr = adduct;
                    }

                    try
                    {
                        // The parse is only a probe. A number is accepted as an adduct mass;
                        // anything that does not parse falls back to formula validation.
                        Single tempNum = Single.Parse(adductStr.Trim());
                    }
                    catch
                    {
                        if (!ValidateFormula(adductStr.Trim(), out tempMsg))
                        {
                            valid = false;
                            errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_ADDUCT + tempMsg;
                        }
                    }
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateAdducts", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateAdducts");
            }
        }

        /// <summary>
        /// To check whether the given charges is valid.
        /// </summary>
        /// <param name="charges">charges to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given charges is valid, false otherwise </returns>
        public bool ValidateCharges(String charges, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(3, "ValidateCharges");
            try
            {
                string[] argSplitCommaArray = null;
                argSplitCommaArray = charges.Split(',');
                // Split always returns at least one element, so only the upper limit of four
                // charge states can be hit here. "1,2,3,4,5" fails, and an empty string gives one
                // empty item, which then fails the parse below.
                if ((argSplitCommaArray.Length < 1) || (argSplitCommaArray.Length > 4))
                {
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_CHARGE_STATE_OUT_OF_RANGE;
                }

                // The count message is overwritten by the parse message if any item is also bad,
                // so only the last problem found is reported.
                foreach (string item in argSplitCommaArray)
                {
                    try
                    {
                        // Each charge must parse as a whole short after trimming. "2.0" or "+-1"
                        // fails, and "-1" passes.
                        short tempNum = short.Parse(item.Trim());
                    }
                    catch
                    {
                        errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_CHARGE_STATE;
                        valid = false;
                    }
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateCharges", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateCharges");
            }
        }

        /// <summary>
        /// To check whether the given neutral losses values are valid.
        /// </summary>
        /// <param name="losses">losses to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given losses is valid, false otherwise </returns>
        public bool ValidateNeutralLosses(String losses, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            string tempMsg = "";
            TraceMe.Entry(3, "ValidateNeutralLosses");
            try
            {
                string[] neutralLossesArray = null;
                neutralLossesArray = losses.Split(',');

                string neutralLoss = string.Empty;
                // Unlike adducts, an empty list is not rejected here. "" gives one empty item,
                // which fails the float parse and is then checked as a formula.
                for (int i = (int)(neutralLossesArray.Length - 1); i >= 0; i--)
                {
                    neutralLoss = neutralLossesArray[i];
                    try
                    {
                        // A value that parses as a float is accepted as a loss mass; otherwise it
                        // must be a valid formula, and the last failing item in the backwards loop
                        // sets the message.
                        Single tempNum = Single.Parse(neutralLoss.Trim());
                    }
                    catch
                    {
                        if (!ValidateFormula(neutralLoss.Trim(), out tempMsg))
                        {
                            valid = false;
                            errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_NEUTRAL_LOSS + tempMsg;
                        }
                    }
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateNeutralLosses", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateNeutralLosses");
            }
        }

        /// <summary>
        /// To check whether the given minimum abundance value is valid.
        /// </summary>
        /// <param name="abundance">abundance to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given abundence is valid, false otherwise </returns>
        public bool ValidateMinAbundance(float abundance, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(3, "ValidateMinAbundance");
            // Zero is allowed; only negative abundances fail.
            if (abundance < 0)
            {
                errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_MIN_ABUNDENCE;
                valid = false;
            }
            TraceMe.Exit(3, "ValidateMinAbundance");

            return valid;
        }

        /// <summary>
        /// To check whether the given minimum scan absolute range is valid.
        /// </summary>
        /// <param name="scanAbsolute">scanAbsolute to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given scanAbsolute is valid, false otherwise </returns>
        public bool ValidateMinScanAbsolute(float scanAbsolute, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            return valid;
        }

        /// <summary>
        /// To check whether the given minimum scan percent is valid.
        /// </summary>
        /// <param name="scanPercent">scan percent to be checked</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given scan percent is valid, false otherwise </returns>
        public bool ValidateMinScanPercent(float scanPercent, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            return valid;
        }

        /// <summary>
        /// To check whether the given sample introduction method is valid.
        /// </summary>
        /// <param name="sampleIntro">sampleIntro to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given sampleIntro is valid, false otherwise </returns>
        public bool ValidateSampleIntro(String sampleIntro, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(3, "ValidateSampleIntro");
            try
            {
                // The comparison is exact and case-sensitive against the enum names, so
                // "manualinfusion" is rejected.
                if (sampleIntro != SampleIntroductionMethod.ManualInfusion.ToString()
                   && sampleIntro != SampleIntroductionMethod.LoopInjection.ToString()
                   && sampleIntro != SampleIntroductionMethod.ChromatographicInjection.ToString())
                {
                    valid = false;
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_INVALID_SAMPLE_INTRODUCTUTION_METHOD_PARAM1, sampleIntro);
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateSampleIntro", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateSampleIntro");
            }
        }

        /// <summary>
        /// To check whether the given dwell time is valid.
        /// </summary>
        /// <param name="dwellTime">dwell time value to be checked</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given dwell timevalue is valid, false otherwise </returns>
        public bool ValidateDwellTime(float dwellTime, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(3, "ValidateDwellTime");
            // Zero is allowed; only negative dwell times fail.
            if (dwellTime < 0)
            {
                valid = false;
                errorMessage = OptimizerDataValidator.Properties.Resources.ERR_DWELL_TIME_NOT_BE_NEGATIVE;
            }
            TraceMe.Exit(3, "ValidateDwellTime");

            return valid;
        }
        #endregion compound level

        #region validation level
        /// <summary>
        /// To check whether the given fragmentor values are valid.
        /// </summary>
        /// <param name="fromFrag">lower value of fragmentor</param>
        /// <param name="toFrag">upper value of fragmentor</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given fragmentor values are valid, false otherwise </returns>
        public bool ValidateFragRange(float fromFrag, float toFrag, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";

            TraceMe.Entry(3, "ValidateFragRange");
            try
            {
                // On a 6490 model the fragmentor range is not checked at all, so any from/to pair
                // passes, including from greater than to.
                if (m_voyagerAdaptor.MSModel.Contains("6490"))
                {
                    return true;
                }
                SteppedRange fragmentorRange;
                fragmentorRange = m_voyagerAdaptor.GetParamRange(MSParameterType.PARAM_FRAGMENTOR);

                // The order of the tests matters. An inverted or empty range, where from is equal
                // to or above to, is reported first, and only then the low and high limits, so
                // each call returns one message only.
                if (fromFrag >= toFrag)
                {
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_FRAG_RANGE;
                }
                else if (fromFrag < fragmentorRange.low)
                {
                    valid = false;
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_INVALID_FRAG_MIN_PARAM2, fromFrag.ToString(), fragmentorRange.low);
                }
                else if (toFrag > fragmentorRange.high)
                {
                    valid = false;
                    errorMessage = "A fragmentor voltage of {0} is greater than the maximum fragmentor of {1}.";
                    // This line sets the message that is returned; the literal assigned above is
                    // overwritten.
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_INVALID_FRAG_MAX_PARAM2, toFrag.ToString(), fragmentorRange.high);
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateFragRange", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateFragRange");
            }
        }

        /// <summary>
        /// To check whether the given fragmentor step size is valid.
        /// </summary>
        /// <param name="stepSize">fragmentor step size to validate</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given fragmentor step size is valid, false otherwise </returns>
        public bool ValidateFragStepSize(float stepSize, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";

            TraceMe.Entry(3, "ValidateFragStepSize");
            try
            {
                SteppedRange fragmentorRange;
                fragmentorRange = m_voyagerAdaptor.GetParamRange(MSParameterType.PARAM_FRAGMENTOR);

                // Only a lower bound is enforced. A step at or above the instrument's minimum step
                // passes, with no upper limit and no check against the range width.
                if (stepSize < fragmentorRange.step)
                {
                    valid = false;
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_INVALID_FRAGSTEP_PARAM1, fragmentorRange.step.ToString());
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateFragStepSize", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateFragStepSize");
            }
        }

        /// <summary>
        /// To check whether the given fixed fragmentor value is valid.
        /// </summary>
        /// <param name="fixedFrag">fixed fragmentor value</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given fragmentor value is valid, false otherwise </returns>
        public bool ValidateFixedFrag(float fixedFrag, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";

            TraceMe.Entry(3, "ValidateFixedFrag");
            try
            {
                SteppedRange fragmentorRange;
                fragmentorRange = m_voyagerAdaptor.GetParamRange(MSParameterType.PARAM_FRAGMENTOR);

                // The bounds are inclusive, so a value equal to low or high passes.
                if ((fixedFrag < fragmentorRange.low) || (fixedFrag > fragmentorRange.high))
                {
                    valid = false;
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_INVALID_FRAG_OUT_OF_RANGE_PARAM3, fixedFrag.ToString(), fragmentorRange.low, fragmentorRange.high);
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateFixedFrag", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateFixedFrag");
            }
        }

        /// <summary>
        /// To check whether the given CE range values are valid.
        /// </summary>
        /// <param name="fromCE">lower value of CE range</param>
        /// <param name="toCE">upper value of CE range</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given CE range values are valid, false otherwise </returns>
        public bool ValidateCERange(float fromCE, float toCE, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            TraceMe.Entry(3, "ValidateCERange");
            try
            {
                SteppedRange CERange;
                CERange = m_voyagerAdaptor.GetParamRange(MSParameterType.PARAM_COLLENERGY);
                // Like the fragmentor range, from must be strictly below to; an equal pair such as
                // 10 to 10 fails before the instrument limits are looked at.
                if (fromCE >= toCE)
                {
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_CE_RANGE;
                }
                else if (fromCE < CERange.low)
                {
                    // from is checked against the collision energy limit from the adapter, with an
                    // inclusive lower bound.
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_CE_FROM;
                }
                else if (toCE > CERange.high)
                {
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_CE_TO;
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateCERange", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateCERange");
            }
        }

        /// <summary>
        /// To check whether the given CE slope value is valid.
        /// </summary>
        /// <param name="CESlope">CESlope value to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given CE slope value is valid, false otherwise </returns>
        public bool ValidateCESlope(float CESlope, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            return valid;
        }

        /// <summary>
        /// To check whether the given CE intercept value is valid.
        /// </summary>
        /// <param name="CEIntercept">CEIntercept value to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given CE intercept value is valid, false otherwise </returns>
        public bool ValidateCEIntercept(float CEIntercept, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            return valid;
        }

        /// <summary>
        /// To check whether the given FixedCellAccelV value is valid.
        /// </summary>
        /// <param name="fixedCellAccelV">FixedCellAccelV value to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given FixedCellAccelV value is valid, false otherwise </returns>
        public bool ValidateFixedCellAccelV(float fixedCellAccelV, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";

            TraceMe.Entry(3, "ValidateFixedCellAccelV");
            try
            {
                SteppedRange cellAccelVRange;
                // The fixed cell accelerator voltage is checked against the limits the adapter
                // returns for PARAM_DELTAEMV.
                cellAccelVRange = m_voyagerAdaptor.GetParamRange(MSParameterType.PARAM_DELTAEMV);

                // The bounds are inclusive, so a value equal to low or high passes.
                if ((fixedCellAccelV < cellAccelVRange.low) || (fixedCellAccelV > cellAccelVRange.high))
                {
                    valid = false;
                    errorMessage = String.Format(OptimizerDataValidator.Properties.Resources.ERR_INVALID_CELLACCELV_OUT_OF_RANGE_PARAM, fixedCellAccelV.ToString(), cellAccelVRange.low, cellAccelVRange.high);
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateFixedCellAccelV", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateFixedCellAccelV");
            }
        }
        /// <summary>
        /// To check whether the given polarity is valid.
        /// </summary>
        /// <param name="polarity">polarity to be verified</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given polarity is valid, false otherwise </returns>
        public bool ValidatePolarity(string polarity, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            return valid;
        }

        /// <summary>
        /// To check whether the given ion source matches with installed conus/source.
        /// </summary>
        /// <param name="ionSource">ionSource to be verified</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given ionSource is from method, false otherwise </returns>
        public bool ValidateIonSource(string ionSource, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";

            TraceMe.Entry(3, "ValidateIonSource");
            try
            {
                // The installed source is compared through its enum name, so ionSource must spell
                // that name exactly.
                if (m_voyagerAdaptor.SourceInstalled.ToString() != ionSource)
                {
                    valid = false;
                    errorMessage = OptimizerDataValidator.Properties.Resources.ERR_INVALID_IONSOURCE_OF_METHOD;
                }

                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::ValidateIonSource", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "ValidateIonSource");
            }
        }

        /// <summary>
        /// To check whether the given ion mode is valid.
        /// </summary>
        /// <param name="ionMode">ion mode to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given ion mode is valid, false otherwise </returns>
        public bool ValidateIonMode(string ionMode, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            return valid;
        }

        /// <summary>
        /// To check whether the given sequence file path is valid.
        /// </summary>
        /// <param name="worklistName">sequence to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given sequence is valid, false otherwise </returns>
        public bool ValidateWorklistName(string worklistName, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            /* always return true */
            return valid;
        }

        /// <summary>
        /// To check whether the given acquisition method path is valid.
        /// </summary>
        /// <param name="acqMethodName">acquisition method to be validated</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>true if the given method is valid, false otherwise </returns>
        public bool ValidateAcqMethod(string acqMethodName, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";
            /* always return true */
            return valid;
        }

        /// <summary>
        /// to check whether the given method is a fast scan method.
        /// </summary>
        /// <param name="qqqMethodPath">method path</param>
        /// <returns>true if it's fast scan method, false otherwise</returns>
        public bool IsFastScanMethod(string qqqMethodPath)
        {
            TraceMe.Entry(3, "IsFastScanMethod");
            try
            {
                string tuneFilePath = string.Empty;
                string methodFilePath = string.Empty;
                XmlDocument doc = null;
                if (!Directory.Exists(qqqMethodPath))
                {
                    // The directory is checked before the model is read, so a missing method
                    // throws on every model, even ones that are never fast scan.
                    throw new DirectoryNotFoundException(string.Format("Method '{0}' does not exist.", qqqMethodPath));
                }
                string model = m_voyagerAdaptor.MSModel;
                string tuneFileName = string.Empty;

                //--- check whether model is 6490
                if (model.Contains("6490"))
                {

                    // GetTuneFilePath
                    methodFilePath = Path.Combine(qqqMethodPath, "192_1.xml");
                    if (!File.Exists(methodFilePath))
                    {
                        throw new FileNotFoundException(string.Format("192_1.xml file not present in '{0}' method", qqqMethodPath));
                    }
                    doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(methodFilePath);
                    XmlNode tuneFileNode = doc.SelectSingleNode("//tuneFile");
                    if (tuneFileNode == null)
                    {
                        // The tuneFile node is required; a method without it raises an exception
                        // instead of returning false, so callers see a missing node as an error
                        // and not as "not fast scan".
                        throw new ApplicationException(string.Format("'tuneFile' node is not present in '{0}'", methodFilePath));
                    }
                    XmlNode node = null;
                    float mzPrecision = 0.0f;
                    tuneFileName = tuneFileNode.InnerText;

                    //--- check if it's full path
                    if (string.Compare(Path.GetFileName(tuneFileName), tuneFileName) != 0)
                    {
                        tuneFilePath = Path.GetFullPath(tuneFileName);
                    }
                    else
                    {
                        string mhFolder = m_voyagerAdaptor.GetMHCustomerHome();
                        string modelTuneFolder = Path.Combine(mhFolder, @"tune\QQQ\" + model);

                        // When the per-model tune folder is missing, tuneFilePath stays empty and
                        // the File.Exists check below throws with an empty path in the message.
                        if (Directory.Exists(modelTuneFolder))
                        {
                            tuneFilePath = Path.Combine(modelTuneFolder, tuneFileName);
                        }
                    }

                    //check if tune file exists, then only proceed further
                    if (!File.Exists(tuneFilePath))
                    {
                        throw new FileNotFoundException(string.Format("Tune file '{0}' does not exist.", tuneFilePath));
                    }

                    // get mzPrecision
                    doc.Load(tuneFilePath);
                    node = null;
                    node = doc.SelectSingleNode("//QQQTuneFile//profile//mzStep");
                    if (node == null)
                    {
                        throw new ApplicationException(string.Format("'//QQQTuneFile//profile//mzStep' node is not present in '{0}'", tuneFilePath));
                    }
                    mzPrecision = 0.0f;
                    // Fast scan holds only when the mzStep text parses as a float and equals one
                    // of the shared step sizes exactly. The parse uses the current culture, so a
                    // "0.1" step can fail to parse under a comma-decimal culture and the method
                    // then returns false.
                    if (float.TryParse(node.InnerText, out mzPrecision)
                        && SharedGlobals.MzStepSizeForFastScanMethod.Contains(mzPrecision))
                    {
                        return true;
                    }
                }
                // Every model other than 6490 is reported as not fast scan without opening any
                // file, and so is a 6490 tune file whose step is not in the list.
                return false;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(4, "OptDataValidator::IsFastScanMethod", "There was an exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "IsFastScanMethod");
            }
        }

        /// <summary>
        /// validate the data output path
        /// </summary>
        /// <param name="outputPath">data output path</param>
        /// <param name="errorMessage">OUT error message</param>
        /// <returns>true if valid, false otherwise</returns>
        public bool ValidateDataOutputPath(string outputPath, out String errorMessage)
        {
            bool valid = true;
            errorMessage = "";

            return valid;
        }

        #endregion validation level

        #endregion functions
    }
    #endregion OptDataValidator
}
