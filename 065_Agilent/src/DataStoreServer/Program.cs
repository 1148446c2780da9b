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
        static void Main(string[] args)
        {
            // ShowInTaskbar as Load sets it: under Mono, Load's change re-creates the handle and leaves the first window shown.
            Application.Run(new FrmStoreHost { ShowInTaskbar = Array.Exists(args, a => a.TrimStart('/').Equals("ShowWindow", StringComparison.OrdinalIgnoreCase)) });
        }
    }
}
