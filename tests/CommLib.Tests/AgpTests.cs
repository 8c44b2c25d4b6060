using System;
using System.IO;
using Pelrevan.ConexAGPCmdLib;
using Xunit;
using static Pelrevan.Tests.Ui;

namespace Pelrevan.Tests
{
    /// <summary>
    /// ConexAGPCmds through VCPWrap and a pty to the controller stand-in, called as the CONEX-AGP
    /// applet's DeviceInterface calls it (address 1, no axis letter).
    /// </summary>
    public sealed class AgpTests : IDisposable
    {
        private readonly ConexAGPCmds m_cmds = new ConexAGPCmds(null);
        private readonly StandIn m_standIn = new StandIn("agp");

        public AgpTests()
        {
            Assert.Equal(0, m_cmds.OpenInstrument(m_standIn.Port));
        }

        public void Dispose()
        {
            m_cmds.CloseInstrument();
            m_standIn.Dispose();
        }

        [Fact]
        public void OpenIdentifiesTheControllerAndReadsItsStatus()
        {
            string version, error, state, enabled;
            Assert.Equal(0, m_cmds.VE(1, out version, out _));
            Assert.Contains("CONEX-AGP", version);
            Assert.Equal(0, m_cmds.TS(1, out error, out state, out _));
            Assert.Equal("", error);
            Assert.Equal("0A", state);
            // "1MM1": the value follows the whole echo, not the first "M".
            Assert.Equal(0, m_cmds.MM_Get(1, out enabled, out _));
            Assert.Equal("1", enabled);
        }

        [Fact]
        public void LimitsAreWrittenAndRead()
        {
            double left, right;
            Assert.Equal(0, m_cmds.SL_Set(1, -2.5, out _));
            Assert.Equal(0, m_cmds.SR_Set(1, 2.5, out _));
            Assert.Equal(0, m_cmds.SL_Get(1, out left, out _));
            Assert.Equal(0, m_cmds.SR_Get(1, out right, out _));
            Assert.Equal(-2.5, left);
            Assert.Equal(2.5, right);
        }

        [Fact]
        public void TerminalCommandsAnswerAndUnknownOrUnansweredOnesAreRefused()
        {
            string response = string.Empty;
            Assert.Equal(0, m_cmds.WriteToInstrument("1ht?", ref response, 0));
            Assert.Equal("1HT1", response);
            Assert.Equal(0, m_cmds.WriteToInstrument("1TBH", ref response, 0));
            Assert.StartsWith("1TBH ", response);
            Assert.Equal(1, m_cmds.WriteToInstrument("1QQ", ref response, 0));
            Assert.Equal(Wait.Text(typeof(ConexAGPCmds), "Error_004"), response);
            // ZT, taken without an echo check, fails once the controller and its port are gone.
            m_standIn.Dispose();
            Assert.True(Pump(() => !File.Exists(m_standIn.Port)));
            Assert.Equal(1, m_cmds.WriteToInstrument("1ZT", ref response, 0));
        }
    }
}
