/*
 * Shows the comparison form and pumps pending window messages so it lays out. It then reads
 * private fields to check that exactly one MethodCompViewer fills a panel that itself fills the
 * form, that the viewer's compare button is enabled and that the title is set. The using block
 * disposes the form.
 */
using System.Linq;
using System.Windows.Forms;
using Agilent.MSAcquisition.AgtMethodCompViewer;
using Agilent.MSAcquisition.IxtaRel;
using Xunit;

namespace Tests.P010
{
    /// <summary>The comparison viewer form as a caller shows it: the viewer fills its panel with comparing allowed.</summary>
    [Collection("Registry")]
    public class ComparisonViewerFormTests
    {
        [Fact]
        public void ShowsTheViewerFillingTheFormWithTheCompareButtonEnabled()
        {
            // MethodComparatorTests.Homes runs first, so the form is built with the same setup
            // those tests use.
            Tests.P095.MethodComparatorTests.Homes();
            using (var form = new ComparisonViewerForm())
            {
                form.Show();
                Application.DoEvents();
                var panel = (Panel)TestUtil.Get(form, "panel1");
                var viewer = Assert.IsType<MethodCompViewer>(Assert.Single(panel.Controls.Cast<Control>()));
                Assert.Equal(DockStyle.Fill, viewer.Dock);
                Assert.Equal(DockStyle.Fill, panel.Dock);
                Assert.True(((ToolStripButton)TestUtil.Get(viewer, "compareToolStripButton")).Enabled);
                Assert.Equal("Method Comparison", form.Text);
            }
        }
    }
}
