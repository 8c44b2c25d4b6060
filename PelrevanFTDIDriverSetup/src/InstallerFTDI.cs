/*
 * Runs as an installer class found by setup tooling through RunInstaller; after the base install,
 * it starts Installer.exe from this assembly's folder to install FTDIDriverSetup.msi quietly in a
 * hidden window.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.Reflection;

namespace Pelrevan.FTDIDriverSetup
{
    /// <summary>
    /// Class that helps installation of USB drivers
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public partial class InstallerFTDI : Installer
    {
        public InstallerFTDI()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary savedState)
        {
            base.Install(savedState);

            var path = Assembly.GetExecutingAssembly().Location;
            // The +1 keeps the trailing backslash: C:\App\x.dll gives 7, leaving C:\App\; with no
            // backslash it gives 0 and an empty path.
            var i = path.LastIndexOf("\\") + 1;
            path = path.Remove(i);

            var startInfo = new ProcessStartInfo
            {
                WorkingDirectory = path,
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "Installer.exe",
                Arguments = "/quiet /i FTDIDriverSetup.msi"
            };

            // Disposing the Process object releases its handle; the setup it started keeps running.
            using (var process = new Process { StartInfo = startInfo })
            {
                // Install returns without waiting for the started setup to finish.
                process.Start();
            }
        }
    }
}
