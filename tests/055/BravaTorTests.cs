using System;
using System.Collections.Generic;
using System.IO;
using Agilent.MassSpectrometry.Optimator;
using Tests.P063;
using Xunit;

namespace Tests.P055
{
    /// <summary>Plays the executor's client (the study engine, or 060's page): the COM server 055 on an offline optimizer (063) in temp homes.</summary>
    public class BravaTorTests : IDisposable
    {
        readonly List<string> events = new List<string>();

        public void Dispose() { TestUtil.RestoreRegistry(); }

        IBravaTor Start(out string home)
        {
            home = OptimizerHomes.Create();
            var executor = new BravaTor();
            executor.NotifyChanged += msg => { lock (events) events.Add(msg); };
            string error;
            Assert.True(((IBravaTor)executor).Initialize(false, out error), error);
            return executor;
        }

        [Fact]
        public void InitializeHandsOnTheAcquisitionAdapterOfItsOptimizerAndShutdownEndsIt()
        {
            string home, error;
            IBravaTor executor = Start(out home);
            Assert.Equal(home, executor.GetVoyagerAdapter().VoyagerCustomerHome);
            Assert.True(executor.Initialize(false, out error));
            Assert.True(executor.StopOptimization(out error), error);
            Assert.True(executor.Shutdown(out error), error);
        }

        [Fact]
        public void StartOptimizationWithoutTheStudySchemaEndsTheOperationInError()
        {
            string home, error;
            IBravaTor executor = Start(out home);
            string input = Path.Combine(home, "OptimizationInfo.xml");
            File.WriteAllText(input, "<OptimizationInfo />");
            Assert.False(executor.StartOptimization(input, out error));
            Assert.Contains("StudyOperationStarted", events[0]);
            Assert.Contains("StudyOperationEnded", events[events.Count - 1]);
            Assert.Contains("Error", events[events.Count - 1]);
            executor.Shutdown(out error);
        }
    }
}
