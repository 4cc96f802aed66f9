using System.Diagnostics;
using System.IO;
using Xunit;

namespace ToolShop.Tests
{
    // Runs CheckComponent.exe as the installer does and reads its exit code (low byte on Linux).
    public class CheckComponentTests
    {
        /// <summary>
        /// Created under LocalMachine in the folder MONO_REGISTRY_PATH names, so the program finds
        /// the key there.
        /// </summary>
        const string AceKey = "SOFTWARE/Wow6432Node/Microsoft/Office/14.0/Access Connectivity Engine/InstallRoot";

        static int Run(string args, string arch = null, bool withAceKey = false)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(CheckComponentTests).Assembly.Location), "CheckComponent.exe");
            // The path is quoted so a folder with spaces stays one argument.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false };
            // A new, empty registry folder for each run, so no key exists unless withAceKey asks
            // for it.
            string registry = Path.Combine(Path.GetTempPath(), "checkcomponent-registry-" + Path.GetRandomFileName());
            if (withAceKey)
                Directory.CreateDirectory(Path.Combine(registry, "LocalMachine", AceKey.ToLowerInvariant()));
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            // Both variables are removed so the test runner's own machine never decides the
            // answer; only arch sets one.
            start.EnvironmentVariables.Remove("PROCESSOR_ARCHITEW6432");
            start.EnvironmentVariables.Remove("PROCESSOR_ARCHITECTURE");
            if (arch != null)
                start.EnvironmentVariables["PROCESSOR_ARCHITECTURE"] = arch;
            using (Process p = Process.Start(start))
            {
                p.WaitForExit();
                // Only the low byte arrives on Linux; the sbyte cast turns 255, 254 and 253 back
                // into -1, -2 and -3.
                return (sbyte)p.ExitCode;
            }
        }

        [Fact]
        public void AccessCallerGetsMinusTwoWithoutAnyEngine() => Assert.Equal(-2, Run("0 0"));

        [Fact]
        public void AccessCallerGetsMinusOneWhenOnly32BitEngineIsRegistered() => Assert.Equal(-1, Run("0 0", withAceKey: true));

        [Fact]
        public void AccessCallerOn32BitInstallationGetsMinusOne() => Assert.Equal(-1, Run("0 0", arch: "x86"));

        [Fact]
        public void OfficeCallerAsking64BitOnAmd64InstallationGetsOne() => Assert.Equal(1, Run("1 0", arch: "AMD64"));

        [Fact]
        public void OfficeCallerAsking64BitOn32BitInstallationGetsZero() => Assert.Equal(0, Run("1 0", arch: "x86"));

        [Fact]
        public void OfficeCallerAsking32BitFollowsTheRegistry()
        {
            Assert.Equal(0, Run("1 1"));
            Assert.Equal(1, Run("1 1", withAceKey: true));
        }

        [Fact]
        public void WrongArgumentsGiveMinusThree()
        {
            // One argument, a first argument of 2 and a second argument of 2 are each rejected.
            Assert.Equal(-3, Run("1"));
            Assert.Equal(-3, Run("2 0"));
            Assert.Equal(-3, Run("1 2"));
        }
    }
}
