/*
 * Builds a fixed-size About dialog entirely in its constructor. It reads the product name and
 * version of the assembly that holds AboutBox, shows both in one label, and puts the product in
 * the window title. One OK button serves as both the accept and the cancel button, so Enter and
 * Esc press it just as a click does.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace CDPDriverHealth
{
    /// <summary>
    /// Shows the product name and version of this assembly, and closes on OK.
    /// </summary>
    public partial class AboutBox : Form
    {
        private Label productLabel;
        private Button okButton;

        public AboutBox()
        {
            Assembly assembly = typeof(AboutBox).Assembly;
            // The assembly must carry an AssemblyProductAttribute; without one, GetCustomAttribute
            // returns null and reading Product throws.
            string product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;

            this.productLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // productLabel
            // 
            this.productLabel.Location = new System.Drawing.Point(12, 12);
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size(260, 40);
            this.productLabel.Text = product + "\nVersion " + assembly.GetName().Version;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            // At x 197 with width 75 the button ends at 272, the label's right edge (12 + 260),
            // which leaves a 12-pixel margin in the 284-wide client area; its bottom at 83 leaves
            // 12 below as well.
            this.okButton.Location = new System.Drawing.Point(197, 60);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.Text = "OK";
            // 
            // AboutBox
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(284, 95);
            this.Controls.Add(this.productLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About " + product;
            this.ResumeLayout(false);
        }
    }
}
