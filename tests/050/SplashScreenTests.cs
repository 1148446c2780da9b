/*
 * Checks the splash screen through its interface: Init reads a splash configuration file written
 * by Config, and Show and ShowAboutBox display it. The info provider parses the same format,
 * taking only its first row. The registry test writes version values under the key that Globals
 * names and calls the private reader directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.CommonControls.LansaLio;
using Xunit;

namespace Tests.P050
{
    [Collection("Registry")]
    public class SplashScreenTests
    {
        /// <summary>
        /// Wraps the given SplashScreenInfo rows in the root element and writes them into a new
        /// temp folder, returning the file's path.
        /// </summary>
        static string Config(string rows)
        {
            string path = Path.Combine(TestUtil.TempDir(), "App.splash");
            File.WriteAllText(path, "<DSSplashScreen>" + rows + "</DSSplashScreen>");
            return path;
        }

        [Fact]
        public void ShowPaintsSplashFromInitFileWithoutOkButton()
        {
            var splash = new SplashScreen();
            ILansaLio s = splash;
            s.Init(Config("<SplashScreenInfo><ProductFamily></ProductFamily><SoftwareName>Console</SoftwareName></SplashScreenInfo>"));
            s.Show();
            splash.Refresh();
            Application.DoEvents();
            Assert.True(splash.Visible);
            Assert.False(((Button)TestUtil.Get(splash, "btnOK")).Visible);
            // Without an image path the form takes this fixed size; with a custom image it takes
            // the image's own size, 100 by 80 in the about-box test.
            Assert.Equal(new Size(797, 592), splash.Size);
            Assert.Equal("Console", s.SoftwareName);
            // Built-in image: blank family texts get the default product texts on paint.
            Assert.NotEqual("", s.ProductFamily);
            Assert.NotEqual("", s.ProductSubfamily);
            s.Close();
        }

        [Fact]
        public void AboutBoxIsModalWithOkButtonAndCustomImageKeepsBlankTexts()
        {
            string image = Path.Combine(TestUtil.TempDir(), "about.png");
            using (var b = new Bitmap(100, 80)) b.Save(image);
            var splash = new SplashScreen();
            ILansaLio s = splash;
            s.Init(Config("<SplashScreenInfo><ProductFamily></ProductFamily></SplashScreenInfo>"));
            s.SplashScreenImagePath = image;
            bool modal = false, okShown = false;
            var timer = new Timer { Interval = 200 };
            // The tick runs inside ShowAboutBox's modal loop. It stops the timer so it fires only
            // once, records modality and the OK button, then clicks OK to end the loop.
            timer.Tick += (o, e) =>
            {
                timer.Stop();
                modal = splash.Modal;
                var ok = (Button)TestUtil.Get(splash, "btnOK");
                okShown = ok.Visible;
                ok.PerformClick();
            };
            timer.Start();
            s.ShowAboutBox();
            Assert.True(modal && okShown);
            Assert.Equal(new Size(100, 80), splash.Size);
            Assert.Equal("", s.ProductFamily);
            Assert.Equal("", s.ProductSubfamily);
        }

        [Fact]
        public void DetailsComeFromFirstRowAndMissingFileThrows()
        {
            ILansaLio d = SplashScreenInfoProvider.GetSplashScreenDetails(Config(
                "<SplashScreenInfo><ProductFamily>F</ProductFamily><HardwareSeries>H</HardwareSeries><Version>2.1</Version>" +
                "<BuildNumber>77</BuildNumber><CopyRightFrom>2001</CopyRightFrom><Other>x</Other></SplashScreenInfo>" +
                "<SplashScreenInfo><ProductFamily>G</ProductFamily></SplashScreenInfo>"));
            // Only the first row is read (F, not G); elements that are missing come back empty,
            // and unknown ones such as Other are ignored.
            Assert.Equal(new[] { "F", "", "", "H", "2.1", "77" }, new[] { d.ProductFamily, d.ProductSubfamily, d.SoftwareName, d.HardwareSeries, d.Version, d.BuildInfo });
            Assert.Contains("2001", d.Copyright);
            d = SplashScreenInfoProvider.GetSplashScreenDetails(Config(
                "<SplashScreenInfo><ProductFamily>F</ProductFamily><CopyRightFrom>2001</CopyRightFrom><CopyRightTo>2009</CopyRightTo></SplashScreenInfo>"));
            Assert.True(d.Copyright.Contains("2009") && !d.Copyright.Contains("2001"));
            // The configuration the console loads beside its program.
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "AgtMassHunterAcquisition.splash");
            Assert.NotEqual("", SplashScreenInfoProvider.GetSplashScreenDetails(shipped).SoftwareName);
            string missing = Path.Combine(TestUtil.TempDir(), "none.splash");
            // The exception's message includes the missing path.
            Assert.Contains(missing, Assert.Throws<FileNotFoundException>(() => SplashScreenInfoProvider.GetSplashScreenDetails(missing)).Message);
        }

        [Fact]
        public void RegistryVersionOverridesAndBuildLetterIsDropped()
        {
            string key = (string)typeof(Globals).GetField("VersionFullPathKey").GetValue(null);
            // The doubled backslashes in the constant are collapsed to single ones before the
            // string is used as a registry path.
            key = key.Replace(@"\\", @"\");
            var s = new SplashScreen();
            TestUtil.SetRegistry(key, "Version", "10.1"); TestUtil.SetRegistry(key, "HardwareSeries", "Q1");
            TestUtil.SetRegistry(key, "VersionNumber", "10.1"); TestUtil.SetRegistry(key, "BuildNumber", "B123");
            TestUtil.Call(s, "ReadRegistryInformation");
            // The letter is dropped from B123 and the rest is joined after VersionNumber, giving
            // two spaces, then "10.1", ".", "123". An empty BuildNumber leaves only "  10.1".
            Assert.Equal(new[] { "10.1", "Q1", "  10.1.123" }, new[] { s.Version, s.HardwareSeries, s.BuildInfo });
            TestUtil.SetRegistry(key, "BuildNumber", "");
            TestUtil.Call(s, "ReadRegistryInformation");
            Assert.Equal("  10.1", s.BuildInfo);
        }
    }
}
