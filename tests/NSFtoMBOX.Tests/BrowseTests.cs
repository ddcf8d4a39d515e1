using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NSFtoMBOX.Tests
{
    public class BrowseTests
    {
        private static string[] Row(ListView list, int index)
        {
            return list.Items[index].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        private static Ui OpenSample()
        {
            Ui ui = new Ui();
            ui.Open(Ui.Sample);
            ui.WaitFor(() => ui.Messages.Count == 1, "the sample loaded");
            return ui;
        }

        [Fact]
        public void SelectingTheInboxListsItsMails()
        {
            using (Ui ui = OpenSample())
            {
                ListView list = ui.Select(@"System Folders\Inbox", 3);
                Assert.Equal(new[] { "1", "Mail", "Ann Smith/Acme", "bob@example.com", "Lunch on Friday", "2024-03-01 09:15:00", "No" }, Row(list, 0));
                Assert.Equal(new[] { "3", "Mail", "Dana White/Acme", "bob@example.com", "Meeting agenda", "2024-03-03 14:00:00", "Yes" }, Row(list, 2));
                Assert.Equal(new[] { "No.", "", "From", "To", "Subject", "Date", "Attachments" }, list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
            }
        }

        [Fact]
        public void SelectingOtherFoldersListsTheirOwnMails()
        {
            using (Ui ui = OpenSample())
            {
                ListView list = ui.Select(@"User Folders\Projects\Alpha", 1);
                Assert.Equal("Alpha milestone", Row(list, 0)[4]);
                list = ui.Select(@"System Folders\Sent", 1);
                Assert.Equal("2024-03-01 11:00:00", Row(list, 0)[5]);
            }
        }

        [Fact]
        public void SelectingTheContactsListsThemWithContactColumns()
        {
            using (Ui ui = OpenSample())
            {
                ListView list = ui.Select(@"System Folders\Contacts", 2);
                Assert.Equal(new[] { "No.", "", "Full Name", "Company", "Mail Address", "Phone", "Attachments" }, list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                Assert.Equal(new[] { "1", "Contact", "Ann Smith", "Acme", "ann@example.com", "+1 555 0101", "" }, Row(list, 0));
                Assert.Equal("Carl", Row(list, 1)[2]);
            }
        }

        [Fact]
        public void SelectingTheCalendarListsItsEntries()
        {
            using (Ui ui = OpenSample())
            {
                ListView list = ui.Select(@"System Folders\Calendar", 1);
                Assert.Equal("Chair", list.Columns[3].Text);
                Assert.Equal(new[] { "1", "Cal", "Ann Smith/Acme", "Ann Smith", "Budget review", "2024-03-05 10:00:00", "" }, Row(list, 0));
            }
        }

        // The second entry has none of the first one's items but From, and shows none of its values.
        [Fact]
        public void SelectingTheToDoViewListsItsEntries()
        {
            string database = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(database, "<database><view name=\"($ToDo)\"><document><item name=\"From\">CN=Bob Brown/O=Acme</item><item name=\"Subject\">Send the slides</item>" +
                "<item name=\"StartDateTime\">2024-03-04 09:00:00</item></document><document><item name=\"From\">Ann</item></document></view></database>");
            using (Ui ui = new Ui())
            {
                ui.Open(database);
                ui.WaitFor(() => ui.Messages.Count == 1, "the database loaded");
                ListView list = ui.Select(@"System Folders\ToDo", 2);
                Assert.Equal(6, list.Columns.Count);
                Assert.Equal(new[] { "1", "ToDo", "Bob Brown/Acme", "Send the slides", "2024-03-04 09:00:00", "" }, Row(list, 0));
                Assert.Equal(new[] { "2", "ToDo", "Ann", "", "", "" }, Row(list, 1));
            }
        }

        // The window is shown and the list's header and the status bar painted over and over while each
        // loader runs, as a window that paints while folders are switched. What reaches the message loop
        // is counted, and so is each time the status bar, its progress bar or the tree is invalidated from
        // another thread, which is what makes Mono's painting fail now and then.
        [Fact]
        public void SwitchingFoldersWhileTheListPaintsRaisesNoException()
        {
            int faults = 0;
            int elsewhere = 0;
            Thread window = Thread.CurrentThread;
            ThreadExceptionEventHandler count = (sender, e) => faults++;
            Application.ThreadException += count;
            try
            {
                using (Ui ui = OpenSample())
                {
                    ui.Form.Visible = true;
                    Control header = Ui.Get<Control>(ui.Control<ListView>("ItemList"), "header_control");
                    StatusStrip statusBar = ui.Control<StatusStrip>("statusBar");
                    foreach (Control control in new Control[] { statusBar, ui.Control<ToolStripProgressBar>("progressBar").ProgressBar, ui.Control<TreeView>("folderTree") })
                    {
                        control.Invalidated += (sender, e) => elsewhere += Thread.CurrentThread == window ? 0 : 1;
                    }
                    string[] folders = { @"System Folders\Inbox", @"System Folders\Contacts", @"System Folders\Calendar", @"System Folders\ToDo", @"User Folders\Projects" };
                    foreach (string folder in Enumerable.Repeat(folders, 5).SelectMany(f => f))
                    {
                        ui.Control<TreeView>("folderTree").SelectedNode = ui.Node(folder);
                        while (ui.Control<Thread>("WorkThread").IsAlive)
                        {
                            header.Refresh();
                            statusBar.Refresh();
                            Application.DoEvents();
                        }
                    }
                }
            }
            finally
            {
                Application.ThreadException -= count;
            }
            Assert.Equal(0, faults);
            Assert.Equal(0, elsewhere);
        }

        [Fact]
        public void OpeningAFileThatIsNoDatabaseShowsTheMessageAndNoFolders()
        {
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, "not a database");
            using (Ui ui = new Ui())
            {
                ui.Open(file);
                Assert.Equal(new[] { "Unable to open the Notes database." }, ui.Messages);
                Assert.Empty(ui.Control<TreeView>("folderTree").Nodes);
                Assert.False(ui.Control<ToolStripButton>("ExportButton").Enabled);
            }
        }
    }
}
