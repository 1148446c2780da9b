/*
 * Describes one user-defined sample column and, after Init, holds the external objects that supply
 * and check its values. Callers fill the properties and the filter and extension arrays first,
 * then call Init. Init reads the subtype, the prog IDs, FileOrFolder and the extension array as
 * they stand at that moment, and from them creates the validator and, for the normal subtype, an
 * input object. Validate then uses that validator: empty input or no validator means accepted,
 * input over the length limit is rejected, and otherwise the validator decides.
 * AgtVoyCustomColumnList.AddCustomColumn follows this order of calls.
 */
using AgtCustomColumn;
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Security.Permissions;


namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    public class AgtVoyCustomColumn
    {
        #region private variables

        /// <summary>
        /// Value-supplying object created from InputProgId by Init, only for the normal subtype; it
        /// stays null if the prog ID is empty, creation fails or the created object lacks this
        /// interface.
        /// </summary>
        private AgtCustomColumn.IAgtCustomColumnValue m_pInput;
        /// <summary>
        /// Validator consulted by Validate; while it is null, Validate accepts any input without
        /// even the length check.
        /// </summary>
        private AgtCustomColumn.IAgtCustomColumnValidation m_pValidation = null;

        private string[] m_filterTypes;
        /// <summary>
        /// Handed by reference to the browser validator in Init; replacing it later through
        /// SetAllowedExtensions does not reach a validator already built.
        /// </summary>
        private string[] m_extensions;

        /// <summary>
        /// Built only for a non-normal subtype with no validation prog ID, and then the same object
        /// is also stored in m_pValidation.
        /// </summary>
        BrowserColumnValidate m_browserColumn = null;

        private string m_name;
        private string m_displayName;
        private string m_description;
        private string m_validationProgId;
        private string m_inputProgId;
        private string m_inputMenuName;

        /// <summary>
        /// Chooses which branch Init takes; the constructor defaults it to CustomColumnNormal.
        /// </summary>
        private CustomColumnSubtype m_colSubtype;
        /// <summary>
        /// Given to the browser validator as its ValidationType: "File" (any case) checks for a
        /// file, any other value checks for a directory.
        /// </summary>
        private string m_FileOrFolder;
        private string m_BaseFolder;
        private string m_ControlText;
        private bool m_bOperateOnCol;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts the string settings as empty so Init's IsNullOrEmpty checks skip object creation
        /// until prog IDs are set; FileOrFolder, BaseFolder, ControlText and both arrays stay null.
        /// </summary>
        public AgtVoyCustomColumn()
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::AgtVoyCustomColumn");

            try
            {
                m_name = string.Empty;
                m_displayName = string.Empty;
                m_description = string.Empty;
                m_validationProgId = string.Empty;
                m_inputProgId = string.Empty;
                m_inputMenuName = string.Empty;
                m_colSubtype = CustomColumnSubtype.CustomColumnNormal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::AgtVoyCustomColumn", "Excepction:-" + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::AgtVoyCustomColumn");
            }
        }

        #endregion

        #region public methods

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public string ValidationProgId
        {
            get { return m_validationProgId; }
            set { m_validationProgId = value; }
        }

        public string InputProgId
        {
            get { return m_inputProgId; }
            set { m_inputProgId = value; }
        }

        public string InputMenuName
        {
            get { return m_inputMenuName; }
            set { m_inputMenuName = value; }
        }

        public CustomColumnSubtype Subtype
        {
            get { return m_colSubtype; }
            set { m_colSubtype = value; }
        }

        public string FileOrFolder
        {
            get { return m_FileOrFolder; }
            set { m_FileOrFolder = value; }
        }

        public string BaseFolder
        {
            get { return m_BaseFolder; }
            set { m_BaseFolder = value; }
        }

        public string ControlText
        {
            get { return m_ControlText; }
            set { m_ControlText = value; }
        }

        public bool OperateOnColumn
        {
            get { return m_bOperateOnCol; }
            set { m_bOperateOnCol = value; }
        }

        /// <summary>
        /// Returns true unless the input is over the limit or a validator exists and rejects it;
        /// the outcome never depends on m_pInput.
        /// </summary>
        public bool Validate(string input)
        {
            bool bRetVal = false;
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::Validate");

            try
            {
                // Empty or null input is accepted without asking the validator, so a blank cell
                // passes.
                if (!string.IsNullOrEmpty(input))
                {
                    if (null != m_pValidation)
                    {
                        // The length limit is checked before the external validator, so over-long
                        // input never reaches it.
                        if (input.Length > GlobalConstants.MAX_CUSTOM_COL_VAL_LIMIT)
                        {
                            bRetVal = false;
                        }
                        else
                        {
                            // The validator gets input by ref, but input is this method's own
                            // parameter, so any change the validator makes is not seen by the
                            // caller.
                            if (m_pValidation.Validate(ref input))
                            {
                                bRetVal = true;
                            }
                            else
                            {
                                bRetVal = false;
                            }
                        }
                    }
                    else
                    {
                        bRetVal = true;
                    }
                }
                else
                {
                    bRetVal = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::Validate", "Excepction:- " + ex.ToString());
                // An exception thrown by the validator counts as a rejection.
                bRetVal = false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::Validate");
            }

            return bRetVal;
        }

        /// <summary>
        /// Immediate callers need unrestricted EnvironmentPermission under code access security. In
        /// the normal branch and the prog-ID validator branch, an object is created only while its
        /// field is still null, so a repeat call keeps existing ones; the browser validator is
        /// rebuilt on every call.
        /// </summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public void Init()
        {
            const string strMethodName = "AgtVoyCustomColumn.Init";
            string strObject = null;
            
            try
            {
                TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, strMethodName);
                object oObj2 = null;
                object oObj = null;
                // Normal subtype: create the input object, then the validator, each from its own
                // prog ID.
                if (m_colSubtype == CustomColumnSubtype.CustomColumnNormal)
                {
                    if ((null == m_pInput) && (!System.String.IsNullOrEmpty(m_inputProgId)))
                    {
                        // A prog ID that yields no type, or an object that fails to construct,
                        // throws here into the outer catch, which also skips the validator
                        // creation below.
                        System.Type t = System.Type.GetTypeFromProgID(m_inputProgId);
                        oObj = Activator.CreateInstance(t);
                        if (null != oObj)
                        {
                            m_pInput = oObj as AgtCustomColumn.IAgtCustomColumnValue;
                            oObj = null;
                        }
                    }

                    if ((null == m_pValidation) && (!System.String.IsNullOrEmpty(m_validationProgId)))
                    {
                        System.Type t = System.Type.GetTypeFromProgID(m_validationProgId);
                        // Validator creation has its own catch, so a failure only logs a warning
                        // and leaves m_pValidation null, which makes Validate accept everything.
                        try
                        {
                            oObj2 = Activator.CreateInstance(t);
                        }
                        catch (Exception e)
                        {
                            TraceMe.TraceWarning(TraceMe.TraceGroup.SAMPLE_PANE, strMethodName,
                                string.Format("Validation object for {0} colomn could not be created. Exception: {1}", m_name, e.ToString()));
                            oObj2 = null;
                        }
                        if (null != oObj2)
                        {
                            // The as cast leaves the field null when the created object does not
                            // implement the validation interface.
                            m_pValidation = oObj2 as AgtCustomColumn.IAgtCustomColumnValidation;
                            oObj2 = null;
                        }
                    }
                }
                else
                {
                    // Other subtypes: a validation prog ID, when given, takes priority over the
                    // browser validator and no input object is created; here a creation failure
                    // goes to the outer catch.
                    if (!System.String.IsNullOrEmpty(m_validationProgId))
                    {
                        if (null == m_pValidation)
                        {
                            System.Type t = System.Type.GetTypeFromProgID(m_validationProgId);
                            oObj2 = Activator.CreateInstance(t);
                            if (null != oObj2)
                            {
                                m_pValidation = oObj2 as AgtCustomColumn.IAgtCustomColumnValidation;
                                oObj2 = null;
                            }
                        }
                    }
                    else
                    {
                        // Without a prog ID, validation checks file or folder existence and
                        // extension, using FileOrFolder and the extension array as they stand now.
                        m_browserColumn = new BrowserColumnValidate();
                        m_browserColumn.ValidationType = m_FileOrFolder;
                        m_browserColumn.SetValidExtensions(ref m_extensions);
                        m_pValidation = m_browserColumn;
                    }
                }
            }

            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller gets back a column whose objects
                // may be missing.
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, strMethodName, "Excepction:-" + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::Init");
            }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy; it is null until SetFilterTypes is called.
        /// </summary>
        public string[] GetFilterTypes()
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::GetFilterTypes");
            try
            {
                return m_filterTypes;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::GetFilterTypes", "Excepction:- " + ex.ToString());
                return null;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::GetFilterTypes()");
            }
        }

        public void SetFilterTypes(string[] filterTypes)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::SetFilterTypes");
            try
            {
                m_filterTypes = filterTypes;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::SetFilterTypes", "Excepction:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::SetFilterTypes");
            }
        }

        /// <summary>
        /// Returns the stored array itself; the same array may also be held by the browser
        /// validator built in Init.
        /// </summary>
        public string[] GetAllowedExtensions()
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::GetAllowedExtensions");
            try
            {
                return m_extensions;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::GetAllowedExtensions", "Excepction:- " + ex.ToString());
                return null;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::GetAllowedExtensions");
            }
        }

        /// <summary>
        /// Stores the reference only; call this before Init, since Init hands the array as it
        /// stands then to the browser validator.
        /// </summary>
        public void SetAllowedExtensions(string[] extensions)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::SetAllowedExtensions");
            try
            {
                m_extensions = extensions;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::SetAllowedExtensions", "Excepction:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "AgtVoyCustomColumn::SetAllowedExtensions");
            }
        }

        #endregion
    }
}
