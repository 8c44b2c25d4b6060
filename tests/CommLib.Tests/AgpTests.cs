using System;
using System.IO;
using System.Threading;
using Pelrevan.ConexAGPCmdLib;
using Xunit;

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

        private string State()
        {
            string error, state;
            Assert.Equal(0, m_cmds.TS(1, out error, out state, out _));
            return state;
        }

        private double Position()
        {
            double position;
            Assert.Equal(0, m_cmds.TP(1, out position, out _));
            return position;
        }

        private string LastError()
        {
            string error;
            Assert.Equal(0, m_cmds.TE(1, out error, out _));
            return error;
        }

        private void Home()
        {
            Assert.Equal(0, m_cmds.OR(1, out _));
            Wait.Until(() => State() == "32");
        }

        [Fact]
        public void OpenIdentifiesTheControllerWhichRefusesMovesBeforeHoming()
        {
            string version, error, state;
            Assert.Equal(0, m_cmds.VE(1, out version, out _));
            Assert.Contains("CONEX-AGP", version);
            Assert.Equal(0, m_cmds.TS(1, out error, out state, out _));
            Assert.Equal("", error);
            Assert.Equal("0A", state);
            Assert.Equal(0, m_cmds.PA_Set(1, 1.0, out _));
            Assert.NotEqual("@", LastError());
            Assert.Equal("0A", State());
        }

        [Fact]
        public void HomeSearchEndsReadyAtZero()
        {
            Assert.Equal(0, m_cmds.OR(1, out _));
            Assert.Equal("1E", State());
            Wait.Until(() => State() == "32");
            Assert.Equal(0.0, Position());
        }

        [Fact]
        public void MovesShowInThePolledPosition()
        {
            Home();
            Assert.Equal(0, m_cmds.PA_Set(1, 4, out _));
            Assert.Equal("28", State());
            Wait.Until(() => State() == "33");
            Assert.Equal(0, m_cmds.PR_Set(1, -1.5, out _));
            Wait.Until(() => Position() == 2.5);
        }

        [Fact]
        public void LimitsAreWrittenReadAndKeepMovesInside()
        {
            double left, right;
            Home();
            Assert.Equal(0, m_cmds.SL_Set(1, -2.5, out _));
            Assert.Equal(0, m_cmds.SR_Set(1, 2.5, out _));
            Assert.Equal(0, m_cmds.SL_Get(1, out left, out _));
            Assert.Equal(0, m_cmds.SR_Get(1, out right, out _));
            Assert.Equal(-2.5, left);
            Assert.Equal(2.5, right);
            Assert.Equal(0, m_cmds.PR_Set(1, 3, out _));
            Assert.NotEqual("@", LastError());
        }

        [Fact]
        public void StopEndsAMoveShort()
        {
            Home();
            Assert.Equal(0, m_cmds.PA_Set(1, 10, out _));
            Assert.Equal(0, m_cmds.ST(1, out _));
            Assert.Equal("33", State());
            double stopped = Position();
            Thread.Sleep(100);
            Assert.Equal(stopped, Position());
            Assert.True(stopped < 10);
        }

        [Fact]
        public void DisableRefusesMovesUntilEnabled()
        {
            string motor;
            Home();
            Assert.Equal(0, m_cmds.MM_Set(1, 0, out _));
            Assert.Equal("3C", State());
            Assert.Equal(0, m_cmds.MM_Get(1, out motor, out _));
            Assert.Equal("0", motor);
            Assert.Equal(0, m_cmds.PR_Set(1, 1, out _));
            Assert.NotEqual("@", LastError());
            Assert.Equal(0, m_cmds.MM_Set(1, 1, out _));
            Assert.Equal("34", State());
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
            Wait.Until(() => !File.Exists(m_standIn.Port));
            Assert.Equal(1, m_cmds.WriteToInstrument("1ZT", ref response, 0));
        }
    }
}
