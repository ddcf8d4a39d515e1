/*
 * Opens a database file through a Domino session and sorts its views into three folder lists. It
 * shows those folders as a checkable tree, and a selected folder starts a background thread
 * running LoadSelectedFolder. The selected row of ItemList is shown in the detail pane from the
 * shared ListedRecords store. Folder paths are built in BrowseNotesFile by prefixing and then
 * stripping marker strings, and OnFolderSelected rebuilds them the same way so a node's FullPath
 * can be matched back to its view name. A running WorkThread is stopped before a new file is
 * opened or another folder is selected.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Domino;
using System.Reflection;
using System.Linq;

namespace NSFtoMBOX
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every field gets an empty string or a fresh instance before InitializeComponent runs, so
		/// they already hold these values while the designer code executes; the image lists stay
		/// unconfigured until InitializeViews.
		/// </summary>
		public Form1()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			NsfFilePath = "";
			StatusText = "";
			ListedRecords = new Storage.ResultStore();
			SelectedFolderName = "";
			SmallIcons = new System.Windows.Forms.ImageList();
			LargeIcons = new System.Windows.Forms.ImageList();
			//
			InitializeComponent();
		}

		
		private void InitializeViews(object sender, System.EventArgs e)
		{		
			// Export stays disabled until BrowseNotesFile has loaded a database.
			ExportButton.Enabled = false;
			ExportMenuItem.Enabled = false;
			SetupColumns("");
			folderTree.Invoke(new MethodInvoker(ApplyTreeImages));	
			// These settings come before IconListManager receives the lists, because changing
			// ColorDepth or ImageSize on an ImageList discards any images it already holds.
			SmallIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			LargeIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			SmallIcons.ImageSize = new System.Drawing.Size(16,16);
			LargeIcons.ImageSize = new System.Drawing.Size(16,16);
			IconManager = new IconListManager(SmallIcons, LargeIcons);
			IconListView.SmallImageList = SmallIcons;
			IconListView.LargeImageList = LargeIcons; 
			StatusLabel.Text = "";
			TempDirectory = System.IO.Path.GetTempPath();
			UpdateActivationState();
		}
		
		private void UpdateActivationState()
		{
			// Both branches set the status text, window title and activation controls from the
			// string table. A failed lookup or control update shows its message and skips the rest
			// of that branch. Only the true branch disables LicenseButton; the false branch leaves
			// it as it was.
			if(validate_software_activation() == true)
			{
				try
				{
					StatusText = StringTable.Strings.GetString2(2930);
					this.Text = StringTable.Strings.GetString2(2942);
					ActivateMenuItem.Enabled = false;
					LicenseButton.Enabled = false;
					ActivateMenuItem.Text = StringTable.Strings.GetString2(3066);
					ActivateButton.Enabled = false;
					ActivateButton.Text = StringTable.Strings.GetString2(3106);
				}
				catch(Exception error)
				{
					MessageBox.Show(error.Message);
				}
			}
			else
			{		
				try
				{
					StatusText = StringTable.Strings.GetString2(3130);
					this.Text = StringTable.Strings.GetString2(3142);
					ActivateMenuItem.Enabled = true;
					ActivateButton.Enabled = true;
					ActivateButton.Text = StringTable.Strings.GetString2(1900);
					ActivateMenuItem.Text = StringTable.Strings.GetString2(3268);
				}
				catch(Exception error)
				{
					MessageBox.Show(error.Message);
				}					
			}
		}
		
		/// <summary>
		/// Rebuilds ItemList's header from scratch, matched by an exact case-sensitive comparison
		/// against four string-table names. Every layout starts with a 50-pixel column and a
		/// 1-pixel column with an empty header, and ends with a 150-pixel column. The layout for
		/// key 3440 has six columns instead of seven, because it has no column between 3330 and
		/// 3350.
		/// </summary>
		private void SetupColumns(string value)
		{
			if(ItemList.Columns.Count>0)
			{
				ItemList.Columns.Clear();
			}
			if(value == StringTable.Strings.GetString2(3306))
			{
				ItemList.Columns.Add(StringTable.Strings.GetString2(3318), 50,HorizontalAlignment.Left);
				ItemList.Columns.Add( "", 1, HorizontalAlignment.Left );
				ItemList.Columns.Add( StringTable.Strings.GetString2(3330), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3342), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3350), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3368), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3380), 150, HorizontalAlignment.Left);		
			}
			else if(value == StringTable.Strings.GetString2(3410))
			{
				ItemList.Columns.Add(StringTable.Strings.GetString2(3318), 50,HorizontalAlignment.Left);
				ItemList.Columns.Add( "", 1, HorizontalAlignment.Left );
				ItemList.Columns.Add( StringTable.Strings.GetString2(3330), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3420), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3350), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3368), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3380), 150, HorizontalAlignment.Left);
			}
			else if(value == StringTable.Strings.GetString2(3440))
			{
				ItemList.Columns.Add(StringTable.Strings.GetString2(3318), 50,HorizontalAlignment.Left);
				ItemList.Columns.Add( "", 1, HorizontalAlignment.Left );
				ItemList.Columns.Add( StringTable.Strings.GetString2(3330), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3350), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3368), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3380), 150, HorizontalAlignment.Left);
			}
			else if(value == StringTable.Strings.GetString2(3452))
			{
				ItemList.Columns.Add(StringTable.Strings.GetString2(3318), 50,HorizontalAlignment.Left);
				ItemList.Columns.Add( "", 1, HorizontalAlignment.Left );
				ItemList.Columns.Add( StringTable.Strings.GetString2(3470), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3492), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3512), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3540), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3380), 150, HorizontalAlignment.Left);
			}
			else
			{
				ItemList.Columns.Add(StringTable.Strings.GetString2(3318), 50, HorizontalAlignment.Left);
				ItemList.Columns.Add("", 1, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3330), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3342), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3350), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3368), 200, HorizontalAlignment.Left);
				ItemList.Columns.Add(StringTable.Strings.GetString2(3380), 150, HorizontalAlignment.Left);
			}
		}

		private void BrowseNotesFile(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			
			dlg.InitialDirectory = StringTable.Strings.GetString2(3554);
			dlg.Filter = StringTable.Strings.GetString2(3564);
			dlg.RestoreDirectory = false;
			dlg.ShowHelp = true;
			// The rest of the method runs only when the dialog returns OK; cancelling keeps the
			// current tree and database.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				NsfFilePath = dlg.FileName;
				// Invoke called from the UI thread runs the delegate synchronously, so the tree
				// and list are already cleared before the new database is opened.
				folderTree.Invoke(new MethodInvoker(ClearTreeNodes));
				folderTree.Invoke(new MethodInvoker(EnableTree));
				ItemList.Invoke(new MethodInvoker(ClearItemList));
				
				try
				{
					SpecialFolders = null;
					OtherFolders = null;
					UserFolders = null;
					// Any exception while stopping the previous loader is swallowed, so opening a
					// new file always goes on.
					try
					{
                        if (WorkThread.IsAlive &&
                            WorkThread != null)
                        {
                            StopWorkThread();
                        }										
					}
					catch
					{						
					}

					DominoSession = new Domino.NotesSessionClass();
					DominoSession.Initialize("");
					DominoSession.ConvertMime = false;				
						
					// An empty server name with createOnFail false opens the file locally and
					// never creates it if it is missing.
					database = DominoSession.GetDatabase("", NsfFilePath, false);
						
					SpecialFolders = new ListOfFolder();
					OtherFolders = new ListOfFolder();
					UserFolders = new ListOfFolder();
					
					StatusLabel.Text = StringTable.Strings.GetString2(3656);
					LoadingLabel.Visible = true;

					// Disabling the form is the last step in this try block, so a failure earlier
					// in the block returns with the form still usable.
					this.Enabled = false;
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
					return;
				}
					
				if (database != null)
				{
					object[] thisViews = database.Views as object[];
					int layeri = 0;
					// A failure on one view shows a message box and moves on to the next view, so
					// one bad view does not abort the scan.
					foreach (object thisView in thisViews)
					{				
						// The progress bar only cycles to show activity, running 1 to 99 and then
						// wrapping to 0, because the total number of views is not used.
						layeri++;
						if (layeri > 99)
						{
							layeri = 0;
						}
						progressBar.Value = layeri;
					
						try
						{
							Domino.NotesView v = thisView as Domino.NotesView;
							string ViewName = v.Name;
							CurrentFolder = new FolderList();							
							CurrentFolder.foldername = v.Name;
							CurrentFolder.record = v.EntryCount;
							// Views with these ten names get no FolderList entry and never appear
							// in the tree.
							if( ViewName == StringTable.Strings.GetString2(3682) ||
								ViewName == StringTable.Strings.GetString2(3736) ||
								ViewName == StringTable.Strings.GetString2(3770) ||
								ViewName == StringTable.Strings.GetString2(3792) ||
								ViewName == StringTable.Strings.GetString2(3870) ||
								ViewName == StringTable.Strings.GetString2(3910) ||
								ViewName == StringTable.Strings.GetString2(3952) ||
								ViewName == StringTable.Strings.GetString2(4000) ||
								ViewName == StringTable.Strings.GetString2(4046) ||
								ViewName == StringTable.Strings.GetString2(4072))
								{
										
								}
							else
							{
								// Views whose name lacks the 4088 marker become user folders.
								// Names containing it go to SpecialFolders if they are one of the
								// twelve listed below, and to OtherFolders otherwise. Each stored
								// path is the view name with a type-specific prefix.
								if(ViewName.IndexOf(StringTable.Strings.GetString2(4088)) == -1)
								{
									CurrentFolder.type = StringTable.Strings.GetString2(4094);
									ViewName = StringTable.Strings.GetString2(4106) + ViewName;
									CurrentFolder.folderpath = ViewName;
									UserFolders.Add(CurrentFolder);
								}
								else
								{
									if( ViewName == StringTable.Strings.GetString2(4182) ||
										ViewName == StringTable.Strings.GetString2(4204) ||
										ViewName == StringTable.Strings.GetString2(4230) ||
										ViewName == StringTable.Strings.GetString2(4256) ||
										ViewName == StringTable.Strings.GetString2(4282) ||
										ViewName == StringTable.Strings.GetString2(4302) ||
										ViewName == StringTable.Strings.GetString2(4322) ||
										ViewName == StringTable.Strings.GetString2(4350) ||
										ViewName == StringTable.Strings.GetString2(4366) ||
										ViewName == StringTable.Strings.GetString2(4390) ||
										ViewName == StringTable.Strings.GetString2(4408) ||
										ViewName == StringTable.Strings.GetString2(4430))
										{
			
											ViewName = StringTable.Strings.GetString2(4480) + ViewName;
											CurrentFolder.folderpath = ViewName;
											CurrentFolder.type = StringTable.Strings.GetString2(4540);
											SpecialFolders.Add(CurrentFolder);
										}
										else
										{
											CurrentFolder.type = StringTable.Strings.GetString2(4558);
											ViewName = StringTable.Strings.GetString2(4574) + ViewName;
											CurrentFolder.folderpath = ViewName;
											OtherFolders.Add(CurrentFolder);
										}
								}
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);

						}	
					}				
				}
				else
				{
					MessageBox.Show(StringTable.Strings.GetString2(4662));
				}	

				// Roots are added in this order (special, then user, then other), which sets their
				// order in the tree. Removing the same three marker strings here and in
				// OnFolderSelected keeps each stored path equal to its node's FullPath.
				for (int i = 0; i < SpecialFolders.Count; i++)
				{
					FolderList fl1 = SpecialFolders.Retrieve(i);
					string folderpath = fl1.folderpath;
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4088), "");
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4738), "");
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4744), "");
					AddPathNodes(folderTree, folderpath, '\\');
				}
				for (int i = 0; i < UserFolders.Count; i++)
				{
					FolderList fl2 = UserFolders.Retrieve(i);
					string folderpath = fl2.folderpath;
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4088), "");
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4738), "");
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4744), "");
					AddPathNodes(folderTree, folderpath, '\\');
				}	

				for (int i = 0; i < OtherFolders.Count; i++)
				{
					FolderList fl3 = OtherFolders.Retrieve(i);
					string folderpath = fl3.folderpath;
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4088), "");
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4738), "");
					folderpath = folderpath.Replace(StringTable.Strings.GetString2(4744), "");
					
					// Other folders appear in the tree only if their stripped path still contains
					// the 4750 string; that string's 4768 part is then removed before the nodes
					// are added.
					if(folderpath.IndexOf(StringTable.Strings.GetString2(4750)) != -1)
					{
						folderpath = folderpath.Replace(StringTable.Strings.GetString2(4768), "");
						AddPathNodes(folderTree, folderpath, '\\');					
					}
				}
				progressBar.Value = 0;
				StatusLabel.Text = "";
				folderTree.Invoke(new MethodInvoker(EndTreeUpdate));
				LoadingLabel.Invoke(new MethodInvoker(HideStatusLabel));
				this.Enabled = true;
				// A null database still reaches this point with empty lists, but export is only
				// enabled when a database was actually opened.
				if (database != null)
				{
					MessageBox.Show(StringTable.Strings.GetString2(4800));
					ExportButton.Enabled = true;
					ExportMenuItem.Enabled = true;
				}
			}
			
		}
		/// <summary>
		/// Builds one node per path segment and keys each node by the whole prefix up to and
		/// including it. For example, "A\B" looks up the keys "A\" and "A\B\", creates whichever is
		/// missing, and hangs B under A. Because keys are full prefixes, the same segment name
		/// under different parents stays separate.
		/// </summary>
		private void AddPathNodes(TreeView treeView, string path, char separator)
		{
			TreeNode lastNode = null;
			
			string subPathAgg = string.Empty;
			foreach (string subPath in path.Split(separator))
			{				
				subPathAgg += subPath + separator;
				// The search covers the whole tree, so a prefix already added by an earlier path
				// is reused rather than duplicated.
				TreeNode[] nodes = treeView.Nodes.Find(subPathAgg, true);
				if (nodes.Length == 0)
					if (lastNode == null)
						lastNode = treeView.Nodes.Add(subPathAgg, subPath);
					else
						lastNode = lastNode.Nodes.Add(subPathAgg, subPath);
				else
					lastNode = nodes[0];
			}
			lastNode = null;
			
		}

		private void TreeNodeChecked(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// A check or uncheck is pushed down to every descendant between BeginTreeUpdate and
			// EndTreeUpdate.
			folderTree.Invoke(new MethodInvoker(BeginTreeUpdate));
			if(e.Node.Checked)
			{
				SetChildrenChecked(e.Node,true);
			}
			else
			{
				SetChildrenChecked(e.Node,false);
			}
			folderTree.Invoke(new MethodInvoker(EndTreeUpdate));
		}
		
		//Recursively check children list
		private bool SetChildrenChecked(TreeNode root,bool value)
		{
			// No call ever returns true, because the leaf case and the end of the loop both return
			// false. The loop therefore always runs to completion, and every descendant at every
			// depth gets the value.
			if(root.Nodes.Count==0)
			{
				return false;
			}			
			foreach(TreeNode node in root.Nodes)
			{
				node.Checked = value;
				if(SetChildrenChecked(node,value))
				{
					return true;
				}
			}
			return false;
		}

		private void OnFolderSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            try
            {
                // The previous folder's loader is stopped before the selection changes; any
                // exception here is ignored.
                if (WorkThread.IsAlive &&
                    WorkThread != null)
                {
                    StopWorkThread();
                }
            }
            catch
            {
            }
			try
			{
				TreeNode thisNode = folderTree.SelectedNode;
				string path = "";
				SelectedFolderName = "";
				path = thisNode.FullPath;
				ItemList.Items.Clear();
				// With ItemList just emptied, this call only clears the detail pane and returns.
				ShowSelectedMessage(null, null);
				if (path != "")
				{
					// The lists are searched special, then other, then user, and a later list is
					// searched only if nothing has matched yet. Within one list the last matching
					// entry wins. A node that exists only as an intermediate segment, such as A
					// for "A\B", matches nothing.
					for (int i = 0; i < SpecialFolders.Count; i++)
					{
						FolderList fl1 = SpecialFolders.Retrieve(i);
						string folderpath = fl1.folderpath;
						folderpath = folderpath.Replace(StringTable.Strings.GetString2(4088), "");
						folderpath = folderpath.Replace(StringTable.Strings.GetString2(4738), "");
						folderpath = folderpath.Replace(StringTable.Strings.GetString2(4744), "");
						
						// This comparison relies on the tree's PathSeparator being the backslash
						// that AddPathNodes splits on, so that FullPath rebuilds the stripped
						// path.
						if (path == folderpath)
						{
							SelectedFolderName = fl1.foldername;
						}
					}
					if (SelectedFolderName == "")
					{
						for (int i = 0; i < OtherFolders.Count; i++)
						{
							FolderList fl2 = OtherFolders.Retrieve(i);
							string folderpath = fl2.folderpath;
							folderpath = folderpath.Replace(StringTable.Strings.GetString2(4088), "");
							folderpath = folderpath.Replace(StringTable.Strings.GetString2(4738), "");
							folderpath = folderpath.Replace(StringTable.Strings.GetString2(4744), "");
							if (folderpath.IndexOf(StringTable.Strings.GetString2(4750)) != -1)
							{
								folderpath = folderpath.Replace(StringTable.Strings.GetString2(4768), "");
							}
							
							if (path == folderpath)
							{
								SelectedFolderName = fl2.foldername;
							}
						}
					}
					if (SelectedFolderName == "")
					{
						for (int i = 0; i < UserFolders.Count; i++)
						{
							FolderList fl3 = UserFolders.Retrieve(i);
							string folderpath = fl3.folderpath;
							folderpath = folderpath.Replace(StringTable.Strings.GetString2(4088), "");
							folderpath = folderpath.Replace(StringTable.Strings.GetString2(4738), "");
							folderpath = folderpath.Replace(StringTable.Strings.GetString2(4744), "");
							
							if (path == folderpath)
							{
								SelectedFolderName = fl3.foldername;
							}
						}
					}			
				}

				// SelectedFolderName is set before the thread starts, and no thread is started for
				// a node with no matching folder.
				if (SelectedFolderName != "")
				{
					WorkThread = new Thread(new ThreadStart(LoadSelectedFolder));
					WorkThread.Start();
				}
			}
			catch(Exception except)
			{
				MessageBox.Show(except.Message.ToString());
			}
		}

		/// <summary>
		/// Clears every detail control first, so an empty or invalid selection leaves the pane
		/// blank.
		/// </summary>
		private void ShowSelectedMessage(object sender, System.EventArgs e)
		{
			fromLabel.Text = "";
			dateValueLabel.Text = "";
			subjectLabel.Text = "";
			messageTextBox.Text = "";
			messageBrowser.DocumentText = "";
			IconListView.Items.Clear();
			// Rows are looked up by position, which assumes ItemList rows and ListedRecords
			// entries are in the same order. Rows beyond the store's count show nothing.
			if (ItemList.SelectedIndices.Count == 0 || ItemList.SelectedIndices[0] >= ListedRecords.Count())
			{
				return;
			}
			Models.MailRecord record = ListedRecords.Retrieve(ItemList.SelectedIndices[0]);
			string text = record.Content;
			// Reflection collects every string property except AttachmentNames, skips null or
			// empty values, and joins the rest with one per line.
			if (record.HtmlBody == null)
			{
				// not a mail: show every field the loader stored
				text = string.Join(Environment.NewLine, typeof(Models.MailRecord).GetProperties()
					.Where(p => p.PropertyType == typeof(string) && p.Name != "AttachmentNames")
					.Select(p => (string)p.GetValue(record)).Where(v => !string.IsNullOrEmpty(v)).ToArray());
			}
			else if (text == "")
			{
				// A mail with empty Content gets its text from its HTML body.
				text = CleanMessageText(record.HtmlBody);
			}
			// The sender falls back from FromName to Content, and then to Field26, or to Field46
			// when Field26 is an empty string. A null Field26 is not replaced, since null does not
			// equal "".
			fromLabel.Text = record.FromName ?? record.Content ?? (record.Field26 == "" ? record.Field46 : record.Field26);
			dateValueLabel.Text = record.MessageId;
			subjectLabel.Text = record.Subject;
			messageTextBox.Text = text;
			// The browser shows the HTML body when there is one, and otherwise the same text as
			// the text box.
			messageBrowser.DocumentText = string.IsNullOrEmpty(record.HtmlBody) ? text : record.HtmlBody;
			// AttachmentNames is a semicolon-separated list, and null counts as no attachments.
			// For example, "a.pdf;;b.txt" splits into three parts, and the empty middle one is
			// skipped, giving two icons.
			foreach (string name in (record.AttachmentNames ?? "").Split(';'))
			{
				if (name != "")
				{
					IconListView.Items.Add(name);
				}
			}
		}
	}
	
}
