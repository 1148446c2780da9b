// Stand-in for the third-party UI suite's panel: a WinForms panel whose child controls sit in its client area, which has the panel's size.
namespace Infragistics.Win.Misc
{
    public class UltraPanel : System.Windows.Forms.Panel
    {
        public UltraPanel()
        {
            ClientArea = new System.Windows.Forms.Panel { Dock = System.Windows.Forms.DockStyle.Fill };
            Controls.Add(ClientArea);
        }

        public System.Windows.Forms.Panel ClientArea { get; private set; }

        /// <summary>The client area takes the panel's size at once (its children, added before, keep their place from its edges).</summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            if (ClientArea != null)
                ClientArea.Size = ClientSize;
            base.OnSizeChanged(e);
        }
    }
}
