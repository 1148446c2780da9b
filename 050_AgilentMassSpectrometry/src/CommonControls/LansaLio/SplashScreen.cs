/*
 * Shows a borderless splash screen or a modal about box with a bitmap background, and paints
 * product text over it. The product details come from an XML config file read through
 * SplashScreenInfoProvider. That read happens when Init is called with a path or, if it is not, on
 * the first background paint from a file beside the entry assembly. Registry values then override
 * version, hardware series and build info on every paint. Show and ShowAboutBox choose the image,
 * size the form to it and set the flags that painting reads. Every method wraps its body in
 * TraceMe entry, exception and exit calls and rethrows.
 */
namespace Agilent.MassSpectrometry.CommonControls.LansaLio {
    using System;
    using System.IO;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Reflection;
    using Microsoft.Win32;
    using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

    using Agilent.MassSpectrometry.CommonControls.LansaLio.Properties;
    /// <summary>
    /// Implements ILansaLio, so the same type serves both as the displayed form and, inside
    /// SplashScreenInfoProvider, as a plain holder for the values read from a config file.
    /// </summary>
    public class SplashScreen : Form, ILansaLio {
        #region Private data Members

        private string m_productVersion = string.Empty;
        private string m_productName = string.Empty;
        private string m_splashScreenImagePath = string.Empty;
        private string m_copyright = string.Empty;
        private string m_productFamily = string.Empty;
        private string m_productSubFamily = string.Empty;
        private string m_servicePack = string.Empty;
        private string m_hardwareSeries = string.Empty;
        private string m_buildInfo = string.Empty;
        private string m_chemstationWebsite = string.Empty;
        /// <summary>
        /// Base size in points for the text. With the default of 12, each drawn font is an offset
        /// from it, giving 24, 17, 14, 13 and two of 10. A FontSize of 2 or less makes the two
        /// smallest fonts zero or negative, which the Font constructor rejects with an
        /// ArgumentException.
        /// </summary>
        private int m_fontSize = 12;
        private string m_fontFamily = "Arial";
        /// <summary>
        /// Stays at its zero value, FontStyle.Regular, unless set. Only the measuring font uses it,
        /// because every font that draws text is created bold.
        /// </summary>
        private FontStyle m_fontStyle;
        private Color m_fontColor = Color.White;
        /// <summary>
        /// True until Show or ShowAboutBox finds an existing custom image file. While it is true,
        /// an empty product family or subfamily is replaced by a resource default when painted.
        /// Nothing sets it back to true.
        /// </summary>
        private bool drawProductInformation = true;
        /// <summary>
        /// Once true, painting stops looking for the default config file beside the entry assembly.
        /// Init sets it before reading, while painting sets it only after its own read succeeds.
        /// </summary>
        private bool configFilePathProvided = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds only the designer controls. No config file, registry key or image is read until
        /// Init, Show, ShowAboutBox or the first paint.
        /// </summary>
        public SplashScreen() {
            const string methodName = "SplashScreen.SplashScreen";
            TraceMe.Entry(1, methodName);
            try {
                InitializeComponent();
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Custom background image. Show and ShowAboutBox use it only when File.Exists is true for
        /// it; otherwise they use the embedded default bitmap.
        /// </summary>
        public string SplashScreenImagePath {
            get { return m_splashScreenImagePath; }
            set { m_splashScreenImagePath = value; }
        }

        public int FontSize {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        public string FontFamily {
            get { return m_fontFamily; }
            set { m_fontFamily = value; }
        }

        public FontStyle FontStyle {
            get { return m_fontStyle; }
            set { m_fontStyle = value; }
        }

        public Color FontColor {
            get { return m_fontColor; }
            set { m_fontColor = value; }
        }

        public string SoftwareName {
            get { return m_productName; }
            set { m_productName = value; }
        }

        public string Version {
            get { return m_productVersion; }
            set { m_productVersion = value; }
        }

        public string ServicePack {
            get { return m_servicePack; }
            set { m_servicePack = value; }
        }

        public string ProductFamily {
            get { return m_productFamily; }
            set { m_productFamily = value; }
        }

        public string ProductSubfamily {
            get { return m_productSubFamily; }
            set { m_productSubFamily = value; }
        }

        public string Copyright {
            get { return m_copyright; }
            set { m_copyright = value; }
        }

        public string HardwareSeries {
            get { return m_hardwareSeries; }
            set { m_hardwareSeries = value; }
        }

        public string BuildInfo {
            get { return m_buildInfo; }
            set { m_buildInfo = value; }
        }

        /// <summary>
        /// Paints the background image first and then the product text, so the text lies on top of
        /// the image. Any exception from the text drawing is traced and rethrown out of the paint
        /// handler.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
            const string methodName = "SplashScreen.OnPaintBackground";
            TraceMe.Entry(1, methodName);
            try {
                base.OnPaintBackground(e);
                DrawAdditionalInformation(e.Graphics);
            } catch (Exception ex) {
                TraceMe.TraceException(1, methodName, ex);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Must be called before the form first paints, or the default file is read instead. The
        /// flag is set before reading, so even when the read throws, painting will not try the
        /// default path. A missing file surfaces here as a FileNotFoundException.
        /// </summary>
        public void Init(String configFilePath) {
            const string methodName = "SplashScreen.Init";
            TraceMe.Entry(1, methodName);
            try {
                configFilePathProvided = true;
                ReadSplashScreenConfigInfo(configFilePath);
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Copies the holder's values into this form's properties. If the file has no
        /// SplashScreenInfo rows, the holder still carries its empty-string defaults, and those
        /// overwrite any values set earlier. Font settings, image path and service pack are not
        /// copied.
        /// </summary>
        private void ReadSplashScreenConfigInfo(string configFilePath) {
            const string methodName = "SplashScreen.ReadSplashScreenConfigInfo";
            TraceMe.Entry(1, methodName);
            try {
                ILansaLio splashScreen = SplashScreenInfoProvider.GetSplashScreenDetails(configFilePath);
                if (splashScreen != null) {
                    ProductFamily = splashScreen.ProductFamily;
                    ProductSubfamily = splashScreen.ProductSubfamily;
                    SoftwareName = splashScreen.SoftwareName;
                    HardwareSeries = splashScreen.HardwareSeries;
                    BuildInfo = splashScreen.BuildInfo;
                    Copyright = splashScreen.Copyright;
                    Version = splashScreen.Version;
                    BuildInfo = splashScreen.BuildInfo;
                }
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Lays out the lines top-down from a fixed left edge of 400 pixels, advancing
        /// bottomPosition by multiples of each font's line height. The registry is read after the
        /// product name is drawn but before hardware series, version and build info. For those
        /// three values, the registry therefore wins over the config file.
        /// </summary>
        private void DrawAdditionalInformation(Graphics formGraphics) {
            const string methodName = "DrawAdditionalInformation";
            TraceMe.Entry(1, methodName);
            try {
                if (!configFilePathProvided) {
                    // Without an Init call, the config file name is the entry assembly's name, a
                    // dot and the extension resource, looked up in the entry assembly's directory.
                    string configFileName = Assembly.GetEntryAssembly().GetName().Name + "." + Resources.SplashConfigExtension;
                    string configFileDirPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    string configFilePath = Path.Combine(configFileDirPath, configFileName);
                    ReadSplashScreenConfigInfo(configFilePath);
                    // Reached only when the read did not throw. After a failure the exception
                    // leaves the paint handler, and the next paint tries the read again.
                    configFilePathProvided = true;
                }

                // Only its height is used, to fit eight lines on the form.
                Font stringFont = new Font(m_fontFamily, m_fontSize, m_fontStyle);
                SolidBrush stringBrush = new SolidBrush(m_fontColor);
                StringFormat drawFormat = new StringFormat();

                //organize for different fonts in different positions

                Font productFamilyStringFont = new Font(m_fontFamily, m_fontSize + 12, FontStyle.Bold);
                Font productVersionStringFont = new Font(m_fontFamily, m_fontSize + 5, FontStyle.Bold);
                Font productNameStringFont = new Font(m_fontFamily, m_fontSize + 2, FontStyle.Bold);
                Font copyrightStringFont = new Font(m_fontFamily, m_fontSize - 2, FontStyle.Bold);
                Font productFamilyNameStringFont = new Font(m_fontFamily, m_fontSize + 1, FontStyle.Bold);
                Font chemstationWebsiteFont = new Font(m_fontFamily, m_fontSize - 2, FontStyle.Bold);

                float rightPosition = (400);
                float bottomPosition = (130);
                // Raises the starting line in steps of 50 pixels until eight measuring-font lines
                // fit within the form height. Example with a line height of 20 and a form height
                // of 200: 130+160=290 is too tall, 80+160=240 is still too tall, and 30+160=190
                // fits, so drawing starts at y=30. A form shorter than eight lines ends with a
                // negative start.
                for (; bottomPosition + (stringFont.Height * 8) > Height; bottomPosition -= 50) {
                }
                // Writes the default back into the field, so it persists for later paints and for
                // the ProductFamily getter.
                if (string.IsNullOrEmpty(m_productFamily) && drawProductInformation) {
                    m_productFamily = Resources.AgilentMassHunter;
                }
                var productInformationLine = new StringBuilder(m_productFamily);
                formGraphics.DrawString(productInformationLine.ToString(), productFamilyStringFont, stringBrush, rightPosition, bottomPosition, drawFormat);
                // Same substitution for the subfamily, which is drawn one family-font line lower.
                if (string.IsNullOrEmpty(m_productSubFamily) && drawProductInformation) {
                    m_productSubFamily = Resources.WorkstationSoftware;
                }
                formGraphics.DrawString(productInformationLine.ToString(), productFamilyStringFont, stringBrush, rightPosition, bottomPosition, drawFormat);
                bottomPosition += (productFamilyStringFont.Height);

                productInformationLine = new StringBuilder(m_productSubFamily);
                formGraphics.DrawString(productInformationLine.ToString(), productFamilyStringFont, stringBrush, rightPosition, bottomPosition, drawFormat);

                // Leaves two more family-font lines plus 10 pixels of space below the subfamily
                // before the product name.
                bottomPosition = bottomPosition + (2 * productFamilyStringFont.Height) + 10;
                if (!string.IsNullOrEmpty(m_productName)) {
                    productInformationLine = new StringBuilder(m_productName);
                    formGraphics.DrawString(productInformationLine.ToString(), productVersionStringFont, stringBrush, rightPosition, bottomPosition, drawFormat);
                }
                //read along with hardware series & version
                ReadRegistryInformation();

                // The hardware series and version below show registry values when the key exists,
                // because ReadRegistryInformation has just run.
                bottomPosition += productVersionStringFont.Height + 5;
                if (!string.IsNullOrEmpty(m_hardwareSeries)) {
                    // The For resource text is placed directly before the series, with no
                    // separator added here.
                    productInformationLine = new StringBuilder(Properties.Resources.For);
                    productInformationLine = productInformationLine.Append(m_hardwareSeries);
                    formGraphics.DrawString(productInformationLine.ToString(), productNameStringFont, stringBrush, rightPosition, bottomPosition, drawFormat);
                }
                bottomPosition += (2 * productFamilyNameStringFont.Height) + 20;
                if (!string.IsNullOrEmpty(m_productVersion)) {
                    productInformationLine = new StringBuilder(Properties.Resources.Version);
                    productInformationLine.Append(m_productVersion);
                    formGraphics.DrawString(productInformationLine.ToString(), productFamilyNameStringFont, stringBrush, rightPosition, bottomPosition, drawFormat);
                }
                // Build info is drawn only in the about box, the one mode that shows the OK
                // button. It shares the version's row, 150 pixels further right.
                if (btnOK.Visible == true) {
                    float buildInfoPosition = rightPosition;
                    buildInfoPosition += (150);
                    if (!string.IsNullOrEmpty(m_buildInfo)) {
                        productInformationLine = new StringBuilder(Properties.Resources.Build);
                        productInformationLine.Append(m_buildInfo);
                        formGraphics.DrawString(productInformationLine.ToString(), productFamilyNameStringFont, stringBrush, buildInfoPosition, bottomPosition, drawFormat);
                    }
                }
                bottomPosition += 7 * copyrightStringFont.Height;
                if (!string.IsNullOrEmpty(m_copyright)) {
                    formGraphics.DrawString(m_copyright, copyrightStringFont, stringBrush, rightPosition, bottomPosition, drawFormat);
                }
                bottomPosition += 2 * chemstationWebsiteFont.Height;

                // Reloaded from resources on every paint. When that resource is empty, the last
                // line is not drawn.
                m_chemstationWebsite = Properties.Resources.ChemstationWebsite;

                //only applicable for chemstation software 
                if (!string.IsNullOrEmpty(m_chemstationWebsite)) {
                    formGraphics.DrawString(m_chemstationWebsite, chemstationWebsiteFont, stringBrush, rightPosition, bottomPosition, drawFormat);
                }
                stringFont.Dispose();
                stringBrush.Dispose();
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        #endregion

        /// <summary>
        /// Reads optional overrides from the Acq Version key under HKEY_LOCAL_MACHINE. If the key
        /// is absent, nothing changes. Each value is cast to string, so a value stored with a
        /// non-string registry type throws an InvalidCastException, which is traced and rethrown.
        /// </summary>
        private void ReadRegistryInformation() {
            const string methodName = "SplashScreen.SetVersionAndBuildInfo";
            TraceMe.Entry(1, methodName);
            try {
                RegistryKey key = Registry.LocalMachine;
                RegistryKey subKey = key.OpenSubKey("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq\\Version");
                if (subKey == null)
                    return;
                string version = (string)subKey.GetValue("Version");
                string hardwareSeries = (string)subKey.GetValue("HardwareSeries");
                string versionNumber = (string)subKey.GetValue("VersionNumber");
                string buildNumber = (string)subKey.GetValue("BuildNumber");

                // Only values that exist overwrite the current ones; an absent value leaves the
                // config-file value in place.
                if (version != null)
                    Version = version;

                if (hardwareSeries != null)
                    HardwareSeries = hardwareSeries;

                // Build info changes only when both values exist. Example: VersionNumber 7 and
                // BuildNumber B123. The first character, B, is a letter, so every B in the string
                // becomes a space, and trimming leaves 123, giving two spaces then 7.123. An empty
                // BuildNumber gives two spaces then 7.
                if (versionNumber != null && buildNumber != null) {
                    if (!string.IsNullOrEmpty(buildNumber)) {
                        String s = buildNumber.Substring(0, 1);
                        if (System.Text.RegularExpressions.Regex.IsMatch(s, @"^[a-zA-Z]+$")) {
                            buildNumber = buildNumber.Replace(Convert.ToChar(s), ' ').Trim();
                        }
                        // The two leading spaces separate the value from the Build resource text
                        // it follows when drawn.
                        BuildInfo = "  " + versionNumber + "." + buildNumber;
                    } else {
                        BuildInfo = "  " + versionNumber;
                    }
                }
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Shows the form without blocking and with the OK button hidden. The default bitmap is
        /// used when the path is empty or names no existing file. An existing file also turns off
        /// the default family and subfamily text.
        /// </summary>
        public void Show() {
            const string methodName = "SplashScreen.Show";
            TraceMe.Entry(1, methodName);
            try {
                var image = new Bitmap(Properties.Resources.Default_SplashScreen);
                if (File.Exists(m_splashScreenImagePath)) {
                    drawProductInformation = false;
                    image = new Bitmap(m_splashScreenImagePath);
                } else if (string.IsNullOrEmpty(m_splashScreenImagePath)) {
                    image = new Bitmap(Properties.Resources.Default_SplashScreen);
                }

                this.BackgroundImage = (Image)image;
                // The form is resized to the image, replacing the designer's 797 by 592 client
                // size.
                Size = image.Size;
                btnOK.Visible = false;
                base.Show();
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Hides Form.Close, so callers holding an ILansaLio or Form reference get the base
        /// behaviour without the trace entries.
        /// </summary>
        public new void Close() {
            const string methodName = "SplashScreen.Close";
            TraceMe.Entry(1, methodName);
            try {
                base.Close();
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        /// <summary>
        /// Modal variant: it shows the OK button, which also turns on build-info drawing, and
        /// blocks until the form closes. The button's DialogResult of Cancel ends ShowDialog, in
        /// addition to its click handler calling Close.
        /// </summary>
        public void ShowAboutBox() {
            const string methodName = "SplashScreen.ShowAboutBox";
            TraceMe.Entry(1, methodName);
            try {
                Bitmap image;
                if (File.Exists(m_splashScreenImagePath)) {
                    drawProductInformation = false;
                    image = new Bitmap(m_splashScreenImagePath);
                } else {
                    image = new Bitmap(Properties.Resources.Default_SplashScreen);
                }
                

                this.BackgroundImage = (Image)image;
                Size = image.Size;
                btnOK.Visible = true;
                ShowDialog();
            } catch (Exception e) {
                TraceMe.TraceException(1, methodName, e);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        private void btnOK_Click(object sender, EventArgs e) {
            const string methodName = "SplashScreen.btnOK_Click";
            TraceMe.Entry(1, methodName);
            try {
                // Calls the hiding Close declared above, so the close is traced.
                Close();
            } catch (Exception ex) {
                TraceMe.TraceException(1, methodName, ex);
                throw;
            } finally {
                TraceMe.Exit(1, methodName);
            }
        }

        #region Dispose

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// The OK button starts hidden; only ShowAboutBox makes it visible.
        /// </summary>
        private void InitializeComponent() {
            this.btnOK = new Button();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.Cancel;
            this.btnOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new Point(676, 537);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Visible = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(797, 592);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private Button btnOK;

        #endregion
    }
}
