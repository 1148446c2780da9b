using System.Xml.XPath;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TELBEZODevImg {
    public partial class TELBEZOResources : System.Windows.ResourceDictionary {
        
        /// <summary>
        /// TELBEZOResources Constructor
        /// </summary>
        public TELBEZOResources() {
            // Loads the empty resource dictionary declared in TELBEZOResources.xaml; this is required
            // before the plugin assigns it.
            this.InitializeComponent();
        }
    }
}
