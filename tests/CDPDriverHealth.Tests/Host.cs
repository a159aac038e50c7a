using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CDPDriverHealth.Tests
{
    /// <summary>
    /// A host laid out as stubs/start.sh lays it, in a fresh folder of the test run: Mono's
    /// registry (pointed at the folder before the first registry access) and the agent's folder
    /// with the stand-in installer; and the forms' controls as a user reaches them.
    /// </summary>
    static class Host
    {
        const string Uninstall = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
        public const string Volume = @"SYSTEM\CurrentControlSet\Control\Class\{71A27CDD-812A-11D0-BEC7-08002BE2092F}";
        public const string Vss = @"SYSTEM\CurrentControlSet\Control\Class\{533c5b84-ec70-11d2-9505-00c04f79deaf}";
        public const string Services = @"SYSTEM\CurrentControlSet\Services\";
        public static readonly string[] AgentKeys = { Uninstall + "BelvoFenWindowsAgent", Uninstall + "BelvoFenStandardEdition", @"Software\BelvoFen\Agent", @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\BelvoFenWindowsAgent" };
        static readonly string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "host");
        static readonly string Repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));

        static Host()
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("SystemRoot", @"C:\WINDOWS");
        }

        /// <summary>
        /// Drops the agent and driver keys (which also drops this process's copies of them), sets
        /// the architecture and lays out a new agent folder, found through AgentKeys[agentKey]
        /// (none when negative). Returns the folder the program works in.
        /// </summary>
        public static string Reset(string arch = "AMD64", bool v3 = true, int agentKey = 0)
        {
            foreach (string key in AgentKeys.Concat(new[] { Volume, Vss, Services + "r1fltr", Services + "r1vssfltr" }))
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            Set(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment", "PROCESSOR_ARCHITECTURE", arch);
            string agent = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            string bin = v3 ? Path.Combine(agent, "bin") : agent;
            Process.Start("bash", "'" + Path.Combine(Repository, "stubs", "start.sh") + "' --lay-agent '" + bin + "'").WaitForExit();
            if (agentKey >= 0)
                SetAgent(agentKey, agent);
            return bin;
        }

        /// <summary>Points AgentKeys[agentKey] at folder, under the value name that key uses.</summary>
        public static void SetAgent(int agentKey, string folder)
        {
            Set(AgentKeys[agentKey], agentKey == 2 ? "InstallDir" : "InstallLocation", folder);
        }

        /// <summary>
        /// Installs both drivers with the stand-in installer in bin as Reinstall on x64 does, the
        /// VSS filter first.
        /// </summary>
        public static void InstallDrivers(string bin)
        {
            Directory.SetCurrentDirectory(bin);
            foreach (string inf in new[] { "R1VSSFilterInstall.inf", "R1VolumeFilterInstall.inf" })
                Process.Start(new ProcessStartInfo("belvofen-install-driver64.exe", "-i x64\\" + inf) { UseShellExecute = false }).WaitForExit();
        }

        public static string Healthy()
        {
            string bin = Reset();
            InstallDrivers(bin);
            return bin;
        }

        public static void Set(string key, string name, object value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
                k.SetValue(name, value);
        }

        /// <summary>The key's values as stored on disk, or null when the key is not there.</summary>
        public static string OnDisk(string key)
        {
            string file = Path.Combine(Root, "registry", "LocalMachine", key.ToLowerInvariant().Replace('\\', '/'), "values.xml");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>The main window created as Program creates it, and shown.</summary>
        public static CDPDriverHealthMain Open()
        {
            var form = new CDPDriverHealthMain();
            form.Show();
            return form;
        }

        public static bool Reinstall(Form form)
        {
            return Find<Button>(form, "Reinstall_btn").Enabled;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static string Log(Form form)
        {
            return Find<RichTextBox>(form, "richTextBox1").Text;
        }

        public static ToolStripItem Menu(Form form, string name)
        {
            return Find<MenuStrip>(form, "menuStrip").Items.Cast<ToolStripMenuItem>()
                .SelectMany(menu => menu.DropDownItems.Cast<ToolStripItem>()).Single(item => item.Name == name);
        }

        /// <summary>Row's upper filter, service and file cells: true where Check_icon (green) shows.</summary>
        public static bool[] Passed(Form form, int row)
        {
            return Enumerable.Range(1, 3).Select(cell =>
            {
                Color c = ((Bitmap)Find<DataGridView>(form, "dataGridView").Rows[row].Cells[cell].Value).GetPixel(8, 8);
                return c.G > c.R;
            }).ToArray();
        }

        /// <summary>
        /// Runs open, while a timer clicks the button named button on the dialog that it opens.
        /// Returns that dialog, or null when none opened.
        /// </summary>
        public static Form Answer(string button, Action open)
        {
            Form dialog = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == button);
                        if (b != null)
                        {
                            timer.Stop();
                            dialog = f;
                            b.PerformClick();
                        }
                    }
                };
                timer.Start();
                open();
            }
            return dialog;
        }
    }
}
