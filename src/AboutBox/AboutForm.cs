/*
 * Shows a fixed-size about dialog. InitializeComponent builds three group boxes of labels and link
 * labels, plus a logo and an OK button, with every caption coming from StringResources.GetString2.
 * The constructor then retitles the window with the assembly title, and the GetAssembly helpers
 * read attributes of the executing assembly. Clicking a link label starts the process string tied
 * to it, and OK closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using StringResources = StringTable.Strings;
using NSFtoMBOX.Properties;

namespace AboutBox
{
	internal class AboutForm : Form
	{
		public AboutForm()
		{
			this.InitializeComponent();
			// This must run after InitializeComponent, which sets Text to its own resource string;
			// the format here replaces that caption with the assembly title inserted.
			base.Text = string.Format(StringResources.GetString2(24168), this.GetAssemblyTitle());
		}

		/// <summary>
		/// Uses the first AssemblyTitleAttribute when its title is not empty; otherwise it uses the
		/// CodeBase file name without extension, so a CodeBase ending in Tool.exe yields Tool.
		/// </summary>
		public string GetAssemblyTitle()
		{
			object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
			if (customAttributes.Length > 0)
			{
				AssemblyTitleAttribute assemblyTitleAttribute = (AssemblyTitleAttribute)customAttributes[0];
				if (assemblyTitleAttribute.Title != "")
				{
					return assemblyTitleAttribute.Title;
				}
			}
			return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
		}

		/// <summary>
		/// Returns the four-part version string, for example 1.1.0.0.
		/// </summary>
		public string GetAssemblyVersion()
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// This getter and the three after it each return the first matching attribute's value, or
		/// an empty string when the assembly has none.
		/// </summary>
		public string GetAssemblyDescription()
		{
			object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
			string result;
			if (customAttributes.Length == 0)
			{
				result = "";
			}
			else
			{
				result = ((AssemblyDescriptionAttribute)customAttributes[0]).Description;
			}
			return result;
		}

		public string GetAssemblyProduct()
		{
			object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
			string result;
			if (customAttributes.Length == 0)
			{
				result = "";
			}
			else
			{
				result = ((AssemblyProductAttribute)customAttributes[0]).Product;
			}
			return result;
		}

		public string GetAssemblyCopyright()
		{
			object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			string result;
			if (customAttributes.Length == 0)
			{
				result = "";
			}
			else
			{
				result = ((AssemblyCopyrightAttribute)customAttributes[0]).Copyright;
			}
			return result;
		}

		public string GetAssemblyCompany()
		{
			object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
			string result;
			if (customAttributes.Length == 0)
			{
				result = "";
			}
			else
			{
				result = ((AssemblyCompanyAttribute)customAttributes[0]).Company;
			}
			return result;
		}

		/// <summary>
		/// Starts the process named by the same resource string the link shows as its text;
		/// contactLinkLabel2 does the same.
		/// </summary>
		private void contactLinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(StringResources.GetString2(24190));
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void contactLinkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(StringResources.GetString2(24244));
		}

		private void contactLinkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(StringResources.GetString2(24306));
		}

		/// <summary>
		/// components is disposed only when disposing is true and the field was assigned;
		/// base.Dispose then releases the form itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout is suspended on the form and on each group box while controls are positioned and
		/// parented, then resumed so each container lays out once.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AboutForm));
			this.infoValueLabel1 = new Label();
			this.infoValueLabel2 = new Label();
			this.infoNoteLabel = new Label();
			this.contactCaptionLabel1 = new Label();
			this.contactCaptionLabel3 = new Label();
			this.okButton = new Button();
			this.contactLinkLabel1 = new LinkLabel();
			this.contactLinkLabel3 = new LinkLabel();
			this.noticeLabel1 = new Label();
			this.noticeLabel2 = new Label();
			this.noticeLabel3 = new Label();
			this.logoPictureBox = new PictureBox();
			this.infoGroupBox = new GroupBox();
			this.infoCaptionLabel2 = new Label();
			this.infoCaptionLabel1 = new Label();
			this.contactGroupBox = new GroupBox();
			this.contactLinkLabel2 = new LinkLabel();
			this.contactCaptionLabel2 = new Label();
			this.noticeGroupBox = new GroupBox();
			((ISupportInitialize)this.logoPictureBox).BeginInit();
			this.infoGroupBox.SuspendLayout();
			this.contactGroupBox.SuspendLayout();
			this.noticeGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.infoValueLabel1.AutoSize = true;
			this.infoValueLabel1.Location = new Point(107, 25);
			this.infoValueLabel1.Name = StringResources.GetString2(394);
			this.infoValueLabel1.Size = new Size(163, 13);
			this.infoValueLabel1.TabIndex = 0;
			this.infoValueLabel1.Text = StringResources.GetString2(24426);
			this.infoValueLabel2.AutoSize = true;
			this.infoValueLabel2.Location = new Point(107, 43);
			this.infoValueLabel2.Name = StringResources.GetString2(378);
			this.infoValueLabel2.Size = new Size(63, 13);
			this.infoValueLabel2.TabIndex = 1;
			this.infoValueLabel2.Text = StringResources.GetString2(24490);
			this.infoNoteLabel.AutoSize = true;
			this.infoNoteLabel.Location = new Point(15, 65);
			this.infoNoteLabel.Name = StringResources.GetString2(306);
			this.infoNoteLabel.Size = new Size(300, 13);
			this.infoNoteLabel.TabIndex = 2;
			this.infoNoteLabel.Text = StringResources.GetString2(24518);
			this.contactCaptionLabel1.AutoSize = true;
			this.contactCaptionLabel1.Location = new Point(41, 28);
			this.contactCaptionLabel1.Name = StringResources.GetString2(470);
			this.contactCaptionLabel1.Size = new Size(82, 13);
			this.contactCaptionLabel1.TabIndex = 3;
			this.contactCaptionLabel1.Text = StringResources.GetString2(24646);
			this.contactCaptionLabel3.AutoSize = true;
			this.contactCaptionLabel3.Location = new Point(38, 80);
			this.contactCaptionLabel3.Name = StringResources.GetString2(2564);
			this.contactCaptionLabel3.Size = new Size(81, 13);
			this.contactCaptionLabel3.TabIndex = 4;
			this.contactCaptionLabel3.Text = StringResources.GetString2(24676);
			this.okButton.Location = new Point(208, 360);
			this.okButton.Name = StringResources.GetString2(16546);
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = StringResources.GetString2(24710);
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += this.okButton_Click;
			this.contactLinkLabel1.AutoSize = true;
			this.contactLinkLabel1.Location = new Point(143, 27);
			this.contactLinkLabel1.Name = StringResources.GetString2(24718);
			this.contactLinkLabel1.Size = new Size(133, 13);
			this.contactLinkLabel1.TabIndex = 8;
			this.contactLinkLabel1.TabStop = true;
			this.contactLinkLabel1.Text = StringResources.GetString2(24190);
			this.contactLinkLabel1.LinkClicked += this.contactLinkLabel1_LinkClicked;
			this.contactLinkLabel3.AutoSize = true;
			this.contactLinkLabel3.Location = new Point(143, 80);
			this.contactLinkLabel3.Name = StringResources.GetString2(24742);
			this.contactLinkLabel3.Size = new Size(121, 13);
			this.contactLinkLabel3.TabIndex = 9;
			this.contactLinkLabel3.TabStop = true;
			this.contactLinkLabel3.Text = StringResources.GetString2(24766);
			this.contactLinkLabel3.LinkClicked += this.contactLinkLabel3_LinkClicked;
			this.noticeLabel1.AutoSize = true;
			this.noticeLabel1.Location = new Point(36, 25);
			this.noticeLabel1.Name = StringResources.GetString2(2294);
			this.noticeLabel1.Size = new Size(375, 13);
			this.noticeLabel1.TabIndex = 10;
			this.noticeLabel1.Text = StringResources.GetString2(24814);
			this.noticeLabel2.AutoSize = true;
			this.noticeLabel2.Location = new Point(39, 44);
			this.noticeLabel2.Name = StringResources.GetString2(24978);
			this.noticeLabel2.Size = new Size(363, 13);
			this.noticeLabel2.TabIndex = 11;
			this.noticeLabel2.Text = StringResources.GetString2(24994);
			this.noticeLabel3.AutoSize = true;
			this.noticeLabel3.Location = new Point(36, 74);
			this.noticeLabel3.Name = StringResources.GetString2(25160);
			this.noticeLabel3.Size = new Size(192, 13);
			this.noticeLabel3.TabIndex = 13;
			this.noticeLabel3.Text = StringResources.GetString2(25178);
			this.logoPictureBox.Image = Resources.cVsQ4A4Nno();
			this.logoPictureBox.InitialImage = Resources.cVsQ4A4Nno();
			this.logoPictureBox.Location = new Point(18, 26);
			this.logoPictureBox.Name = StringResources.GetString2(25256);
			this.logoPictureBox.Size = new Size(124, 77);
			this.logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			this.logoPictureBox.TabIndex = 7;
			this.logoPictureBox.TabStop = false;
			this.infoGroupBox.Controls.Add(this.infoCaptionLabel2);
			this.infoGroupBox.Controls.Add(this.infoCaptionLabel1);
			this.infoGroupBox.Controls.Add(this.infoValueLabel1);
			this.infoGroupBox.Controls.Add(this.infoValueLabel2);
			this.infoGroupBox.Controls.Add(this.infoNoteLabel);
			this.infoGroupBox.Location = new Point(158, 19);
			this.infoGroupBox.Name = StringResources.GetString2(2242);
			this.infoGroupBox.Size = new Size(319, 87);
			this.infoGroupBox.TabIndex = 14;
			this.infoGroupBox.TabStop = false;
			this.infoGroupBox.Text = StringResources.GetString2(25282);
			this.infoCaptionLabel2.AutoSize = true;
			this.infoCaptionLabel2.Location = new Point(15, 42);
			this.infoCaptionLabel2.Name = StringResources.GetString2(25312);
			this.infoCaptionLabel2.Size = new Size(90, 13);
			this.infoCaptionLabel2.TabIndex = 4;
			this.infoCaptionLabel2.Text = StringResources.GetString2(25330);
			this.infoCaptionLabel1.AutoSize = true;
			this.infoCaptionLabel1.Location = new Point(15, 25);
			this.infoCaptionLabel1.Name = StringResources.GetString2(25368);
			this.infoCaptionLabel1.Size = new Size(86, 13);
			this.infoCaptionLabel1.TabIndex = 3;
			this.infoCaptionLabel1.Text = StringResources.GetString2(25386);
			this.contactGroupBox.Controls.Add(this.contactLinkLabel2);
			this.contactGroupBox.Controls.Add(this.contactCaptionLabel2);
			this.contactGroupBox.Controls.Add(this.contactCaptionLabel1);
			this.contactGroupBox.Controls.Add(this.contactCaptionLabel3);
			this.contactGroupBox.Controls.Add(this.contactLinkLabel1);
			this.contactGroupBox.Controls.Add(this.contactLinkLabel3);
			this.contactGroupBox.Location = new Point(19, 123);
			this.contactGroupBox.Name = StringResources.GetString2(16896);
			this.contactGroupBox.Size = new Size(457, 108);
			this.contactGroupBox.TabIndex = 15;
			this.contactGroupBox.TabStop = false;
			this.contactGroupBox.Text = StringResources.GetString2(25420);
			this.contactLinkLabel2.AutoSize = true;
			this.contactLinkLabel2.Location = new Point(143, 55);
			this.contactLinkLabel2.Name = StringResources.GetString2(16580);
			this.contactLinkLabel2.Size = new Size(290, 13);
			this.contactLinkLabel2.TabIndex = 11;
			this.contactLinkLabel2.TabStop = true;
			this.contactLinkLabel2.Text = StringResources.GetString2(24306);
			this.contactLinkLabel2.LinkClicked += this.contactLinkLabel2_LinkClicked;
			this.contactCaptionLabel2.AutoSize = true;
			this.contactCaptionLabel2.Location = new Point(41, 55);
			this.contactCaptionLabel2.Name = StringResources.GetString2(25474);
			this.contactCaptionLabel2.Size = new Size(80, 13);
			this.contactCaptionLabel2.TabIndex = 10;
			this.contactCaptionLabel2.Text = StringResources.GetString2(25492);
			this.noticeGroupBox.Controls.Add(this.noticeLabel1);
			this.noticeGroupBox.Controls.Add(this.noticeLabel2);
			this.noticeGroupBox.Controls.Add(this.noticeLabel3);
			this.noticeGroupBox.Location = new Point(21, 240);
			this.noticeGroupBox.Name = StringResources.GetString2(25524);
			this.noticeGroupBox.Size = new Size(455, 101);
			this.noticeGroupBox.TabIndex = 16;
			this.noticeGroupBox.TabStop = false;
			this.noticeGroupBox.Text = StringResources.GetString2(25546);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(494, 397);
			base.Controls.Add(this.noticeGroupBox);
			base.Controls.Add(this.contactGroupBox);
			base.Controls.Add(this.infoGroupBox);
			base.Controls.Add(this.logoPictureBox);
			base.Controls.Add(this.okButton);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon)componentResourceManager.GetObject(StringResources.GetString2(2892));
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = StringResources.GetString2(25566);
			base.Padding = new Padding(9);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringResources.GetString2(25566);
			((ISupportInitialize)this.logoPictureBox).EndInit();
			this.infoGroupBox.ResumeLayout(false);
			this.infoGroupBox.PerformLayout();
			this.contactGroupBox.ResumeLayout(false);
			this.contactGroupBox.PerformLayout();
			this.noticeGroupBox.ResumeLayout(false);
			this.noticeGroupBox.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private IContainer components;

		private Label infoValueLabel1;

		private Label infoValueLabel2;

		private Label infoNoteLabel;

		private Label contactCaptionLabel1;

		private Label contactCaptionLabel3;

		private Button okButton;

		private PictureBox logoPictureBox;

		private LinkLabel contactLinkLabel1;

		private LinkLabel contactLinkLabel3;

		private Label noticeLabel1;

		private Label noticeLabel2;

		private Label noticeLabel3;

		private GroupBox infoGroupBox;

		private Label infoCaptionLabel1;

		private Label infoCaptionLabel2;

		private GroupBox contactGroupBox;

		private LinkLabel contactLinkLabel2;

		private Label contactCaptionLabel2;

		private GroupBox noticeGroupBox;
	}
}
