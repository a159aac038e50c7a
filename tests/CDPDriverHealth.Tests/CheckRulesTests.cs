/*
 * Pins down single rules of the health check. Each test starts from a healthy or freshly reset
 * host and changes one registry value or file. It then opens the form through Check and asserts
 * the log message, which of the three cells in each row fail, and whether Reinstall is offered.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace CDPDriverHealth.Tests
{
    /// <summary>The rules that the health check and Reinstall rest on.</summary>
    public class CheckRulesTests
    {
        /// <summary>
        /// Reads both rows, the Reinstall state and the log while the form is open; the using block
        /// disposes the form before the results are asserted.
        /// </summary>
        static string Check(out bool[] volume, out bool[] vss, out bool reinstall)
        {
            using (var form = Host.Open())
            {
                volume = Host.Passed(form, 0);
                vss = Host.Passed(form, 1);
                reinstall = Host.Reinstall(form);
                return Host.Log(form);
            }
        }

        [Fact]
        public void UpperFiltersWithVolumeFilterBeforeVssFilterFails()
        {
            Host.Healthy();
            // Only the order inside the VSS class key's list changes, yet the VSS row's upper
            // filter cell fails, so the position of r1vssfltr within the list matters.
            Host.Set(Host.Vss, "UpperFilters", new[] { "r1fltr", "r1vssfltr" });
            string log = Check(out bool[] volume, out bool[] vss, out bool reinstall);
            Assert.Contains("Could not validate the required value of {533}", log);
            Assert.Equal(new[] { false, true, true }, vss);
            Assert.Equal(new[] { true, true, true }, volume);
            Assert.True(reinstall);
        }

        [Theory]
        [InlineData(4, "r1fltr Service found but is marked as disabled")]
        [InlineData(1, "Service found but with improper service status r1fltr")]
        [InlineData(null, "Could not locate service r1fltr")]
        public void ServiceStartOtherThanBootFails(object start, string message)
        {
            Host.Healthy();
            // A missing Start value leaves the service key in place but is still reported as an
            // unlocatable service; in every case only the volume row's service cell fails.
            if (start == null)
                Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Host.Services + "r1fltr", true).DeleteValue("Start");
            else
                Host.Set(Host.Services + "r1fltr", "Start", start);
            string log = Check(out bool[] volume, out bool[] vss, out bool reinstall);
            Assert.Contains(message, log);
            Assert.Equal(new[] { true, false, true }, volume);
            Assert.True(reinstall);
        }

        [Theory]
        [InlineData("r1fltr")]
        [InlineData("r1vssfltr")]
        public void DeleteFlagOnEitherServiceAsksForRebootAndOffersReinstall(string service)
        {
            Host.Healthy();
            // A DeleteFlag leaves every cell passing, yet the log asks for a reboot and Reinstall
            // is still offered.
            Host.Set(Host.Services + service, "DeleteFlag", 1);
            string log = Check(out bool[] volume, out bool[] vss, out bool reinstall);
            Assert.Contains(service + " service is marked for delete. Reboot required", log);
            Assert.Equal(new[] { true, true, true }, volume);
            Assert.Equal(new[] { true, true, true }, vss);
            Assert.True(reinstall);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void AgentIsFoundThroughTheFirstKeyThatExists(int agentKey)
        {
            // The keys after the one that holds the agent point at a folder without it.
            Host.Reset(agentKey: agentKey);
            // Keys 0 to 2 are searched; key 3 is covered by the Wow6432Node test. Pointing the
            // later keys at a missing folder shows that the first existing key decides the folder.
            for (int later = agentKey + 1; later < 3; later++)
                Host.SetAgent(later, "/nonexistent");
            string log = Check(out bool[] volume, out bool[] vss, out bool reinstall);
            Assert.DoesNotContain("CDP Agent Not Installed", log);
            Assert.DoesNotContain("Could not set the directory", log);
            // No driver is installed, so with the agent found the check reaches the services and
            // misses r1vssfltr.
            Assert.Contains("Could not locate service r1vssfltr", log);
            Assert.True(reinstall);
        }

        [Fact]
        public void AgentOnlyUnderWow6432NodeIsTheWrongVersion()
        {
            // Only the Wow6432Node key holds the agent, which is reported as a wrong version
            // rather than used.
            Host.Reset(agentKey: 3);
            using (var form = Host.Open())
            {
                Assert.Contains("Wrong version of CDP installed on this architecture.", Host.Log(form));
                Assert.Contains("CDP Agent Not Installed", Host.Log(form));
            }
        }

        [Fact]
        public void ReinstallWithoutInstallerFilesReportsThem()
        {
            string bin = Host.Reset();
            // On the default AMD64 architecture the 64-bit installer is the one Reinstall needs.
            // Without it nothing is installed, and the button stays enabled for another try.
            File.Delete(Path.Combine(bin, "belvofen-install-driver64.exe"));
            using (var form = Host.Open())
            {
                Host.Find<Button>(form, "Reinstall_btn").PerformClick();
                Assert.Contains("File(s) do not exist", Host.Log(form));
                Assert.Equal(new[] { false, false, false }, Host.Passed(form, 0));
                Assert.True(Host.Reinstall(form));
            }
        }
    }
}
