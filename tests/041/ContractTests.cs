/*
 * Checks that a menu item's ToolTip drops single mnemonic ampersands but turns "&&" into one "&",
 * and that the parameterless item starts disabled.
 */
using System;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Xunit;

namespace Tests.P041
{
    public class ContractTests
    {
        [Fact]
        public void MenuInfoToolTipDropsMnemonicsAndKeepsDoubledAmpersand()
        {
            IMenuInfo item = new MenuInfo("File.Exit", "Save && E&xit");
            Assert.Equal("Save & Exit", item.ToolTip);
            Assert.True(item.Enabled);
            Assert.False(((IMenuInfo)new MenuInfo()).Enabled);
            Assert.Throws<NullReferenceException>(() => new MenuInfo("x", null));
        }
    }
}
