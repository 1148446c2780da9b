// Stand-in for the third-party UI suite's spin button of an editor (up and down).
namespace Infragistics.Win.UltraWinEditors
{
    public class SpinEditorButton
    {
        public SpinEditorButton()
        {
        }

        public SpinEditorButton(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
    }
}
