/*
 * Shows errors and user messages in a modal dialog with a collapsible details pane, or in a
 * standard message box when a message has no details. The static SyvaTiaDisplayErrorMessage
 * methods create a fresh dialog for each call. ShowException sends a TallalorVoyException either
 * to the unhandled-exception view or to one display per user message, depending on its error code,
 * and sends any other exception to the unhandled view. InitializeSizes, SetMsgTextSize and the
 * Details button handler share the window size fields: InitializeSizes resets the expanded and
 * collapsed sizes, SetMsgTextSize grows or shrinks both to fit the message, and the button
 * switches between them. Most methods trace entry and exit and log exceptions before rethrowing,
 * but the two button handlers swallow them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using SyvaTiaException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using ISyvaTiaUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.ITallalorVoyUserMessage;
using SyvaTiaUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;



namespace Agilent.MassSpectrometry.LCMSAcquisition.BravaTro
{
    /// <summary>
    /// Main widow class, displays messages errors,and exceptions.
    /// </summary>
    public class SyvaTiaErrorDialog : Form
    {
        /// <summary>
        /// Message text string character window width in characters
        /// </summary>
        private const int m_MsgTextCharCount = 80;

        /// <summary>
        /// Default height of message line
        /// </summary>
        private const int m_MsgTextLineHeight = 16;

        /// <summary>
        /// Module name passed to TraceMe.TR_SET_MODULE at the start of Initialize, so trace output
        /// from this dialog is grouped under it.
        /// </summary>
        private const string TRACEKEY = "ExceptionHandler";

        /// <summary>
        /// Error code of an exception that wraps an unhandled exception
        /// </summary>
        private const int UnhandledExceptionErrorCode = -2147217503;

        #region private data vars

        /// <summary>
        /// Form size with the details pane shown. InitializeSizes resets it to m_OriFixedFormSize,
        /// and SetMsgTextSize then moves its height by however much the message box grows or
        /// shrinks.
        /// </summary>
        private System.Drawing.Size m_OriginalSize;
        /// <summary>
        /// Form size with the details pane hidden, always kept as m_OriginalSize less the height of
        /// panel3.
        /// </summary>
        private System.Drawing.Size m_NewSize;
        /// <summary>
        /// Height of the message box that SetMsgTextSize measures against. It is reset from
        /// m_OriFixedMsgSize on each InitializeSizes call.
        /// </summary>
        private System.Drawing.Size m_OriMsgTextSize;
        /// <summary>
        /// Fixed form size baseline, set once in Initialize, from which every later sizing starts
        /// over.
        /// </summary>
        private System.Drawing.Size m_OriFixedFormSize;
        /// <summary>
        /// Fixed message box size baseline, equal to the designer size of m_MsgText (426 x 90).
        /// </summary>
        private System.Drawing.Size m_OriFixedMsgSize;
 
        #endregion private data vars

        /// <summary>
        /// Constructor
        /// </summary>
        public SyvaTiaErrorDialog()
        {
            // Each public entry point traces entry and exit under a method label and rethrows
            // after logging, so callers still see the failure.
            const string method = "SyvaTiaErrorDialog.ctor";
            TraceMe.Entry(TraceMe.TR_FLOW, method);

            try
            {
                // Builds the controls and sets the collapsed layout. Both constructors depend on
                // it running first.
                Initialize();

            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SyvaTiaErrorDialog(string AppTitle)
        {
            const string method = "SyvaTiaErrorDialog.ctro(title)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                Initialize();
                // A null or empty title leaves the empty caption that Initialize set.
                if (!string.IsNullOrEmpty(AppTitle))
                {
                    this.Text = AppTitle;
                }

            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }

        private void Initialize()
        {
            try
            {
                // The trace module must be set before the first TraceMe.Entry call so that this
                // entry is filed under it.
                TraceMe.TR_SET_MODULE(TRACEKEY);
                TraceMe.Entry(TraceMe.TR_FLOW, "SyvaTiaErrorDialog::SyvaTiaErrorDialog()");
                // Designer code must run before anything below touches panel3, m_DetailsBtn,
                // m_CopyBtn or m_OkBtn.
                InitializeComponent();
                // Clears the designer caption so no caption shows until a title is given.
                this.Text = string.Empty;
                // Fixed baselines that InitializeSizes copies back into the working sizes. Because
                // of them, a dialog reused for a second message does not inherit sizes grown by
                // the first.
                m_OriFixedFormSize = new Size(501, 348);
                m_OriFixedMsgSize = new Size(426, 90);
                // Starts collapsed: the details pane is hidden and the form takes the smaller
                // size.
                InitializeSizes();
                // A down arrow marks the details pane as collapsed. m_DetailsBtn_Click swaps it
                // for an up arrow when the pane opens.
                m_DetailsBtn.Image = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.Properties.Resources.downarrow;

                // The tooltip gives the copy button its text from the resources.
                ToolTip tip = new ToolTip();
                tip.SetToolTip(m_CopyBtn,Resources.IDS_COPYTOCLIPBOARD);

                this.Refresh();
                // Puts focus on OK so Enter closes the dialog straight away.
                m_OkBtn.Focus();

            }
            catch (Exception exc)
            {
                TraceMe.TracePrint(TraceMe.TR_FLOW, "", "Exception:-" + exc.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, "SyvaTiaErrorDialog::SyvaTiaErrorDialog()");
            }
        }

        /// <summary>
        /// Must run before SetMsgTextSize, which changes m_OriginalSize by a difference rather than
        /// setting it outright. Without this reset, showing several messages in one dialog would
        /// add up the growth each time.
        /// </summary>
        private void InitializeSizes()
        {
            const string method = "SyvaTiaErrorDialog.InitializeSizes";
            TraceMe.Entry(TraceMe.TR_METHOD, method);
            try
            {
                //  Save original height
                //  Save original size
                //  Save details control size
                panel3.Visible = false;
                m_OriginalSize.Height = m_OriFixedFormSize.Height;
                m_OriginalSize.Width = m_OriFixedFormSize.Width;
                m_OriMsgTextSize.Height = m_OriFixedMsgSize.Height;
                m_OriMsgTextSize.Width = m_OriFixedMsgSize.Width;
                // Collapsed height is the expanded height less the details pane. For example, 348
                // minus the height of panel3.
                m_NewSize = new Size(m_OriginalSize.Width, m_OriginalSize.Height - panel3.Height);
                //  Set new size
                Size = m_NewSize;
                // Only the minimum is set here. SetMsgTextSize sets both minimum and maximum once
                // the message length is known.
                this.MinimumSize = Size;
                this.Refresh();
            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_METHOD, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_METHOD, method);
            }
        }

        /// <summary>
        /// Gives the message box a height of (length / 80 + 2) lines of 16 pixels, with integer
        /// division, and moves both form sizes by the change from the 90-pixel baseline. For
        /// example, 200 characters gives (2 + 2) * 16 = 64, which is 26 less than 90, so the
        /// expanded height drops from 348 to 322. 500 characters gives (6 + 2) * 16 = 128, so it
        /// rises by 38 to 386. Line breaks in the message do not add lines to this count.
        /// </summary>
        private void SetMsgTextSize(string message)
        {
            const string method = "SyvaTiaErrorDialog.SetMsgTextSize";
            TraceMe.Entry(TraceMe.TR_METHOD, method);

            try
            {
                //  Calcuate the new height of the message control
                m_MsgText.Height = ((message.Length / m_MsgTextCharCount) + 2) * m_MsgTextLineHeight;
                // Both branches add the same signed difference. They are split only to keep the
                // subtraction positive.
                if (m_MsgText.Height > m_OriMsgTextSize.Height)
                {
                    //  Increase the size of the original window
                    m_OriginalSize.Height += (m_MsgText.Height - m_OriMsgTextSize.Height);
                    //  Increase the new (Details not visible) size
                    m_NewSize.Height = m_OriginalSize.Height - panel3.Height;
                }
                else
                {
                    //  Decrease the size of the original window
                    m_OriginalSize.Height -= (m_OriMsgTextSize.Height - m_MsgText.Height);
                    //  Decrease the new (Details not visible) size
                    m_NewSize.Height = m_OriginalSize.Height - panel3.Height;
                }
                //  Set the size the (Details not visible) size
                Size = m_NewSize;
                // Equal minimum and maximum fix the window at the collapsed size until the Details
                // button changes both.
                this.MinimumSize = m_NewSize;
                this.MaximumSize = m_NewSize;
                this.Refresh();

            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_METHOD, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_METHOD, method);
            }
        }

        /// <summary>
        /// Shows an exception that has no user messages to display. The details pane gets the full
        /// inner-exception chain, and the main text is the formatted resource with the product
        /// name, a blank line, then the exception's own message. The call blocks in ShowDialog
        /// until the user closes the dialog.
        /// </summary>
        private DialogResult DisplayUnhandledException(IWin32Window owner, string title, Exception exception)
        {
            const string method = "SyvaTiaErrorDialog.DisplayUnhandledException";
            TraceMe.Entry(TraceMe.TR_METHOD, method);

            DialogResult res = DialogResult.OK;

            try
            {
                // Resets sizes before SetMsgTextSize adjusts them for the new text.
                InitializeSizes();
                this.Text = title;
                m_PictureBox.BackgroundImage = SystemIcons.Error.ToBitmap();
                string detailLines;
                // CreateDetails also shows or hides the Details and Copy buttons, depending on
                // whether any detail text came out.
                detailLines = CreateDetails(exception);
                m_DetailsText.Text = detailLines;

                string appName = string.Format(Resources.IDS_EXCEPTIONMSG, Application.ProductName);
                appName = appName + "\r\n\r\n" + exception.Message;
                m_MsgText.Text = appName;
                // Sizing uses the full text, including the product name line and the blank line,
                // so the estimate covers everything shown.
                SetMsgTextSize(appName);

                //	Show window and wait
                res = ShowDialog(owner);
            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_METHOD, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_METHOD, method);
            }

            return res;
        }

        /// <summary>
        /// Picks right-to-left message box options. It reads the owner's RightToLeft setting when
        /// the owner is a Control, and otherwise falls back to the current UI culture. A
        /// WindowWrapper is not a Control, so owners built from a raw handle always go by culture.
        /// </summary>
        private static MessageBoxOptions GetMessageBoxOptions(IWin32Window parent)
        {
            const string method = "SyvaTiaErrorDialog.GetMessageBoxOptions";
            TraceMe.Entry(TraceMe.TR_METHOD, method);

            // Zero means no options, which gives left-to-right layout.
            MessageBoxOptions options = 0;

            try
            {
                bool bRightToLeft = false;

                Control parent2 = parent as Control;
                if (parent2 != null)
                {
                    if (parent2.RightToLeft == RightToLeft.Yes)
                        bRightToLeft = true;
                }
                else
                {
                    bRightToLeft = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
                }

                if (bRightToLeft)
                    options |= MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;

            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_METHOD, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_METHOD, method);
            }
            return options;
        }

        /// <summary>
        /// Walks the exception and each InnerException in turn. For each one it appends the message
        /// label and the message, then a new line, the stack trace label and the stack trace with
        /// leading and trailing CR and LF removed. A null exception gives null and hides both
        /// buttons. Any non-null exception gives a non-null string, because each pass appends at
        /// least the label resources, so both buttons become visible.
        /// </summary>
        public string CreateDetails(Exception exce)
        {
            const string method = "SyvaTiaErrorDialog.CreateDetails";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                //build details
                string details = null;
                Exception inner = exce;
                // Trimming stops blank lines at the ends of one stack trace from running into the
                // next label.
                char[] charsToTrim = { '\r', '\n' };

                while (inner != null)
                {
                    details += Resources.Message;
                    if (inner.Message != null || inner.Message == string.Empty)
                    {
                        details += inner.Message;
                    }
                    details += Environment.NewLine + Resources.Stack_Trace;
                    if (inner.StackTrace != null || inner.StackTrace == string.Empty)
                    {
                        details += inner.StackTrace.Trim(charsToTrim);
                    }
                    // Moves to the next exception inward. The loop ends at the innermost
                    // exception, whose InnerException is null.
                    inner = inner.InnerException;
                }
                if (details != null)
                {
                    m_DetailsBtn.Visible = true;
                    m_CopyBtn.Visible = true;
                }
                else
                {
                    m_DetailsBtn.Visible = false;
                    m_CopyBtn.Visible = false;
                }

                return details;
            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }

        /// <summary>
        /// Uses the process's main window as owner and the product name as title. The handle may be
        /// zero when the process has no main window.
        /// </summary>
        public void ShowException(Exception exception)
        {
            const string method = "SyvaTiaErrorDialog.ShowException(ex)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                IntPtr mainWindow = Process.GetCurrentProcess().MainWindowHandle;
                ShowException(new WindowWrapper(mainWindow), Application.ProductName, exception);
            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }

        /// <summary>
        /// Uses the same owner and title defaults as ShowException(Exception).
        /// </summary>
        public void ShowMessage(ISyvaTiaUserMessage message)
        {
            const string method = "SyvaTiaErrorDialog.ShowMessage(msg)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                IntPtr mainWindow = Process.GetCurrentProcess().MainWindowHandle;
                ShowMessage(new WindowWrapper(mainWindow), Application.ProductName, message);

            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }

        /// <summary>
        /// Shows a message in the custom dialog when it has non-empty details, otherwise in a
        /// standard message box. Returns the result of whichever was shown. A null message raises a
        /// TallalorVoyException built from a resource string, which is traced and rethrown like any
        /// other failure.
        /// </summary>
        internal DialogResult ShowMessage(IWin32Window owner, string title, ISyvaTiaUserMessage message)
        {
            DialogResult dr = DialogResult.OK;

            const string method = "SyvaTiaErrorDialog.ShowMessage(owner, title, message)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                if (message == null)
                    throw new SyvaTiaException(new SyvaTiaUserMessage(UserMessageType.Error, Resources.Empty_User_Message));

                // Only messages with details need the expandable dialog. Plain messages go to the
                // standard box in the else branch.
                if (message.Details != null && message.Details != String.Empty)
                {
                    m_DetailsBtn.Visible = true;
                    m_DetailsText.Text = message.Details;
                    // Resets sizes after the details text is set but before SetMsgTextSize, so
                    // that sizing starts from the fixed baselines.
                    InitializeSizes();
                    this.Text = title;

                    Bitmap image;
                    switch (message.UserMessageType)
                    {
                        case UserMessageType.Error:
                            image = SystemIcons.Error.ToBitmap();
                            break;
                        case UserMessageType.Warning:
                            image = SystemIcons.Warning.ToBitmap();
                            break;
                        // Any type other than Error or Warning shows the information icon here.
                        // The message box branch below shows no icon for types outside the three
                        // it checks.
                        default:
                            image = SystemIcons.Information.ToBitmap();
                            break;
                    }
                    m_PictureBox.BackgroundImage = image;

                    string details = message.Message;
                    // Sizes from the message text alone. The details go in the collapsible pane
                    // and do not affect this height.
                    SetMsgTextSize(details);
                    m_MsgText.Text = message.Message;
                    m_CopyBtn.Visible = true;
                    dr = ShowDialog(owner);

                }
                else
                {
                    // Right-to-left options come from the owner or the UI culture, as described at
                    // GetMessageBoxOptions.
                    MessageBoxOptions options = GetMessageBoxOptions(owner);
                    MessageBoxIcon icon = MessageBoxIcon.None;
                    if (message.UserMessageType == UserMessageType.Error)
                        icon = MessageBoxIcon.Error;
                    else if (message.UserMessageType == UserMessageType.Warning)
                        icon = MessageBoxIcon.Warning;
                    else if (message.UserMessageType == UserMessageType.Information)
                        icon = MessageBoxIcon.Information;
                    // An owner without a window (a process with no main window) is the same as none.
                    dr = MessageBox.Show(owner != null && owner.Handle != IntPtr.Zero ? owner : null, message.Message, title, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, options);
                }
            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }

            return dr;
        }

        /// <summary>
        /// Chooses how to show an exception. A TallalorVoyException whose ErrorCode equals
        /// UnhandledExceptionErrorCode, and any exception of another type, goes to the unhandled
        /// view. Any other TallalorVoyException shows each of its user messages in turn with the
        /// same owner and title. The returned result is from the last message shown, or OK if there
        /// were none.
        /// </summary>
        internal DialogResult ShowException(IWin32Window owner, string title, Exception exception)
        {
            DialogResult dr = DialogResult.OK;

            const string method = "SyvaTiaErrorDialog.ShowException(owner, title, exception)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                SyvaTiaException syvaTiaException = exception as SyvaTiaException;
                if (syvaTiaException != null)
                {
                    if (syvaTiaException.ErrorCode == UnhandledExceptionErrorCode)
                    {
                        dr = DisplayUnhandledException(owner, title, exception);
                    }
                    else
                    {
                        // Each message blocks until it is closed, so the user sees them one after
                        // another. All of them reuse this one dialog instance, which is why
                        // ShowMessage calls InitializeSizes for each one.
                        foreach (ISyvaTiaUserMessage message in syvaTiaException.UserMessages)
                        {
                            dr = ShowMessage(owner, title, message);
                        }
                    }
                }
                else
                {
                    dr = DisplayUnhandledException(owner, title, exception);
                }
            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, subException);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
            return dr;
        }

        /// <summary>
        /// Toggles the details pane. Opening it sets the minimum, maximum and actual size to
        /// m_OriginalSize. Closing it sets all three to m_NewSize. The minimum and maximum change
        /// together so the window stays a fixed size in either state. Exceptions are traced but not
        /// rethrown, so a failure here does not escape the click event.
        /// </summary>
        private void m_DetailsBtn_Click(object sender, EventArgs e)
        {
            const string method = "SyvaTiaErrorDialog.m_DetailsBtn_Click";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                Bitmap upArrow = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.Properties.Resources.uparrow;
                Bitmap downArrow = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.Properties.Resources.downarrow;
                if (!panel3.Visible)
                {
                    panel3.Visible = true;
                    // Minimum and maximum are widened before Size is set, so the new size falls
                    // within the allowed range.
                    this.MinimumSize = new Size(m_OriginalSize.Width, m_OriginalSize.Height);
                    this.MaximumSize = new Size(m_OriginalSize.Width, m_OriginalSize.Height);
                    this.Size = new Size(m_OriginalSize.Width, m_OriginalSize.Height);
                    m_DetailsBtn.Image = upArrow;
                }
                else
                {
                    panel3.Visible = false;
                    this.MinimumSize = new Size(m_NewSize.Width, m_NewSize.Height);
                    this.MaximumSize = new Size(m_NewSize.Width, m_NewSize.Height);
                    this.Size = new Size(m_NewSize.Width, m_NewSize.Height);
                    m_DetailsBtn.Image = downArrow;
                }
                this.Refresh();
            }
            catch (Exception subException)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, subException);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }

        /// <summary>
        /// Copies the details pane text to the clipboard. Clipboard failures are traced and
        /// swallowed so the dialog stays open.
        /// </summary>
        private void m_CopyBtn_Click(object sender, EventArgs e)
        {
            const string method = "SyvaTiaErrorDialog.m_CopyBtn_Click";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                Clipboard.SetDataObject(m_DetailsText.Text);
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, exc);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }

        #region SyvaTiaErrorDialog Cleanup

        /// <summary>
        /// Releases the designer component container, if one exists, before the base form disposes
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion SyvaTiaErrorDialog Cleanup

        #region from the .designer

        /// <summary>
        /// Designer container for non-control components. It is never assigned in the shown
        /// InitializeComponent, so Dispose finds it null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// panel1 holds the icon and message text, panel2 the three buttons, and panel3 the details
        /// text that Details shows and hides. panel1 and panel2 dock to the top and panel3 fills
        /// the rest of the form.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox m_MsgText;
        private System.Windows.Forms.PictureBox m_PictureBox;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button m_CopyBtn;
        private System.Windows.Forms.Button m_DetailsBtn;
        private System.Windows.Forms.Button m_OkBtn;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox m_DetailsText;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_MsgText = new System.Windows.Forms.RichTextBox();
            this.m_PictureBox = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_CopyBtn = new System.Windows.Forms.Button();
            this.m_DetailsBtn = new System.Windows.Forms.Button();
            this.m_OkBtn = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.m_DetailsText = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.m_MsgText);
            this.panel1.Controls.Add(this.m_PictureBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(495, 105);
            this.panel1.TabIndex = 8;
            // 
            // m_MsgText
            // 
            this.m_MsgText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_MsgText.Location = new System.Drawing.Point(57, 12);
            this.m_MsgText.Name = "m_MsgText";
            this.m_MsgText.ReadOnly = true;
            this.m_MsgText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.m_MsgText.Size = new System.Drawing.Size(426, 90);
            this.m_MsgText.TabIndex = 7;
            this.m_MsgText.TabStop = false;
            this.m_MsgText.Text = "";
            // 
            // m_PictureBox
            // 
            this.m_PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_PictureBox.Location = new System.Drawing.Point(10, 12);
            this.m_PictureBox.Name = "m_PictureBox";
            this.m_PictureBox.Size = new System.Drawing.Size(32, 32);
            this.m_PictureBox.TabIndex = 4;
            this.m_PictureBox.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_CopyBtn);
            this.panel2.Controls.Add(this.m_DetailsBtn);
            this.panel2.Controls.Add(this.m_OkBtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 105);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(495, 42);
            this.panel2.TabIndex = 13;
            // 
            // m_CopyBtn
            // 
            this.m_CopyBtn.Location = new System.Drawing.Point(211, 6);
            this.m_CopyBtn.Name = "m_CopyBtn";
            this.m_CopyBtn.Size = new System.Drawing.Size(m_MsgTextCharCount, 25);
            this.m_CopyBtn.TabIndex = 4;
            this.m_CopyBtn.Text = "Copy Details";
            this.m_CopyBtn.Visible = false;
            this.m_CopyBtn.Click += new EventHandler(m_CopyBtn_Click);
            // 
            // m_DetailsBtn
            // 
            this.m_DetailsBtn.Location = new System.Drawing.Point(307, 6);
            this.m_DetailsBtn.Name = "m_DetailsBtn";
            this.m_DetailsBtn.Size = new System.Drawing.Size(m_MsgTextCharCount, 25);
            this.m_DetailsBtn.TabIndex = 3;
            this.m_DetailsBtn.Text = "&Details";
            this.m_DetailsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_DetailsBtn.Click += new System.EventHandler(this.m_DetailsBtn_Click);
            // 
            // m_OkBtn
            // 
            this.m_OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OkBtn.Location = new System.Drawing.Point(403, 6);
            this.m_OkBtn.Name = "m_OkBtn";
            this.m_OkBtn.Size = new System.Drawing.Size(m_MsgTextCharCount, 25);
            this.m_OkBtn.TabIndex = 0;
            this.m_OkBtn.Text = "&OK";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.m_DetailsText);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 147);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(10);
            this.panel3.Size = new System.Drawing.Size(495, 169);
            this.panel3.TabIndex = 14;
            // 
            // m_DetailsText
            // 
            this.m_DetailsText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DetailsText.Location = new System.Drawing.Point(10, 10);
            this.m_DetailsText.Multiline = true;
            this.m_DetailsText.Name = "m_DetailsText";
            this.m_DetailsText.ReadOnly = true;
            this.m_DetailsText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_DetailsText.Size = new System.Drawing.Size(475, 149);
            this.m_DetailsText.TabIndex = 5;
            // 
            // SyvaTiaErrorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(495, 316);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyvaTiaErrorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SyvaTiaErrorDialog";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    /// <summary>
    /// Displays the SyvaTiaErrorDialog dialog window
    /// </summary>
    public class SyvaTiaDisplayErrorMessage
    {
        /// <summary>
        /// Display the SyvaTiaErrorDialog dialog window with a ISyvaTiaUserMessage
        /// </summary>
        /// <param name="message"></param>
        public static void Show(ISyvaTiaUserMessage message)
        {
            // Creates a new dialog for each call, so no size or text state carries over from an
            // earlier display.
            const string method = "SyvaTiaDisplayErrorMessage.Show(message)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                SyvaTiaErrorDialog errorDialog = new SyvaTiaErrorDialog();
                errorDialog.ShowMessage(message);
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }

        }

        /// <summary>
        /// Display the SyvaTiaErrorDialog dialog window with an exception object
        /// </summary>
        /// <param name="exception"></param>
        public static void Show(Exception exception)
        {
            const string method = "SyvaTiaDisplayErrorMessage.Show(exception)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                SyvaTiaErrorDialog errorDialog = new SyvaTiaErrorDialog();
                errorDialog.ShowException(exception);
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }

        }

        /// <summary>
        /// Returns a new TallalorVoyException with a single user message: the given text, a
        /// separator, then the original message. For a TallalorVoyException, only the first user
        /// message is used, and its type is kept, along with its details when they are non-empty.
        /// Any other exception becomes an Error message, with details from GetDetails covering its
        /// inner-exception chain.
        /// </summary>
        public static SyvaTiaException AppendMessage(Exception exception, string message)
        {
            const string method = "SyvaTiaDisplayErrorMessage.AppendMessage";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                // Previous message(s) plus new message
                string combinedMessage = message + "+\r\n";
                // The cast decides between the two branches. A null exception also takes the else
                // branch, where reading its Message fails.
                SyvaTiaException errorException = exception as SyvaTiaException;
                ISyvaTiaUserMessage userMessage = null;
                if (errorException != null)
                {
                    // Retrieve the actual message from the exception
                    ISyvaTiaUserMessage missingUserMessage = errorException.UserMessages[0];
                    combinedMessage += missingUserMessage.Message;
                    userMessage = new SyvaTiaUserMessage(missingUserMessage.UserMessageType,
                                                        combinedMessage);
                    if (!string.IsNullOrEmpty(missingUserMessage.Details))
                    {
                        userMessage.Details = missingUserMessage.Details;
                    }
                }
                else
                {
                    combinedMessage += exception.Message;
                    userMessage = new SyvaTiaUserMessage(UserMessageType.Error, combinedMessage);
                    userMessage.Details = GetDetails(exception);
                }

                SyvaTiaException newMessage = new SyvaTiaException(userMessage);
                return newMessage;
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }

        }

        public static string GetDetails(Exception ex)
        {

            const string method = "SyvaTiaDisplayErrorMessage.GetDetails";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                // A throwaway dialog is built only because CreateDetails is an instance method
                // that also sets button visibility. Only the returned string is used here.
                SyvaTiaErrorDialog handler = new SyvaTiaErrorDialog();
                string details = handler.CreateDetails(ex);
                handler = null;
                return details;
            }
            catch
            {
                // The bare catch has no exception variable, so this logs the input exception
                // rather than the one thrown.
                TraceMe.TraceException(TraceMe.TR_FLOW, method, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }

        }
        /// <summary>
        /// Display a exception message
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="title"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static DialogResult Show(IWin32Window owner, string title, Exception exception)
        {
            const string method = "SyvaTiaDisplayErrorMessage.Show(owner, title, exception)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                // Unlike the single-argument Show overloads, this one uses the caller's owner and
                // title and returns the dialog result.
                SyvaTiaErrorDialog errorDialog = new SyvaTiaErrorDialog();
                return errorDialog.ShowException(owner, title, exception);
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }
        /// <summary>
        /// Display a message
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="title"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static DialogResult Show(IWin32Window owner, string title, ISyvaTiaUserMessage message)
        {
            const string method = "SyvaTiaDisplayErrorMessage.Show(owner, title, message)";
            TraceMe.Entry(TraceMe.TR_FLOW, method);
            try
            {
                SyvaTiaErrorDialog errorDialog = new SyvaTiaErrorDialog();
                return errorDialog.ShowMessage(owner, title, message);
            }
            catch (Exception exc)
            {
                TraceMe.TraceException(TraceMe.TR_FLOW, method, exc);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FLOW, method);
            }
        }

    }
    /// <summary>
    /// Wraps a raw window handle as an IWin32Window so it can be passed as the owner to ShowDialog
    /// and MessageBox.Show. It is not a Control, so GetMessageBoxOptions cannot read a RightToLeft
    /// setting from it.
    /// </summary>
    internal class WindowWrapper : IWin32Window
    {
        private IntPtr _hWnd;

        public WindowWrapper(IntPtr handle)
        {
            // The handle is stored as given, even zero. ShowMessage's message box branch treats a
            // zero handle as having no owner.
            _hWnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hWnd; }
        }
    }
}
