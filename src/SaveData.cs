/*
 * Exports the checked folders of a Domino mail database into files under a user-chosen directory,
 * driven from a Windows Forms dialog. The Start button launches a worker thread running
 * ExportCheckedFolders, which walks three folder lists in turn. It matches each folder to a node
 * of the supplied tree by path, and for each checked node it sets fileselected and hands the
 * folder name to Export_Data, which picks one of four converters by matching that name. The
 * general folder converter turns each document into a temporary .eml through CreateMimemessage,
 * copies it into one mbox file per folder and deletes it. The worker and the UI thread share the
 * cancel flag, and every control update from the worker goes through Invoke. The database, folder
 * lists, tree and temp path arrive through the public properties and are read once an export runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Domino;
using System.Threading;

namespace NSFtoMBOX
{
    /// <summary>
    /// Holds the dialog controls and the per-export state; the public properties are how the
    /// opening code hands over the database, the three folder lists, the folder tree and the
    /// attachment temp directory.
    /// </summary>
    public class SaveData : Form
    {
        #region variables

        /// <summary>
        /// Selected output kind. The export code compares it with "csv" and with the string-table
        /// value that guiradio2 sets, so a new format needs both a handler and a branch in the
        /// converters.
        /// </summary>
        string MailType = "";
        /// <summary>
        /// Folder browser result. ExportCheckedFolders overwrites it with mboxPath.Text, so a path
        /// typed into the box by hand is used as well.
        /// </summary>
        string savePath;
        /// <summary>
        /// Destination path of the folder being exported: savePath plus the folder's tree path. It
        /// is set just before each Export_Data call and read by the converters, so it only has
        /// meaning during that call.
        /// </summary>
        string fileselected = "";
        /// <summary>
        /// Worker running the current export; btn_Cancel_Click and SaveData_FormClosing read
        /// IsAlive to decide whether closing has to wait for it.
        /// </summary>
        Thread thr = null;
        ThreadStart ts = null;
        /// <summary>
        /// Stop request flag, 0 or 1. It is set on the UI thread by Cancel or by form closing and
        /// reset to 0 by each Start. The worker polls it between folders and, in
        /// NsfMailFolderToMboxConvertor, before each document.
        /// </summary>
        int cancel = 0;
        /// <summary>
        /// Writer of the delimited export; opened and closed inside one NsfMailToMboxConvertor call
        /// under the same MailType test.
        /// </summary>
        private StreamWriter exportWriter;
        private System.ComponentModel.IContainer components;
        private RadioButton emailButton;
        private RadioButton csvButton;
        private RadioButton mboxButton;
        private TextBox mboxPath;
        private RadioButton guiradio2;
        private GroupBox Path_option;
        private TextBox maxSize;
        private CheckBox downloadAttach;
        private GroupBox Download_Filetype;
        private LinkLabel linkLabel1;
        private Button Selectbtn;
        private Button OkBtn;
        private Button cancelButton;
        private LinkLabel linkLabel2;
        private ProgressBar progressBar;
        private Label Tmplabel;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label label2;
        private Label label4;
        private GroupBox selectedfolders;
        private RadioButton consoleradio1;
        private RadioButton hierarchyradio;
        /// <summary>
        /// Not created in InitializeComponent; it arrives through the treeView property, and its
        /// node FullPath values are what folder paths are matched against.
        /// </summary>
        private TreeView tv_selectmailboxes;
        /// <summary>
        /// Compared with a string-table value; on a match every converter stops after the first 15
        /// entries of a view, and OkBtn_Click shows a notice.
        /// </summary>
        private string softwareAs;
        /// <summary>
        /// Each converter does nothing when this is null, so an export without a database still
        /// walks the tree and reports completion.
        /// </summary>
        private NotesDatabase db;
        /// <summary>
        /// Root for extracted attachments. The row number is appended with no separator, so a value
        /// ending in a backslash such as C:\tmp\ gives C:\tmp\3 for the third document.
        /// </summary>
        private string tempDirectory;
        /// <summary>
        /// Walked first, then sysfolderlist, then userfolderlist. Each entry gives a folderpath
        /// used for the tree match and a foldername used as the view name.
        /// </summary>
        private ListOfFolder folderlist;
        private ListOfFolder sysfolderlist;
        private ListOfFolder userfolderlist;

        public ListOfFolder defolderlist
        {
            get { return folderlist; }
            set { folderlist = value; }
        }

        public ListOfFolder sysdefolderlist
        {
            get { return sysfolderlist; }
            set { sysfolderlist = value; }
        }

        public ListOfFolder userdefolderlist
        {
            get { return userfolderlist; }
            set { userfolderlist = value; }
        }


        /// <summary>
        /// Needs setting before Start: ExportCheckedFolders looks up every folder in this tree, and
        /// only checked nodes are exported.
        /// </summary>
        public TreeView treeView
        {
            get { return tv_selectmailboxes; }
            set { tv_selectmailboxes = value; }
        }

        public string SoftwareAs
        {
            get { return softwareAs; }
            set { softwareAs = value; }
        }

        public NotesDatabase database
        {
            get { return db; }
            set { db = value; }
        }

        public string tempPath
        {
            get { return tempDirectory; }
            set { tempDirectory = value; }
        }
        #endregion

        #region Form Functions
        /// <summary>
        /// csvButton is checked in the designer before its handler is attached, so no
        /// CheckedChanged runs at start-up; this assignment gives MailType the value that matches
        /// the checked button.
        /// </summary>
        public SaveData()
        {
            MailType = "csv";
            InitializeComponent();
        }

        /// <summary>
        /// Each of these handlers runs on both check and uncheck of its button, since
        /// CheckedChanged fires both ways. emailButton, mboxButton and guiradio2 are hidden in the
        /// designer, leaving csvButton as the only visible choice of the four.
        /// </summary>
        private void csvButton_CheckedChanged(object sender, EventArgs e)
        {
            MailType = "csv";
        }

        private void emailButton_CheckedChanged(object sender, EventArgs e)
        {
            MailType = "eml";
        }

        private void mboxButton_CheckedChanged(object sender, EventArgs e)
        {
            MailType = "mbox";
        }

        private void guiradio2_CheckedChanged(object sender, EventArgs e)
        {
            MailType = StringTable.Strings.GetString2(14102);
        }

        /// <summary>
        /// Runs Regsvr32 with the /s switch on the given path plus a string-table suffix, hidden
        /// and without the shell, and blocks until it exits. The exit code is not read, so only an
        /// exception from starting or waiting for the process reaches the message box.
        /// </summary>
        public static void Registar_Dlls(string filePath)
        {
            try
            {
                string arg = @" /s " + filePath + StringTable.Strings.GetString2(13654);


                var regasm = new System.Diagnostics.Process();
                regasm.StartInfo.FileName = @"Regsvr32.exe";
                regasm.StartInfo.Arguments = arg;
                regasm.StartInfo.UseShellExecute = false;
                regasm.StartInfo.CreateNoWindow = true;
                regasm.StartInfo.RedirectStandardOutput = true;
                regasm.Start();
                regasm.WaitForExit();
                regasm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Validates the input, then either starts the worker or closes the dialog, depending on
        /// the button text. The text reads "Start" before the first run, and the worker sets it to
        /// "OK" when it ends, so a click after an export closes the form. During an export the
        /// button is disabled by Enablebuttons and shows "Stop".
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            // One of the two layout radios has to be set, since the folder converter writes either
            // flat into the chosen directory or into one subdirectory per folder.
            if (hierarchyradio.Checked != true && consoleradio1.Checked != true)
            {
                MessageBox.Show("Please selecte Outlook Formats");
                return;
            }
            // Only emptiness is checked here. A path that does not exist can surface later as an
            // exception inside a converter, shown in a message box.
            if (mboxPath.Text == "")
            {
                MessageBox.Show("Please select the proper path to save.");
                return;
            }
            
            try
            {
                cancel = 0;
                if (MailType != "" && OkBtn.Text == "Start")
                {
                    // Only a notice: the export still starts, and the converters cap each view at
                    // 15 entries for this value.
                    if (SoftwareAs == StringTable.Strings.GetString2(3130))
                    {
                        MessageBox.Show("This version not a downloadable version, Please download preview version");
                    }
                    try
                    {
                        if (thr != null)
                        {
                            thr.Suspend();
                            ts = null;

                        }
                        // ExportCheckedFolders runs on this new thread, which is why it and the
                        // converters reach controls through Invoke; an exception while starting is
                        // dropped without a message.
                        ts = new ThreadStart(ExportCheckedFolders);
                        thr = new Thread(ts);

                        thr.Start();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Controls are disabled first so Start cannot be pressed again.
        /// The three folder lists are then walked in order, stopping between folders once cancel is
        /// 1. Afterwards a stopped export closes the form, while a finished one re-enables the
        /// controls and leaves the dialog open.
        /// </summary>
        public void ExportCheckedFolders()
        {
            try
            {
                Enablebuttons(false);
                // Read once per run; fileselected for every folder of this run is built from this
                // value.
                savePath = mboxPath.Text;
                OkBtn.Invoke(new MethodInvoker(delegate { OkBtn.Text = "Stop"; }));
                for (int j = 0; j < defolderlist.Count; j++)
                {
                    if (cancel == 1)
                        break;

                    // The three string-table values stripped here turn the stored folder path into
                    // the form compared with the tree's FullPath. A folder with no matching node,
                    // or with an unchecked node, is skipped without a message.
                    FolderList selectFolder = defolderlist.Retrieve(j);
                    string ExportTreeLink = selectFolder.folderpath;
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4088), "");
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4738), "");
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4744), "");
                    TreeNode ftt = GetNodeFromPath(tv_selectmailboxes.Nodes, ExportTreeLink);
                    if (ftt != null && ftt.Checked)
                    {
                        // Built before Export_Data because the converters read fileselected to
                        // place their output; for example, savePath C:\out and tree path
                        // Mail\Inbox give C:\out\Mail\Inbox.
                        fileselected = savePath + @"\" + ExportTreeLink;
                        // The folder name, not the path, is passed on; the converters open it as a
                        // view name.
                        Export_Data(selectFolder.foldername);
                    }
                }
                for (int j = 0; j < sysdefolderlist.Count; j++)
                {
                    if (cancel == 1)
                        break;

                    FolderList selectFolder = sysdefolderlist.Retrieve(j);
                    string ExportTreeLink = selectFolder.folderpath;
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4088), "");
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4738), "");
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4744), "");
                    // This label is removed from system folder paths before the lookup, so that
                    // the path can match a node.
                    if (ExportTreeLink.IndexOf(@"FreeBusy") != -1)
                    {
                        ExportTreeLink = ExportTreeLink.Replace("(FreeBusy Data)", "");
                    }
                    TreeNode ftt = GetNodeFromPath(tv_selectmailboxes.Nodes, ExportTreeLink);
                    if (ftt != null && ftt.Checked)
                    {
                        fileselected = savePath + @"\" + ExportTreeLink;
                        Export_Data(selectFolder.foldername);
                    }
                }

                for (int j = 0; j < userdefolderlist.Count; j++)
                {
                    if (cancel == 1)
                        break;

                    FolderList selectFolder = userdefolderlist.Retrieve(j);
                    string ExportTreeLink = selectFolder.folderpath;
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4088), "");
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4738), "");
                    ExportTreeLink = ExportTreeLink.Replace(StringTable.Strings.GetString2(4744), "");
                    TreeNode ftt = GetNodeFromPath(tv_selectmailboxes.Nodes, ExportTreeLink);
                    if (ftt != null && ftt.Checked)
                    {
                        fileselected = savePath + @"\" + ExportTreeLink;
                        Export_Data(selectFolder.foldername);
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }

            // A ThreadAbortException ends the walk and lands here too. After a stop, Close is
            // marshalled to the UI thread, and FormClosing then lets it through because cancel is
            // already 1.
            if (cancel == 1)
            {
                OkBtn.Invoke(new MethodInvoker(delegate { OkBtn.Text = "OK"; }));
                MessageBox.Show("Successfully Stoped while exporting.", "NSF To MBOX");
                Invoke(new MethodInvoker(Close));
            }
            else
            {
                // Enablebuttons(true) re-enables the button, and its text is now "OK", so the next
                // click closes the dialog instead of starting again.
                OkBtn.Invoke(new MethodInvoker(delegate { OkBtn.Text = "OK"; }));
                MessageBox.Show("Completed the Exporting Process", "NSF To MBOX");
                Enablebuttons(true);
            }
        }
        #endregion

        /// <summary>
        /// Chooses a converter by the folder name, and the first test that matches wins. Reordering
        /// the branches therefore changes which converter handles a name containing more than one
        /// of the table strings. All tests but the third are substring matches; the third is an
        /// exact comparison. Names that match none go to the general folder converter.
        /// </summary>
        public void Export_Data(string path)
        {
            string nsffolder = path;
            if (nsffolder.IndexOf(StringTable.Strings.GetString2(4852)) != -1)
            {
                NsfMailToMboxConvertor(nsffolder);
            }
            else if (nsffolder.IndexOf(StringTable.Strings.GetString2(4870)) != -1)
            {
                NsfMailInboxToMboxConvertor(nsffolder);
            }
            else if (nsffolder == StringTable.Strings.GetString2(4430))
            {
                NsfMailInboxToMboxConvertor(nsffolder);
            }
            else if (nsffolder.IndexOf(StringTable.Strings.GetString2(4890)) != -1)
            {
                NsfDraftsToMBOXConvertor(nsffolder);
            }
            else if (nsffolder.IndexOf(StringTable.Strings.GetString2(4750)) != -1)
            {
                NsfDraftsToMBOXConvertor(nsffolder);
            }
            else
            {
                NsfMailFolderToMboxConvertor(nsffolder);
            }
            // Reset after every folder, so the label stops showing the last document of the
            // finished folder.
            Tmplabel.Invoke(new MethodInvoker(delegate { Tmplabel.Text = "Exporting Mail"; }));
        }

        #region Export The Data To MBOX

        /// <summary>
        /// Reads each entry of the named view, picks two items out of the document's item list and
        /// strips a string-table prefix and suffix from the sender value when present. It advances
        /// the progress bar once per entry. Cancel is not polled here, so a stop takes effect at
        /// the next folder.
        /// </summary>
        private void NsfDraftsToMBOXConvertor(string folderpath)
        {
            try
            {
                if (db != null)
                {
                    int r1 = 0;
                    NotesView notesviewCollection1 = db.GetView(folderpath);
                    NotesViewEntryCollection notesviewCollect123 = notesviewCollection1.AllEntries;
                    // ProgressBar.Maximum starts at 100 and is only ever raised to a count above
                    // 100, so Value stays within it. A view over 100 entries sets its own maximum,
                    // and a smaller one counts within whatever maximum is already set; for
                    // example, 40 entries fill 40 of 100.
                    if (notesviewCollect123.Count > 100)
                    {
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = notesviewCollect123.Count; }));
                    }
                    string Value1 = "";
                    string From1 = "";
                    // For the table value the entry count is capped: a view of 40 entries gives r1
                    // = 15, and one of 9 gives 9. Any other value uses the full count.
                    if (SoftwareAs == StringTable.Strings.GetString2(3130))
                    {
                        if (notesviewCollect123.Count > 15)
                        {
                            r1 = 15;
                        }
                        else
                        {
                            r1 = notesviewCollect123.Count;
                        }
                    }
                    else
                    {
                        r1 = notesviewCollect123.Count;
                    }

                    // Counts from 1 because GetNthEntry numbers entries from 1; rowCount also
                    // drives the progress bar value.
                    for (int rowCount = 1; rowCount <= r1; rowCount++)
                    {
                        NotesViewEntry notesviewentry1 = notesviewCollect123.GetNthEntry(rowCount);
                        NotesDocument notesviewdocument1 = notesviewentry1.Document;
                        // Items comes back as an array of NotesItem. Every item is visited, so
                        // when a name occurs more than once the last one wins.
                        Array temp = (Array)notesviewdocument1.Items;
                        for (int i = 0; i < temp.Length; i++)
                        {
                            NotesItem it = (NotesItem)temp.GetValue(i);
                            if (it.Name == StringTable.Strings.GetString2(3330))
                            {
                                From1 = it.Text;
                                // The prefix test guards both replacements: a sender without the
                                // prefix is kept as is, even if it contains the suffix string.
                                if (From1.StartsWith(StringTable.Strings.GetString2(4928)))
                                {
                                    From1 = From1.Replace(StringTable.Strings.GetString2(4928), "");
                                    From1 = From1.Replace(StringTable.Strings.GetString2(4938), "");
                                }
                            }
                            if (it.Name == StringTable.Strings.GetString2(4946))
                            {
                                Value1 = it.Text;
                            }
                        }
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value = rowCount; }));
                    }
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message.ToString());
            }
        }

        /// <summary>
        /// Same entry walk as the drafts reader, but the sender is fetched with GetItemValue
        /// instead of scanning all items, so only that item's first value is used. It does not poll
        /// cancel either.
        /// </summary>
        private void NsfMailInboxToMboxConvertor(string folderpath)
        {
            try
            {
                if (db != null)
                {
                    int r1 = 0;
                    NotesView notesviewCollection1 = db.GetView(folderpath);
                    NotesViewEntryCollection notesviewCollect123 = notesviewCollection1.AllEntries;
                    if (notesviewCollect123.Count > 100)
                    {
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = notesviewCollect123.Count; }));
                    }
                    string From1 = "";
                    if (SoftwareAs == StringTable.Strings.GetString2(3130))
                    {
                        if (notesviewCollect123.Count > 15)
                        {
                            r1 = 15;
                        }
                        else
                        {
                            r1 = notesviewCollect123.Count;
                        }
                    }
                    else
                    {
                        r1 = notesviewCollect123.Count;
                    }

                    for (int rowCount = 1; rowCount <= r1; rowCount++)
                    {
                        NotesViewEntry notesviewentry1 = notesviewCollect123.GetNthEntry(rowCount);
                        NotesDocument notesviewdocument1 = notesviewentry1.Document;
                        From1 = returnstringvalue(notesviewdocument1.GetItemValue(StringTable.Strings.GetString2(3330)));
                        if (From1.StartsWith(StringTable.Strings.GetString2(4928)))
                        {
                            From1 = From1.Replace(StringTable.Strings.GetString2(4928), "");
                            From1 = From1.Replace(StringTable.Strings.GetString2(4938), "");
                        }
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value = rowCount; }));
                    }
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message.ToString());
            }
        }

        /// <summary>
        /// When MailType equals the string-table value set by guiradio2, writes one delimited text
        /// file per folder at fileselected plus a table suffix: a header line, then one line per
        /// entry. For any other MailType the item values are read but no line is written. Cancel is
        /// not polled inside the loop.
        /// </summary>
        private void NsfMailToMboxConvertor(string folderpath)
        {
            try
            {
                int r1 = 0;
                string line = "";
                string exportfile = fileselected + StringTable.Strings.GetString2(14074);
                if (db != null)
                {
                    NotesView notesviewCollection1 = db.GetView(folderpath);
                    NotesViewEntryCollection notesviewCollect123 = notesviewCollection1.AllEntries;
                    if (notesviewCollect123.Count > 100)
                    {
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = notesviewCollect123.Count; }));
                    }
                    if (MailType == StringTable.Strings.GetString2(14102))
                    {
                        // The parent directory is created first so that nested tree paths such as
                        // Mail\Archive work; the StreamWriter replaces an existing file.
                        Directory.CreateDirectory(Path.GetDirectoryName(exportfile));
                        exportWriter = new StreamWriter(exportfile);
                        line = StringTable.Strings.GetString2(14112);
                        line += Environment.NewLine;
                        exportWriter.Write(line);
                    }
                    if (SoftwareAs == StringTable.Strings.GetString2(3130))
                    {
                        if (notesviewCollect123.Count > 15)
                        {
                            r1 = 15;
                        }
                        else
                        {
                            r1 = notesviewCollect123.Count;
                        }
                    }
                    else
                    {
                        r1 = notesviewCollect123.Count;
                    }

                    // Item names are looked up by these string-table ids, 53 in all, and each
                    // output line carries one column per id in this order.
                    int[] itemIds = {
                        5134, 5156, 5182, 5202, 3420, 5226, 5244, 5266, 5284, 5300, 5320, 5358,
                        5402, 5436, 5466, 5492, 5532, 5550, 5572, 5602, 5612, 5630, 5650, 5662,
                        5688,
                        5708, 5742, 5766, 5790, 5814, 5836, 5862, 5896, 5920, 5944, 5978, 5992,
                        6008, 6032, 6074, 6098, 6124, 6154, 6166, 6180, 6202, 6232, 6252, 6278,
                        6304, 6346, 6380, 6414 };
                    // Position in itemIds of the lone id on the third row of the array; its value
                    // is shown in the status label for the current entry.
                    int fullNameIndex = 24;

                    for (int rowCount = 1; rowCount <= r1; rowCount++)
                    {
                        try
                        {
                            NotesViewEntry notesviewentry = notesviewCollect123.GetNthEntry(rowCount);
                            string FullName = "";
                            // One slot per id, filled in order, so values[i] belongs to
                            // itemIds[i].
                            string[] values = new string[itemIds.Length];
                            NotesDocument notesviewdocument = notesviewentry.Document;
                            if (notesviewentry != null)
                            {
                                // A failure reading any item drops the whole line for this entry
                                // without a message, while the progress bar still advances.
                                try
                                {
                                    for (int i = 0; i < itemIds.Length; i++)
                                    {
                                        values[i] = returnstringvalue(notesviewdocument.GetItemValue(StringTable.Strings.GetString2(itemIds[i])));
                                    }
                                    FullName = values[fullNameIndex];
                                    if (MailType == StringTable.Strings.GetString2(14102))
                                    {
                                        // Each line is the values joined by one table string and
                                        // wrapped by another at both ends. Three values a, b and c
                                        // give W a S b S c W, where S is the separator and W the
                                        // wrapper.
                                        line = StringTable.Strings.GetString2(13654)
                                            + string.Join(StringTable.Strings.GetString2(15550), values)
                                            + StringTable.Strings.GetString2(13654);
                                        line += Environment.NewLine;
                                        exportWriter.Write(line);
                                        Tmplabel.Invoke(new MethodInvoker(delegate { Tmplabel.Text = "Exporting Mail" + rowCount.ToString() + " from path" + FullName; }));
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value = rowCount; }));
                        }
                        catch (Exception ex1)
                        {
                            MessageBox.Show(ex1.Message.ToString());
                        }
                    }
                    // Closed under the same test that opened it, so the writer exists whenever
                    // Close runs here.
                    if (MailType == StringTable.Strings.GetString2(14102))
                    {
                        exportWriter.Close();
                    }
                }
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message.ToString());
            }
        }

        /// <summary>
        /// Produces one mbox file per folder. For each entry it extracts HTML and plain text from
        /// the MIME body and reads subject, addresses, date and attachments from the document. It
        /// then writes a temporary .eml with CreateMimemessage, appends that file to the mbox after
        /// a separator line and deletes it. The mbox step runs only when MailType is "csv", the
        /// default.
        /// </summary>
        private void NsfMailFolderToMboxConvertor(string folderpath)
        {
            string headers = "";
            // Content type handed to CreateMimemessage; it is reset for every document below, to
            // text/html when an HTML body was found and to text/plain otherwise.
            string BodyM = "text/html";
            try
            {
                if (db != null)
                {
                    string mboxfile = "";
                    string path = mboxPath.Text;
                    int r1 = 0;
                    NotesView notesviewCollection1 = db.GetView(folderpath);
                    List<AttachmentList> attachment = new List<AttachmentList>();
                    NotesViewEntryCollection notesviewCollect123 = notesviewCollection1.AllEntries;
                    string emlpath = "";
                    if (notesviewCollect123.Count > 100)
                    {
                        progressBar.Invoke(new MethodInvoker(delegate { progressBar.Maximum = notesviewCollect123.Count; }));
                    }

                    if (SoftwareAs == StringTable.Strings.GetString2(3130))
                    {
                        if (notesviewCollect123.Count > 15)
                        {
                            r1 = 15;
                        }
                        else
                        {
                            r1 = notesviewCollect123.Count;
                        }
                    }
                    else
                    {
                        r1 = notesviewCollect123.Count;
                    }

                    // An empty view creates no mbox file and, in hierarchy mode, no directory.
                    if (r1 > 0)
                    {
                        // Console mode writes the mbox directly into the chosen directory,
                        // hierarchy mode into a directory made for the folder. With path C:\out
                        // and fileselected C:\out\Mail\Inbox, the first gives C:\out\Inbox plus
                        // the table extension and the second gives C:\out\Mail\Inbox\Inbox plus
                        // that extension. The trailing backslash lets DirectoryInfo.Name return
                        // the last segment. In console mode, folders sharing a last segment map to
                        // the same file.
                        if (consoleradio1.Checked)
                        {
                            string foldername = Path.GetFileName(fileselected);
                            string folderdirectory = path + @"\" + foldername;
                            DirectoryInfo folderinfo = new DirectoryInfo(folderdirectory + @"\");
                            mboxfile = path + @"\" + folderinfo.Name;
                            mboxfile += StringTable.Strings.GetString2(15586);
                        }
                        else
                        {
                            Directory.CreateDirectory(fileselected);
                            DirectoryInfo folderinfo = new DirectoryInfo(fileselected + @"\");
                            mboxfile = fileselected + @"\" + folderinfo.Name;
                            mboxfile += StringTable.Strings.GetString2(15586);
                        }
                        // Opened with default arguments, so an existing file of that name is
                        // overwritten, not appended to.
                        StreamWriter mboxWriter = new StreamWriter(mboxfile);

                        for (int rowCount = 1; rowCount <= r1; rowCount++)
                        {
                            // Checked before each document; the writer is closed before returning,
                            // so the partial mbox keeps the messages written so far.
                            if (cancel == 1)
                            {
                                mboxWriter.Close();
                                return;
                            }

                            string MessageBody = "";
                            string part = "";
                            string text = "";
                            string PlainText = "";
                            // Body extraction has its own try. On any failure, including bad
                            // base64, MessageBody stays empty and the document falls back to plain
                            // text below.
                            try
                            {
                                NotesViewEntry notesviewentry = notesviewCollect123.GetNthEntry(rowCount);
                                if (notesviewentry != null)
                                {
                                    NotesDocument notesviewdocument = notesviewentry.Document;
                                    // Content comes only from a MIME entity here. When
                                    // GetMIMEEntity gives null, Body1 and text stay empty, and the
                                    // plain-text fallback below supplies the body.
                                    NotesItem val = notesviewdocument.GetFirstItem("Body");
                                    string Body1 = "";
                                    if (val != null)
                                    {
                                        NotesMIMEEntity Body = val.GetMIMEEntity();
                                        if (Body != null)
                                        {
                                            headers = Body.Headers.ToString();
                                            // For multipart/mixed the children are walked. HTML
                                            // parts are appended to Body1 and plain parts to text,
                                            // with base64 parts decoded as UTF-8 first. Parts of
                                            // any other subtype are passed over.
                                            if (Body.ContentType.ToString() == "multipart/mixed")
                                            {
                                                for (NotesMIMEEntity ent = Body.GetFirstChildEntity(); ent != null;)
                                                {
                                                    if (ent.Encoding.ToString() == "base64")
                                                    {
                                                        if (ent.ContentSubType.ToString() == "html")
                                                        {
                                                            part = ent.ContentAsText;
                                                            part = GetStringBase64(part);
                                                            part = part.Replace(",<", "<");
                                                            // Removes a '<' that ends a line, together with the
                                                            // newline; ',<' was already reduced to '<' just
                                                            // above.
                                                            part = part.Replace("<" + Environment.NewLine, string.Empty);
                                                            Body1 += part;
                                                        }
                                                        else if (ent.ContentSubType.ToString() == "plain")
                                                        {
                                                            part = ent.ContentAsText;
                                                            text += GetStringBase64(part);
                                                        }
                                                    }
                                                    else if (ent.ContentSubType.ToString() == "html")
                                                    {
                                                        part = ent.ContentAsText;
                                                        part = part.Replace(",<", "<");
                                                        part = part.Replace("<" + Environment.NewLine, string.Empty);
                                                        Body1 += part;
                                                    }
                                                    else if (ent.ContentSubType.ToString() == "plain")
                                                    {
                                                        text += ent.ContentAsText;
                                                    }
                                                    //Go deeper into the entity hierarchy, if lower level is present
                                                    NotesMIMEEntity childEnt = ent.GetFirstChildEntity();
                                                    if (childEnt == null)
                                                    {
                                                        //No child, try to get next sibling
                                                        childEnt = ent.GetNextSibling();
                                                        if (childEnt == null)
                                                        {
                                                            //No sibling on root message entity level, check if one on above level is present
                                                            childEnt = ent.GetParentEntity();
                                                            if (childEnt != null)
                                                            {
                                                                childEnt = childEnt.GetNextSibling();
                                                            }
                                                        }
                                                    }
                                                    ent = childEnt;
                                                }
                                            }
                                            else
                                            {
                                                // A part that is not multipart/mixed is read
                                                // directly. Its own try drops a decode failure,
                                                // leaving Body1 or text empty for this document.
                                                if (Body.Encoding.ToString() == "base64")
                                                {
                                                    try
                                                    {
                                                        if (Body.ContentSubType.ToString() == "html")
                                                        {
                                                            part = Body.ContentAsText;
                                                            part = GetStringBase64(part);
                                                            part = part.Replace(",<", "<");
                                                            part = part.Replace(StringTable.Strings.GetString2(6552), "");
                                                            Body1 += part;
                                                        }
                                                        else if (Body.ContentSubType.ToString() == "plain")
                                                        {
                                                            part = Body.ContentAsText;
                                                            text += GetStringBase64(part);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        if (Body.ContentSubType.ToString() == "html")
                                                        {
                                                            // Assigns rather than appends, unlike the other
                                                            // branches; Body1 is still empty at this point, so
                                                            // the result is the same.
                                                            Body1 = Body.ContentAsText;
                                                        }
                                                        else if (Body.ContentSubType.ToString() == "plain")
                                                        {
                                                            text += Body.ContentAsText;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                                if (Body1 == null)
                                                {
                                                    Body1 = val.Text;
                                                }
                                            }
                                        }
                                        MessageBody = Body1;
                                        PlainText = text;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            // The entry is fetched again, so the header items are read even when
                            // the body step above threw.
                            NotesViewEntry notesviewentry1 = notesviewCollect123.GetNthEntry(rowCount);
                            string Subject = "";
                            string from = "";
                            string to = "";
                            string date = "";
                            string Attachment = "";
                            if (notesviewentry1 != null)
                            {
                                try
                                {
                                    NotesDocument notesviewdocument1 = notesviewentry1.Document;
                                    // Without a MIME text part, the first value of the Body item
                                    // is used as plain text.
                                    if (PlainText == "")
                                    {
                                        PlainText = returnstringvalue(notesviewdocument1.GetItemValue("Body"));
                                    }
                                    Subject = returnstringvalue(notesviewdocument1.GetItemValue("Subject"));
                                    to = returnstringvalue(notesviewdocument1.GetItemValue(StringTable.Strings.GetString2(6578)));
                                    // The sender falls back to a second item when the first is
                                    // empty, then loses the table prefix and suffix as in the
                                    // other converters.
                                    from = returnstringvalue(notesviewdocument1.GetItemValue(StringTable.Strings.GetString2(5084)));
                                    if (from == "")
                                    {
                                        from = returnstringvalue(notesviewdocument1.GetItemValue(StringTable.Strings.GetString2(5650)));
                                    }
                                    if (from.StartsWith(StringTable.Strings.GetString2(4928)))
                                    {
                                        from = from.Replace(StringTable.Strings.GetString2(4928), "");
                                        from = from.Replace(StringTable.Strings.GetString2(4938), "");
                                    }

                                    // The date comes from the first non-empty of two items, then
                                    // from a third whose value is split on ';'. Split returns at
                                    // least one element, so the first segment is used, which is
                                    // the whole value when no ';' is present.
                                    date = returnstringvalue(notesviewdocument1.GetItemValue(StringTable.Strings.GetString2(6414)));
                                    if (date == "")
                                    {
                                        date = returnstringvalue(notesviewdocument1.GetItemValue(StringTable.Strings.GetString2(6636)));
                                    }
                                    if (date == "")
                                    {
                                        string revisions = returnstringvalue(notesviewdocument1.GetItemValue(StringTable.Strings.GetString2(6662)));
                                        string[] revisionDates = revisions.Split(';');
                                        if (revisionDates.Count() > 0)
                                        {
                                            date = revisionDates[0];
                                        }
                                    }

                                    Attachment = "";
                                    // Rebuilt per document, so attachments of one message never
                                    // carry over to the next.
                                    attachment = new List<AttachmentList>();
                                    if (notesviewdocument1.HasEmbedded)
                                    {
                                        object[] temp12 = (object[])notesviewdocument1.Items;
                                        foreach (NotesItem it in temp12)
                                        {
                                            // Each $File item names one attached file in its first
                                            // value. The file is extracted under tempPath plus the
                                            // row number, so two documents with the same file name
                                            // do not collide within one folder.
                                            if (it.Name.Equals("$File"))
                                            {
                                                object[] temp11 = (object[])it.Values;
                                                Attachment = Attachment + temp11[0].ToString() + ";";
                                                string filename = temp11[0].ToString();
                                                string SpecificFolder = tempPath + rowCount.ToString();
                                                System.IO.Directory.CreateDirectory(SpecificFolder);
                                                string attachmentpath = SpecificFolder + @"\" + Path.GetFileName(filename);

                                                AttachmentList attobj = new AttachmentList();
                                                attobj.fileName = filename;
                                                attobj.filepath = attachmentpath;
                                                attachment.Add(attobj);

                                                notesviewdocument1.GetAttachment(temp11[0].ToString()).ExtractFile(attachmentpath);
                                            }
                                        }

                                        // The collected names are replaced by the extracted paths,
                                        // joined with ';' and with no trailing separator. Two
                                        // files a.pdf and b.txt at row 3 give T3\a.pdf;T3\b.txt, T
                                        // being tempPath.
                                        if (attachment.Count > 0)
                                        {
                                            Attachment = "";
                                            int at = 0;
                                            foreach (AttachmentList attls in attachment)
                                            {
                                                Attachment += attls.filepath;
                                                at++;

                                                if (at != attachment.Count)
                                                {
                                                    Attachment += ";";
                                                }
                                            }

                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }

                            // A non-empty HTML body goes through a fixed series of string-table
                            // replacements. The ',<' replacement here drops both characters,
                            // unlike the extraction step, which kept the '<'.
                            if (MessageBody.Length > 0)
                            {
                                BodyM = "text/html";
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6894), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6904), "");
                                MessageBody = MessageBody.Replace(",<", "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6914), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6924), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6934), StringTable.Strings.GetString2(6944));
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6950), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6960), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6970), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6980), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(6990), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7000), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7010), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7020), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7010), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7020), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7030), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7040), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7050), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7060), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7070), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7080), "");
                                MessageBody = MessageBody.Replace(StringTable.Strings.GetString2(7090), "");
                            }
                            else
                            {
                                // Without HTML, the plain text, possibly from the Body item
                                // fallback, becomes the body.
                                BodyM = "text/plain";
                                MessageBody = PlainText;
                            }

                            // The .eml and mbox step runs only for MailType "csv"; for other
                            // values the document is read but nothing is written for it.
                            if (MailType == "csv")
                            {
                                // The file name is the subject with everything except letters,
                                // digits and spaces removed, plus the row number, which keeps
                                // names distinct when subjects repeat. Subject "Re: Q3 plan!" at
                                // row 7 gives "Re Q3 plan_7.eml"; an empty subject gives "_7.eml".
                                string FilePath = Subject;
                                FilePath = RemoveSpecialCharacters(FilePath);
                                if (consoleradio1.Checked)
                                {
                                    emlpath = path + @"\" + FilePath + "_" + rowCount.ToString() + ".eml";
                                    // Over 250 characters, the subject part is cut to 50 while the
                                    // row suffix is kept; 250 sits below the usual 260-character
                                    // Windows path limit.
                                    if (emlpath.Length > 250)
                                    {
                                        emlpath = path + @"\" + FilePath.Substring(0, Math.Min(50, FilePath.Length)) + "_" + rowCount.ToString() + ".eml";
                                    }
                                    CreateMimemessage(emlpath, headers, MessageBody, BodyM, Attachment, from, to, date, Subject);
                                }
                                else
                                {
                                    emlpath = fileselected + @"\" + FilePath + "_" + rowCount.ToString() + ".eml";
                                    if (emlpath.Length > 250)
                                    {
                                        emlpath = fileselected + @"\" + FilePath.Substring(0, Math.Min(50, FilePath.Length)) + "_" + rowCount.ToString() + ".eml";
                                    }
                                    CreateMimemessage(emlpath, headers, MessageBody, BodyM, Attachment, from, to, date, Subject);
                                }

                                // The separator line is a table prefix plus the current local time
                                // from DateTime.Now, formatted by the current culture, not the
                                // message date.
                                string fromLine = StringTable.Strings.GetString2(15618) + System.DateTime.Now.ToString();
                                // If CreateMimemessage wrote nothing, this open throws, and the
                                // outer catch ends the whole folder with a message.
                                StreamReader reader = new StreamReader(emlpath);
                                string message = reader.ReadToEnd();
                                reader.Close();

                                mboxWriter.Write(fromLine);
                                mboxWriter.WriteLine();
                                // The whole .eml follows the separator, then a blank line comes
                                // before the next separator; the temporary file is deleted once
                                // copied.
                                mboxWriter.Write(message);
                                mboxWriter.WriteLine();

                                System.IO.File.Delete(emlpath);
                                Tmplabel.Invoke(new MethodInvoker(delegate { Tmplabel.Text = "Exporting Mail" + rowCount.ToString() + " from path" + emlpath; }));
                            }
                            progressBar.Invoke(new MethodInvoker(delegate { progressBar.Value = rowCount; }));
                        }

                        notesviewCollection1 = null;
                        notesviewCollect123 = null;
                        // Closed after the last document; a cancel closes it earlier at the top of
                        // the loop.
                        mboxWriter.Close();
                    }
                }
            }
            catch (Exception exce1)
            {
                MessageBox.Show(exce1.Message.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Builds a multipart/mixed message with To, From, Date and Subject, adding attachment
        /// parts first and the body part last, and saves it to filePath. Each section sits in its
        /// own empty catch, so a bad address, date or attachment leaves that section out while the
        /// rest is still written. It returns filePath whether or not the save succeeded.
        /// </summary>
        private string CreateMimemessage(string filePath, string headers, string body, string format, string attachments, string from, string to, string date, string subject)
        {
            string file_offset1 = "";
            try
            {
                // Create a simple MIME entity containing text and attachment  
                Mail.Mime mime = new Mail.Mime();
                Mail.MimeEntity mm = mime.MainEntity;
                mm.To = new Mail.AddressList();
                to = to.Trim();
                if (to != "")
                {
                    try
                    {
                        string[] Send_List = System.Text.RegularExpressions.Regex.Split(to, ",");

                        foreach (string sendmailOne in Send_List)
                        {
                            if (sendmailOne != "")
                            {
                                string[] Sendmailaddress = System.Text.RegularExpressions.Regex.Split(sendmailOne, "<");
                                int l = 0;
                                string left_email1 = "";
                                string right_email1 = "";

                                l = Sendmailaddress.Length;
                                if (l == 1)
                                    mm.To.Add(new Mail.MailboxAddress(sendmailOne));
                                else
                                {
                                    if (l > 1)
                                    {
                                        left_email1 = Sendmailaddress[0];
                                        right_email1 = Sendmailaddress[1];
                                        string qxr1 = right_email1.Replace(">", "");
                                        right_email1 = qxr1;
                                    }

                                    // When both halves are equal after removing '>', only one is
                                    // passed.
                                    if (left_email1 == right_email1)
                                        mm.To.Add(new Mail.MailboxAddress(left_email1));
                                    else
                                        mm.To.Add(new Mail.MailboxAddress(left_email1, right_email1));
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (from != "")
                {
                    try
                    {
                        mm.From = new Mail.AddressList();

                        from.Trim();

                        // Senders follow the same comma and '<' rules as the recipients above.
                        string[] Send_List = System.Text.RegularExpressions.Regex.Split(from, ",");

                        foreach (string sendmailOne in Send_List)
                        {
                            if (sendmailOne != "")
                            {
                                string[] Sendmailaddress = System.Text.RegularExpressions.Regex.Split(sendmailOne, "<");
                                int l = 0;

                                l = Sendmailaddress.Length;
                                if (l == 1)
                                    mm.From.Add(new Mail.MailboxAddress(sendmailOne));
                                else
                                {
                                    string left_email1 = "";
                                    string right_email1 = "";
                                    if (l > 1)
                                    {
                                        left_email1 = Sendmailaddress[0];
                                        right_email1 = Sendmailaddress[1];
                                        string qxr = right_email1.Replace(">", "");
                                        right_email1 = qxr;
                                    }

                                    if (left_email1 == right_email1)
                                        mm.From.Add(new Mail.MailboxAddress(left_email1));
                                    else
                                        mm.From.Add(new Mail.MailboxAddress(left_email1, right_email1));
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (date != null && date != "")
                {
                    try
                    {
                        // Parsed with DateTime.Parse under the current culture; an unparsable
                        // string leaves Date unset without a message.
                        mm.Date = DateTime.Parse(date);
                    }
                    catch
                    {
                    }
                }
                if (subject != null) mm.Subject = subject;

                try
                {
                    // Set before any child is added; every later part, attachments and then the
                    // body, becomes a child of this main entity.
                    mm.ContentType = Mail.MediaType_enum.Multipart_mixed;

                    if (attachments != "")
                    {
                        // attachments is the ';'-joined path list from the folder converter. Empty
                        // segments are skipped, and each part is named by the file name alone
                        // while its data is read from the full path.
                        string[] ATTList1 = System.Text.RegularExpressions.Regex.Split(attachments, ";");

                        foreach (string atts1 in ATTList1)
                        {
                            if (atts1 != "")
                            {
                                file_offset1 = Path.GetFileName(atts1);

                                // Add file attaachment  
                                Mail.MimeEntity mm1 = mm.ChildEntities.Add();
                                mm1.ContentType = Mail.MediaType_enum.Application_octet_stream;
                                mm1.ContentDisposition = Mail.ContentDisposition_enum.Attachment;
                                mm1.ContentTransferEncoding = Mail.ContentTransferEncoding_enum.Base64;
                                mm1.ContentDisposition_FileName = file_offset1;
                                mm1.DataFromFile(atts1);
                            }
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // Added after the attachments, so the text is the last child; it is
                    // quoted-printable and inline for both plain and HTML.
                    Mail.MimeEntity mm3 = mm.ChildEntities.Add();
                    if (format == "text/plain")
                    {
                        mm3.ContentType = Mail.MediaType_enum.Text_plain;
                        mm3.ContentTransferEncoding = Mail.ContentTransferEncoding_enum.QuotedPrintable;
                        mm3.ContentDisposition = Mail.ContentDisposition_enum.Inline;
                        mm3.DataText = body;
                    }
                    else if (format == "text/html")
                    {
                        mm3.ContentType = Mail.MediaType_enum.Text_html;
                        mm3.ContentTransferEncoding = Mail.ContentTransferEncoding_enum.QuotedPrintable;
                        mm3.ContentDisposition = Mail.ContentDisposition_enum.Inline;
                        mm3.DataText = body;
                    }
                }
                catch
                {
                }

                // Save data to file system  
                mime.ToFile(filePath);
            }
            catch
            {
            }

            return filePath;
        }

        /// <summary>
        /// Flattens HTML into plain text with a chain of regex replacements whose order matters.
        /// Whitespace is collapsed first, then head, script and style blocks are normalised and
        /// removed, and block tags become tabs or carriage returns. Remaining tags are then
        /// stripped and some entities replaced. For example, "&lt;p&gt;Hi&lt;br&gt;there&lt;/p&gt;"
        /// gives "\r\rHi\rthere".
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            // Line breaks turn into spaces first, so the greedy .* patterns below work on a single
            // line; any later \r comes only from the tag mappings.
            var result = source.Replace("\r", " ");
            result = result.Replace("\n", " ");
            result = result.Replace("\t", string.Empty);

            // Collapses every run of spaces to one, so "a   b" becomes "a b".
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"( )+", " ");

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*head([^>])*>", "<head>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"(<( )*(/)( )*head( )*>)", "</head>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // .* is greedy, so everything from the first <head> to the last </head> goes,
            // including anything between two separate blocks.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 "(<head>).*(</head>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                  @"<( )*script([^>])*>", "<script>",
                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                    @"(<( )*(/)( )*script( )*>)", "</script>",
                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                   "(<script>).*(</script>)", string.Empty,
                   System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"<( )*style([^>])*>", "<style>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<( )*(/)( )*style( )*>)", "</style>",
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                 "(<style>).*(</style>)", string.Empty,
                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*td([^>])*>", "\t",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*br( )*>", "\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*li( )*>", "\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*div([^>])*>", "\r\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*tr([^>])*>", "\r\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // [^>]* also matches longer names starting with p, such as <pre>, which become two
            // carriage returns too; closing tags like </p> do not match and fall to the generic
            // strip.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*p([^>])*>", "\r\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Runs after the mappings above, so those tags are converted before every other tag is
            // removed.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<[^>]*>", string.Empty,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&nbsp;", " ",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&bull;", " * ",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&lsaquo;", "<",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&rsaquo;", ">",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&trade;", "(tm)",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"&frasl;", "/",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"<", "<",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @">", ">",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"©", "(c)",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                @"®", "(r)",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Numeric entities such as &#169; are removed entirely, not decoded.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                 @"(&#(\d+);)", string.Empty,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                StringTable.Strings.GetString2(12800), StringTable.Strings.GetString2(12478),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                StringTable.Strings.GetString2(12824), StringTable.Strings.GetString2(12848),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                StringTable.Strings.GetString2(12856), StringTable.Strings.GetString2(12880),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                StringTable.Strings.GetString2(12888), StringTable.Strings.GetString2(12912),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                StringTable.Strings.GetString2(12920), StringTable.Strings.GetString2(12478),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                StringTable.Strings.GetString2(12944), StringTable.Strings.GetString2(12912),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // String.Replace is literal, so character and replacement are plain text, not
            // patterns. The first pass removes every "&#". Each pass then appends the literal
            // characters \d and \w to them, and the loop runs while i is below result.Length, a
            // length that can shrink as text is removed.
            string character = @"&#";
            string replacement = StringTable.Strings.GetString2(12972);
            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(character, "");
                result = result.Replace(replacement, StringTable.Strings.GetString2(12986));
                character += @"\d";
                replacement += @"\w";
            }
            return result;
        }

        /// <summary>
        /// Keeps ASCII letters, digits and spaces. The second alternative also drops an s that
        /// directly follows a quote in the input, so "Bob's file" gives "Bob file" while "Don't"
        /// gives "Dont".
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return System.Text.RegularExpressions.Regex.Replace(str, "(?:[^a-zA-Z0-9 ]|(?<=['\"])s)", "", System.Text.RegularExpressions.RegexOptions.Compiled);
        }

        /// <summary>
        /// Decodes base64 text as UTF-8. Invalid base64 makes Convert.FromBase64String throw a
        /// FormatException, which the callers' surrounding try blocks absorb.
        /// </summary>
        private string GetStringBase64(string msg)
        {
            byte[] encodedDataAsBytes
                = Convert.FromBase64String(msg);
            return Encoding.UTF8.GetString(encodedDataAsBytes);
        }

        /// <summary>
        /// GetItemValue yields an object array and only its first element is kept, so a
        /// multi-valued item contributes just its first value. A null value returns a string-table
        /// default.
        /// </summary>
        private static string returnstringvalue(object value)
        {
            if (value == null)
            {
                return StringTable.Strings.GetString2(6718);
            }
            return ((object[])value)[0].ToString();
        }

        /// <summary>
        /// Depth-first search that returns the first node whose FullPath equals path exactly, case
        /// included. With the tree Mail &gt; Inbox and the default separator, Mail\Inbox matches
        /// the Inbox node. Returns null when nothing matches, including for an empty collection.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode chosenFileTreeNode = null;
            foreach (TreeNode node in nodes)
            {
                if (node.FullPath == path)
                    return node;

                if (node.Nodes.Count > 0)
                    chosenFileTreeNode = GetNodeFromPath(node.Nodes, path);
                if (chosenFileTreeNode != null)
                    return chosenFileTreeNode;
            }
            return null;
        }

        /// <summary>
        /// Accepts empty text or a non-negative integer; anything else shows a message and puts
        /// back 15. Setting Text raises this handler again, and the second run passes because "15"
        /// is valid.
        /// </summary>
        private void txt_MaxSize_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (maxSize.Text != "" && Convert.ToInt32(maxSize.Text) < 0)
                {
                    MessageBox.Show("size Cannot be less than ZERO!", "Information");
                    maxSize.Text = "15";
                    maxSize.Focus();
                }
            }
            catch
            {
                MessageBox.Show("Wrong size specified", "Information");
                maxSize.Text = "15";
                maxSize.Focus();
            }
        }

        /// <summary>
        /// A chosen folder fills mboxPath; cancelling the dialog leaves both fields unchanged.
        /// </summary>
        private void SelectPathBtn_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                savePath = folderBrowserDialog1.SelectedPath.ToString();
                if (savePath != "")
                    mboxPath.Text = savePath;
            }
        }

        /// <summary>
        /// After confirmation, sets cancel. The form closes at once only when no worker is running;
        /// otherwise the worker notices the flag at its next check and closes the form itself.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(StringTable.Strings.GetString2(15862), StringTable.Strings.GetString2(15910), MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                cancel = 1;
                if (thr == null || !thr.IsAlive)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// While a worker is running and no stop has been requested, closing is refused and a stop
        /// is requested instead; the worker then closes the form. Before any export thr is null, so
        /// the IsAlive read throws, the empty catch swallows it, and the form closes normally.
        /// </summary>
        private void SaveData_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (thr.IsAlive && cancel == 0)
                {
                    if (thr != null)
                    {
                        cancel = 1;
                        e.Cancel = true;
                        ts = null;
                    }
                }
            }
            catch
            { }
        }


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
        /// Designer layout. csvButton gets Checked before its handler is attached, and the mailbox
        /// tree is not created here but passed in through treeView.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveData));
            this.emailButton = new System.Windows.Forms.RadioButton();
            this.csvButton = new System.Windows.Forms.RadioButton();
            this.mboxButton = new System.Windows.Forms.RadioButton();
            this.mboxPath = new System.Windows.Forms.TextBox();
            this.guiradio2 = new System.Windows.Forms.RadioButton();
            this.maxSize = new System.Windows.Forms.TextBox();
            this.Path_option = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.downloadAttach = new System.Windows.Forms.CheckBox();
            this.Download_Filetype = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.Selectbtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.Tmplabel = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.selectedfolders = new System.Windows.Forms.GroupBox();
            this.hierarchyradio = new System.Windows.Forms.RadioButton();
            this.consoleradio1 = new System.Windows.Forms.RadioButton();
            this.Path_option.SuspendLayout();
            this.Download_Filetype.SuspendLayout();
            this.selectedfolders.SuspendLayout();
            this.SuspendLayout();
            // 
            // emailButton
            // 
            this.emailButton.AutoSize = true;
            this.emailButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emailButton.Location = new System.Drawing.Point(16, 10);
            this.emailButton.Name = "emailButton";
            this.emailButton.Size = new System.Drawing.Size(205, 17);
            this.emailButton.TabIndex = 0;
            this.emailButton.Text = "System.Drawing.GraphicsUnit.Point";
            this.emailButton.UseVisualStyleBackColor = true;
            this.emailButton.Visible = false;
            this.emailButton.CheckedChanged += new System.EventHandler(this.emailButton_CheckedChanged);
            // 
            // csvButton
            // 
            this.csvButton.AutoSize = true;
            this.csvButton.Checked = true;
            this.csvButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.csvButton.Location = new System.Drawing.Point(19, 74);
            this.csvButton.Name = "csvButton";
            this.csvButton.Size = new System.Drawing.Size(120, 17);
            this.csvButton.TabIndex = 2;
            this.csvButton.TabStop = true;
            this.csvButton.Text = "System.Drawing.Font";
            this.csvButton.UseVisualStyleBackColor = true;
            this.csvButton.CheckedChanged += new System.EventHandler(this.csvButton_CheckedChanged);
            // 
            // mboxButton
            // 
            this.mboxButton.AutoSize = true;
            this.mboxButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mboxButton.Location = new System.Drawing.Point(227, 10);
            this.mboxButton.Name = "mboxButton";
            this.mboxButton.Size = new System.Drawing.Size(94, 17);
            this.mboxButton.TabIndex = 3;
            this.mboxButton.Text = "GUI as Master";
            this.mboxButton.UseVisualStyleBackColor = true;
            this.mboxButton.Visible = false;
            this.mboxButton.CheckedChanged += new System.EventHandler(this.mboxButton_CheckedChanged);
            // 
            // mboxPath
            // 
            this.mboxPath.Location = new System.Drawing.Point(11, 19);
            this.mboxPath.Name = "mboxPath";
            this.mboxPath.Size = new System.Drawing.Size(523, 20);
            this.mboxPath.TabIndex = 5;
            // 
            // guiradio2
            // 
            this.guiradio2.AutoSize = true;
            this.guiradio2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guiradio2.Location = new System.Drawing.Point(329, 9);
            this.guiradio2.Name = "guiradio2";
            this.guiradio2.Size = new System.Drawing.Size(153, 17);
            this.guiradio2.TabIndex = 6;
            this.guiradio2.Text = "GUI As Master";
            this.guiradio2.UseVisualStyleBackColor = true;
            this.guiradio2.Visible = false;
            this.guiradio2.CheckedChanged += new System.EventHandler(this.guiradio2_CheckedChanged);
            // 
            // Path_option
            // 
            this.Path_option.Controls.Add(this.label2);
            this.Path_option.Controls.Add(this.label4);
            this.Path_option.Controls.Add(this.maxSize);
            this.Path_option.Controls.Add(this.guiradio2);
            this.Path_option.Controls.Add(this.downloadAttach);
            this.Path_option.Controls.Add(this.emailButton);
            this.Path_option.Controls.Add(this.csvButton);
            this.Path_option.Controls.Add(this.mboxButton);
            this.Path_option.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Path_option.Location = new System.Drawing.Point(2, 2);
            this.Path_option.Name = "Path_option";
            this.Path_option.Size = new System.Drawing.Size(622, 106);
            this.Path_option.TabIndex = 7;
            this.Path_option.TabStop = false;
            this.Path_option.Text = "Export Options";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label4.Location = new System.Drawing.Point(143, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(308, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Note: GUI it runs as backgroun ,  Cosole shows the export processing";
            // 
            // maxSize
            // 
            this.maxSize.Location = new System.Drawing.Point(564, 19);
            this.maxSize.Name = "maxSize";
            this.maxSize.Size = new System.Drawing.Size(58, 20);
            this.maxSize.TabIndex = 5;
            this.maxSize.Visible = false;
            this.maxSize.TextChanged += new System.EventHandler(this.txt_MaxSize_TextChanged);
            // 
            // downloadAttach
            // 
            this.downloadAttach.AutoSize = true;
            this.downloadAttach.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.downloadAttach.Location = new System.Drawing.Point(455, 19);
            this.downloadAttach.Name = "downloadAttach";
            this.downloadAttach.Size = new System.Drawing.Size(98, 17);
            this.downloadAttach.TabIndex = 4;
            this.downloadAttach.Text = "MaxSize in MB";
            this.downloadAttach.UseVisualStyleBackColor = true;
            this.downloadAttach.Visible = false;
            // 
            // Download_Filetype
            // 
            this.Download_Filetype.Controls.Add(this.Selectbtn);
            this.Download_Filetype.Controls.Add(this.mboxPath);
            this.Download_Filetype.Location = new System.Drawing.Point(2, 197);
            this.Download_Filetype.Name = "Download_Filetype";
            this.Download_Filetype.Size = new System.Drawing.Size(622, 55);
            this.Download_Filetype.TabIndex = 12;
            this.Download_Filetype.TabStop = false;
            // 
            // Selectbtn
            // 
            this.Selectbtn.Location = new System.Drawing.Point(539, 17);
            this.Selectbtn.Name = "Selectbtn";
            this.Selectbtn.Size = new System.Drawing.Size(75, 23);
            this.Selectbtn.TabIndex = 6;
            this.Selectbtn.Text = "Browse";
            this.Selectbtn.UseVisualStyleBackColor = true;
            this.Selectbtn.Click += new System.EventHandler(this.SelectPathBtn_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(4, 186);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(91, 13);
            this.linkLabel1.TabIndex = 13;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Store Exported data";
            // 
            // OkBtn
            // 
            this.OkBtn.Location = new System.Drawing.Point(161, 384);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(120, 30);
            this.OkBtn.TabIndex = 14;
            this.OkBtn.Text = "Start";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(293, 384);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(85, 30);
            this.cancelButton.TabIndex = 15;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel2.Location = new System.Drawing.Point(5, 267);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(40, 13);
            this.linkLabel2.TabIndex = 16;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Label8";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(2, 348);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(622, 18);
            this.progressBar.TabIndex = 17;
            // 
            // Tmplabel
            // 
            this.Tmplabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tmplabel.Location = new System.Drawing.Point(5, 290);
            this.Tmplabel.Name = "Tmplabel";
            this.Tmplabel.Size = new System.Drawing.Size(619, 49);
            this.Tmplabel.TabIndex = 18;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(13, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(369, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Note: If file size is more than entered value then , PST file data will split as " +
    "per MB";
            // 
            // selectedfolders
            // 
            this.selectedfolders.Controls.Add(this.consoleradio1);
            this.selectedfolders.Controls.Add(this.hierarchyradio);
            this.selectedfolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selectedfolders.Location = new System.Drawing.Point(2, 116);
            this.selectedfolders.Name = "selectedfolders";
            this.selectedfolders.Size = new System.Drawing.Size(622, 64);
            this.selectedfolders.TabIndex = 19;
            this.selectedfolders.TabStop = false;
            this.selectedfolders.Text = "Selected Folders";
            // 
            // hierarchyradio
            // 
            this.hierarchyradio.AutoSize = true;
            this.hierarchyradio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hierarchyradio.Location = new System.Drawing.Point(59, 25);
            this.hierarchyradio.Name = "hierarchyradio";
            this.hierarchyradio.Size = new System.Drawing.Size(192, 17);
            this.hierarchyradio.TabIndex = 0;
            this.hierarchyradio.TabStop = true;
            this.hierarchyradio.Text = StringTable.Strings.GetString2(16988);
            this.hierarchyradio.UseVisualStyleBackColor = true;
            // 
            // consoleradio1
            // 
            this.consoleradio1.AutoSize = true;
            this.consoleradio1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.consoleradio1.Location = new System.Drawing.Point(349, 25);
            this.consoleradio1.Name = "consoleradio1";
            this.consoleradio1.Size = new System.Drawing.Size(207, 17);
            this.consoleradio1.TabIndex = 1;
            this.consoleradio1.TabStop = true;
            this.consoleradio1.Text = "Console As Master";
            this.consoleradio1.UseVisualStyleBackColor = true;
            // 
            // SaveData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 424);
            this.Controls.Add(this.selectedfolders);
            this.Controls.Add(this.Tmplabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.Download_Filetype);
            this.Controls.Add(this.Path_option);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveData";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Pst to Mbox";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveData_FormClosing);
            this.Path_option.ResumeLayout(false);
            this.Path_option.PerformLayout();
            this.Download_Filetype.ResumeLayout(false);
            this.Download_Filetype.PerformLayout();
            this.selectedfolders.ResumeLayout(false);
            this.selectedfolders.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Called from the worker, so each change is marshalled with Invoke, which waits for the UI
        /// thread. cancelButton and the two layout radios are left out, so Cancel stays usable
        /// during an export and the layout choice can still change; the folder converter reads that
        /// choice at the start of each folder.
        /// </summary>
        private void Enablebuttons(bool bt)
        {
            OkBtn.Invoke(new MethodInvoker(delegate { OkBtn.Enabled = bt; }));
            emailButton.Invoke(new MethodInvoker(delegate { emailButton.Enabled = bt; }));
            guiradio2.Invoke(new MethodInvoker(delegate { guiradio2.Enabled = bt; }));
            downloadAttach.Invoke(new MethodInvoker(delegate { downloadAttach.Enabled = bt; }));
            maxSize.Invoke(new MethodInvoker(delegate { maxSize.Enabled = bt; }));
            mboxButton.Invoke(new MethodInvoker(delegate { mboxButton.Enabled = bt; }));
            csvButton.Invoke(new MethodInvoker(delegate { csvButton.Enabled = bt; }));
            mboxPath.Invoke(new MethodInvoker(delegate { mboxPath.Enabled = bt; }));
            Selectbtn.Invoke(new MethodInvoker(delegate { Selectbtn.Enabled = bt; }));
        }
    }
}
