using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace NSFtoMBOX
{
    /// <summary>
    /// Takes the activation key and code and saves them where validate_software_activation reads them.
    /// </summary>
    public class ActivationForm : Form
    {
        private Label keyLabel;
        private Label codeLabel;
        private TextBox keyBox;
        private TextBox codeBox;
        private Button saveButton;

        public ActivationForm()
        {
            InitializeComponent();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // CreateSubKey opens the key or creates it if absent. Both values are stored trimmed
            // because validate_software_activation reads them back and hashes and compares them as
            // they are.
            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(StringTable.Strings.GetString2(13012)))
            {
                registryKey.SetValue(StringTable.Strings.GetString2(13056), keyBox.Text.Trim());
                registryKey.SetValue(StringTable.Strings.GetString2(13070), codeBox.Text.Trim());
            }
            Close();
        }

        private void InitializeComponent()
        {
            this.keyLabel = new System.Windows.Forms.Label();
            this.codeLabel = new System.Windows.Forms.Label();
            this.keyBox = new System.Windows.Forms.TextBox();
            this.codeBox = new System.Windows.Forms.TextBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.keyLabel.AutoSize = true;
            this.keyLabel.Location = new System.Drawing.Point(12, 15);
            this.keyLabel.Name = "keyLabel";
            this.keyLabel.Text = "Activation Key:";
            this.codeLabel.AutoSize = true;
            this.codeLabel.Location = new System.Drawing.Point(12, 45);
            this.codeLabel.Name = "codeLabel";
            this.codeLabel.Text = "Activation Code:";
            this.keyBox.Location = new System.Drawing.Point(110, 12);
            this.keyBox.Name = "keyBox";
            this.keyBox.Size = new System.Drawing.Size(260, 20);
            this.codeBox.Location = new System.Drawing.Point(110, 42);
            this.codeBox.Name = "codeBox";
            this.codeBox.Size = new System.Drawing.Size(260, 20);
            this.saveButton.Location = new System.Drawing.Point(295, 75);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            this.AcceptButton = this.saveButton;
            this.ClientSize = new System.Drawing.Size(384, 110);
            this.Controls.Add(this.keyLabel);
            this.Controls.Add(this.codeLabel);
            this.Controls.Add(this.keyBox);
            this.Controls.Add(this.codeBox);
            this.Controls.Add(this.saveButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.Text = "Activate Software";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
