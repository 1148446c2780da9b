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

        [Fact]
        public void CommandInfoAndStateReachListenersThroughTheirContracts()
        {
            IVoyCommandInfo seen = null;
            IVoyCommandState seenState = null;
            ExecutionStateHandler changed = (info, state) => { seen = info; seenState = state; };

            changed(new CommandInfo { CommandID = "WorklistPane.RunWorklist", CommandOwner = "WorklistPane", Requester = "Console" },
                new CommandState { ExecutionState = ExecutionState.Completed, PercentCompleted = 100, ErrorInfo = "e", Result = 1 });
            Assert.Equal(new[] { "WorklistPane.RunWorklist", "WorklistPane", "Console" }, new[] { seen.CommandID, seen.CommandOwner, seen.Requester });
            Assert.Equal(ExecutionState.Completed, seenState.ExecutionState);
            Assert.Equal(100.0, seenState.PercentCompleted);
            Assert.Equal("e", seenState.ErrorInfo);
        }
    }
}
