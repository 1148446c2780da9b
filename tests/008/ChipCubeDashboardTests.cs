/*
 * Drives the chip cube dashboard's actuals table without any UI. It creates the config and status
 * business objects through the services, sets a chip, a load state and a valve position, and then
 * calls the internal collection's Init and Update by reflection. Init builds the rows from the
 * first status. Update refreshes their values in place and raises a property change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.Dashboard.ModulesUtilInterface;
using Tests.P108;
using Xunit;

namespace Tests.P008
{
    /// <summary>
    /// The plug-in's actuals table (the part of its status tile that does not need WPF, which Mono lacks).
    /// </summary>
    public class ChipCubeDashboardTests
    {
        [Fact]
        public void Actuals_table_is_built_on_the_first_status_and_refreshed_after()
        {
            var configBO = (ChipCubeConfigBO)((IConfigBOService)Services.Service).Create(new HostServices());
            configBO.Config.SetNewChip("CHIP-A");
            var statusBO = (ChipCubeStatusBO)((IStatusBOService)Services.Service).Create(configBO);
            var status = statusBO.Status;
            status.ChipLoadState = StatusChipLoadStateEnum.Standby;
            status.InnerValvePosition = 1;

            // The collection type is not public, so it is looked up by name and created through
            // its non-public constructor (the true argument).
            var type = typeof(Agilent.LCDrivers.Dashboard.ChipCube.ChipCubeControl).Assembly.GetType("Agilent.LCDrivers.Dashboard.ChipCube.ChipCubeActualsCollection");
            var actuals = (ActualsCollection)Activator.CreateInstance(type, true);
            var init = type.GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic);
            var update = type.GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
            // Init has to run before Update, because Init is the call that builds the rows.
            init.Invoke(actuals, new object[] { statusBO });

            Assert.Equal(8, actuals.Count);
            Assert.Equal("Chip load state", actuals[0].Name);
            Assert.Equal(ChipCubeStatus.GetEnumValue(StatusChipLoadStateEnum.Standby), actuals[0].Value);
            Assert.Equal(status.InnerValvePositionName, actuals[1].Value);
            // With this status, row 3 is expected to read "N/A".
            Assert.Equal("N/A", actuals[3].Value);

            var changed = new System.Collections.Generic.List<string>();
            ((INotifyPropertyChanged)actuals).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            status.ChipLoadState = StatusChipLoadStateEnum.Operate;
            update.Invoke(actuals, new object[] { statusBO });
            // The row count stays at eight, which shows that Update refreshes the existing rows
            // instead of adding new ones.
            Assert.Equal(8, actuals.Count);
            Assert.Equal(ChipCubeStatus.GetEnumValue(StatusChipLoadStateEnum.Operate), actuals[0].Value);
            Assert.Contains("Value", changed);
        }
    }
}
