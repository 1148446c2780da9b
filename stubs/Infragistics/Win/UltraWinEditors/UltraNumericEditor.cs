// Stand-in for the third-party UI suite's numeric editor: a text box holding a number (Value), parsed as its NumericType.
using System;
using System.Globalization;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraNumericEditor : System.Windows.Forms.TextBox, System.ComponentModel.ISupportInitialize
    {
        private object m_value;

        public event EventHandler ValueChanged;

        public NumericType NumericType { get; set; }
        /// <summary>
        /// MaskInput, Increment, SpinWrap, PromptChar and ButtonsRight are only stored, so this
        /// stub applies no input mask and shows no spin buttons, unlike the real editor.
        /// </summary>
        public string MaskInput { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; } = true;
        public System.Collections.Generic.List<SpinEditorButton> ButtonsRight { get; } = new System.Collections.Generic.List<SpinEditorButton>();
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public bool SpinWrap { get; set; }
        public object Increment { get; set; }
        public char PromptChar { get; set; }

        public object Value
        {
            get { return m_value; }
            set
            {
                if (Equals(m_value, value))
                    return;
                m_value = value;
                Text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>A number outside MinValue..MaxValue is refused.</summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            double number;
            e.Cancel = double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out number) &&
                (MinValue != null && number < Convert.ToDouble(MinValue) || MaxValue != null && number > Convert.ToDouble(MaxValue));
            base.OnValidating(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            double number;
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                Value = NumericType == NumericType.Integer ? (object)(int)number : number;
            base.OnValidated(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
