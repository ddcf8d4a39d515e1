using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NSFtoMBOX.Tests
{
    public class ExportTests : IDisposable
    {
        private readonly string destination = Path.Combine(Path.GetTempPath(), "nsftombox-" + Guid.NewGuid().ToString("N"));

        public ExportTests()
        {
            Directory.CreateDirectory(destination);
        }

        public void Dispose()
        {
            Directory.Delete(destination, true);
        }

        private static Ui OpenAndCheck(string database, params string[] folders)
        {
            Ui ui = new Ui();
            ui.Open(database);
            ui.WaitFor(() => ui.Messages.Count == 1, "the database loaded");
            foreach (string folder in folders)
            {
                ui.Node(folder).Checked = true;
            }
            return ui;
        }

        private static string[] Messages(string mbox)
        {
            return Regex.Split(File.ReadAllText(mbox), @"^From - .*\r?\n", RegexOptions.Multiline).Where(m => m != "").ToArray();
        }

        // The destination is deep enough that each message's temporary file name is cut short.
        [Fact]
        public void HierarchyLayoutWritesAnMboxPerFolderInNestedFolders()
        {
            string destination = Path.Combine(this.destination, new string('d', 200));
            using (Ui ui = OpenAndCheck(Ui.Sample, @"System Folders\Inbox", @"System Folders\Sent", "User Folders"))
            {
                ui.Export(destination, true);
                Assert.Equal(new[] { "Completed the Exporting Process" }, ui.Messages.Skip(2));
            }
            string inbox = Path.Combine(destination, "System Folders", "Inbox", "Inbox.mbox");
            string[] mails = Messages(inbox);
            Assert.Equal(3, mails.Length);
            Assert.Contains("From: Ann Smith/Acme", mails[0]);
            Assert.Contains("To: bob@example.com", mails[0]);
            Assert.Contains("Subject: Lunch on Friday", mails[0]);
            Assert.Contains("Date: Fri, 01 Mar 2024 09:15:00", mails[0]);
            Assert.Contains("Hi Bob, lunch on Friday at noon?", mails[0]);
            Assert.Contains("Content-Type: text/html", mails[1]);
            Assert.Contains("Quarterly <b>numbers</b> are in.", mails[1]);
            Assert.Contains("Content-Disposition: attachment; filename=agenda.txt", mails[2]);
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "3", "agenda.txt"))), mails[2]);
            Assert.Single(Messages(Path.Combine(destination, "System Folders", "Sent", "Sent.mbox")));
            Assert.Single(Messages(Path.Combine(destination, "User Folders", "Projects", "Projects.mbox")));
            Assert.Contains("Alpha milestone", File.ReadAllText(Path.Combine(destination, "User Folders", "Projects", "Alpha", "Alpha.mbox")));
        }

        [Fact]
        public void ConsoleLayoutWritesAllMboxFilesInTheDestination()
        {
            using (Ui ui = OpenAndCheck(Ui.Sample, @"System Folders\Inbox", @"User Folders\Projects\Alpha"))
            {
                ui.Export(destination, false);
            }
            Assert.Equal(new[] { "Alpha.mbox", "Inbox.mbox" }, Directory.GetFiles(destination).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(3, Messages(Path.Combine(destination, "Inbox.mbox")).Length);
        }

        [Fact]
        public void CheckedContactsAreWrittenToCsv()
        {
            using (Ui ui = OpenAndCheck(Ui.Sample, @"System Folders\Contacts"))
            {
                ui.Export(destination, false);
            }
            string[] lines = File.ReadAllLines(Path.Combine(destination, "System Folders", "Contacts.csv"));
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("\"LastName\",\"MailAddress\",", lines[0]);
            Assert.StartsWith("\"Smith\",\"ann@example.com\",", lines[1]);
            Assert.Contains("\"Ann Smith\"", lines[1]);
            Assert.StartsWith("\"Jones\",\"carl@example.com\",", lines[2]);
        }

        [Fact]
        public void TrialEditionExportsAtMostFifteenDocumentsAFolder()
        {
            string database = Path.Combine(destination, "many.nsf");
            File.WriteAllText(database, "<database><view name=\"($Inbox)\">" + string.Concat(Enumerable.Range(1, 20).Select(i =>
                "<document><item name=\"From\">a@example.com</item><item name=\"Subject\">Mail " + i + "</item><item name=\"Body\">Text</item></document>")) + "</view></database>");
            using (Ui ui = OpenAndCheck(database, @"System Folders\Inbox"))
            {
                ui.Export(destination, false);
            }
            string[] mails = Messages(Path.Combine(destination, "Inbox.mbox"));
            Assert.Equal(15, mails.Length);
            Assert.Contains("Subject: Mail 15", mails[14]);
        }

        // The export is stopped through Cancel, or by closing its dialog.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CancelDuringAnExportStopsItAndTheProgramGoesOn(bool close)
        {
            string database = Path.Combine(destination, "large.nsf");
            File.WriteAllText(database, "<database>" + string.Concat(Enumerable.Range(1, 40).Select(f => "<view name=\"Folder" + f + "\">" + string.Concat(Enumerable.Range(1, 15).Select(i =>
                "<document><item name=\"From\">a@example.com</item><item name=\"Subject\">Mail " + i + "</item><item name=\"Body\">Text</item></document>")) + "</view>")) + "</database>");
            string mboxes = Path.Combine(destination, "mbox");
            Directory.CreateDirectory(mboxes);
            using (Ui ui = OpenAndCheck(database, "User Folders"))
            {
                ui.Reply = DialogResult.Yes;
                Thread export = null;
                ui.Answer = f =>
                {
                    SaveData dialog = f as SaveData;
                    if (dialog == null)
                    {
                        return false;
                    }
                    Ui.Get<TextBox>(dialog, "mboxPath").Text = mboxes;
                    Ui.Get<RadioButton>(dialog, "consoleradio1").Checked = true;
                    Ui.Get<Button>(dialog, "OkBtn").PerformClick();
                    export = Ui.Get<Thread>(dialog, "thr");
                    new Thread(() =>
                    {
                        while (Directory.GetFiles(mboxes, "*.mbox").Length < 2)
                        {
                            Thread.Sleep(10);
                        }
                        dialog.BeginInvoke(close ? (MethodInvoker)dialog.Close : Ui.Get<Button>(dialog, "cancelButton").PerformClick);
                    }).Start();
                    return true;
                };
                ui.Control<ToolStripButton>("ExportButton").PerformClick();
                ui.WaitFor(() => !export.IsAlive, "the export stopped");
                int written = Directory.GetFiles(mboxes).Length;
                Assert.InRange(written, 2, 39);
                Assert.Equal(new[] { "Do you want to cancel?", "Successfully Stoped while exporting." }.Skip(close ? 1 : 0), ui.Messages.Skip(2));
                Assert.True(ui.Form.Enabled);

                ui.Node("User Folders").Checked = false;
                ui.Node(@"User Folders\Folder40").Checked = true;
                ui.Export(destination, false);
                Assert.Equal("Completed the Exporting Process", ui.Messages.Last());
                Assert.Equal(15, Messages(Path.Combine(destination, "Folder40.mbox")).Length);
                Assert.Equal(written, Directory.GetFiles(mboxes).Length);
            }
        }

        [Fact]
        public void ExportStopsWithTheProgramsMessages()
        {
            using (Ui ui = OpenAndCheck(Ui.Sample))
            {
                ui.Control<ToolStripButton>("ExportButton").PerformClick();
                Assert.Equal("Please select at least one folder to export.", ui.Messages.Last());
                Assert.Null(Ui.Get<SaveData>(ui.Form, "saveDialog"));

                ui.Node(@"System Folders\Inbox").Checked = true;
                ui.Reply = DialogResult.Yes;
                ui.Answer = f =>
                {
                    SaveData dialog = f as SaveData;
                    if (dialog == null)
                    {
                        return false;
                    }
                    Ui.Get<TextBox>(dialog, "mboxPath").Text = destination;
                    Ui.Get<Button>(dialog, "OkBtn").PerformClick();
                    Ui.Get<RadioButton>(dialog, "hierarchyradio").Checked = true;
                    Ui.Get<TextBox>(dialog, "mboxPath").Text = "";
                    Ui.Get<Button>(dialog, "OkBtn").PerformClick();
                    Ui.Get<Button>(dialog, "cancelButton").PerformClick();
                    return true;
                };
                ui.Control<ToolStripButton>("ExportButton").PerformClick();
                Assert.Equal(new[] { "Please selecte Outlook Formats", "Please select the proper path to save.", "Do you want to cancel?" }, ui.Messages.Skip(2));
                Assert.Empty(Directory.GetFileSystemEntries(destination));
            }
        }
    }
}
