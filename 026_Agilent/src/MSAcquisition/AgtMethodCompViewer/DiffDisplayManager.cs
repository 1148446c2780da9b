using System;
using System.Windows.Forms;
using System.Drawing;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.AgtMethodCompViewer
{
    /// <summary>
    /// This class contains logic to control the text display
    /// </summary>
    class DiffDisplayManager
    {
        private RichTextBox m_txtCompDisplay;
        private Font m_TitleFont;
        private Font m_BodyFont;
        private Font m_HeaderFont;

        /// <summary>
        /// The box is shared with the caller, and every Append method writes to its end. Set the
        /// fonts before appending, because each method applies its font field as it stands.
        /// </summary>
        internal DiffDisplayManager(RichTextBox txtCompDisplay)
        {
            m_txtCompDisplay = txtCompDisplay;
        }

        public Font TitleFont
        {
            get { return m_TitleFont; }
            set { m_TitleFont = value; }
        }

        public Font BodyFont
        {
            get { return m_BodyFont; }
            set { m_BodyFont = value; }
        }

        public Font HeaderFont
        {
            get { return m_HeaderFont; }
            set { m_HeaderFont = value; }
        }

        /// <summary>
        /// Writes a title in the title font, then a dashed underline on the next line. Any earlier
        /// content is separated from it by a blank line.
        /// </summary>
        internal void AppendTitle(string titleText)
        {
            const string ksFuncName = "DiffDisplayManager::AppendTitle";

            try
            {
                TraceMe.Entry((int)TRACE_LEVEL.TRACE_1, ksFuncName);

                // issue blank line if appending to a previously filled text box
                if (m_txtCompDisplay.Text.Length > 0)
                {
                    // Two newlines are needed here: the first ends the previous line and the
                    // second leaves a blank one.
                    m_txtCompDisplay.AppendText(Environment.NewLine);
                    m_txtCompDisplay.AppendText(Environment.NewLine);
                }

                // get the end of the previous value so the selection range will only be
                // the newly appended values
                int startPosition = m_txtCompDisplay.Text.Length;

                // add the appended text
                m_txtCompDisplay.AppendText(titleText);

                // select the contents added to the text box
                m_txtCompDisplay.Select(startPosition, m_txtCompDisplay.Text.Length);
                // Select is given Text.Length as a length, which runs past the end, so the
                // selection reaches the end of the box. That covers exactly the text just
                // appended.
                m_txtCompDisplay.SelectionFont = m_TitleFont;
                m_txtCompDisplay.SelectionAlignment = HorizontalAlignment.Left;

                // put an underline on the content that was added to the display.
                m_txtCompDisplay.AppendText(Environment.NewLine);
                // This is appended after the font is set, so it is not part of the title selection
                // made above.
                m_txtCompDisplay.AppendText("-----------------------------------------------------");                

                // use this to clear the selected text;
                m_txtCompDisplay.Select(0, 0);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)TRACE_LEVEL.TRACE_1, ksFuncName, "Error: " + ex.Message);
                // A bare throw keeps the original stack trace after the error is traced.
                throw;
            }
            finally
            {
                // Runs on success and on error, so every traced Entry has a matching Exit.
                TraceMe.Exit((int)TRACE_LEVEL.TRACE_1, ksFuncName);
            }
        }

        /// <summary>
        /// Writes a header in the header font and ends it with a newline. Unlike the title and body
        /// methods, it adds no separator before the header.
        /// </summary>
        internal void AppendHeader(string headerText)
        {
            const string ksFuncName = "DiffDisplayManager::AppendHeader";

            try
            {
                TraceMe.Entry((int)TRACE_LEVEL.TRACE_1, ksFuncName);

                // get the end of the previous value so the selection range will only be
                // the newly appended values
                int startPosition = m_txtCompDisplay.Text.Length;

                // This will handle text containing "\n" within the text string.
                // Added for the CE string formatting
                string[] textItemCollection = headerText.Split(new string[] { @"\n" }, StringSplitOptions.RemoveEmptyEntries);

                // add the text, handling the "\n" if found (only for CE at this point)
                int count = 0;
                // The split is on the two-character marker backslash-n, not on a real newline.
                // With RemoveEmptyEntries, adjacent markers collapse, and an empty header appends
                // only the final newline.
                foreach (string textItem in textItemCollection)
                {
                    m_txtCompDisplay.AppendText(textItem);
                    count++;
                    // Only pieces before the last get a line break, so the header never ends in
                    // trailing tabs.
                    if (count < textItemCollection.GetLength(0)) // if more items to come
                    {
                        // we need a newline and some tabs to alighn the text value;
                        m_txtCompDisplay.AppendText(Environment.NewLine);
                        // The three tabs indent continuation lines under the value. For example,
                        // "A\nB" with a literal marker becomes "A", a newline, three tabs, then
                        // "B".
                        m_txtCompDisplay.AppendText("\t");
                        m_txtCompDisplay.AppendText("\t");
                        m_txtCompDisplay.AppendText("\t");
                    }
                }

                // select the contents added to the text box
                m_txtCompDisplay.Select(startPosition, m_txtCompDisplay.Text.Length);
                // The closing newline is appended after this font is set, so it falls outside the
                // header selection.
                m_txtCompDisplay.SelectionFont = m_HeaderFont;

                // add a newline to end the header display
                m_txtCompDisplay.AppendText(Environment.NewLine);

                // use this to clear the selected text;
                m_txtCompDisplay.Select(0, 0);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)TRACE_LEVEL.TRACE_1, ksFuncName, "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TRACE_LEVEL.TRACE_1, ksFuncName);
            }
        }

        /// <summary>
        /// Writes body text in the body font. Earlier content gets one newline before it, so body
        /// lines are not separated by blank lines.
        /// </summary>
        internal void AppendBodyText(string bodyText)
        {
            const string ksFuncName = "DiffDisplayManager::AppendBodyText";

            try
            {
                TraceMe.Entry((int)TRACE_LEVEL.TRACE_1, ksFuncName);

                // issue blank line if appending to a previously filled text box
                if (m_txtCompDisplay.Text.Length > 0)
                {
                    m_txtCompDisplay.AppendText(Environment.NewLine);
                }

                // get the end of the previous value so the selection range will only be
                // the newly appended values
                int startPosition = m_txtCompDisplay.Text.Length;

                // This will handle text containing "\n" within the text string.
                // Added for the CE string formatting, since the desired formatting for multiple CE
                //  masses per row is unsuitable for the bulleted list formating
                string[] textItemCollection = bodyText.Split(new string[] { @"\n" }, StringSplitOptions.RemoveEmptyEntries);
                
                // add the text, handling the embedded "\n" if found (mostly only for CE at this point)
                foreach (string textItem in textItemCollection)
                {
                    m_txtCompDisplay.AppendText(textItem);
                    // When the text has more than one piece, every piece, including the last, ends
                    // with a newline. A single piece gets none. For example, "A\nB" gives "A",
                    // newline, "B", newline, while "A" gives just "A".
                    if (textItemCollection.GetLength(0) > 1)
                        m_txtCompDisplay.AppendText(Environment.NewLine);
                }

                // select the contents added to the text box
                m_txtCompDisplay.Select(startPosition, m_txtCompDisplay.Text.Length);
                m_txtCompDisplay.SelectionFont = m_BodyFont;
                m_txtCompDisplay.SelectionAlignment = HorizontalAlignment.Left;

                // use this to clear the selected text;
                m_txtCompDisplay.Select(0, 0);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint((int)TRACE_LEVEL.TRACE_1, ksFuncName, "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit((int)TRACE_LEVEL.TRACE_1, ksFuncName);
            }
        }
    }
}
