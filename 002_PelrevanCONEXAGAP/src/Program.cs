using System;
using System.Windows.Forms;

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
            // Creating the main form here is all Main does; no message loop is started.
            new frmMain();
        }
    }
}
