// Stand-in for the RC driver framework's binding helpers of its driver UIs (outside code): binding sources over a type or a member of another source.
using System;
using System.Windows.Forms;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    internal static class UIBinding
    {
        public static BindingSource Create(Type dataType)
        {
            return new BindingSource { DataSource = dataType };
        }

        public static BindingSource Create(BindingSource parent, string dataMember)
        {
            return new BindingSource(parent, dataMember);
        }

        public static void InitHelp(HelpProvider helpProvider, string helpFile, string topic)
        {
            if (helpProvider != null)
                helpProvider.HelpNamespace = helpFile;
        }
    }
}
