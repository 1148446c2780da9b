/*
 * Holds the observable list of plug-in view models that the dashboard panel shows. An internal
 * caller hands over a batch, and the items are appended one at a time in enumeration order, so
 * bound views get one change notification per item.
 */
namespace Agilent.RapidControl.StatusDashboard
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class DashboardPanelViewModel : ViewModelBase
    {
        #region Fields (1) 

        private readonly ObservableCollection<PluginViewModel> m_pluginContainers = new ObservableCollection<PluginViewModel>();

        #endregion Fields 

        #region Properties (1) 

        public ObservableCollection<PluginViewModel> PluginContainers
        {
            get { return m_pluginContainers; }
        }

        #endregion Properties 

        #region Methods (2) 

        // Internal Methods (1) 

        internal void AddPlugInControls(IEnumerable<PluginViewModel> plugIns)
        {
            // Duplicates are not filtered; passing the same plug-in twice lists it twice.
            foreach (var plugin in plugIns)
            {
                AddControl(plugin);
            }
        }

        // Private Methods (1) 

        private void AddControl(PluginViewModel plugInContainer)
        {
            m_pluginContainers.Add(plugInContainer);
        }

        #endregion Methods 
    }
}
