// Stand-in for the third-party UI suite's combo editor (a plain WinForms combo box with a Value): a new list keeps the
// text it shows (no item is chosen for it).
namespace Infragistics.Win.UltraWinEditors
{
    public class UltraComboEditor : System.Windows.Forms.ComboBox, System.ComponentModel.ISupportInitialize
    {
        public bool ShowOverflowIndicator { get; set; }
        public new ComboEditorItemList Items { get { return new ComboEditorItemList(base.Items); } }
        public new DropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
            set { base.DropDownStyle = value == DropDownStyle.DropDownList ? System.Windows.Forms.ComboBoxStyle.DropDownList : System.Windows.Forms.ComboBoxStyle.DropDown; }
        }

        private bool m_keepText;

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                string text = Text;
                m_keepText = true;
                try
                {
                    base.DataSource = value;
                    if (base.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown)
                        Text = text;
                    else
                        SelectedIndex = FindStringExact(text);
                }
                finally
                {
                    m_keepText = false;
                }
            }
        }

        /// <summary>The shown text; a text that is not the chosen item's leaves no item chosen.</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (!m_keepText && SelectedIndex >= 0 && GetItemText(SelectedItem) != value)
                    SelectedIndex = -1;
            }
        }

        string m_raisedText = string.Empty;

        protected override void OnTextChanged(System.EventArgs e)
        {
            if (m_keepText)
                return;
            m_raisedText = Text;
            base.OnTextChanged(e);
            // text typed in an editable box that is no chosen item's is its new Value
            if (base.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown && (SelectedIndex < 0 || GetItemText(SelectedItem) != Text))
                ValueChanged?.Invoke(this, e);
        }

        /// <summary>Raised when another item is chosen or other text is typed (its Value changed).</summary>
        public event System.EventHandler ValueChanged;

        public bool AutoComplete { get; set; }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            if (m_keepText)
                return;
            // choosing an item shows its text: a changed text is told (Mono does not always tell it here)
            if (Text != m_raisedText)
                OnTextChanged(e);
            base.OnSelectedIndexChanged(e);
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnSelectedValueChanged(System.EventArgs e)
        {
            if (!m_keepText)
                base.OnSelectedValueChanged(e);
        }

        public object Value
        {
            get { return SelectedValue ?? SelectedItem; }
            set
            {
                if (string.IsNullOrEmpty(ValueMember))
                    SelectedItem = value;
                else
                    SelectedValue = value;
            }
        }

        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
