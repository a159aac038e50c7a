/*
 * Checks and repairs two filter drivers of an installed agent from one form, showing each check as
 * a grid icon and a line in the read-only text box. initializeSetup sets the order:
 * is64BitOperatingSystem sets Arch, installDirectory uses Arch to find installPath, the working
 * directory is set from installPath, then initilizeDataGrid rebuilds the grid and installCheck
 * fills it. Each driver gets three checks: its name in the device class UpperFilters list, a
 * boot-start service entry, and its .sys file under SystemRoot\system32\drivers. The Reinstall
 * button and the Uninstall menu item run an external installer through Execute with relative
 * paths, so they depend on the working directory initializeSetup set. Arch, installPath and cdp3_x
 * are shared state that these methods read between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Diagnostics;

namespace CDPDriverHealth
{
	public partial class Manual_Driver_Install : Form
	{	
		//Globals
		private int Arch;
		/// <summary>
		/// Arch above holds 86, 64 or 0 as set by is64BitOperatingSystem; installPath holds the
		/// InstallLocation value read by installDirectory.
		/// </summary>
		private string installPath;
		/// <summary>
		/// Replaced by a new instance on every initilizeDataGrid call, so a reference kept from
		/// before a refresh points at a disposed control.
		/// </summary>
		public DataGridView dataGridView = new DataGridView();
		/// <summary>
		/// Set when installPath has a bin folder; it selects the two-driver layout, the two-row
		/// grid and bin as working directory.
		/// </summary>
		private bool cdp3_x = false;
		
		//Services
		private bool serviceStart()
		{
			// Toggles the service named ImapiService: a running one is stopped, a stopped one
			// started, and any other state, such as a pending one, is stopped; the result is true
			// whatever happened, and ServiceController errors are not caught here.
			ServiceController _service = new ServiceController();
			_service.ServiceName = "ImapiService";
			String _serviceStatus = _service.Status.ToString();
			if(_serviceStatus == "Running")
				_service.Stop();
			else
				if (_serviceStatus == "Stopped")
					_service.Start();
				else {
					_service.Stop();
				}
			return true;
		}
		
		//OS Check and Application Check and Initializer
		private bool is64BitOperatingSystem()
		{
			// Maps PROCESSOR_ARCHITECTURE from the machine-wide environment in the registry to
			// Arch: "x86" gives 86, "x64" or "AMD64" gives 64, anything else 0. The comparisons
			// are case-sensitive, and callers read Arch rather than the return value.
			string _check;
			try
			{
				RegistryKey _registry = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment");
				_check = (string) _registry.GetValue("PROCESSOR_ARCHITECTURE");
				_registry.Close();
			}
			catch(Exception e) {
				richTextBox1.Text=richTextBox1.Text + "Could not open the registry key " +"\n";
				// Arch keeps its earlier value here, which is 0 on the first run, so
				// installDirectory then reports an unrecognized architecture.
				return false;
			}
			if (_check.Equals("x86")) {
				Arch = 86;
				return true;
			}
			else if(_check.Equals("x64") || _check.Equals("AMD64"))
			{
				Arch = 64;
				return true;
			}
			else
			{
				richTextBox1.Text=richTextBox1.Text + "does not support " +_check + "\n";
				Arch = 0;
				return false;
			}
		}
		/// <summary>
		/// Looks up the agent's uninstall entry under HKLM, trying WindowsAgent before
		/// StandardEdition, and copies its InstallLocation into installPath; the first key found
		/// wins and both architectures try the same two keys.
		/// </summary>
		private bool installDirectory(){
			if(Arch == 86)
			{
				RegistryKey _registry = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\BelvoFenWindowsAgent");
				if(_registry!=null)
				{
					installPath = (string)_registry.GetValue("InstallLocation");
					_registry.Close();
					return true;
				}
				_registry = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\BelvoFenStandardEdition");
				if(_registry!=null)
				{
					installPath = (string)_registry.GetValue("InstallLocation");
					_registry.Close();
					return true;
				}
				else return false;
			}
			else if(Arch == 64){
				RegistryKey _registry = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\BelvoFenWindowsAgent");
				if(_registry != null)
				{
					installPath = (string)_registry.GetValue("InstallLocation");
					_registry.Close();
					return true;
				}
				_registry = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\BelvoFenStandardEdition");
				if(_registry!=null)
				{
					installPath = (string)_registry.GetValue("InstallLocation");
					_registry.Close();
					return true;
				}
				// On 64-bit, a WindowsAgent entry present only under Wow6432Node marks a 32-bit
				// install; it is reported but still counts as not installed.
				_registry = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\BelvoFenWindowsAgent");
				if(_registry!=null)
					{
						richTextBox1.Text = richTextBox1.Text + "Wrong version of CDP installed on this architecture. " +"\n";
						_registry.Close();
					}
				return false;
			}
			else{
				richTextBox1.Text = richTextBox1.Text + "Unrecognized Architecture. " +"\n";
				return false;
			}
		}
		/// <summary>
		/// Blocks the UI thread until the child exits, reading its output to the end and then
		/// polling HasExited with Sleep(0). A true result means the process started and exited
		/// with 0, so a failed install returns false.
		/// </summary>
		private bool Execute(string name,string parameter)
		{
			int exitCode;
			try{
	            ProcessStartInfo info = new ProcessStartInfo(name,parameter);
				// Redirecting standard output requires UseShellExecute to be false.
				info.RedirectStandardOutput = true;
				info.WindowStyle = ProcessWindowStyle.Hidden;
	            info.UseShellExecute = false;
	            Process p = Process.Start(info);
				// Reading stdout to the end before waiting keeps the child from blocking on a full
				// pipe; the text itself is discarded.
				p.StandardOutput.ReadToEnd();
				while (!p.HasExited) {
					// Sleep(0) only gives up the rest of the time slice, so this loop keeps the
					// CPU busy until the child has exited.
					System.Threading.Thread.Sleep(0);
				}
				exitCode = p.ExitCode;
				p.Dispose();
			}
			catch (Exception e) {
				// Any start failure, such as a missing executable, ends here. The inf paths passed
				// as parameters are relative, so the child resolves them against the working
				// directory it inherits.
				richTextBox1.Text = richTextBox1.Text + "Could not run the process "+name + "\n";
				return false;
			}
			return exitCode == 0;
		}
		
		private bool verifyInstall_R1VolumeFilter(){
			try{
				// A missing key leaves _registry null, so the next call throws into the catch.
				// UpperFilters is a multi-string value that arrives as string[]; a missing or
				// other-typed value leaves check null.
				RegistryKey _registry = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Class\{533c5b84-ec70-11d2-9505-00c04f79deaf}");
				object value = _registry.GetValue("UpperFilters");
				_registry.Close();
				string[] check = value as string[];
				if(check != null)
				foreach(string item in check)
				{
					// The match is exact and case-sensitive, so "R1FLTR" would not count.
					if(item.Equals("r1fltr"))
					{
						richTextBox1.Text=richTextBox1.Text + "Registry Value validated for {71A} "+item + "\n";
						return true;
					}
				}
				else
				{
					richTextBox1.Text=richTextBox1.Text + "Could not find upperfilters {71A} "+  "\n";
					return false;
				}
				// Reached when the list exists but holds no "r1fltr", for example an empty list.
				richTextBox1.Text=richTextBox1.Text + "Could not validate the required value of {71A} "+  "\n";
				return false;
			}
			catch(Exception e) {
				richTextBox1.Text=richTextBox1.Text + "Could not open the registry key. " +"\n";
				return false;
			}
		}
		private bool verifyInstall_R1VssFilter() {
			try {
				// Reads the same class key and UpperFilters list as the volume filter check, but
				// needs both driver names in a set order.
				RegistryKey _registry = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Class\{533c5b84-ec70-11d2-9505-00c04f79deaf}");
				object value = _registry.GetValue("UpperFilters");
				_registry.Close();
				string[] check= value as string[];
				bool _r1vssVerified = false;
				bool _r1Verified = false;
				if (check != null)
					foreach (string item in check) {
						if (item.Equals("r1vssfltr")) {
							richTextBox1.Text = richTextBox1.Text + "Registry Value validated for {533} " + item + "\n";
							_r1vssVerified = true;
						}
						// r1fltr counts only if r1vssfltr came earlier: ["r1vssfltr","r1fltr"]
						// returns true at the second item, while ["r1fltr","r1vssfltr"] skips
						// r1fltr, sets only _r1vssVerified and fails at the check below.
						if (item.Equals("r1fltr")) {
							if(_r1vssVerified)
									{richTextBox1.Text = richTextBox1.Text + "Registry Value validated for {533} " + item + "\n";
									_r1Verified=true;
									return true;
								}
						}
					}
				else {
					richTextBox1.Text = richTextBox1.Text + "Could not find upperfilters {533} " +"\n";
					return false;
				}
				if(!_r1vssVerified || !_r1Verified)
				{
					richTextBox1.Text=richTextBox1.Text + "Could not validate the required value of {533} " +"\n";
					return false;
				}
			}
			catch(Exception e) {
				richTextBox1.Text=richTextBox1.Text + "Could not open the registry key. " +"\n";
				return false;
			}
			return true;
		}
		//verify the service
		private bool verifyService(string srcvname) {
			try {
				// A missing key or a missing Start value throws, from the null key or the null
				// unboxed to int, and is logged as a service that can't be located.
				RegistryKey _registry = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + srcvname);
				int status = (Int32)_registry.GetValue("Start");
				_registry.Close();
				// In ServiceStartMode, Boot is 0 and Disabled is 4; only a boot-start driver
				// passes, and system, automatic or manual start take the improper-status branch.
				if(status == (int)ServiceStartMode.Boot)
					richTextBox1.Text=richTextBox1.Text + srcvname + " Service Located" + "\n";
				else if(status == (int)ServiceStartMode.Disabled) {
					richTextBox1.Text=richTextBox1.Text + srcvname + " Service found but is marked as disabled, System is in inconsistent state" + "\n";
					// The message box is modal, so the check waits here until the user closes it,
					// once per disabled service.
					MessageBox.Show("Reboot required before installation");
					return false;
				}
				else{
					richTextBox1.Text=richTextBox1.Text + "Service found but with improper service status " + srcvname +"\n";
					return false;
				}
			}
			catch(Exception e)
			{
				richTextBox1.Text=richTextBox1.Text + "Could not locate service " +srcvname + "\n";
				return false;
			}
			return true;
		}
		
		public void initializeSetup()
		{
			// Arch has to be set before installDirectory branches on it; an unknown architecture
			// also makes installDirectory fail, so the boolean result isn't needed.
			is64BitOperatingSystem();
			if(!installDirectory()) {
				// With no install found, the old grid is removed and none is rebuilt, leaving only
				// the text box.
				if(this.Controls.Contains(dataGridView))
					this.Controls.Remove(dataGridView);
				richTextBox1.Text=richTextBox1.Text+"CDP Agent Not Installed \n";
				Reinstall_btn.Enabled=false;
				uninstallDriversToolStripMenuItem.Enabled = false;
				return;
			}
			if(Directory.Exists(installPath+"\\bin"))
				cdp3_x = true;
			bool _directorySet = true;
			try
			{
				// Execute and the Reinstall handler resolve their relative installer and inf paths
				// against this directory.
				if(cdp3_x)
					Directory.SetCurrentDirectory(installPath + @"\bin");
				else
					Directory.SetCurrentDirectory(installPath);
				uninstallDriversToolStripMenuItem.Enabled = true;
			}
			catch(Exception e)
			{
				richTextBox1.Text=richTextBox1.Text + "Could not set the directory \n";
				Reinstall_btn.Enabled=false;
				uninstallDriversToolStripMenuItem.Enabled = false;
				_directorySet = false;
			}
			// The grid and checks still run when the directory couldn't be set, so the icons still
			// show the current state.
			initilizeDataGrid();
			installCheck();
			// installCheck offers Reinstall when a check fails, but Reinstall needs that directory.
			if(!_directorySet)
				Reinstall_btn.Enabled=false;
		}
		public Manual_Driver_Install()
		{
			// Must run first, because initializeSetup writes to richTextBox1, Reinstall_btn and
			// the menu item created there.
			InitializeComponent();
			//install location
			initializeSetup();
		}
		private void initilizeDataGrid(){
			if(this.Controls.Contains(dataGridView))
				this.Controls.Remove(dataGridView);
			// The previous grid is detached and disposed before a fresh one is built, so repeated
			// refreshes don't stack grids on the form.
			dataGridView.Dispose();
			//Data grid
			this.dataGridView = new DataGridView();
			var dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			var dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
			var dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
			var dataGridViewImageColumn4 = new System.Windows.Forms.DataGridViewImageColumn();

			dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			// Column 0 names the driver; columns 1 to 3 hold icons for upper filter, service and
			// file, each 80 wide, 320 in all, inside the 323-wide grid.
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				dataGridViewTextBoxColumn1,
				dataGridViewImageColumn2,
				dataGridViewImageColumn3,
				dataGridViewImageColumn4	
			});
			this.dataGridView.Location = new System.Drawing.Point(12, 25);
			this.dataGridView.Name = "dataGridView";
			// The taller size leaves room for the second row in the two-driver layout.
			if(cdp3_x)
				this.dataGridView.Size = new System.Drawing.Size(323, 68);
			else
				this.dataGridView.Size = new System.Drawing.Size(323, 46);
			this.dataGridView.TabIndex = 26;

			// 
			// Column1
			// 
			dataGridViewTextBoxColumn1.Frozen = true;
			dataGridViewTextBoxColumn1.HeaderText = "Check";
			dataGridViewTextBoxColumn1.Name = "Check";
			dataGridViewTextBoxColumn1.ReadOnly = true;
			dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			dataGridViewTextBoxColumn1.Width = 80;

			// 
			// Column2
			// 
			dataGridViewImageColumn2.HeaderText = "Upper Filter";
			dataGridViewImageColumn2.Name = "Upper Filter";
			dataGridViewImageColumn2.ReadOnly = true;
			dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			dataGridViewImageColumn2.Width = 80;

			// 
			// Column3
			// 
			dataGridViewImageColumn3.HeaderText = "Service";
			dataGridViewImageColumn3.Name = "Service";
			dataGridViewImageColumn3.ReadOnly = true;
			dataGridViewImageColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			dataGridViewImageColumn3.Width = 80;
			// 
			// Column4
			// 
			dataGridViewImageColumn4.HeaderText = "File";
			dataGridViewImageColumn4.Name = "File";
			dataGridViewImageColumn4.ReadOnly = true;
			dataGridViewImageColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			dataGridViewImageColumn4.Width = 80;


			if(cdp3_x)
			{
			dataGridView.Rows.Add();
			// Row 0 is the volume filter and row 1 the VSS filter; installCheck and the Reinstall
			// handler write to these indices.
			dataGridView.Rows[0].Cells[0].Value = "R1VolumeFilter";
			dataGridView.Rows[1].Cells[0].Value = "R1VSSFilter";
			// Every icon cell starts as failed and checks only write PASSED over it, so a check
			// that fails or is skipped keeps the failed icon.
			for(int i=0;i<2;i++)
				for(int j=1;j<4;j++)
					updateGridValue("FAILED", i, j);
			this.Controls.Add(dataGridView);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			dataGridView.RowHeadersVisible = false;
			dataGridView.AllowUserToResizeRows = false;
			}
			else
			{
			// Single-driver layout: only row 0, the volume filter, is labelled and reset.
			dataGridView.Rows[0].Cells[0].Value = "R1VolumeFilter";
				for(int j=1;j<4;j++)
					updateGridValue("FAILED", 0, j);
			this.Controls.Add(dataGridView);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			dataGridView.RowHeadersVisible = false;
			dataGridView.AllowUserToResizeRows = false;
			}
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private void updateGridValue(String message, int locationX,int locationY)
		{
			// Any message other than exactly "PASSED" shows Delete_icon; locationX picks the row
			// and locationY the column.
			if(message.Equals("PASSED"))
				dataGridView.Rows[locationX].Cells[locationY].Value = CDPDriverHealth.Properties.Resources.Check_icon;
			else
				dataGridView.Rows[locationX].Cells[locationY].Value = CDPDriverHealth.Properties.Resources.Delete_icon;
		}
		
		//installed driver check
		public void installCheck() {
			// Stays true only if every check passes; the VSS checks on row 1 run first and only
			// when cdp3_x is set.
			bool _result = true;
			if(cdp3_x)
			{
				if(verifyInstall_R1VssFilter()) {
					richTextBox1.Text=richTextBox1.Text+"R1VSSFilter verification success \n";
					updateGridValue("PASSED", 1 , 1);
				}
				else
				{
					richTextBox1.Text=richTextBox1.Text+ "R1VSSFilter verification failure \n";
					_result =false;
				}
				if(verifyService("r1vssfltr")){
					updateGridValue("PASSED",1,2);
				}
				else
				{
					_result = false;
				}
				// The path is built from the SystemRoot environment variable, e.g. C:\Windows
				// gives C:\Windows\system32\drivers\r1vssfltr.sys.
				if(File.Exists(Environment.GetEnvironmentVariable("SystemRoot")+
                       "\\system32\\drivers\\r1vssfltr.sys"))
				{
					richTextBox1.Text = richTextBox1.Text + "r1vssfltr.sys exists "+ "\n";
						updateGridValue("PASSED", 1 ,3);
				}
				else
					{
						_result = false;
					}
			}

			if(verifyInstall_R1VolumeFilter()) {
				richTextBox1.Text=richTextBox1.Text + "R1VolumeFilter verification Success " + "\n";
				updateGridValue("PASSED", 0 ,1);
			}
			else {
				_result = false;
			}
			if(verifyService("r1fltr")){
				updateGridValue("PASSED",0,2);
			}
			else
			{
				_result = false;
			}
			if(File.Exists(Environment.GetEnvironmentVariable("SystemRoot")+
                       "\\system32\\drivers\\r1fltr.sys"))
			{
				richTextBox1.Text = richTextBox1.Text+"r1fltr.sys exists "+ "\n";
					updateGridValue("PASSED", 0 ,3);
			}
			else
			{
					_result = false;
			}
			// Reinstall is offered only when at least one check failed.
			if(_result == true)
				Reinstall_btn.Enabled = false;
			else
				Reinstall_btn.Enabled = true;
			// The trailing blank line separates this run's output from whatever is logged next.
			richTextBox1.Text = richTextBox1.Text+ "\n ";
		}

		private void uninstallDrivers(string fltrName) {
			// r1vssfltr is handled only when cdp3_x is set; otherwise it falls to the "No
			// specified driver" message. Any Arch other than 86, including 0, takes the 64-bit
			// installer.
			if (fltrName.Equals("r1vssfltr") && cdp3_x) {
				if(Arch==86)
				{
		            if(Execute("belvofen-install-driver32.exe","/u x86\\R1VSSFilterInstall.inf"))
						richTextBox1.Text = richTextBox1.Text + "Uninstallation of R1VSSFilter Driver Successful \n";
					else
						richTextBox1.Text=richTextBox1.Text + "Uninstallation of R1VSSFilter Driver failed \n";
				}
				else
				{
					if(Execute("belvofen-install-driver64.exe","/u x64\\R1VSSFilterInstall.inf"))
						richTextBox1.Text = richTextBox1.Text + "Uninstallation of R1VSSFilter Driver Successful \n";
					else
						richTextBox1.Text=richTextBox1.Text + "Uninstallation of R1VSSFilter Driver failed \n";
				}
			}
			else if (fltrName.Equals("r1fltr")) {
				if(Arch == 86)
				{
					if(Execute("belvofen-install-driver32.exe","/u x86\\R1VolumeFilterInstall.inf"))
						richTextBox1.Text=richTextBox1.Text + "Uninstallation of R1VolumeFilter Driver Successful \n";
					else
						richTextBox1.Text=richTextBox1.Text + "Uninstallation of R1VolumeFilter Driver failed \n";
				}
				else {
					if(Execute("belvofen-install-driver64.exe","/u x64\\R1VolumeFilterInstall.inf"))
						richTextBox1.Text=richTextBox1.Text + "Uninstallation of R1VolumeFilter Driver Successful \n";
					else
						richTextBox1.Text=richTextBox1.Text + "Uninstallation of R1VolumeFilter Driver failed \n";
				}
			} else
				richTextBox1.Text=richTextBox1.Text + "No specified driver to uninstall "+"\n";
		}

		//reinstall driver
		void button1_Click(object sender, EventArgs e)
		{
			bool _result = true;
			// Rerun to refresh installPath; Arch and cdp3_x keep the values from the last
			// initializeSetup.
			if(!installDirectory())
				{
					richTextBox1.Text=richTextBox1.Text+"CDP Agent Not Installed "+"\n";
					return;
				}
			
			// Resetting every cell to failed makes each icon reflect only this attempt.
			if(cdp3_x)
				for(int i=0;i<2;i++)
					for(int j=1;j<4;j++)
						updateGridValue("FAILED", i, j);
			else
				for(int j=1;j<4;j++)
						updateGridValue("FAILED", 0, j);

			bool _R1VSSInstall=false;
			bool _R1VolumeInstall= false;
			if(Arch == 86) {
				try {
					if(cdp3_x){
					// Both inf files must exist before either install runs, so one missing file
					// skips both; the VSS filter is installed before the volume filter.
					if(File.Exists( "belvofen-install-driver32.exe" ) && 
						File.Exists( "x86\\R1VSSFilterInstall.inf" ) && 
						File.Exists( "x86\\R1VolumeFilterInstall.inf" ))
								{
								_R1VSSInstall = Execute("belvofen-install-driver32.exe","/i x86\\R1VSSFilterInstall.inf");
								_R1VolumeInstall = Execute("belvofen-install-driver32.exe","/i x86\\R1VolumeFilterInstall.inf");
								}
					else
						richTextBox1.Text=richTextBox1.Text + "File(s) do not exist "+ "\n";
					
					// The .sys checks run whether or not the installers ran, so a driver file
					// already present still shows as passed in column 3.
					if(File.Exists( Environment.GetEnvironmentVariable("SystemRoot")+ @"\system32\drivers\r1vssfltr.sys"))
						{
							richTextBox1.Text = richTextBox1.Text + "r1vssfltr.sys found on the correct location " + "\n";
							updateGridValue("PASSED",1,3);
						}
					else
					{
						_result = false;
						richTextBox1.Text = richTextBox1.Text + "r1vssfltr.sys could be found on the correct location " + "\n";
					}
					if(File.Exists( Environment.GetEnvironmentVariable("SystemRoot")+ @"\system32\drivers\r1fltr.sys"))
						{
							richTextBox1.Text = richTextBox1.Text + "r1fltr.sys found on the correct location " + "\n";
							updateGridValue("PASSED",0,3);
						}
					else
					{
						_result = false;
						richTextBox1.Text = richTextBox1.Text + "r1fltr.sys could be found on the correct location " + "\n";
					}
					}
					else
					{
					// The inf is checked by absolute path under installPath but passed relative;
					// both name the same file because this layout's working directory is
					// installPath.
					if(File.Exists( "belvofen-install-driver32.exe" ) && 
						File.Exists( installPath+"\\x86\\R1VolumeFilterInstall.inf" ))
						{
							_R1VolumeInstall = Execute("belvofen-install-driver32.exe","/i x86\\R1VolumeFilterInstall.inf");
						}
					else
						richTextBox1.Text=richTextBox1.Text + "File(s) do not exist "+ "\n";
					
					if(File.Exists( Environment.GetEnvironmentVariable("SystemRoot")+ @"\system32\drivers\r1fltr.sys"))
						{
							richTextBox1.Text = richTextBox1.Text + "r1fltr.sys found on the correct location " + "\n";
							updateGridValue("PASSED",0,3);
						}
					else
					{
						_result = false;
						richTextBox1.Text = richTextBox1.Text + "r1fltr.sys could be found on the correct location " + "\n";
					}
					}
				}
				catch(Exception ex)
								{
									// Any exception in this block, not only a missing file, is
									// logged with this message.
									richTextBox1.Text=richTextBox1.Text + "File(s) do not exist "+ "\n";
								}
			}
			else if(Arch == 64) {
				try
				{
					if(cdp3_x)
					{
					if( File.Exists( "belvofen-install-driver64.exe" ) && 
						File.Exists( "x64\\R1VSSFilterInstall.inf" ) && 
						File.Exists( "x64\\R1VolumeFilterInstall.inf" ) )
							{
								_R1VSSInstall = Execute("belvofen-install-driver64.exe","/i x64\\R1VSSFilterInstall.inf");
								_R1VolumeInstall = Execute("belvofen-install-driver64.exe","/i x64\\R1VolumeFilterInstall.inf");
							}
					else
						richTextBox1.Text=richTextBox1.Text + "File(s) do not exist "+ "\n";
					
					if(File.Exists( Environment.GetEnvironmentVariable("SystemRoot")+ @"\system32\drivers\r1vssfltr.sys"))
						{
							richTextBox1.Text = richTextBox1.Text + "r1vssfltr.sys found on the correct location " + "\n";
							
								updateGridValue("PASSED",1,3);
						}
					else
					{
						_result =false;
						richTextBox1.Text = richTextBox1.Text + "r1vssfltr.sys could be found on the correct location " + "\n";
					}
					if(File.Exists( Environment.GetEnvironmentVariable("SystemRoot")+ @"\system32\drivers\r1fltr.sys"))
						{
							richTextBox1.Text = richTextBox1.Text + "r1fltr.sys found on the correct location " + "\n";
								updateGridValue("PASSED",0,3);
						}
					else
					{
						_result = false;
						richTextBox1.Text = richTextBox1.Text + "r1fltr.sys could be found on the correct location " + "\n";
					}
					
					}
					else {
					if( File.Exists( "belvofen-install-driver64.exe" ) && 
						File.Exists( installPath+"\\x64\\R1VolumeFilterInstall.inf" ) )
							{
								_R1VolumeInstall = Execute("belvofen-install-driver64.exe","/i x64\\R1VolumeFilterInstall.inf");
							}
					else
						richTextBox1.Text=richTextBox1.Text + "File(s) do not exist "+ "\n";
					
					if(File.Exists( Environment.GetEnvironmentVariable("SystemRoot")+ @"\system32\drivers\r1fltr.sys"))
						{
							richTextBox1.Text = richTextBox1.Text + "r1fltr.sys found on the correct location " + "\n";
								updateGridValue("PASSED",0,3);
						}
					else
					{
						_result = false;
						richTextBox1.Text = richTextBox1.Text + "r1fltr.sys could be found on the correct location " + "\n";
					}
					}
				}
				catch(Exception ex)
				{
					richTextBox1.Text=richTextBox1.Text + "File(s) do not exist "+ "\n";
				}
			} else
				richTextBox1.Text=richTextBox1.Text + "Operating System not supported "+"\n";
	
			// The registry and service checks run only for an installer that exited with code 0.
			if(_R1VSSInstall && cdp3_x)
			{
				if(verifyInstall_R1VssFilter()) {
						richTextBox1.Text=richTextBox1.Text+"Verification of BelvofenVSSfilter was successfull "+"\n";
						updateGridValue("PASSED",1,1);
				}
				else {
					_result = false;
				}
				if(verifyService("r1vssfltr")){
					updateGridValue("PASSED",1,2);
				}
				else {
					_result = false;
				}
			}
			else if(cdp3_x)
			{
						richTextBox1.Text=richTextBox1.Text + "Installation of BelvofenVSSfilter was unsuccessfull "+"\n";
			}
			if(_R1VolumeInstall)
			{
				if(verifyInstall_R1VolumeFilter()) 
					{
						richTextBox1.Text=richTextBox1.Text + "Validation of r1volume driver install successful " +"\n";
						updateGridValue("PASSED",0,1);
					}
					else {
						_result = false;
					}
				if(verifyService("r1fltr")){
					updateGridValue("PASSED",0,2);
				}
				else {
					_result = false;
				}
			}
			else
			{
						richTextBox1.Text=richTextBox1.Text + "Installation of BelvofenVolumefilter was unsuccessfull "+"\n";
			}
			// As in installCheck, Reinstall stays available while any check here failed.
			if(_result == true)
				Reinstall_btn.Enabled = false;
			else
				Reinstall_btn.Enabled = true;
		}
		
		private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
			// Both Exit menu items are wired to this handler.
			Application.Exit();
        }
        
        void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Shown modeless, so the main form stays usable, and each click opens another About
			// box.
			AboutBox aboutbox = new AboutBox();

			aboutbox.Show();
		}

		void Refresh_Click(object sender, EventArgs e)
		{
			// Clearing the log first makes the rerun show only fresh results.
			richTextBox1.Text="";
			initializeSetup();
		}
		void uninstallDriversToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DialogResult dialogResult = MessageBox.Show("You are about to uninstall BelvoFen CDP drivers. Are sure you want to uninstall ?", "Warning", MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if (dialogResult == DialogResult.Yes)
			{
				// The volume filter is removed before the VSS filter; initializeSetup then
				// rechecks and appends to the current log.
				if(cdp3_x)
				{
					uninstallDrivers("r1fltr");
					uninstallDrivers("r1vssfltr");
				}
				else
					uninstallDrivers("r1fltr");
				initializeSetup();
			}
		}
	}
}
