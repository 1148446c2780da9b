using System;
using System.Windows.Forms;

namespace Agilent.DataStoreServer
{
    /// <summary>
    /// The data store host program: runs its (normally hidden) host form, which starts the configured WCF services
    /// and stops them when it closes. Part 064 starts it by file name; /ShowWindow shows the form.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmStoreHost());
        }
    }
}
