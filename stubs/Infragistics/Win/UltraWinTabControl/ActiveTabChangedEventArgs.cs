// Stand-in for the third-party UI suite's tab control event data: the tab made active and the one before it.
using System;

namespace Infragistics.Win.UltraWinTabControl
{
    public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);

    public class ActiveTabChangedEventArgs : EventArgs
    {
        public ActiveTabChangedEventArgs(UltraTab tab, UltraTab previousActiveTab)
        {
            Tab = tab;
            PreviousActiveTab = previousActiveTab;
        }

        public UltraTab Tab { get; }
        public UltraTab PreviousActiveTab { get; }
    }
}
