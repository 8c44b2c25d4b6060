using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Pelrevan.Tests
{
    /// <summary>
    /// Starts the controller stand-in (stubs/ConexStandIn/start.sh) on a pseudo-terminal of its own
    /// and stops it again. Port is the pty path, i.e. the instrument key the libraries open. The
    /// process that opens it needs the pty shim in LD_PRELOAD (tests/run sets it).
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        #region Private Members

        private static int m_count;
        private Process m_process;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts a stand-in for the given model, "agap" or "agp", or for "silent" a pty on which
        /// nothing answers, and waits until its port exists.
        /// </summary>
        public StandIn(string model)
        {
            Port = string.Format("/tmp/conex-{0}-{1}-{2}", model, Process.GetCurrentProcess().Id, Interlocked.Increment(ref m_count));
            string script = FindScript();

            // setsid makes the watcher shell the leader of a new process group, so Dispose ends
            // socat and the stand-in together. The shell also ends the group when its standard
            // input closes, which happens too when this process dies without disposing.
            string run = model == "silent" ? "socat PTY,link=\"$1\",raw,echo=0 \"EXEC:sleep 600\" 2>/dev/null" : "bash \"$0\" \"$1\" \"$2\"";
            ProcessStartInfo info = new ProcessStartInfo("setsid", string.Format(
                "bash -c '{3} & read -r line; kill 0' \"{0}\" \"{1}\" {2}", script, Port, model, run));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            // A link of this name may be left by an earlier run whose pid came round again: the
            // wait below must see the one this stand-in makes.
            File.Delete(Port);
            m_process = Process.Start(info);

            DateTime deadline = DateTime.Now.AddSeconds(10);
            while (!File.Exists(Port))
            {
                if (DateTime.Now > deadline || m_process.HasExited)
                {
                    Dispose();
                    throw new InvalidOperationException("Controller stand-in did not start: " + script);
                }
                Thread.Sleep(50);
            }
        }

        #endregion

        #region Public members

        /// <summary>
        /// The pty path, used as the instrument key.
        /// </summary>
        public string Port { get; private set; }

        /// <summary>
        /// True while this process has the pty open.
        /// </summary>
        public bool IsOpenHere
        {
            get { return Directory.GetFiles("/proc/self/fd").Any(fd => ReadLink(fd) == ReadLink(Port)); }
        }

        /// <summary>
        /// Ends the stand-in's process group.
        /// </summary>
        public void Dispose()
        {
            if (m_process != null)
            {
                if (!m_process.HasExited)
                {
                    kill(-m_process.Id, 15);
                }
                m_process.WaitForExit(5000);
                m_process.Dispose();
                m_process = null;
            }
        }

        #endregion

        #region Private functions

        [DllImport("libc", SetLastError = true)]
        private static extern int kill(int pid, int signal);

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        private static string ReadLink(string path)
        {
            byte[] buffer = new byte[256];
            int length = readlink(path, buffer, buffer.Length);
            return length < 0 ? null : System.Text.Encoding.UTF8.GetString(buffer, 0, length);
        }

        /// <summary>
        /// Looks for stubs/ConexStandIn/start.sh above the test assembly's folder.
        /// </summary>
        private static string FindScript()
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(typeof(StandIn).Assembly.Location));
            while (dir != null)
            {
                string script = Path.Combine(dir.FullName, "stubs", "ConexStandIn", "start.sh");
                if (File.Exists(script))
                {
                    return script;
                }
                dir = dir.Parent;
            }
            throw new FileNotFoundException("stubs/ConexStandIn/start.sh not found");
        }

        #endregion
    }
}
