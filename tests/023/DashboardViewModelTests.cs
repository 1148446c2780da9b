/*
 * Tests the status dashboard's view models without their views. EMFViewModel wraps a
 * DashboardPluginBase and reflects the maintenance information the plug-in holds once a status
 * update arrives; the statuses are built by DashboardPluginBaseTests.Status. RuntimeViewModel
 * subscribes to TimedProvider instances and chooses one run or action to show from the events they
 * raise. Two EMFStateEnum types are involved: the plug-in interface one set on the plug-in, and
 * the aliased dashboard one the view model reports.
 */
using System;
using Agilent.RapidControl.StatusDashboard;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.Voyager.DashboardPluginSupport;
using INSTIFACETYPELIBLib;
using Xunit;
using EMFStateEnum = Agilent.RapidControl.StatusDashboard.EMFStateEnum;

namespace Tests.P023
{
    /// <summary>A device provider that reports run times and actions, as the device parts' providers do.</summary>
    public class TimedProvider : IRCStatusDashboardPlugInsRuntimeChanged, IRCStatusDashboardPlugInsActionChanged
    {
        public event EventHandler<RuntimeChangedEventArgs> RuntimeChangedEvent;
        public event EventHandler<ActionChangedEventArgs> ActionChangedEvent;

        /// <summary>
        /// The events are raised with no null check, so a provider must be added to a
        /// RuntimeViewModel before Run or Act is called. Setting post sends
        /// PosttimeChangedEventArgs, which the dashboard shows as a post run.
        /// </summary>
        public void Run(RuntimeStateEnum state, double elapsed, double toComplete, bool post = false)
        {
            RuntimeChangedEvent(this, post ? new PosttimeChangedEventArgs("Pump", state, elapsed, toComplete, TimeToCompleteModeEnum.TimeToCompleteValueValid)
                : new RuntimeChangedEventArgs("Pump", state, elapsed, toComplete, TimeToCompleteModeEnum.TimeToCompleteValueValid));
        }

        public void Act(RuntimeStateEnum state, double toComplete)
        {
            // Every action comes from Sampler with state text Washing and tooltip Needle wash.
            ActionChangedEvent(this, new ActionChangedEventArgs("Sampler", "Washing", "Needle wash", state, 2, toComplete, TimeToCompleteModeEnum.TimeToCompleteValueValid));
        }
    }

    /// <summary>The dashboard's view models below its WPF views (which do not run under Mono).</summary>
    public class DashboardViewModelTests
    {
        /// <summary>The maintenance state a plug-in reports, as the device plug-ins' base (082) keeps it.</summary>
        class Maintenance : IRCEMFInformation
        {
            public string Description { get; set; }
            public Agilent.RapidControl.UI.DashboardPlugInInterfaces.EMFStateEnum EMFState { get; set; }
        }

        [Fact]
        public void MaintenanceIndicatorFollowsThePlugInsStatus()
        {
            var plugin = new DashboardPluginBase();
            // Before any status update the maintenance indicator is hidden.
            var emf = new EMFViewModel(plugin);
            Assert.False(emf.IsEMFVisible);

            // The maintenance information takes effect only with the next status update.
            plugin.SetStatusBarInformation.EMFInformation = new Maintenance { Description = "Replace seal", EMFState = Agilent.RapidControl.UI.DashboardPlugInInterfaces.EMFStateEnum.Warning };
            plugin.UpdateStatus(Tests.P082.DashboardPluginBaseTests.Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_IDLE, 0, 0, "0"));
            Assert.True(emf.IsEMFVisible);
            Assert.Equal(EMFStateEnum.Warning, emf.EMFState);
            Assert.Equal("Replace seal", emf.EMFToolTip);

            // A device whose connection fails shows no maintenance state.
            plugin.UpdateStatus(Tests.P082.DashboardPluginBaseTests.Status(ACQ_ResourceState.ACQ_RESOURCE_STATE_DISCONNECTED_COMM_ERROR, 0, 0, "0"));
            // The state returns to Unspecified and the tooltip to null.
            Assert.Equal(EMFStateEnum.Unspecified, emf.EMFState);
            Assert.Null(emf.EMFToolTip);
        }

        [Fact]
        public void InstrumentBarShowsTheRunThatEndsFirstThenActions()
        {
            var runtime = new RuntimeViewModel();
            TimedProvider pump = new TimedProvider(), column = new TimedProvider(), sampler = new TimedProvider();
            // The casts pick the AddPlugInProvider overload for each interface, since
            // TimedProvider implements both.
            runtime.AddPlugInProvider((IRCStatusDashboardPlugInsRuntimeChanged)pump);
            runtime.AddPlugInProvider((IRCStatusDashboardPlugInsRuntimeChanged)column);
            runtime.AddPlugInProvider((IRCStatusDashboardPlugInsActionChanged)sampler);

            pump.Run(RuntimeStateEnum.RuntimeStateRun, 1.5, 10);
            column.Run(RuntimeStateEnum.RuntimeStateRun, 0.5, 4, post: true);
            RuntimeInformationBase shown = runtime.RuntimeInformation;
            Assert.IsType<RuntimeInformation>(shown);
            // The pump finishes in 10 and the column's post run in 4, so the column's run is
            // shown: 4, Post run, in minutes.
            Assert.Equal(4, shown.CompleteTime);
            Assert.Equal("Post run", shown.StateText);
            Assert.Equal("min", shown.RuntimeUnit);

            // With no run going, a running action is shown; when it ends, an idle run.
            pump.Run(RuntimeStateEnum.RuntimeStateIdle, 0, 0);
            column.Run(RuntimeStateEnum.RuntimeStateIdle, 0, 0);
            sampler.Act(RuntimeStateEnum.RuntimeStateRun, 30);
            var action = Assert.IsType<ActionInformation>(runtime.RuntimeInformation);
            Assert.Equal("Washing", action.StateText);
            Assert.Equal("Needle wash", action.ToolTip);
            // Actions are shown in seconds, runs in minutes.
            Assert.Equal("s", action.RuntimeUnit);
            sampler.Act(RuntimeStateEnum.RuntimeStateIdle, 0);
            Assert.IsType<RuntimeInformation>(runtime.RuntimeInformation);
            // When the action ends, an idle run with empty state text is shown.
            Assert.Equal(string.Empty, runtime.RuntimeInformation.StateText);
        }
    }
}
