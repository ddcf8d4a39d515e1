using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace NSFtoMBOX.Tests
{
    public class DialogTests
    {
        [Fact]
        public void AWrongActivationCodeIsSavedAndTheWindowStaysInTrial()
        {
            using (Ui ui = new Ui())
            {
                ui.Answer = f =>
                {
                    if (!(f is ActivationForm))
                    {
                        return false;
                    }
                    Ui.Get<TextBox>(f, "keyBox").Text = "KEY-1234";
                    Ui.Get<TextBox>(f, "codeBox").Text = "0123456789ABCDEF0123456789ABCDEF";
                    Ui.Get<Button>(f, "saveButton").PerformClick();
                    return true;
                };
                try
                {
                    ui.Control<ToolStripButton>("ActivateButton").PerformClick();
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\NSFtoMBOX"))
                    {
                        Assert.Equal("KEY-1234", key.GetValue("Key"));
                        Assert.Equal("0123456789ABCDEF0123456789ABCDEF", key.GetValue("Act"));
                    }
                    Assert.Equal("NSF to MBOX Converter - Trial Version", ui.Form.Text);
                    Assert.True(ui.Control<ToolStripButton>("ActivateButton").Enabled);
                    Assert.True(ui.Form.Enabled);
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(@"Software\NSFtoMBOX", false);
                }
            }
        }

        [Fact]
        public void TheAboutBoxOpensFromHelpAndOkClosesIt()
        {
            using (Ui ui = new Ui())
            {
                string title = null;
                ui.Answer = f =>
                {
                    if (f.GetType().Name != "AboutForm")
                    {
                        return false;
                    }
                    title = f.Text;
                    Assert.NotNull(Ui.Get<PictureBox>(f, "logoPictureBox").Image);
                    Ui.Get<Button>(f, "okButton").PerformClick();
                    return true;
                };
                ui.Control<ToolStripMenuItem>("aboutMenuItem").PerformClick();
                Assert.Equal("About NSFtoMBOX", title);
                Assert.True(ui.Form.Enabled);
            }
        }

        // Exit is chosen while a folder of large mails is being read: No lists the folder in full, Yes
        // closes the window once the mail being read is done.
        [Fact]
        public void ExitAsksAndNoKeepsTheWindow()
        {
            string database = Path.GetTempFileName();
            string body = Convert.ToBase64String(Encoding.ASCII.GetBytes("<p>" + new string('x', 2000000) + "</p>"));
            File.WriteAllText(database, "<database><view name=\"($Inbox)\">" + string.Concat(Enumerable.Repeat(
                "<document><item name=\"Body\"><mime type=\"text/html\" encoding=\"base64\">" + body + "</mime></item></document>", 10)) + "</view></database>");
            using (Ui ui = new Ui(true))
            {
                ui.Open(database);
                ui.Control<TreeView>("folderTree").SelectedNode = ui.Node(@"System Folders\Inbox");
                Thread loader = ui.Control<Thread>("WorkThread");
                ui.WaitFor(() => loader.ThreadState == ThreadState.Running, "a mail being read");
                ui.Reply = DialogResult.No;
                ui.Control<ToolStripMenuItem>("exitMenuItem").PerformClick();
                Assert.Equal("Are you sure you want to exit?", ui.Messages[1]);
                Assert.True(ui.Form.Visible);
                Assert.False(ui.Form.IsDisposed);
                ui.WaitFor(() => !loader.IsAlive, "the folder listed");
                Assert.Equal(10, ui.Control<ListView>("ItemList").Items.Count);

                ui.Control<TreeView>("folderTree").SelectedNode = ui.Node("System Folders");
                ui.Control<TreeView>("folderTree").SelectedNode = ui.Node(@"System Folders\Inbox");
                loader = ui.Control<Thread>("WorkThread");
                ui.WaitFor(() => loader.ThreadState == ThreadState.Running, "a mail being read");
                ui.Reply = DialogResult.Yes;
                ui.Control<ToolStripMenuItem>("exitMenuItem").PerformClick();
                Assert.True(ui.Form.IsDisposed);
                Assert.False(loader.IsAlive);
                ui.Pump(500);
                Assert.Equal(3, ui.Messages.Count);
            }
        }
    }
}
