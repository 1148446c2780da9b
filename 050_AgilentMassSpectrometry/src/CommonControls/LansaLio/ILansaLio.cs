using System.Drawing;

namespace Agilent.MassSpectrometry.CommonControls.LansaLio
{   
    /// <summary>
    /// Represents the interface LansaLio
    /// </summary>
    public interface ILansaLio
    {
        /// <summary>
        /// Gets or sets the Copyright
        /// </summary>
        string Copyright { get; set; }

        /// <summary>
        /// Gets or sets the FontColor
        /// </summary>
        Color FontColor { get; set; }

        /// <summary>
        /// Gets or sets the FontFamily
        /// </summary>
        string FontFamily { get; set; }

        /// <summary>
        /// Gets or sets the FontSize
        /// </summary>
        int FontSize { get; set; }

        /// <summary>
        /// Gets or sets the FontStyle
        /// </summary>
        FontStyle FontStyle { get; set; }

        /// <summary>
        /// Gets or sets the ServicePack
        /// </summary>
        string ServicePack { get; set; }

        /// <summary>
        ///  Gets or sets the SplashScreenImagePath
        /// </summary>
        string SplashScreenImagePath { get; set; }

        /// <summary>
        /// Gets or sets the Version.
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// Method for closing the form
        /// </summary>
        void Close();

        /// <summary>
        /// Method for displaying the Form
        /// </summary>
        void Show();

        /// <summary>
        /// Displays the form
        /// </summary>
        void ShowAboutBox();

        /// <summary>
        /// Gets or sets the product family.
        /// </summary>
        string ProductFamily { get; set; }

        /// <summary>
        /// Gets or sets the product sub family.
        /// </summary>
        string ProductSubfamily { get; set; }

        /// <summary>
        /// Gets or sets the software name.
        /// </summary>
        string SoftwareName { get; set; }

        /// <summary>
        ///  Gets or sets the hardware series.
        /// </summary>
        string HardwareSeries { get; set; }

        /// <summary>
        /// Gets or sets the build info.
        /// </summary>
        string BuildInfo { get; set; }

        /// <summary>
        /// Initialize the About Box.
        /// </summary>
        /// <param name="configFilePath">Path of the config file.</param>
        void Init(string configFilePath);
    }
}
