using System;
using System.Linq;
using System.Windows.Forms;
using Pelrevan.Common.Logging;

namespace Pelrevan.CONEXAGP
{
    public class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// The command line holds the instrument keys: the first one drives X and the second Y.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain form = new frmMain();
            form.EnableLog(true);
            form.StartApplet(new[] { "Caption" }.Concat(args.Select(a => "InstrumentKey")).ToArray(), new[] { "CONEX-AGP" }.Concat(args).ToArray());
            Application.Run(form);
            LogManager.Instance.Shutdown();
        }
    }
}
