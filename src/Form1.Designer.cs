namespace NSFtoMBOX
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.TreeView folderTree;
        private System.Windows.Forms.SplitContainer listSplitContainer;
        private System.Windows.Forms.ListView ItemList;
        private System.Windows.Forms.WebBrowser messageBrowser;
        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ImageList iconImages;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderDialog;
        private System.Windows.Forms.OpenFileDialog openDialog;
        private System.Windows.Forms.Label sourceLabel;
        private System.Windows.Forms.Label destinationLabel;
        private System.Windows.Forms.Label pathCaptionLabel;
        private System.Windows.Forms.Label dateValueLabel;
        private System.Windows.Forms.Label fromLabel;
        private System.Windows.Forms.Label subjectLabel;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage logTab;
        private System.Windows.Forms.TabPage detailsTab;
        private System.Windows.Forms.RichTextBox messageTextBox;
        private System.Windows.Forms.SplitContainer detailSplitContainer;
        private System.Windows.Forms.ListView IconListView;
        private System.Windows.Forms.ToolStripButton openButton;
        private System.Windows.Forms.ToolStripSeparator separator1;
        private System.Windows.Forms.ToolStripButton ExportButton;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStripButton helpButton;
        private System.Windows.Forms.ToolStripSeparator separator3;
        private System.Windows.Forms.ToolStripButton exitButton;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripStatusLabel statusSpacerLabel;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.SplitContainer contentSplitContainer;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.GroupBox optionsGroup;
        private System.Windows.Forms.Label formatLabel;
        private System.Windows.Forms.Label outputLabel;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ActivateMenuItem;
        private System.Windows.Forms.Label LoadingLabel;
        private System.Windows.Forms.ToolStripButton ActivateButton;
        private System.Windows.Forms.ToolStripSeparator separator4;
        private System.Windows.Forms.ToolStripSeparator separator5;
        private System.Windows.Forms.ToolStripButton LicenseButton;
        private string NsfFilePath;
        private string StatusText;
        private Domino.NotesSession DominoSession;
        private Domino.NotesDatabase database;
        private ListOfFolder SpecialFolders;
        private ListOfFolder OtherFolders;
        private ListOfFolder UserFolders;
        private Storage.ResultStore ListedRecords;
        private FolderList CurrentFolder;
        private Models.MailRecord currentRecord;
        private SaveData saveDialog;
        private ActivationForm activationDialog;
        private System.Threading.Thread WorkThread;
        private string SelectedFolderName;
        private string TempDirectory;
        private System.Windows.Forms.ImageList SmallIcons;
        private System.Windows.Forms.ImageList LargeIcons;
        private IconListManager IconManager;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
