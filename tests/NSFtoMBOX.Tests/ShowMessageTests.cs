using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NSFtoMBOX.Tests
{
    public class ShowMessageTests
    {
        private static Ui OpenSample()
        {
            Ui ui = new Ui();
            ui.Open(Ui.Sample);
            ui.WaitFor(() => ui.Messages.Count == 1, "the sample loaded");
            return ui;
        }

        private static string[] Pane(Ui ui)
        {
            return new[] { "fromLabel", "dateValueLabel", "subjectLabel" }.Select(l => ui.Control<Label>(l).Text)
                .Concat(new[] { ui.Control<RichTextBox>("messageTextBox").Text })
                .Concat(ui.Control<ListView>("IconListView").Items.Cast<ListViewItem>().Select(i => i.Text)).ToArray();
        }

        [Fact]
        public void SelectingAMailShowsItAndClearingOrReloadingTheListEmptiesThePane()
        {
            using (Ui ui = OpenSample())
            {
                ListView list = ui.Select(@"System Folders\Inbox", 3);
                list.Items[2].Selected = true;
                Assert.Equal(new[] { "Dana White/Acme", "2024-03-03 14:00:00", "Meeting agenda", "Please find the agenda attached.", "agenda.txt" }, Pane(ui));
                list.Items[1].Selected = true;
                Assert.Equal("Quarterly numbers are in.", ui.Control<RichTextBox>("messageTextBox").Text.Trim());
                Assert.Equal("Carl Jones/Acme", ui.Control<Label>("fromLabel").Text);
                list.SelectedItems.Clear();
                Assert.All(Pane(ui), Assert.Empty);
                list.Items[2].Selected = true;
                ui.Select(@"System Folders\Sent", 1);
                Assert.All(Pane(ui), Assert.Empty);
            }
        }

        [Fact]
        public void SelectingAContactShowsItsFields()
        {
            using (Ui ui = OpenSample())
            {
                ListView list = ui.Select(@"System Folders\Contacts", 2);
                list.Items[0].Selected = true;
                Assert.Equal("Ann Smith", ui.Control<Label>("fromLabel").Text);
                string text = ui.Control<RichTextBox>("messageTextBox").Text;
                Assert.Contains("ann@example.com", text);
                Assert.Contains("+1 555 0101", text);
            }
        }
    }
}
