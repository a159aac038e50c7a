// Stand-in for the BelvoFen agent's driver installer, laid into the agent's folder as
// belvofen-install-driver32.exe and belvofen-install-driver64.exe. It installs or uninstalls the
// one driver service that an .inf file describes: the driver file, the service key and the
// UpperFilters lists that the .inf's AddReg lines name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace BelvoFenInstallDriver
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2 || (args[0] != "-i" && args[0] != "/i" && args[0] != "-u" && args[0] != "/u"))
            {
                Console.Error.WriteLine("usage: belvofen-install-driver -i|-u|/i|/u <file.inf>");
                return 2;
            }
            // Mono drops the backslash of x64\file.inf, so the .inf is the file in a folder below
            // the working directory whose relative path, without separators, equals the argument.
            string wanted = args[1].Replace("\\", "").Replace("/", "");
            string cwd = Directory.GetCurrentDirectory();
            string inf = Directory.GetDirectories(cwd).SelectMany(dir => Directory.GetFiles(dir, "*.inf", SearchOption.AllDirectories))
                .FirstOrDefault(f => f.Substring(cwd.Length).Replace("/", "").Equals(wanted, StringComparison.OrdinalIgnoreCase));
            if (inf == null)
            {
                Console.Error.WriteLine("cannot find " + args[1]);
                return 1;
            }

            string name = null, binary = null;
            int start = -1;
            var filterKeys = new List<string>();
            try
            {
                foreach (string raw in File.ReadAllLines(inf))
                {
                    string line = raw.Split(';')[0].Trim();
                    string[] parts = line.Split(new[] { '=' }, 2);
                    string directive = parts[0].Trim();
                    string value = parts.Length == 2 ? parts[1].Trim() : "";
                    if (directive.Equals("AddService", StringComparison.OrdinalIgnoreCase))
                        name = value.Split(',')[0].Trim();
                    else if (directive.Equals("StartType", StringComparison.OrdinalIgnoreCase))
                        start = int.Parse(value);
                    else if (directive.Equals("ServiceBinary", StringComparison.OrdinalIgnoreCase))
                        binary = value.Replace("%12%", Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers");
                    else if (parts.Length == 1 && line.StartsWith("HKLM,", StringComparison.OrdinalIgnoreCase))
                    {
                        string[] reg = line.Split(',').Select(s => s.Trim()).ToArray();
                        if (reg.Length == 5 && reg[2] == "UpperFilters" && reg[3] == "0x00010008")
                            filterKeys.Add(reg[1]);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot read " + inf + ": " + e.Message);
                return 1;
            }
            if (name == null || binary == null || start < 0)
            {
                Console.Error.WriteLine(inf + " has no AddService with StartType and ServiceBinary");
                return 1;
            }

            bool install = args[0].EndsWith("i");
            // Under MONO_IOMAP a path that begins with a drive letter is one file of that literal
            // name in the working directory; File.Move and File.Delete keep that name.
            if (install)
            {
                string copy = name + ".copy";
                File.Copy(Path.Combine(Path.GetDirectoryName(inf), binary.Substring(binary.LastIndexOf('\\') + 1)), copy, true);
                File.Delete(binary);
                File.Move(copy, binary);
                using (RegistryKey service = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Services\\" + name))
                    service.SetValue("Start", start, RegistryValueKind.DWord);
            }
            else
            {
                File.Delete(binary);
                Registry.LocalMachine.DeleteSubKeyTree("SYSTEM\\CurrentControlSet\\Services\\" + name, false);
            }
            foreach (string keyName in filterKeys)
            {
                using (RegistryKey key = install ? Registry.LocalMachine.CreateSubKey(keyName) : Registry.LocalMachine.OpenSubKey(keyName, true))
                {
                    if (key == null)
                        continue;
                    var filters = ((key.GetValue("UpperFilters") as string[]) ?? new string[0]).ToList();
                    if (install && !filters.Contains(name))
                        filters.Add(name);
                    if (!install)
                        filters.Remove(name);
                    key.SetValue("UpperFilters", filters.ToArray(), RegistryValueKind.MultiString);
                }
            }
            Console.WriteLine((install ? "installed " : "uninstalled ") + name);
            return 0;
        }
    }
}
