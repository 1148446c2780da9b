using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinToolTip;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using SyvaTiaException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using SyvaTiaUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using ISyvaTiaErrorProvider = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.ITallalorVoyErrorProvider;
using Agilent.MassSpectrometry.Properties;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    /// <summary>
    /// Implements the interface ISyvaTiaErrorProvider.
    /// </summary>
    public class SyvaTiaErrorProvider : ISyvaTiaErrorProvider
    {
        #region Private data
        //Controls Collection object.
        private static Control ctrl;
        // Instance of ErrorProvider.
        private static ErrorProvider m_errorProvider;
        // Instance of change provider.
        private static ErrorProvider m_changeProvider;
        // Instance of warning provider.
        private static ErrorProvider m_warningProvider;
        //Instance of tooltip.
        private static UltraToolTipManager m_toolTip;
        // private variable to store the <see cref="ErrorSchemeType"/> value selected by user.
        private ErrorSchemeType m_errorScheme = ErrorSchemeType.IconScheme;
        #endregion Private Data

        #region Contructor
        /// <summary>
        /// Initializes a new instance of <see cref="SyvaTiaErrorProvider"/>.
        /// </summary>
        public SyvaTiaErrorProvider()
        {
            try
            {
                TraceMe.TR_SET_MODULE("SysHelp");
                TraceMe.Entry(TraceMe.Level1, "SyvaTiaErrorProvider::SyvaTiaErrorProvider");
                // Any failure while creating the providers is reported as a single generic user
                // message. The original exception is not kept as the inner exception.
                CreateErrorProviders();
            }
            catch
            {
                TraceMe.TracePrint(TraceMe.Level1, "", Resources.IDS_ERR_ERRORPROVIDER_INIT_FAILED);
                throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, Resources.IDS_ERR_ERRORPROVIDER_INIT_FAILED));
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level1, "SyvaTiaErrorProvider::SyvaTiaErrorProvider");
            }
        }
        #endregion Contructor

        #region Public Properties
        /// <summary>
        /// Sets the <see cref="ErrorSchemeType"/>.
        /// </summary>
        /// <value>
        /// <para> write only </para>
        /// <para> A value of type <see cref="ErrorSchemeType"/>.</para>
        /// </value>
        public ErrorSchemeType ErrorScheme
        {
            set
            {
                try
                {
                    TraceMe.Entry(TraceMe.Level3, "SyvaTiaErrorProvider::set_ErrorScheme");
                    // The scheme decides the display: IconScheme uses provider icons, and
                    // UpdateScheme changes the background colour. The tooltip is set under both.
                    m_errorScheme = value;

                }
                catch (Exception ex)
                {
                    TraceMe.TracePrint(TraceMe.Level3, "", ex.Message);
                }
                finally
                {
                    TraceMe.Exit(TraceMe.Level3, "SyvaTiaErrorProvider::set_ErrorScheme");

                }

            }
        }
        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// This method initializes various instances of error providers
        /// </summary>
        private void CreateErrorProviders()
        {
            try
            {
                TraceMe.Entry(TraceMe.Level3, "SyvaTiaErrorProvider::CreateErrorProviders");
                m_changeProvider = new ErrorProvider();
                m_errorProvider = new ErrorProvider();
                m_warningProvider = new ErrorProvider();
                m_toolTip = new UltraToolTipManager();

                // A newly constructed object is never null, so this condition always holds.
                if (m_toolTip != null)
                {
                    m_toolTip.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Standard;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Level3, "", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaErrorProvider::CreateErrorProviders");
            }
        }

        /// <summary>
        /// This method initializes the various icons of different error providers
        /// </summary>
        private void CreateIcons()
        {
            try
            {

                TraceMe.Entry(TraceMe.Level3, "SyvaTiaErrorProvider::CreateIcons");
                m_changeProvider.Icon = Resources.changeicon;
                m_warningProvider.Icon = Resources.warningicon;

                // With BlinkIfDifferentError, an icon blinks only when the message text changes,
                // not when the same error is set again.
                m_changeProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
                m_errorProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
                m_warningProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Level3, "", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaErrorProvider::CreateIcons");
            }
        }

        /// <summary>
        /// This method returns the error color
        /// </summary>
        /// <returns></returns>
        private Color GetErrorColor()
        {
            // This is a light red, used as the background in UpdateScheme for Error notifications
            // only.
            return Color.FromArgb(252, 192, 192);
        }

        /// <summary>
        /// This method returns the change color
        /// </summary>
        /// <returns></returns>
        private Color GetChangeColor()
        {
            return Color.AliceBlue;
        }

        /// <summary>
        /// This method returns the warning color
        /// </summary>
        /// <returns></returns>
        private Color GetWarningColor()
        {
            return Color.Yellow;
        }
        #endregion Private Methods

        /// <summary>
        /// Return the error message associated with the control and its child controls at the moment.
        /// </summary>
        /// <param name="control">Control for which error message is required.</param>
        /// <param name="notificationType"></param>
        /// <returns>Error Message</returns>
        public string GetError(NotificationType notificationType, Control control)
        {
            string strError = string.Empty;
            try
            {
                if (m_errorScheme == ErrorSchemeType.IconScheme)
                {
                    // In IconScheme a provider message is returned only if the control or one of
                    // its descendants has an error on m_errorProvider. Otherwise the result is
                    // empty for every notification type.
                    strError = CheckChildControlsForError(control);

                    if (!string.IsNullOrEmpty(strError))
                    {
                        if (notificationType == NotificationType.Change)
                        {
                            // The message read here belongs to the control itself and not to the
                            // descendant that triggered the check. For Change and Warning this can
                            // be an empty string.
                            strError = m_changeProvider.GetError(control);
                        }
                        else if (notificationType == NotificationType.Error)
                        {
                            strError = m_errorProvider.GetError(control);
                            if (strError.Length == 0)
                            {
                                // When the error sits only on a child, a fixed placeholder is
                                // returned so that callers still see a non-empty Error result.
                                strError = "Error State";
                            }
                        }
                        else if (notificationType == NotificationType.Warning)
                        {
                            strError = m_warningProvider.GetError(control);
                        }
                    }
                }
                else if (m_errorScheme == ErrorSchemeType.UpdateScheme && notificationType == NotificationType.Error)
                {
                    // In UpdateScheme only Error is reported, and its text is read from the
                    // tooltip. Change and Warning return an empty string.
                    UltraToolTipInfo toolTipInfo;
                    toolTipInfo = m_toolTip.GetUltraToolTip(control);
                    strError = toolTipInfo.ToolTipText;
                }
            }
            catch
            {
                throw;
            }
            return strError;
        }

        /// <summary>
        ///Gets all the controls with error starting from a specified control
        /// </summary>
        /// <param name="parentControl"></param>
        /// <returns>All the controls in provided control with errors</returns>
        public List<Control> GetControlsWithError(Control parentControl)
        {
            List<Control> lstControlsWithError = new List<Control>();
            try
            {
                UltraToolTipInfo toolTipInfo;
                if (m_errorScheme == ErrorSchemeType.IconScheme)
                {
                    // The parent is tested first and then each descendant, depth-first, so the
                    // list runs in pre-order. In IconScheme only errors on m_errorProvider count.
                    if (!string.IsNullOrEmpty(m_errorProvider.GetError(parentControl)))
                    {
                        lstControlsWithError.Add(parentControl);
                    }
                }
                else
                {
                    toolTipInfo = m_toolTip.GetUltraToolTip(parentControl);
                    if (!string.IsNullOrEmpty(toolTipInfo.ToolTipText))
                    {
                        lstControlsWithError.Add(parentControl);
                    }
                }


                System.Collections.IEnumerator myEnumerator = parentControl.Controls.GetEnumerator();
                myEnumerator.Reset();
                while (myEnumerator.MoveNext())
                {
                    ctrl = myEnumerator.Current as Control;
                    lstControlsWithError.AddRange(GetControlsWithError(ctrl));
                }
            }
            catch
            {

            }
            return lstControlsWithError;
        }

        /// <summary>
        /// Sets the position of error icon.
        /// </summary>
        /// <param name="control">Control for which the error icon position is to be set.</param>
        /// <param name="value">Position relative to the control for the error icon.</param>
        public void SetIconAlignment(Control control, ErrorIconAlignment value)
        {
            try
            {
                // Change, error and warning providers are all kept in step, so an icon keeps its
                // position whichever provider shows it.
                m_changeProvider.SetIconAlignment(control, value);
                m_errorProvider.SetIconAlignment(control, value);
                m_warningProvider.SetIconAlignment(control, value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the padding between error icon and the control.
        /// </summary>
        /// <param name="control">Control for which the padding is to be set.</param>
        /// <param name="padding">Pixel value by which the error icon and the control are to be padded.</param>
        public void SetIconPadding(Control control, int padding)
        {
            try
            {
                m_changeProvider.SetIconPadding(control, padding);
                m_errorProvider.SetIconPadding(control, padding);
                m_warningProvider.SetIconPadding(control, padding);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the error message displayed for a control.
        /// </summary>
        /// <param name="control">Control for which the error message is to removed.</param>
        public void ClearIcons(Control control)
        {
            try
            {
                if (control != null)
                {
                    // The exact type is compared, so a class derived from TabPage takes the
                    // generic branch below.
                    if (control.GetType() == typeof(TabPage))
                    {
                        // The tab page icon is cleared only when none of its descendants still
                        // carries an error. Its own provider entries and tooltip are left
                        // untouched.
                        ClearTabIcons(control);
                    }
                    else
                    {
                        if (m_errorScheme == ErrorSchemeType.UpdateScheme)
                        {
                            // This undoes SetBackColor. It resets to the Window colour rather than
                            // to the control's earlier colour.
                            control.BackColor = System.Drawing.SystemColors.Window;
                        }
                        m_errorProvider.SetError(control, string.Empty);
                        m_changeProvider.SetError(control, string.Empty);
                        m_warningProvider.SetError(control, string.Empty);
                        // An empty tooltip is assigned instead of removing it, so GetError in
                        // UpdateScheme then reads an empty string.
                        SetToolTip(control, string.Empty);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the error message icon to specified control.
        /// </summary>
        /// <param name="control">Control to which the error icon is to applied.</param>
        /// <param name="messageStr">Error message to be associated to the control.</param>
        /// <param name="notificationType"></param>
        public void SetErrorIcon(NotificationType notificationType, Control control, string messageStr)
        {
            try
            {
                // Clearing first means a new notification replaces the previous one, whatever type
                // that was.
                ClearIcons(control);

                if (m_errorScheme == ErrorSchemeType.UpdateScheme)
                {
                    SetBackColor(notificationType, control, messageStr);
                }
                else if (m_errorScheme == ErrorSchemeType.IconScheme)
                {
                    SetProvider(notificationType, control, messageStr);
                }

                // The tooltip is set after the clear under either scheme, so the message stays
                // visible on hover.
                SetToolTip(control, messageStr);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// set the tooltip for error message on particular control
        /// </summary>
        /// <param name="control"></param>
        /// <param name="toolTipText"></param>
        private void SetToolTip(Control control, string toolTipText)
        {
            try
            {
                TraceMe.Entry(TraceMe.Level3, "SyvaTiaErrorProvider::SetToolTip");

                UltraToolTipInfo toolTipInfo = new UltraToolTipInfo();

                toolTipInfo.ToolTipText = toolTipText;

                // Sets the tooltip text for control
                m_toolTip.SetUltraToolTip(control, toolTipInfo);
            }
            catch (Exception ex)
            {
                // Tooltip failures are only traced, so they never stop an error from being set or
                // cleared.
                TraceMe.TracePrint(TraceMe.Level3, "", "Exception:-" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaErrorProvider::SetToolTip");
            }
        }

        /// <summary>
        /// Clears the tab icons on current page depending on the child controls.
        /// </summary>
        /// <param name="currentTabPage"></param>
        private void ClearTabIcons(Control currentTabPage)
        {
            try
            {
                TraceMe.Entry(TraceMe.Level3, "SyvaTiaErrorProvider::ClearTabIcons");

                string strError = string.Empty;
                strError = CheckChildControlsForError(currentTabPage);
                if (string.IsNullOrEmpty(strError))
                {
                    UpdateTabIcons(currentTabPage, string.Empty);
                }
            }
            catch (Exception ex)
            {

                TraceMe.TracePrint(TraceMe.Level3, "", "Exception:-" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaErrorProvider::ClearTabIcons");
            }
        }

        /// <summary>
        /// Checks the control and all its child controls for an error.
        /// </summary>
        /// <param name="currentControl"></param>
        /// <returns>Error message for any control found.</returns>
        private static string CheckChildControlsForError(Control currentControl)
        {
            // The search is depth-first and returns the first non-empty m_errorProvider message.
            // It returns an empty string when neither the control nor any descendant has one.
            string strError = string.Empty;
            strError = m_errorProvider.GetError(currentControl);
            if (!string.IsNullOrEmpty(strError))
            {
                return strError;
            }
            else
            {
                // The children are read first: asking a provider for a control's error can add an icon window to
                // its parent's controls (Mono does), which must not be walked as it is added.
                System.Collections.IEnumerator myEnumerator = currentControl.Controls.Cast<Control>().ToArray().GetEnumerator();
                myEnumerator.Reset();
                while (myEnumerator.MoveNext())
                {
                    string strRetError = string.Empty;
                    ctrl = myEnumerator.Current as Control;
                    // A descendant's message takes priority over the message on the child itself.
                    if (ctrl.Controls.Count > 0)
                    {
                        strRetError = CheckChildControlsForError(ctrl);
                    }
                    if (string.IsNullOrEmpty(strRetError))
                    {
                        strError = m_errorProvider.GetError(ctrl);
                        if (!string.IsNullOrEmpty(strError))
                        {
                            return strError;
                        }
                    }
                    else
                    {
                        return strRetError;
                    }
                }
            }
            return strError;
        }

        /// <summary>
        /// Sets the back color on control.
        /// </summary>
        /// <param name="notificationType"></param>
        /// <param name="control"></param>
        /// <param name="messageStr"></param>
        private void SetBackColor(NotificationType notificationType, Control control, string messageStr)
        {
            try
            {
                TraceMe.Entry(TraceMe.Level3, "SyvaTiaErrorProvider::SetBackColor");
                if (notificationType == NotificationType.Error)
                {
                    // Change and Warning notifications do not alter the colour, and their messages
                    // appear only through the tooltip.
                    control.BackColor = GetErrorColor();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Level3, "", "Exception:-" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaErrorProvider::SetBackColor");
            }
        }

        /// <summary>
        /// Sets the <see cref="ErrorProvider"/> on the <paramref name="control"/>.
        /// </summary>
        /// <param name="notificationType"></param>
        /// <param name="control"></param>
        /// <param name="messageStr"></param>
        private void SetProvider(NotificationType notificationType, Control control, string messageStr)
        {
            try
            {
                TraceMe.Entry(TraceMe.Level3, "SyvaTiaErrorProvider::SetProvider");
                // Icons and blink styles are reassigned on every call. They are not set in the
                // constructor.
                CreateIcons();
                if (notificationType == NotificationType.Error)
                {
                    if (control.GetType() == typeof(TabPage))
                    {
                        // For a tab page the error is shown on the tab header through ImageKey,
                        // not through the ErrorProvider.
                        UpdateTabIcons(control, messageStr);
                    }
                    else
                    {
                        m_errorProvider.SetError(control, messageStr);
                    }
                }
                else if (notificationType == NotificationType.Change)
                {
                    m_changeProvider.SetError(control, messageStr);
                }
                else if (notificationType == NotificationType.Warning)
                {
                    m_warningProvider.SetError(control, messageStr);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Level3, "", "Exception:-" + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaErrorProvider::SetProvider");
            }
        }

        /// <summary>
        /// Sets or clears the tab header's error image and tooltip. An empty message clears both. A
        /// null message, or a control that is not a TabPage, throws and is rethrown.
        /// </summary>
        private void UpdateTabIcons(Control control, string messageStr)
        {
            try
            {
                TraceMe.Entry(TraceMe.Level3, "SyvaTiaErrorProvider::SetProvider");
                TabPage tabPage = control as TabPage;
                if (messageStr.Length > 0)
                {
                    // This shows an image only if the owning TabControl's ImageList holds an entry
                    // with this key.
                    tabPage.ImageKey = "Error_Icon";
                    tabPage.ToolTipText = messageStr;
                }
                else
                {
                    tabPage.ImageKey = string.Empty;
                    tabPage.ToolTipText = string.Empty;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.Level3, "", "Exception:-" + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.Level3, "SyvaTiaErrorProvider::SetProvider");
            }

        }
    }
}
