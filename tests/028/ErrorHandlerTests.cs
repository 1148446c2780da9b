/*
 * Exercises the error display: the modal dialog with its details panel, the details text built
 * from an exception chain, appending a message to an exception, and TallalorVoyException keeping
 * its error code and user messages through binary serialization.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Xunit;

namespace Tests.P028
{
    public class ErrorHandlerTests
    {
        /// <summary>
        /// The exception is thrown and caught so it carries a stack trace, which is how "Thrown"
        /// ends up in the details.
        /// </summary>
        static Exception Thrown(string message, Exception inner = null)
        {
            try { throw new InvalidOperationException(message, inner); }
            catch (Exception e) { return e; }
        }

        [Fact]
        public void ShowOpensDialogWithExceptionDetailsAndExpandsThem()
        {
            string details = null, text = null;
            bool panelShown = false;
            // Show returns only after the dialog closes, so a timer on the same thread reads the
            // dialog and closes it.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<SyvaTiaErrorDialog>().FirstOrDefault();
                // Ticks before the dialog opens do nothing.
                if (dlg == null) return;
                // The timer stops first, so no later tick acts on the closing dialog.
                timer.Stop();
                details = ((TextBox)TestUtil.Get(dlg, "m_DetailsText")).Text;
                text = ((RichTextBox)TestUtil.Get(dlg, "m_MsgText")).Text;
                ((Button)TestUtil.Get(dlg, "m_DetailsBtn")).PerformClick();
                // panel3 is the panel the details button reveals.
                panelShown = ((Panel)TestUtil.Get(dlg, "panel3")).Visible;
                dlg.Close();
            };
            timer.Start();
            SyvaTiaDisplayErrorMessage.Show(Thrown("pump lost"));
            // Details start with the message line and then the stack trace label.
            Assert.StartsWith("Message: pump lost" + Environment.NewLine + "Stack Trace: ", details);
            Assert.Contains("Thrown", details);
            Assert.EndsWith("pump lost", text);
            Assert.True(panelShown);
        }

        [Fact]
        public void GetDetailsListsEveryExceptionOfTheChainOutermostFirst()
        {
            string details = SyvaTiaDisplayErrorMessage.GetDetails(Thrown("outer", new ArgumentException("inner")));
            // The outer message starts the text at index 0, and the inner one follows it.
            Assert.True(details.IndexOf("Message: outer") == 0 && details.IndexOf("Message: inner") > 0);
            // A null exception gives null details, not an empty string.
            Assert.Null(SyvaTiaDisplayErrorMessage.GetDetails(null));
        }

        [Fact]
        public void AppendMessageKeepsUserMessageTypeAndDetailsOrMakesErrorFromPlainException()
        {
            var warn = new TallalorVoyUserMessage(UserMessageType.Warning, "old");
            warn.SetDetails("d1");
            ITallalorVoyUserMessage m = SyvaTiaDisplayErrorMessage.AppendMessage(new TallalorVoyException(warn), "new").UserMessages[0];
            // The new text goes first, joined to the old by "+" and CRLF. The warning type and the
            // details stay as they were.
            Assert.Equal(new object[] { UserMessageType.Warning, "new+\r\nold", "d1" }, new object[] { m.UserMessageType, m.Message, m.Details });

            m = SyvaTiaDisplayErrorMessage.AppendMessage(Thrown("plain"), "new").UserMessages[0];
            // A plain exception becomes a single Error message.
            Assert.Equal(UserMessageType.Error, m.UserMessageType);
            Assert.Equal("new+\r\nplain", m.Message);
            // Its details are GetDetails' text, which starts with "Message: ".
            Assert.StartsWith("Message: plain", m.Details);
        }

        [Fact]
        public void ExceptionCarriesErrorCodeAndUserMessageAcrossSerialization()
        {
            var msg = new TallalorVoyUserMessage(UserMessageType.Information, "config missing");
            msg.SetDetails("no file");
            var stream = new MemoryStream();
            // The error code is passed explicitly, so it can be checked after the round trip.
            new BinaryFormatter().Serialize(stream, new TallalorVoyException(msg, unchecked((int)0x80040FA4)));
            stream.Position = 0;
            var back = (TallalorVoyException)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(unchecked((int)0x80040FA4), back.ErrorCode);
            // The exception's Message is the user message text.
            Assert.Equal("config missing", back.Message);
            ITallalorVoyUserMessage m = back.UserMessages[0];
            Assert.Equal(new object[] { UserMessageType.Information, "config missing", "no file" }, new object[] { m.UserMessageType, m.Message, m.Details });
            // Without an explicit code the exception takes a different default, which the shown
            // constant must match.
            Assert.Equal(unchecked((int)0x80040FA2), new TallalorVoyException(msg).ErrorCode);
        }
    }
}
