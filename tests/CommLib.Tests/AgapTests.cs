/*
 * Calls ConexAGAPCmds directly over a pty to a StandIn controller. The constructor opens the link
 * for each test and Dispose closes it. The calls take address 1 and return 0 on success, handing
 * their values back through out parameters. State and Position wrap the status and position reads.
 * Wait supplies a log with logging turned off, and reads library resource texts the same way the
 * library loads them.
 */
using System;
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using Pelrevan.Common.Logging;
using Pelrevan.ConexAGAPCmdLib;
using Xunit;
using static Pelrevan.Tests.Ui;

namespace Pelrevan.Tests
{
    /// <summary>
    /// ConexAGAPCmds through VCPWrap and a pty to the controller stand-in, called as
    /// DeviceInterface/AxisInterface of the CONEX-AGAP applet call it (address 1, axes U and V).
    /// </summary>
    public sealed class AgapTests : IDisposable
    {
        private readonly ConexAGAPCmds m_cmds = new ConexAGAPCmds(Wait.QuietLog());
        private readonly StandIn m_standIn = new StandIn("agap");

        public AgapTests()
        {
            // Opening must succeed, or every test in the class fails here.
            Assert.Equal(0, m_cmds.OpenInstrument(m_standIn.Port));
        }

        public void Dispose()
        {
            m_cmds.CloseInstrument();
            m_standIn.Dispose();
        }

        private string State()
        {
            string error, state;
            // Only the state code is returned; the error text and the last out value are ignored.
            Assert.Equal(0, m_cmds.TS(1, out error, out state, out _));
            return state;
        }

        private double Position(string axis)
        {
            double position;
            Assert.Equal(0, m_cmds.TP(1, axis, out position, out _));
            return position;
        }

        [Fact]
        public void OpenIdentifiesTheControllerAndReadsItsStatus()
        {
            string version, error, state;
            Assert.Equal(0, m_cmds.VE(1, out version, out _));
            Assert.Contains("CONEX-AGAP", version);
            Assert.Equal(0, m_cmds.TS(1, out error, out state, out _));
            // Right after opening, the error text is empty and the state is "32".
            Assert.Equal("", error);
            Assert.Equal("32", state);
        }

        [Fact]
        public void LimitsAreWrittenAndRead()
        {
            double left, right;
            Assert.Equal(0, m_cmds.SL_Set(1, "U", -0.5, out _));
            Assert.Equal(0, m_cmds.SR_Set(1, "U", 0.25, out _));
            Assert.Equal(0, m_cmds.SL_Get(1, "U", out left, out _));
            Assert.Equal(0, m_cmds.SR_Get(1, "U", out right, out _));
            Assert.Equal(-0.5, left);
            Assert.Equal(0.25, right);
        }

        [Fact]
        public void MotorStateIsWrittenAndRead()
        {
            string motor;
            Assert.Equal(0, m_cmds.MM_Set(1, 0, out _));
            Assert.Equal(0, m_cmds.MM_Get(1, out motor, out _));
            Assert.Equal("0", motor);
        }

        [Fact]
        public void CoefficientIsReadPastTheEchoThatHoldsItsDigit()
        {
            // The reply "1KY12.5" holds the address digit in its echo "1KY1".
            double coefficient;
            // PW_Set(1, 1) comes before KY; the terminal test shows that PW1 changes the state to
            // "14".
            Assert.Equal(0, m_cmds.PW_Set(1, 1, out _));
            Assert.Equal(0, m_cmds.KY_Set(1, "1", 2.5, out _));
            Assert.Equal(0, m_cmds.KY_Get(1, "1", out coefficient, out _));
            Assert.Equal(2.5, coefficient);
        }

        [Fact]
        public void JogRunsToTheLimitWhichTheStatusReports()
        {
            string error, state;
            Assert.Equal(0, m_cmds.SR_Set(1, "V", 0.05, out _));
            // The V right limit is 0.05, so the jog stops there.
            Assert.Equal(0, m_cmds.JA_Set(1, "V", 100, out _));
            Assert.Equal("46", State());
            Assert.True(Pump(() => Position("V") == 0.05));
            Assert.Equal(0, m_cmds.TS(1, out error, out state, out _));
            // The error text is the library's ControllerErrorC2 resource followed by a comma.
            Assert.Equal(Wait.Text(typeof(ConexAGAPCmds), "ControllerErrorC2") + ",", error);
            // Jog speed 0 ends the jog, and the state then reads "35".
            Assert.Equal(0, m_cmds.JA_Set(1, "V", 0, out _));
            Assert.Equal("35", State());
        }

        [Fact]
        public void TerminalCommandsAnswerAndUnknownOrUnansweredOnesAreRefused()
        {
            string response = string.Empty;
            // A lowercase command is answered with an upper-case echo.
            Assert.Equal(0, m_cmds.WriteToInstrument("1id?", ref response, 0));
            Assert.StartsWith("1ID", response);
            Assert.Equal(0, m_cmds.WriteToInstrument("1PW1", ref response, 0));
            Assert.Equal("14", State());
            Assert.Equal(0, m_cmds.WriteToInstrument("1ZT", ref response, 0));
            Assert.Contains("1SLU-0.75", response);
            Assert.Equal(1, m_cmds.WriteToInstrument("1QQ", ref response, 0));
            // An unknown command returns 1 and leaves the Error_004 resource text in the response.
            Assert.Equal(Wait.Text(typeof(ConexAGAPCmds), "Error_004"), response);
            // ZT, taken without an echo check, fails once the controller and its port are gone.
            m_standIn.Dispose();
            // Waits until the pty path is gone before sending again.
            Assert.True(Pump(() => !File.Exists(m_standIn.Port)));
            Assert.Equal(1, m_cmds.WriteToInstrument("1ZT", ref response, 0));
        }

        [Fact]
        public void ThreadsSharingTheLinkGetTheirOwnReplies()
        {
            // Sixty parallel calls alternate position and state reads; each must get its own kind
            // of reply, 0 or "32".
            Parallel.For(0, 60, i => Assert.True(i % 2 == 0 ? Position("U") == 0 : State() == "32"));
        }

        [Fact]
        public void ALostLinkFailsInsteadOfThrowing()
        {
            string error, state;
            m_standIn.Dispose();
            // With the StandIn disposed, commands return FAILURE instead of throwing.
            Assert.Equal(ConexAGAPCmds.FAILURE, m_cmds.TS(1, out error, out state, out _));
            // Closing a lost link still returns 0.
            Assert.Equal(0, m_cmds.CloseInstrument());
            Assert.Equal(ConexAGAPCmds.FAILURE, m_cmds.ST(1, out _));
            Assert.NotEqual(0, m_cmds.OpenInstrument("/tmp/conex-no-such-port"));
        }
    }

    /// <summary>
    /// Test helpers: a quiet log and resource texts of the libraries.
    /// </summary>
    internal static class Wait
    {
        /// <summary>
        /// A log in the temp folder that writes no entries.
        /// </summary>
        public static Log QuietLog()
        {
            // Both base properties are set before GetLog, so the log it returns has the temp path
            // and the deactivated level.
            LogManager.Instance.SetBaseProperty("CommLib.Tests", FileLoggingMethod.LOG_FILE_PATH_PROPERTY, Path.GetTempPath());
            LogManager.Instance.SetBaseProperty("CommLib.Tests", LogManager.PROPERTY_LOGGING_LEVEL, Log.LOG_LEVEL_DEACTIVATE.ToString());
            return LogManager.Instance.GetLog("CommLib.Tests");
        }

        /// <summary>
        /// A resource text of a command library, as the library loads it.
        /// </summary>
        public static string Text(Type library, string key)
        {
            string text = new ResourceManager(library.Namespace + ".Properties.Resources", library.Assembly).GetString(key);
            // A key absent from the resources would give null, so the test fails here instead of
            // comparing against an empty text.
            Assert.False(string.IsNullOrEmpty(text));
            return text;
        }
    }
}
