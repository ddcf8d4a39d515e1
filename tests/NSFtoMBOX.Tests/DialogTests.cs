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
                ui.Control<ToolStripMenuItem>("optionsMenuItem").PerformClick();
                Assert.Equal("About NSFtoMBOX", title);
                Assert.True(ui.Form.Enabled);
            }
        }

        [Fact]
        public void ExitAsksAndNoKeepsTheWindow()
        {
            using (Ui ui = new Ui(true))
            {
                ui.Reply = DialogResult.No;
                ui.Control<ToolStripMenuItem>("exitMenuItem").PerformClick();
                ui.WaitFor(() => ui.Messages.Count == 1, "the question");
                Assert.Equal("Are you sure you want to exit?", ui.Messages[0]);
                Assert.True(ui.Form.Visible);
                Assert.False(ui.Form.IsDisposed);
            }
        }
    }
}
