namespace CDPDriverHealth
{
    partial class CDPDriverHealthMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDPDriverHealthMain));
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarGroupBox = new System.Windows.Forms.GroupBox();
            this.buttonGroupBox = new System.Windows.Forms.GroupBox();
            this.Reinstall_btn = new System.Windows.Forms.Button();
            this.Refresh_btn = new System.Windows.Forms.Button();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.uninstallDriversToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.outputtestBoxGroupBox = new System.Windows.Forms.GroupBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.statusBarGroupBox.SuspendLayout();
            this.buttonGroupBox.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.outputtestBoxGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.HeaderText = "Check";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.ToolTipText = "Check";
            // 
            // dataGridView
            // 
            this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView.Location = new System.Drawing.Point(3, 16);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridView.Size = new System.Drawing.Size(479, 63);
            this.dataGridView.TabIndex = 21;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Upper Filter";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.ToolTipText = "Upper Filter";
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.HeaderText = "Service";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.ToolTipText = "Service";
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column4.HeaderText = "File";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column4.ToolTipText = "File";
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(103, 22);
            this.aboutToolStripMenuItem1.Text = "About";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
            // 
            // statusBarGroupBox
            // 
            this.statusBarGroupBox.Controls.Add(this.dataGridView);
            this.statusBarGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.statusBarGroupBox.Location = new System.Drawing.Point(0, 24);
            this.statusBarGroupBox.Name = "statusBarGroupBox";
            this.statusBarGroupBox.Size = new System.Drawing.Size(485, 82);
            this.statusBarGroupBox.TabIndex = 25;
            this.statusBarGroupBox.TabStop = false;
            // 
            // buttonGroupBox
            // 
            this.buttonGroupBox.Controls.Add(this.Reinstall_btn);
            this.buttonGroupBox.Controls.Add(this.Refresh_btn);
            this.buttonGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonGroupBox.Location = new System.Drawing.Point(0, 347);
            this.buttonGroupBox.Name = "buttonGroupBox";
            this.buttonGroupBox.Size = new System.Drawing.Size(485, 43);
            this.buttonGroupBox.TabIndex = 27;
            this.buttonGroupBox.TabStop = false;
            // 
            // Reinstall_btn
            // 
            this.Reinstall_btn.AutoSize = true;
            this.Reinstall_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Reinstall_btn.Dock = System.Windows.Forms.DockStyle.Left;
            this.Reinstall_btn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Reinstall_btn.Location = new System.Drawing.Point(3, 16);
            this.Reinstall_btn.Name = "Reinstall_btn";
            this.Reinstall_btn.Size = new System.Drawing.Size(57, 24);
            this.Reinstall_btn.TabIndex = 4;
            this.Reinstall_btn.Text = "Reinstall";
            this.Reinstall_btn.UseVisualStyleBackColor = true;
            this.Reinstall_btn.Click += new System.EventHandler(this.Reinstall_btn_Click);
            // 
            // Refresh_btn
            // 
            this.Refresh_btn.AutoSize = true;
            this.Refresh_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Refresh_btn.Dock = System.Windows.Forms.DockStyle.Right;
            this.Refresh_btn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Refresh_btn.Location = new System.Drawing.Point(428, 16);
            this.Refresh_btn.Name = "Refresh_btn";
            this.Refresh_btn.Size = new System.Drawing.Size(54, 24);
            this.Refresh_btn.TabIndex = 19;
            this.Refresh_btn.Text = "Refresh";
            this.Refresh_btn.UseVisualStyleBackColor = true;
            this.Refresh_btn.Click += new System.EventHandler(this.Refresh_btn_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem1});
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem1.Text = "Help";
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // uninstallDriversToolStripMenuItem
            // 
            this.uninstallDriversToolStripMenuItem.Enabled = false;
            this.uninstallDriversToolStripMenuItem.Name = "uninstallDriversToolStripMenuItem";
            this.uninstallDriversToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.uninstallDriversToolStripMenuItem.Text = "Uninstall Drivers";
            this.uninstallDriversToolStripMenuItem.Click += new System.EventHandler(this.uninstallDriversToolStripMenuItem_Click_1);
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uninstallDriversToolStripMenuItem,
            this.exitToolStripMenuItem1});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem1.Text = "File";
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.helpToolStripMenuItem1});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(485, 24);
            this.menuStrip.TabIndex = 26;
            this.menuStrip.Text = "menuStrip1";
            // 
            // outputtestBoxGroupBox
            // 
            this.outputtestBoxGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.outputtestBoxGroupBox.Controls.Add(this.richTextBox1);
            this.outputtestBoxGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputtestBoxGroupBox.Location = new System.Drawing.Point(0, 106);
            this.outputtestBoxGroupBox.Name = "outputtestBoxGroupBox";
            this.outputtestBoxGroupBox.Size = new System.Drawing.Size(485, 241);
            this.outputtestBoxGroupBox.TabIndex = 28;
            this.outputtestBoxGroupBox.TabStop = false;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(3, 16);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(479, 222);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // CDPDriverHealthMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 390);
            this.Controls.Add(this.outputtestBoxGroupBox);
            this.Controls.Add(this.statusBarGroupBox);
            this.Controls.Add(this.buttonGroupBox);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CDPDriverHealthMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Server Backup Agent Driver Health";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.statusBarGroupBox.ResumeLayout(false);
            this.buttonGroupBox.ResumeLayout(false);
            this.buttonGroupBox.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.outputtestBoxGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewImageColumn Column2;
        private System.Windows.Forms.DataGridViewImageColumn Column3;
        private System.Windows.Forms.DataGridViewImageColumn Column4;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.GroupBox statusBarGroupBox;
        private System.Windows.Forms.GroupBox buttonGroupBox;
        private System.Windows.Forms.Button Reinstall_btn;
        private System.Windows.Forms.Button Refresh_btn;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem uninstallDriversToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.GroupBox outputtestBoxGroupBox;
        private System.Windows.Forms.RichTextBox richTextBox1;
    }
}
