// Stand-in for the RC driver framework's action UI base (outside code): the control of a UI item, with the module's configuration, status and
// direct control service; closing asks its host to close it.
using System;
using System.Windows.Forms;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase.UIControls.Base
{
    public class ActionUIBase : UserControl, System.ComponentModel.ISupportInitialize
    {
        public event EventHandler CloseRequested;

        protected IGenericLCConfigBO ConfigBO { get; private set; }
        protected IGenericLCStatusBO StatusBO { get; private set; }
        protected IServiceProvider ServiceProvider { get; private set; }

        protected ICommandService CommandService
        {
            get { return ServiceProvider == null ? null : (ICommandService)ServiceProvider.GetService(typeof(ICommandService)); }
        }

        public virtual void Initialize(IGenericLCConfigBO configBO, IGenericLCStatusBO statusBO, IServiceProvider serviceProvider)
        {
            ConfigBO = configBO;
            StatusBO = statusBO;
            ServiceProvider = serviceProvider;
        }

        protected BindingSource CreateBindingSource(Type dataType)
        {
            return UIBinding.Create(dataType);
        }

        protected BindingSource CreateBindingSource(BindingSource parent, string dataMember)
        {
            return UIBinding.Create(parent, dataMember);
        }

        protected void InitHelp(HelpProvider helpProvider, string helpFile, string topic)
        {
            UIBinding.InitHelp(helpProvider, helpFile, topic);
        }

        protected void DoClose()
        {
            if (CloseRequested != null)
                CloseRequested(this, EventArgs.Empty);
            var form = FindForm();
            if (form != null && form.Controls.Contains(this))
                form.Close();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
