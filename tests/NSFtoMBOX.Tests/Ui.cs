using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NSFtoMBOX;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NSFtoMBOX.Tests
{
    /// <summary>
    /// The main window as Launcher.Startup makes it, shown and pumped on the test's thread, then hidden
    /// unless asked for: the program's loader threads set controls directly, which Mono's drawing does
    /// not survive while the window paints at the same time. A watcher answers each dialog that opens
    /// (message boxes, file dialogs, the program's own dialogs) on the dialog's own thread, through
    /// Answer; message box texts are kept in Messages.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        public static readonly string Sample = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/Domino/sample.nsf"));

        public readonly Form1 Form;
        public readonly List<string> Messages = new List<string>();
        public Func<Form, bool> Answer = f => false;
        public DialogResult Reply = DialogResult.OK;
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Thread watcher;
        private volatile bool stopped;

        public Ui(bool visible = false)
        {
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            Form = new Form1();
            seen.Add(Form);
            Form.Show();
            watcher = new Thread(Watch) { IsBackground = true };
            watcher.Start();
            Pump(200);
            Form.Visible = visible;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)Field(owner, field).GetValue(owner);
        }

        private static FieldInfo Field(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
            {
                type = type.BaseType;
            }
            return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        public T Control<T>(string field)
        {
            return Get<T>(Form, field);
        }

        public void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void WaitFor(Func<bool> done, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Opens a database through File > Open, answering the file dialog with the path.
        public void Open(string path)
        {
            Answer = f => ChooseFile(f, path);
            Control<ToolStripMenuItem>("openMenuItem").PerformClick();
        }

        public static bool ChooseFile(Form dialog, string path)
        {
            if (!dialog.GetType().Name.Equals("DialogForm"))
            {
                return false;
            }
            object owner = Get<object>(dialog, "owner");
            Get<ComboBox>(owner, "fileNameComboBox").Text = path;
            Get<Button>(owner, "openSaveButton").PerformClick();
            return true;
        }

        // Exports the checked folders through the toolbar's Export button: the export dialog gets the
        // destination typed into its path box and the layout, Start is clicked, and the dialog is closed
        // once its export thread has ended.
        public void Export(string destination, bool hierarchy)
        {
            Answer = f =>
            {
                SaveData dialog = f as SaveData;
                if (dialog == null)
                {
                    return false;
                }
                Get<TextBox>(dialog, "mboxPath").Text = destination;
                Get<RadioButton>(dialog, hierarchy ? "hierarchyradio" : "consoleradio1").Checked = true;
                Get<Button>(dialog, "OkBtn").PerformClick();
                new Thread(() =>
                {
                    Get<Thread>(dialog, "thr").Join();
                    dialog.BeginInvoke((MethodInvoker)dialog.Close);
                }).Start();
                return true;
            };
            Control<ToolStripButton>("ExportButton").PerformClick();
        }

        public TreeNode Node(string fullPath)
        {
            return Control<TreeView>("folderTree").Nodes.Cast<TreeNode>().SelectMany(Flatten).FirstOrDefault(n => n.FullPath == fullPath);
        }

        private static IEnumerable<TreeNode> Flatten(TreeNode node)
        {
            return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Flatten));
        }

        // Selects a folder in the tree and waits until its loader thread has listed its documents.
        public ListView Select(string fullPath, int rows)
        {
            ListView list = Control<ListView>("ItemList");
            Control<TreeView>("folderTree").SelectedNode = Node(fullPath);
            WaitFor(() => !Control<Thread>("WorkThread").IsAlive, fullPath + " listed");
            Assert.Equal(rows, list.Items.Count);
            return list;
        }

        private void Watch()
        {
            while (!stopped)
            {
                Form[] open;
                try
                {
                    open = Application.OpenForms.Cast<Form>().ToArray();
                }
                catch (InvalidOperationException)
                {
                    continue;
                }
                foreach (Form form in open.Where(f => f.IsHandleCreated && f.Visible && seen.Add(f)))
                {
                    form.BeginInvoke((MethodInvoker)delegate { Handle(form); });
                }
                Thread.Sleep(50);
            }
        }

        private void Handle(Form form)
        {
            if (form.GetType().Name == "MessageBoxForm")
            {
                lock (Messages)
                {
                    Messages.Add(Get<string>(form, "msgbox_text"));
                }
                form.DialogResult = Reply;
            }
            else if (!Answer(form))
            {
                seen.Remove(form);
            }
        }

        public void Dispose()
        {
            stopped = true;
            watcher.Join();
            Form.Dispose();
            Pump(50);
        }
    }
}
