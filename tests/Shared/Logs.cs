using System.Reflection;
using Pelrevan.Common.Logging;
using Xunit.Sdk;

[assembly: Pelrevan.Tests.ShutLogsDown]

namespace Pelrevan.Tests
{
    /// <summary>
    /// Shuts the logs down after each test of the assembly, as the programs do once their message
    /// loop has ended, and lets the next test start new ones. A log still open when the runner
    /// exits is finalized after the file it writes to, and the runner ends with a fatal error.
    /// </summary>
    public sealed class ShutLogsDownAttribute : BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest)
        {
            LogManager.Reset();
        }
    }
}
