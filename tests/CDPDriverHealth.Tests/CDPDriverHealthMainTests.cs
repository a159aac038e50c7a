/*
 * Drives the main window end to end through Host, one test at a time. Each test rebuilds the
 * registry and a fresh agent folder, opens the form, and judges it only by what a user sees: the
 * log text, the icons in the grid cells, whether Reinstall is enabled, and the menu items. Some
 * tests change the host between checks with the installer or Refresh, or answer dialogs through
 * Host.Answer.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CDPDriverHealth.Tests
{
    public class CDPDriverHealthMainTests
    {
        /// <summary>
        /// Compared against Host.Passed, which yields a row's upper filter, service and file cells
        /// in that order.
        /// </summary>
        static readonly bool[] AllPassed = { true, true, true };
        static readonly bool[] AllFailed = { false, false, false };

        [Fact]
        public void StartWithoutAgentDisablesBothActions()
        {
            // A negative agentKey writes no agent key, so the form finds no agent folder at all.
            Host.Reset(agentKey: -1);
            using (var form = Host.Open())
            {
                Assert.Contains("CDP Agent Not Installed", Host.Log(form));
                Assert.False(Host.Reinstall(form));
                Assert.False(Host.Menu(form, "uninstallDriversToolStripMenuItem").Enabled);
            }
        }

        [Fact]
        public void StartOnUnsupportedArchitectureReportsIt()
        {
            // The agent is still laid out and registered here, yet the log reports it as not
            // installed, so an unsupported architecture stops the check before the agent is
            // located.
            Host.Reset("IA64");
            using (var form = Host.Open())
            {
                Assert.Contains("does not support IA64", Host.Log(form));
                Assert.Contains("CDP Agent Not Installed", Host.Log(form));
                Assert.False(Host.Reinstall(form));
            }
        }

        [Fact]
        public void AboutOpensOverTheWindowWithProductAndVersion()
        {
            Host.Reset(agentKey: -1);
            using (var form = Host.Open())
            {
                // The menu click shows the dialog modally and returns only after Answer's timer
                // has clicked OK, so the dialog is already closed when the assertions below read
                // it.
                Form about = Host.Answer("OK", () => Host.Menu(form, "aboutToolStripMenuItem1").PerformClick());
                Assert.IsType<AboutBox>(about);
                Assert.Same(form, about.Owner);
                // Joining every control's text lets the product and version match whichever
                // control holds them.
                string text = string.Join(" ", about.Controls.Cast<Control>().Select(c => c.Text));
                Assert.Contains("CDPDriverHealth", text);
                Assert.Contains(typeof(AboutBox).Assembly.GetName().Version.ToString(), text);
                Assert.False(about.Visible);
            }
        }

        [Fact]
        public void HealthCheckOfInstalledDriversPassesEveryCell()
        {
            Host.Healthy();
            using (var form = Host.Open())
            {
                var grid = Host.Find<DataGridView>(form, "dataGridView");
                // Row 0 is the volume filter and row 1 the VSS filter; the Passed calls depend on
                // this order.
                Assert.Equal("R1VolumeFilter", grid.Rows[0].Cells[0].Value);
                Assert.Equal("R1VSSFilter", grid.Rows[1].Cells[0].Value);
                Assert.Equal(AllPassed, Host.Passed(form, 0));
                Assert.Equal(AllPassed, Host.Passed(form, 1));
                Assert.False(Host.Reinstall(form));
                Assert.True(Host.Menu(form, "uninstallDriversToolStripMenuItem").Enabled);
            }
        }

        [Fact]
        public void RefreshClearsTheLogAndChecksAgain()
        {
            // Reset lays out the agent but installs no driver, so the first check cannot find
            // r1fltr.
            string bin = Host.Reset();
            using (var form = Host.Open())
            {
                Assert.Contains("Could not locate service r1fltr", Host.Log(form));
                Host.InstallDrivers(bin);
                Host.Find<Button>(form, "Refresh_btn").PerformClick();
                // The earlier failure message is gone, which shows that Refresh clears the log
                // before it checks again.
                Assert.DoesNotContain("Could not locate service", Host.Log(form));
                Assert.Contains("r1fltr Service Located", Host.Log(form));
                Assert.Equal(AllPassed, Host.Passed(form, 0));
                Assert.Equal(AllPassed, Host.Passed(form, 1));
            }
        }

        [Theory]
        [InlineData("AMD64", true, "32", false)]
        [InlineData("x86", false, "64", false)]
        [InlineData("AMD64", true, "32", true)]
        public void ReinstallInstallsTheLayoutsDriversWithTheArchitecturesInstaller(string arch, bool v3, string otherBits, bool verbose)
        {
            // Without the other installer, passing cells show that this one did the work.
            string bin = Host.Reset(arch, v3);
            // With the other-bitness installer deleted, only the installer matching arch can have
            // made the cells pass. AMD64 rows remove the 32-bit one and the x86 row removes the
            // 64-bit one.
            File.Delete(Path.Combine(bin, "belvofen-install-driver" + otherBits + ".exe"));
            if (verbose)
            {
                // The installer first writes more than a pipe holds; unread, it gives up after 5 s.
                string installer = Path.Combine(bin, "belvofen-install-driver64.exe");
                File.Move(installer, installer + ".real");
                // The script writes 1,000,000 zero bytes to stdout. The real installer runs only
                // if head finishes within 5 seconds; otherwise the script exits 1 and the cells
                // stay failed.
                File.WriteAllText(installer, "#!/bin/sh\ntimeout 5 head -c 1000000 /dev/zero || exit 1\nexec mono \"$0.real\" \"$@\"\n");
                Process.Start("chmod", "+x '" + installer + "'").WaitForExit();
            }
            using (var form = Host.Open())
            {
                // Before Reinstall every volume cell fails, which is why the button is offered.
                Assert.Equal(AllFailed, Host.Passed(form, 0));
                Assert.True(Host.Reinstall(form));
                Host.Find<Button>(form, "Reinstall_btn").PerformClick();
                Assert.Equal(AllPassed, Host.Passed(form, 0));
                // Without the bin folder (v3 false) the VSS filter is never installed, so its
                // service key never reaches the disk.
                if (v3)
                    Assert.Equal(AllPassed, Host.Passed(form, 1));
                else
                    Assert.Null(Host.OnDisk(Host.Services + "r1vssfltr"));
                // Once every check passes, Reinstall is no longer offered.
                Assert.False(Host.Reinstall(form));
            }
        }

        [Theory]
        [InlineData("Yes")]
        [InlineData("No")]
        public void UninstallDriversRemovesThemOnlyWhenConfirmed(string answer)
        {
            string bin = Host.Healthy();
            using (var form = Host.Open())
            {
                // Answer clicks Yes or No on the confirmation box that the menu item opens.
                Form box = Host.Answer(answer, () => Host.Menu(form, "uninstallDriversToolStripMenuItem").PerformClick());
                Assert.NotNull(box);
                bool kept = answer == "No";
                // The installer's driver files end up in bin under names ending in fltr.sys, so
                // two remain when the user declines and none remain after uninstalling.
                Assert.Equal(kept ? 2 : 0, Directory.GetFiles(bin).Count(f => f.EndsWith("fltr.sys")));
                Assert.Equal(kept, Host.OnDisk(Host.Services + "r1fltr") != null);
                Assert.Equal(kept, Host.OnDisk(Host.Services + "r1vssfltr") != null);
                // OnDisk returns the key's stored values.xml, so these checks look for each
                // service name in the class key's filter list.
                Assert.Equal(kept, Host.OnDisk(Host.Volume).Contains("<string>r1fltr</string>"));
                Assert.Equal(kept, Host.OnDisk(Host.Vss).Contains("<string>r1vssfltr</string>"));
                Assert.Equal(kept, !Host.Log(form).Contains("Uninstallation of R1VolumeFilter Driver Successful"));
                Assert.Equal(kept, !Host.Log(form).Contains("Uninstallation of R1VSSFilter Driver Successful"));
            }
        }

        [Fact]
        public void FileExitClosesTheWindow()
        {
            Host.Reset(agentKey: -1);
            // Application.Run returns only after the form closes. The Shown handler clicks Exit
            // once the window is up, and IsDisposed confirms that the window closed.
            var form = new CDPDriverHealthMain();
            form.Shown += (s, e) => Host.Menu(form, "exitToolStripMenuItem1").PerformClick();
            Application.Run(form);
            Assert.True(form.IsDisposed);
        }
    }
}
