/*
 * Builds a small action panel in code: a label, a text box and OK and Cancel buttons at fixed
 * pixel positions. Initialize loads the chip tag's comment from the status into the text box. OK
 * builds the edit comment command from the current configuration, copies the text box into it,
 * sends it with DoDirectControl and closes. Cancel only closes.
 */
using System;
using System.Windows.Forms;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.LCBaseBO;
using Agilent.LCDrivers.RapidControl.ChipCube.Resources;
using Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base;

namespace Agilent.LCDrivers.RapidControl.ChipCube.Actions
{
    /// <summary>
    /// Edits the comment of the chip's tag: shows the present comment, OK sends the edit chip
    /// comment command, Cancel closes without sending.
    /// </summary>
    internal class EditChipCommentUI : ActionUIBase
    {
        private readonly TextBox m_textBoxComment = new TextBox();
        private readonly Button m_buttonOK = new Button();
        private readonly Button m_buttonCancel = new Button();

        public EditChipCommentUI()
        {
            // The controls stack at y 10, 30 and 60; Cancel's right edge (213 + 75 = 288) lines up
            // with the text box's right edge (8 + 280 = 288).
            var label = new Label { Text = DriverResources.String_Comment, AutoSize = true, Left = 8, Top = 10 };
            m_textBoxComment.SetBounds(8, 30, 280, 20);
            m_buttonOK.SetBounds(132, 60, 75, 23);
            m_buttonOK.Text = "OK";
            m_buttonOK.Click += ButtonOK_Click;
            m_buttonCancel.SetBounds(213, 60, 75, 23);
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.Click += ButtonCancel_Click;
            Controls.AddRange(new Control[] { label, m_textBoxComment, m_buttonOK, m_buttonCancel });
            Size = new System.Drawing.Size(300, 95);
        }

        public string Comment
        {
            get { return m_textBoxComment.Text; }
            set { m_textBoxComment.Text = value; }
        }

        public override void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            base.Initialize(configBO, statusBO, serviceProvider);
            // The status must be a ChipCubeStatus, or the cast throws; a missing chip tag shows an
            // empty comment.
            var chipTag = ((ChipCubeStatus)statusBO.Status).ChipTag;
            Comment = chipTag == null ? string.Empty : chipTag.Comment;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // The command is built when OK is clicked, so it uses the configuration as it is at
            // that moment.
            var command = new ChipCubeCommand_EditChipCommentType((ChipCubeConfig)ConfigBO.Config);
            command.Comment = Comment;
            CommandService.DoDirectControl(command);
            // The command is sent even if the comment was not changed.
            DoClose();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DoClose();
        }
    }
}
