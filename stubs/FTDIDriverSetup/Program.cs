// Stand-in for the FTDI driver setup program (Installer.exe) that 007's installer action starts
// beside FTDIDriverSetup.msi. It installs nothing: it records its arguments and the folder it was
// started in, one per line, in Installer.log in that folder.
using System;
using System.IO;

namespace Pelrevan.Stubs.FTDIDriverSetup
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            File.WriteAllText("Installer.log", string.Join(" ", args) + Environment.NewLine + Environment.CurrentDirectory + Environment.NewLine);
        }
    }
}
