using System;
using System.Linq;
using System.Windows.Forms;
using Pelrevan.Common.Logging;

namespace Pelrevan.CONEXAGAP
{
    public class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Each argument is "name=value", e.g. InstrumentKey=COM3 Caption=CONEX-AGAP.
            frmMain form = new frmMain();
            form.StartApplet(args.Select(a => a.Split('=')[0]).ToArray(), args.Select(a => a.Substring(a.IndexOf('=') + 1)).ToArray());
            Application.Run(form);
            LogManager.Instance.Shutdown();
        }
    }
}
