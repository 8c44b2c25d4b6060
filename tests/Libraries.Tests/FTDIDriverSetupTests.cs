using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Pelrevan.Tests
{
    public class FTDIDriverSetupTests
    {
        /// <summary>
        /// Runs the installer action in Mono's installutil from the DLL's folder; the action starts
        /// the driver setup stand-in there without waiting, so the test waits for its record.
        /// </summary>
        [Fact]
        public void InstallUtilStartsDriverSetupBesideDll()
        {
            string folder = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(FTDIDriverSetupTests).Assembly.Location),
                "../../../../PelrevanFTDIDriverSetup/bin/Debug"));
            string record = Path.Combine(folder, "Installer.log");
            File.Delete(record);

            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/installutil.exe Pelrevan.FTDIDriverSetup.dll")
            {
                WorkingDirectory = folder,
                UseShellExecute = false
            };
            using (Process installUtil = Process.Start(startInfo))
            {
                Assert.True(installUtil.WaitForExit(60000));
                Assert.Equal(0, installUtil.ExitCode);
            }
            for (int i = 0; i < 150 && !(File.Exists(record) && File.ReadAllLines(record).Length == 2); i++)
            {
                Thread.Sleep(200);
            }

            string[] lines = File.ReadAllLines(record);
            File.Delete(record);
            Assert.Equal(new[] { "/quiet /i FTDIDriverSetup.msi", folder }, lines);
        }
    }
}
