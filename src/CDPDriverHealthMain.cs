/*
 * Checks and repairs the filter-driver setup of an installed agent from a Windows Forms window.
 * Results show as pass or fail icons in a grid, and messages are appended to a read-only text box.
 * The constructor and the Refresh button run initializeSetup, which sets Arch from the registry,
 * finds installPath, decides cdp3_x from whether a bin folder exists, makes that folder the
 * process's current directory, resets the grid and calls installCheck. installCheck reads the
 * filter class keys, the service Start values, the driver files and the DeleteFlag values, and
 * enables Reinstall only when something failed. Reinstall and the uninstall menu item run an
 * installer executable through Execute with relative paths, so they depend on the current
 * directory and on Arch and cdp3_x staying as initializeSetup left them.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.ServiceProcess;

namespace CDPDriverHealth
{
    public partial class CDPDriverHealthMain : Form
    {
        /// <summary>
        /// Holds the detected architecture as 86, 64 or 0. It is set by is64BitOperatingSystem and
        /// read by installDirectory, uninstallDrivers and the Reinstall handler to choose between
        /// the 32 bit and 64 bit installer and inf folders.
        /// </summary>
        private int Arch = 0;
        /// <summary>
        /// Folder read from the first matching registry key in installDirectory. It is never
        /// cleared, so it keeps the last value found, and it is null when the key exists but lacks
        /// the named value.
        /// </summary>
        private string installPath;
        /// <summary>
        /// True when installPath has a bin subfolder; selects the two-row layout with the VSS
        /// filter and makes the bin folder the working directory. initializeSetup only ever sets it
        /// to true, so once a bin folder has been seen it stays true for the life of the form.
        /// </summary>
        private bool cdp3_x = false;
        /// <summary>
        /// Toggles the ImapiService: a running service is stopped, a stopped one is started, and
        /// any other state, such as a pending one, gets Stop. It always returns true; failures from
        /// ServiceController surface as exceptions, not as the return value.
        /// </summary>
        private bool serviceStart()
        {
             ServiceController myService = new ServiceController();
             myService.ServiceName = "ImapiService";
             // Status is compared by its enum name, so "Running" and "Stopped" match
             // ServiceControllerStatus.Running and ServiceControllerStatus.Stopped.
             string servStat = myService.Status.ToString();

              if (servStat == "Running"){
                  myService.Stop();
              }

               else if (servStat == "Stopped")
               {
                  myService.Start();
               }
             else
             {
                  myService.Stop();
             }

            return true;
        }

        /// <summary>
        /// Selects which predefined registry root openRegistryKey opens from.
        /// </summary>
        public enum RegistryClass
        {
            CurrentUser,
            LocalMachine,
            CurrentConfig,
            ClassesRoot,
            DynData,
            PerformanceData,
            Users
        }

       /// <summary>
       /// Opens registryKey under the root chosen by regClass, read-only unless writeable is true.
       /// It returns null both when the key does not exist and for a class with no case here, such
       /// as ClassesRoot, so callers treat null as not found.
       /// </summary>
       public RegistryKey openRegistryKey(RegistryClass regClass, string registryKey, bool writeable)
       {
           switch (regClass)
           {
               case RegistryClass.CurrentUser:
                   return Registry.CurrentUser.OpenSubKey(registryKey,writeable);

               case RegistryClass.LocalMachine:
                   return Registry.LocalMachine.OpenSubKey(registryKey, writeable);

               case RegistryClass.CurrentConfig:
                   return Registry.CurrentConfig.OpenSubKey(registryKey, writeable);
             
               case RegistryClass.DynData:
                   return Registry.DynData.OpenSubKey(registryKey, writeable);

               case RegistryClass.PerformanceData:
                   return Registry.PerformanceData.OpenSubKey(registryKey, writeable);

               case RegistryClass.Users:
                   return Registry.Users.OpenSubKey(registryKey, writeable);

           }
           return null;
       }


       /// <summary>
       /// Returns the named value under registryKey as a string, or an empty string when the key or
       /// the value is missing. A missing value makes GetValue return null, so ToString throws and
       /// the catch leaves strValue empty; a DWORD of 1 comes back as "1". subKey is used as a
       /// value name, not as a key path.
       /// </summary>
       public string getRegistryValueForSubKey(RegistryClass regClass, string registryKey, string subKey)
       {

           //Check if the reg key is null. in that case return an empty string
           RegistryKey rk=openRegistryKey(regClass, registryKey, false);
           if (rk==null){
               return "";
           }

           string strValue = "";
           try
           {
               strValue = rk.GetValue(subKey).ToString();
           }

           catch (NullReferenceException nullExp)
           {
               
           }

           // Reached on every path that opened the key, including when the value was missing.
           rk.Close();
           return strValue;
       }

       /// <summary>
       /// True when the r1vssfltr service key has a DeleteFlag value with any non-empty text. For
       /// example, a DWORD 1 gives "1" of length 1 and returns true; a missing key or value gives
       /// "" and false.
       /// </summary>
       public bool r1vssfltrMarkedForDelete()
       {
             string deleteflag=getRegistryValueForSubKey(RegistryClass.LocalMachine, "SYSTEM\\CurrentControlSet\\Services\\r1vssfltr", "DeleteFlag");
             if (deleteflag.Length>0)
             {
                 return true;
             }
             return false;
       }

       /// <summary>
       /// Same test as r1vssfltrMarkedForDelete, applied to the r1fltr service key.
       /// </summary>
       public bool r1fltrMarkedForDelete()
       {
           string deleteflag= getRegistryValueForSubKey(RegistryClass.LocalMachine, "SYSTEM\\CurrentControlSet\\Services\\r1fltr", "DeleteFlag");
           if (deleteflag.Length > 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// Sets Arch from PROCESSOR_ARCHITECTURE in the system environment key. It returns true for
       /// any recognised value, x86 included, so the result means supported rather than 64 bit.
       /// When the key cannot be read it logs a message and returns false, leaving Arch unchanged.
       /// </summary>
       private bool is64BitOperatingSystem()
       {
           String processorArch;
            RegistryKey localMachineKey;
            try
            {
                // A missing key leaves localMachineKey null, so GetValue throws and the catch
                // reports it.
                localMachineKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Session Manager\\Environment");
                processorArch = (String)localMachineKey.GetValue("PROCESSOR_ARCHITECTURE");
                localMachineKey.Close();
            }
            catch (Exception regOpenException)
            {
                richTextBox1.Text += "Could not open the registry key \n";
                return false;
            }

 

            // These are exact, case-sensitive matches: "x86" gives 86, and "x64" or "AMD64" gives
            // 64.
            if (processorArch.Equals("x86"))
            {
                Arch = 86;
                return true;
            }

            if (processorArch.Equals("x64") || processorArch.Equals("AMD64"))
            {
                Arch = 64;
                return true;
            }
            // Any other string leaves Arch at 0, which installDirectory then reports as an
            // unrecognized architecture.
            richTextBox1.Text +="does not support " +processorArch+ "\n";
            Arch = 0;
            return false;
        }

       /// <summary>
       /// Finds installPath by trying registry keys in a fixed order and taking the first key that
       /// exists, even if its value is absent. Arch must already be set. For 86 and 64 it tries the
       /// same three keys; for 64 it also looks for the Wow6432Node uninstall entry to report a
       /// mismatched install; for 0 it fails.
       /// </summary>
       private bool installDirectory()
       {
           RegistryKey localMachineKey;
           if (Arch == 86) //32 bit os
           {
               // The first choice is the Uninstall entry's InstallLocation. The second Uninstall
               // entry, and then the Agent key's InstallDir, are tried only if this key is
               // missing.
               localMachineKey = Registry.LocalMachine.OpenSubKey ("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\BelvoFenWindowsAgent");
               if (localMachineKey != null)
               {
                   installPath=(String)localMachineKey.GetValue("InstallLocation");
                   localMachineKey.Close();
                   return true;
               }

               localMachineKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\BelvoFenStandardEdition");
               if (localMachineKey != null)
               {
                   installPath=(String)localMachineKey.GetValue("InstallLocation");
                   localMachineKey.Close();
                   return true;
               }
               localMachineKey = Registry.LocalMachine.OpenSubKey("Software\\BelvoFen\\Agent");
               if (localMachineKey != null)
               {
                   installPath=(String)localMachineKey.GetValue("InstallDir");
                   localMachineKey.Close();
                   return true;
               }
               return false;
           }

           if (Arch == 64) //64 bit os
           {
               localMachineKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\BelvoFenWindowsAgent");
               if (localMachineKey != null)
               {
                   installPath = (String)localMachineKey.GetValue("InstallLocation");
                   localMachineKey.Close();
                   return true;
               }
               localMachineKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\BelvoFenStandardEdition");
               if (localMachineKey != null)
               {
                   installPath=(String)localMachineKey.GetValue("InstallLocation");
                   localMachineKey.Close();
                   return true;
               }

               localMachineKey = Registry.LocalMachine.OpenSubKey("Software\\BelvoFen\\Agent");
               if(localMachineKey!=null)
               {
                   installPath=(String)localMachineKey.GetValue("InstallDir");
                   localMachineKey.Close();
                   return true;
               }

               // Reached only when none of the three keys exist. Finding this entry still returns
               // false; it only adds a message.
               localMachineKey = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\BelvoFenWindowsAgent");
               if (localMachineKey != null)
               {
                   richTextBox1.Text += "Wrong version of CDP installed on this architecture. \n"; 
                   localMachineKey.Close();
               }
               return false;
           }

           richTextBox1.Text += "Unrecognized Architecture. \n";
           return false;
        }

       /// <summary>
       /// Runs name with parameter as one argument string, without the shell and with a hidden
       /// window. The child inherits this process's current directory, so relative paths in
       /// parameter resolve against the folder initializeSetup chose.
       /// </summary>
       private bool Execute(String name, String parameter)
       {
            int exitCode;
            try
            {
                ProcessStartInfo startInfo = new
                ProcessStartInfo(name, parameter);
                startInfo.RedirectStandardOutput = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                Process p = Process.Start(startInfo);

                // Reads the output to its end, so the process never waits on a full pipe, then
                // polls until it exits. The result is true when it exited with 0, and false when
                // it failed or could not be started.
                p.StandardOutput.ReadToEnd();
                // Sleep(0) only yields the time slice, so this loop spins until the process exits.
                while (!p.HasExited)
                {
                    Thread.Sleep(0);
                }
                exitCode = p.ExitCode;
                p.Dispose();
            }
            catch (Exception e)
            {
                richTextBox1.Text += "Could not run the process " + name +"\n";
                return false;
            }
           // Only exit code 0 counts as success; any nonzero code gives false.
           return exitCode == 0;
       }
        /// <summary>
        /// Passes when the UpperFilters list of this device class key contains exactly "r1fltr",
        /// matched case-sensitively. A missing value, or one that is not a multi-string, makes the
        /// cast give null and takes the not-found branch. A missing key throws on GetValue and
        /// lands in the catch.
        /// </summary>
        private bool verifyInstall_R1VolumeFilter()
        {
            RegistryKey localMachineKey;

            try
            {
                localMachineKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Class\\{71A27CDD-812A-11D0-BEC7-08002BE2092F}");

                Object o = localMachineKey.GetValue("UpperFilters");
                localMachineKey.Close();
                // REG_MULTI_SZ values come back as string[]; any other type gives null here.
                string[] values = o as string[];
                if (values != null)
                {
                    foreach (string str in values)
                    {
                        if (str != null)
                        {
                            if (str.Equals("r1fltr"))
                            {
                                richTextBox1.Text += "Registry Value validated for {71A} " + str+ "\n";
                                return true;
                            }
                        }
                    }
                    richTextBox1.Text += "Could not validate the required value of {71A} \n";
                    return false;
                }
                else
                {
                    richTextBox1.Text +="Could not find upperfilters {71A} \n";
                    return false;
                }

            }
            catch (Exception regOpenException)
            {
                richTextBox1.Text += "Could not open the registry key. \n";
                return false;
            }
           
        }

        /// <summary>
        /// Passes only when UpperFilters of this class key lists "r1vssfltr" before "r1fltr". For
        /// ["r1vssfltr", "r1fltr"] it returns true on the second entry. For ["r1fltr", "r1vssfltr"]
        /// the r1fltr entry is skipped because the VSS flag is still false, and the method fails.
        /// </summary>
        private bool verifyInstall_R1VssFilter()
        {
            RegistryKey localMachineKey;
            try
            {
                localMachineKey = Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Control\\Class\\{533c5b84-ec70-11d2-9505-00c04f79deaf}");

                Object o = localMachineKey.GetValue("UpperFilters");
                localMachineKey.Close();
                string[] values = o as string[];
                bool bVssValidated = false;
                bool bVolumeValidated = false;
                if (values != null)
                {
                    foreach (string str in values)
                    {
                        if (str != null)
                        {
                            if (str.Equals("r1vssfltr"))
                            {
                                richTextBox1.Text += "Registry Value validated for {533} " + str+ "\n";
                                bVssValidated = true;
                            }
                            //  if atleast a volume check is found, then volume filter found
                            if (str.Equals("r1fltr"))
                            {
                                // The order rule comes from this test: r1fltr counts only after
                                // r1vssfltr has been seen.
                                if (bVssValidated == true)
                                {
                                    richTextBox1.Text += "Registry Value validated for {533} " + str+ "\n";
                                    bVolumeValidated = true;
                                    return true;
                                }
                            }

                        }
                    }

                    if (bVssValidated == true)
                    {
                        if (bVolumeValidated == true)
                        {
                            return true;
                        }
                    }
                    richTextBox1.Text += "Could not validate the required value of {533} \n";
                    return false;
                }
            
                richTextBox1.Text += "Could not find upperfilters {533} \n";
                return false;

            }
            catch (Exception regOpenException)
            {
                richTextBox1.Text += "Could not open the registry key. \n";
                return false;
            }
        }

        /// <summary>
        /// Passes only when the service key's Start DWORD is Boot (0). Disabled (4), and any other
        /// mode such as System (1) or Manual (3), fail with their own message. A missing key or
        /// value, or a value that is not an integer, throws on the access or on the int cast and is
        /// reported as service not found.
        /// </summary>
        private bool verifyService(String srcvname)
        {
            //get the service that is installed....gives the current stat
            try
            {
                RegistryKey localKey;
                localKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\" + srcvname);

                int service_status = (int)localKey.GetValue("Start");
                localKey.Close();

                if (service_status == (int)ServiceStartMode.Boot)
                {
                    richTextBox1.Text += srcvname + " Service Located\n";
                }
                else if (service_status == (int)ServiceStartMode.Disabled)
                {
                    richTextBox1.Text += srcvname + " Service found but is marked as disabled, System is in inconsistent state. Reboot required\n";
                    return false;
                }
                else
                {
                    richTextBox1.Text += "Service found but with improper service status " + srcvname + "\n";
                    return false;
                }
            }
            catch (Exception regOpenException)
            {
                richTextBox1.Text += "Could not locate service " + srcvname + "\n";
                return false;
            }
            return true;
        } 
        /// <summary>
        /// Runs every check from scratch and appends to the text box without clearing it. The order
        /// matters: Arch must be set before installDirectory runs, installPath must be known before
        /// the bin test, and cdp3_x must be decided before initilizeDataGrid and installCheck
        /// choose one or two rows.
        /// </summary>
        public void initializeSetup()
        {
            // The return value is ignored. On failure Arch stays as it was, and an Arch of 0 makes
            // installDirectory fail below.
            is64BitOperatingSystem();

            // On failure the grid is left as it was and no check runs.
            if (installDirectory() == false)
            {
                richTextBox1.Text += "CDP Agent Not Installed \n";
                Reinstall_btn.Enabled = false;
                uninstallDriversToolStripMenuItem.Enabled = false;
                return;
            }

            // A bin subfolder marks the layout that also carries the VSS filter.
            if (Directory.Exists(installPath + "\\bin"))
            {
                cdp3_x = true;
            }

            bool bDirectorySet = true;
            try
            {
                // Later relative paths in the Reinstall handler, Execute and uninstallDrivers all
                // depend on this current directory.
                if (cdp3_x) { Directory.SetCurrentDirectory(installPath + "\\bin"); }
                else { Directory.SetCurrentDirectory(installPath); }
                uninstallDriversToolStripMenuItem.Enabled=true;
            }
            catch (Exception exception)
            {
                richTextBox1.Text += "Could not set the directory \n";
                Reinstall_btn.Enabled = false;
                uninstallDriversToolStripMenuItem.Enabled = false;
                bDirectorySet = false;
            }
            initilizeDataGrid();
            installCheck();
            // installCheck offers Reinstall when a check fails, but Reinstall needs that directory.
            if (!bDirectorySet) { Reinstall_btn.Enabled = false; }

        }

        /// <summary>
        /// The checks run before the form is shown, so the window already holds results when it
        /// first appears.
        /// </summary>
        public CDPDriverHealthMain()
        {
            InitializeComponent();
            initializeSetup();
        }

        /// <summary>
        /// Row 0 is R1VolumeFilter and, with cdp3_x, row 1 is R1VSSFilter; columns 1 to 3 are Upper
        /// Filter, Service and File. Rows are added only while RowCount is 1. Later calls from
        /// Refresh or after an uninstall keep the existing rows and just reset every status cell to
        /// the failure icon, which leaves installCheck to mark only the passes.
        /// </summary>
        private void initilizeDataGrid()
        {
            if (cdp3_x)
            {
                if (dataGridView.RowCount == 1)
                {
                    dataGridView.Rows.Add(2);
                    dataGridView.Rows[0].Cells[0].Value = "R1VolumeFilter";
                    dataGridView.Rows[1].Cells[0].Value = "R1VSSFilter";
                }

                // Resets all six status cells: rows 0 and 1, columns 1 to 3.
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 1; j < 4; j++)
                    {
                        updateGridValue("FAILED", i, j);
                    }
                }
            }
            else
            {
                if (dataGridView.RowCount == 1)
                {
                    dataGridView.Rows.Add();
                    dataGridView.Rows[0].Cells[0].Value = "R1VolumeFilter";
                }
                for (int j = 1; j < 4; j++)
                {
                    updateGridValue("FAILED", 0, j);
                }
            }
            // Lays out the form again after rows were added.
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Sets the cell at row locationX, column locationY to the check icon when message is
        /// exactly "PASSED", and to the delete icon for anything else. For example, ("PASSED", 1,
        /// 2) marks the Service column of the VSS row.
        /// </summary>
        private void updateGridValue(String message, int locationX, int locationY)
        {
            if (message.Equals("PASSED"))
            {
                dataGridView.Rows[locationX].Cells[locationY].Value = CDPDriverHealth.Properties.Resources.Check_icon;
            }
            else
            {
                dataGridView.Rows[locationX].Cells[locationY].Value = CDPDriverHealth.Properties.Resources.Delete_icon;
            }
            return;
        }
     
        /// <summary>
        /// Marks each passing check on the grid and clears bInstallationPassed on any failure, then
        /// enables Reinstall only when something failed. With cdp3_x the VSS row is checked first.
        /// The volume row and both DeleteFlag checks run in either mode, so a pending VSS delete
        /// also fails an install that has no VSS filter.
        /// </summary>
        public void installCheck()
        {
            bool bInstallationPassed = true;

            if (cdp3_x)
            {
                if (verifyInstall_R1VssFilter()) 
                { richTextBox1.Text += "R1VSSFilter verification success \n";
                    updateGridValue("PASSED", 1, 1);
                }
                else
                {
                    richTextBox1.Text +="R1VSSFilter verification failure \n";
                    bInstallationPassed = false;
                }
                
                if (verifyService("r1vssfltr")) 
                {
                    updateGridValue("PASSED", 1, 2);
                    }
                else { bInstallationPassed = false; }

                // Driver files are looked up under the SystemRoot environment variable's
                // system32\drivers folder.
                if (System.IO.File.Exists(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers\\r1vssfltr.sys"))
                {
                    richTextBox1.Text += "r1vssfltr.sys exists \n";
                    updateGridValue("PASSED", 1, 3);
                }
                else
                {
                        bInstallationPassed = false;
                 }
            }
            if (verifyInstall_R1VolumeFilter()) 
            { richTextBox1.Text += "R1VolumeFilter verification Success \n";
                updateGridValue("PASSED", 0, 1);   
            }
            else
            {
                bInstallationPassed = false;
            }

            if(verifyService("r1fltr")) 
            {
                updateGridValue("PASSED", 0, 2);
                }
            else { bInstallationPassed = false; }

            if (System.IO.File.Exists(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers\\r1fltr.sys"))
            {
                richTextBox1.Text += "r1fltr.sys exists \n";
                updateGridValue("PASSED", 0, 3);
            }
            else
            {
                bInstallationPassed = false;
            }

            // A DeleteFlag fails the install even when every grid cell passed, because the grid
            // has no column for it.
            if (r1vssfltrMarkedForDelete() == true)
            {
                richTextBox1.Text += "r1vssfltr service is marked for delete. Reboot required \n";
                bInstallationPassed = false;
            }

            if (r1fltrMarkedForDelete() == true)
            {
                richTextBox1.Text += "r1fltr service is marked for delete. Reboot required \n";
                bInstallationPassed = false;
            }

           // Reinstall is offered only when at least one check failed.
           if (bInstallationPassed==true){
                    this.Reinstall_btn.Enabled = false;
            }
            else
            {
                this.Reinstall_btn.Enabled = true;
            }
           richTextBox1.Text +="\n ";
          
        }

        /// <summary>
        /// Runs the installer with -u and the relative inf path for the named driver. "r1vssfltr"
        /// is handled only when cdp3_x is true; otherwise it falls to the final branch. Arch 86
        /// picks the 32 bit installer and x86 folder, and any other Arch, 0 included, picks the 64
        /// bit ones. Results are only logged.
        /// </summary>
        private void uninstallDrivers(String fltrName)
        {
            if (fltrName.Equals("r1vssfltr") && cdp3_x)
            {
                if (Arch == 86)
                {
                    if (Execute("belvofen-install-driver32.exe", "-u x86\\R1VSSFilterInstall.inf"))
                    {
                        richTextBox1.Text += "Uninstallation of R1VSSFilter Driver Successful \n";
                    }
                    else
                    {
                        richTextBox1.Text += "Uninstallation of R1VSSFilter Driver failed \n";
                    }
                }
                else
                {
                    if (Execute("belvofen-install-driver64.exe", "-u x64\\R1VSSFilterInstall.inf"))
                    {
                        richTextBox1.Text += "Uninstallation of R1VSSFilter Driver Successful \n";
                    }
                    else
                    {
                        richTextBox1.Text+="Uninstallation of R1VSSFilter Driver failed \n";
                    }
                }
            }
            else if (fltrName.Equals("r1fltr"))
            {
                if (Arch == 86)
                {
                    if (Execute("belvofen-install-driver32.exe", "-u x86\\R1VolumeFilterInstall.inf"))
                    {
                        richTextBox1.Text += "Uninstallation of R1VolumeFilter Driver Successful \n";
                    }
                    else
                    {
                        richTextBox1.Text += "Uninstallation of R1VolumeFilter Driver failed \n";
                    }
                }
                else
                {
                    if (Execute("belvofen-install-driver64.exe", "-u x64\\R1VolumeFilterInstall.inf"))
                    {
                        richTextBox1.Text += "Uninstallation of R1VolumeFilter Driver Successful \n";
                    }
                    else
                    {
                        richTextBox1.Text += "Uninstallation of R1VolumeFilter Driver failed \n";
                    }
                }
               
            }
            else
            {
                richTextBox1.Text += "No specified driver to uninstall \n";
            }
            
        }
        /// <summary>
        /// Reinstalls the drivers and checks them again. It re-reads installPath but reuses Arch,
        /// cdp3_x and the current directory from the last initializeSetup. Every status cell is
        /// first reset to the failure icon. Then the VSS filter is installed before the volume
        /// filter, the driver files are checked, and the registry and service checks follow.
        /// Reinstall stays enabled while bPassed is false.
        /// </summary>
        private void Reinstall_btn_Click(object sender, EventArgs e)
        {
            bool bPassed = true;

            if (installDirectory()== false)
            {
                richTextBox1.Text+="CDP Agent Not Installed \n";
                return;
            }
            
            // Same reset as in initilizeDataGrid, without adding rows.
            if (cdp3_x)
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 1; j < 4; j++)
                    {
                        updateGridValue("FAILED", i, j);
                    }
                }
            }
            else
            {
                for (int j = 1; j < 4; j++)
                {
                    updateGridValue("FAILED", 0, j);
                }
            }

            bool bVssInstalled = false;
            bool bVolumeInstalled = false;

            // Arch 86 uses the 32 bit installer and x86 folder, and 64 uses the 64 bit ones; 0
            // installs nothing and only logs.
            if (Arch == 86)
            {
                try
                {
                    if (cdp3_x)
                    {
                        // The installer and inf files are looked up relative to the current
                        // directory, which is the bin folder in this mode.
                        if (System.IO.File.Exists("belvofen-install-driver32.exe") &&
                         System.IO.File.Exists("x86\\R1VSSFilterInstall.inf") &&
                         System.IO.File.Exists("x86\\R1VolumeFilterInstall.inf"))
                        {
                            // The VSS filter is installed before the volume filter. Each result
                            // only says the installer exited with 0, so the registry and service
                            // are verified again below.
                            bVssInstalled = Execute("belvofen-install-driver32.exe", "-i x86\\R1VSSFilterInstall.inf");
                            bVolumeInstalled = Execute("belvofen-install-driver32.exe", "-i x86\\R1VolumeFilterInstall.inf");
                        }
                        else
                        {
                            richTextBox1.Text += "File(s) do not exist \n";
                        }

                        // The file checks run whether or not the installer ran, so a driver file
                        // that is already present still passes its cell.
                        if (System.IO.File.Exists(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers\\r1vssfltr.sys"))
                        {
                            richTextBox1.Text += "r1vssfltr.sys found on the correct location \n";
                            updateGridValue("PASSED", 1, 3);
                        }
                        else
                        {
                            bPassed = false;
                            richTextBox1.Text += "r1vssfltr.sys could be found on the correct location \n";
                        }

                        if (System.IO.File.Exists(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers\\r1fltr.sys"))
                        {
                            richTextBox1.Text += "r1fltr.sys found on the correct location \n";
                            updateGridValue("PASSED", 0, 3);
                        }
                        else
                        {
                            bPassed = false;
                            richTextBox1.Text += "r1fltr.sys could be found on the correct location \n";
                        }
                    }
                    else
                    {
                        // Here the inf is tested under installPath but passed to the installer as
                        // a relative path. The two agree only because initializeSetup made
                        // installPath the current directory in this mode.
                        if (System.IO.File.Exists("belvofen-install-driver32.exe") &&
                         System.IO.File.Exists(installPath + "\\x86\\R1VolumeFilterInstall.inf"))
                        {
                            bVolumeInstalled = Execute("belvofen-install-driver32.exe", "-i x86\\R1VolumeFilterInstall.inf");
                        }
                        else
                        {
                            richTextBox1.Text += "File(s) do not exist \n";
                        }
                        

                        if (System.IO.File.Exists(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers\\r1fltr.sys"))
                        {
                            richTextBox1.Text += "r1fltr.sys found on the correct location \n";
                            updateGridValue("PASSED", 0, 3);
                        }
                        else
                        {
                            bPassed = false;
                            richTextBox1.Text += "r1fltr.sys could be found on the correct location \n";
                        }
                    }

                }
                catch (Exception e1)
                {
                    richTextBox1.Text += "File(s) do not exist \n";
                }
            }

            else if (Arch == 64)
            {
                try
                {
                    if (cdp3_x)
                    {
                        if (System.IO.File.Exists("belvofen-install-driver64.exe") &&
                            System.IO.File.Exists("x64\\R1VSSFilterInstall.inf") &&
                            System.IO.File.Exists("x64\\R1VolumeFilterInstall.inf"))
                        {

                            bVssInstalled = Execute("belvofen-install-driver64.exe", "-i x64\\R1VSSFilterInstall.inf");
                            bVolumeInstalled = Execute("belvofen-install-driver64.exe", "-i x64\\R1VolumeFilterInstall.inf");
                        }
                        else
                        {
                            richTextBox1.Text += "File(s) do not exist \n";
                        }

                        if (System.IO.File.Exists(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers\\r1vssfltr.sys"))
                        {
                            richTextBox1.Text += "r1vssfltr.sys found on the correct location \n";
                            updateGridValue("PASSED", 1, 3);
                        }
                        else
                        {
                            bPassed = false;
                            richTextBox1.Text += "r1vssfltr.sys could be found on the correct location \n";
                        }

                        if (System.IO.File.Exists(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers\\r1fltr.sys"))
                        {
                            richTextBox1.Text += "r1fltr.sys found on the correct location \n";
                            updateGridValue("PASSED", 0, 3);
                        }
                        else
                        {
                            bPassed = false;
                            richTextBox1.Text += "r1fltr.sys could be found on the correct location \n";
                        }
                    }
                    else
                    {
                        // As in the 32 bit branch, the inf check uses installPath while the
                        // installer gets the relative path.
                        if (System.IO.File.Exists("belvofen-install-driver64.exe") &&
                            System.IO.File.Exists(installPath + "\\x64\\R1VolumeFilterInstall.inf"))
                        {

                            bVolumeInstalled = Execute("belvofen-install-driver64.exe", "-i x64\\R1VolumeFilterInstall.inf");
                        }
                        else
                        {
                            richTextBox1.Text += "File(s) do not exist \n";
                        }

                        if (System.IO.File.Exists(System.Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\drivers\\r1fltr.sys"))
                        {
                            richTextBox1.Text += "r1fltr.sys found on the correct location \n";
                            updateGridValue("PASSED", 0, 3);
                        }
                        else
                        {
                            bPassed = false;
                            richTextBox1.Text += "r1fltr.sys could be found on the correct location \n";
                        }
                    }
                }
                catch (Exception e1)
                {
                    richTextBox1.Text += "File(s) do not exist \n";
                }
            }
            else
            {
                richTextBox1.Text += "Operating System not supported \n";
                
            }

            // Registry and service checks run only for a driver whose installer exited with 0. For
            // the others those cells stay at the failure icon.
            if (bVssInstalled && cdp3_x)
            {
                if (verifyInstall_R1VssFilter() == true)
                {
                    richTextBox1.Text += "Verification of BelvofenVSSfilter was successfull \n";
                    updateGridValue("PASSED", 1, 1);
                }
                else
                {
                    bPassed = false;
                }
                if (verifyService("r1vssfltr")) { updateGridValue("PASSED", 1, 2); }
                else { bPassed = false; }
            }
            else if(cdp3_x)
            {
                richTextBox1.Text += "Installation of BelvofenVSSfilter was unsuccessfull \n";
            }

            // Runs for both layouts. A failed or skipped install only logs a message, so bPassed
            // here depends on the file check above.
            if (bVolumeInstalled)
            {
                if (verifyInstall_R1VolumeFilter() == true)
                {
                    richTextBox1.Text += "Validation of r1volume driver install successful \n";
                    updateGridValue("PASSED", 0, 1);
                }
                else { bPassed = false; }
                if (verifyService("r1fltr")) { updateGridValue("PASSED", 0, 2); }
                else { bPassed = false; }
            }
            else
            {
                richTextBox1.Text += "Installation of BelvofenVolumefilter was unsuccessfull \n";
            }
           
            
            // As in installCheck, Reinstall stays enabled only while something failed.
            if(bPassed==true){
                this.Reinstall_btn.Enabled = false;
            }
            else
            {
                this.Reinstall_btn.Enabled = true;
            }

        }

        /// <summary>
        /// Shows the about box modally, owned by this form.
        /// </summary>
        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog(this);
        }

        /// <summary>
        /// Asks for confirmation first, and only Yes continues. The volume filter is uninstalled
        /// before the VSS filter. Then initializeSetup re-runs every check, appending to the log
        /// rather than clearing it.
        /// </summary>
        private void uninstallDriversToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("You are about to uninstall BelvoFen CDP drivers. Are sure you want to uninstall ?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (dr==DialogResult.Yes){
                       
            if (cdp3_x)
            {

                    this.uninstallDrivers("r1fltr");
                    this.uninstallDrivers("r1vssfltr");
            }
            else
            {
                this.uninstallDrivers("r1fltr");
            }

            this.initializeSetup();
						}
        }

        /// <summary>
        /// Ends the message loop, which closes every form of the application.
        /// </summary>
        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Clears the log before re-running initializeSetup, so only the fresh results show.
        /// </summary>
        private void Refresh_btn_Click(object sender, EventArgs e)
        {
            this.richTextBox1.Text="";
            this.initializeSetup();
        }
    }
}
