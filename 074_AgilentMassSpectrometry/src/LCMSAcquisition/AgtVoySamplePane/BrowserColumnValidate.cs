/*
 * Validates browse-style custom column values against the file system. AgtVoyCustomColumn.Init
 * creates one when a non-normal column has no validation prog ID, sets ValidationType from
 * FileOrFolder and passes in the extension list, then uses it as the column's validator. An input
 * passes only if it names an existing file (ValidationType "File", any case) or otherwise an
 * existing directory, and its extension also passes AgtVoyUtilities.ExtensionAllowed. Both
 * settings must be set before Validate is called.
 */
using AgtCustomColumn;
using System.IO;
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    internal class BrowserColumnValidate : IAgtCustomColumnValidation
    {
        private string[] m_ValidExtensions;
        /// <summary>
        /// A null value makes the Equals call throw, which the catch turns into a rejection.
        /// </summary>
        private string m_ValidationType;

        public string ValidationType
        {
            set { m_ValidationType = value; }
        }

        /// <summary>
        /// Implemented explicitly, so it is reached only through an IAgtCustomColumnValidation
        /// reference, as AgtVoyCustomColumn holds it; the ref input is never changed.
        /// </summary>
        bool IAgtCustomColumnValidation.Validate(ref string szInput)
        {
            bool bRetVal = false;
            try
            {
                TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "BrowserColumnValidate::IAgtCustomColumnValidation.Validate");
                if (m_ValidationType.Equals("File", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (File.Exists(szInput) && AgtVoyUtilities.ExtensionAllowed(Path.GetExtension(szInput), m_ValidExtensions))
                    {
                        bRetVal = true;
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
                else
                {
                    // Any ValidationType other than "File" lands here, so a folder such as run1.d
                    // needs ".d" in the list, or "*" in the first slot.
                    if (Directory.Exists(szInput) && AgtVoyUtilities.ExtensionAllowed(Path.GetExtension(szInput), m_ValidExtensions))
                    {
                        bRetVal = true;
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
                return bRetVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "BrowserColumnValidate::IAgtCustomColumnValidation.Validate", "Excepction:- " + ex.ToString());
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "BrowserColumnValidate::IAgtCustomColumnValidation.Validate");
            }
        }

        public void SetValidExtensions(ref string[] validExtns)
        {
            TraceMe.Entry(TraceMe.TraceGroup.SAMPLE_PANE, "BrowserColumnValidate::SetValidExtensions");
            try
            {
                // Keeps the caller's array itself; a null array makes every input fail the
                // extension check.
                m_ValidExtensions = validExtns;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceGroup.SAMPLE_PANE, "BrowserColumnValidate::SetValidExtensions", "Excepction:- " + ex.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceGroup.SAMPLE_PANE, "BrowserColumnValidate::SetValidExtensions");
            }
        }
    }
}
