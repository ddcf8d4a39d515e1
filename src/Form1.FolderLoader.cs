using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using StringResources = StringTable.Strings;
using Domino;
using Storage;

namespace NSFtoMBOX
{
	public partial class Form1 : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WorkThreadFunction()
		{
			try
			{
				statusBar.Invoke((MethodInvoker)delegate { folderTree.Enabled = false; StatusLabel.Text = StringResources.GetString2(3656); });
				try
				{
					if (ListedRecords.Count() > 0)
					{
						for (int i = 0; i < ListedRecords.Count(); i++)
						{
							ListedRecords.RemoveFirst();
						}
					}
				}
				catch (Exception)
				{
				}
				ListedRecords = new ResultStore();
				if (SelectedFolderName.IndexOf(StringResources.GetString2(4852)) != -1)
				{
					LoadViewEntries(SelectedFolderName);
				}
				else if (SelectedFolderName.IndexOf(StringResources.GetString2(4870)) != -1)
				{
					ImportViewItems(SelectedFolderName);
				}
				else if (SelectedFolderName == StringResources.GetString2(4430))
				{
					ImportViewItems(SelectedFolderName);
				}
				else if (SelectedFolderName.IndexOf(StringResources.GetString2(4890)) != -1)
				{
					ImportViewAttachments(SelectedFolderName);
				}
				else if (SelectedFolderName.IndexOf(StringResources.GetString2(4750)) != -1)
				{
					ImportViewAttachments(SelectedFolderName);
				}
				else
				{
					ExportView(SelectedFolderName);
				}
				folderTree.Invoke((MethodInvoker)delegate
				{
					StatusLabel.Text = StringResources.GetString2(4906);
					progressBar.Value = 0;
					ReenableTree();
				});
			}
			catch (Exception ex2)
			{
				folderTree.Invoke((MethodInvoker)delegate
				{
					EnableTreeControl();
				});
				MessageBox.Show(ex2.Message.ToString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ImportViewAttachments(string db)
		{
			try
			{
				if (ListedRecords.Count() > 0)
				{
					ListedRecords.RemoveFirst();
				}
				ItemList.Invoke((MethodInvoker)delegate { SetupColumns(StringResources.GetString2(3440)); });
				if (database != null)
				{
					NotesView view = database.GetView(db);
					view.EntryCount.ToString();
					NotesViewEntryCollection allEntries = view.AllEntries;
					allEntries.Count.ToString();
					string join = "";
					string tpsenderid = "";
					string category = "";
					string bodycontents = "";
					string mailsendtodisplay = "";
					string emsgid = "";
					string attstrname = "";
					string head = "";
					string pocopath = "";
					int displaynumstr = 0;
					if (allEntries.Count > 100)
					{
						statusBar.Invoke((MethodInvoker)delegate { progressBar.Maximum = allEntries.Count; });
					}
					for (int i = 1; i <= allEntries.Count && WorkThread == System.Threading.Thread.CurrentThread; i++)
					{
						mailsendtodisplay = "";
						bodycontents = tpsenderid = attstrname = join = head = pocopath = emsgid = "";
						NotesViewEntry nthEntry = allEntries.GetNthEntry(i);
						NotesDocument document = nthEntry.Document;
						object items = document.Items;
						foreach (NotesItem item in (Array)items)
						{
							if (item.Name == StringResources.GetString2(3330))
							{
								bodycontents = item.Text;
								if (bodycontents.StartsWith(StringResources.GetString2(4928)))
								{
									bodycontents = bodycontents.Replace(StringResources.GetString2(4928), "");
									bodycontents = bodycontents.Replace(StringResources.GetString2(4938), "");
								}
							}
							if (item.Name == StringResources.GetString2(3350))
							{
								tpsenderid = item.Text;
							}
							if (item.Name == StringResources.GetString2(4946))
							{
								attstrname = item.Text;
								join = attstrname;
							}
							if (item.Name == StringResources.GetString2(4976))
							{
								head = item.Text;
							}
							if (item.Name == StringResources.GetString2(5002))
							{
								pocopath = item.Text;
							}
							if (item.Name == StringResources.GetString2(5032))
							{
								emsgid = item.Text;
							}
						}
						List<AttachmentList> myList2 = new List<AttachmentList>();
						if (document.HasEmbedded)
						{
							object[] array = (object[])document.Items;
							foreach (NotesItem notesItem in array)
							{
								if (notesItem.Name.Equals(StringResources.GetString2(5058)))
								{
									object[] values = (object[])notesItem.Values;
									string text = values[0].ToString();
									mailsendtodisplay = mailsendtodisplay + text + StringResources.GetString2(5072);
									string strFileName = text;
									string text2 = TempDirectory + i;
									Directory.CreateDirectory(text2);
									string strFileFullNamePath = text2 + StringResources.GetString2(5078) + Path.GetFileName(text);
									AttachmentList attachmentList = new AttachmentList();
									attachmentList.fileName = strFileName;
									attachmentList.filepath = strFileFullNamePath;
									myList2.Add(attachmentList);
									NotesEmbeddedObject attachment = document.GetAttachment(text);
									attachment.ExtractFile(strFileFullNamePath);
								}
							}
						}
						displaynumstr++;
						ListViewItem lvi = new ListViewItem(displaynumstr.ToString());
						lvi.SubItems.Add(StringResources.GetString2(3440));
						lvi.SubItems.Add(bodycontents);
						lvi.SubItems.Add(tpsenderid);
						lvi.SubItems.Add(attstrname);
						lvi.SubItems.Add(mailsendtodisplay);
						ItemList.Invoke((MethodInvoker)delegate
						{
							ItemList.Items.Add(lvi);
						});
						ItemList.Invoke((MethodInvoker)delegate
						{
							RefreshItemList();
						});
						currentRecord = new Models.MailRecord();
						currentRecord.Number = displaynumstr;
						currentRecord.Content = bodycontents;
						currentRecord.Subject = tpsenderid;
						currentRecord.Category = category;
						currentRecord.SendTo = attstrname;
						currentRecord.Recipients = join;
						currentRecord.Header = head;
						currentRecord.AttachmentNames = mailsendtodisplay;
						if (myList2.Count > 0)
						{
							currentRecord.Attachments.Add(myList2);
						}
						currentRecord.Location = pocopath;
						currentRecord.MessageId = emsgid;
						ListedRecords.Add(currentRecord);
						statusBar.Invoke((MethodInvoker)delegate { progressBar.Value = i; });
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ImportViewItems(string db)
		{
			try
			{
				if (ListedRecords.Count() > 0)
				{
					ListedRecords.RemoveFirst();
				}
				ItemList.Invoke((MethodInvoker)delegate { SetupColumns(StringResources.GetString2(3410)); });
				if (database != null)
				{
					NotesView view = database.GetView(db);
					view.EntryCount.ToString();
					NotesViewEntryCollection allEntries = view.AllEntries;
					allEntries.Count.ToString();
					string subjectstr = "";
					string tpsenderid = "";
					string mpFromnamestr = "";
					string category = "";
					string locationstr = "";
					string emsgid = "";
					string mqMsgId = "";
					string attstrname = "";
					string join = "";
					string pocopath = "";
					int displaynumstr = 0;
					if (allEntries.Count > 100)
					{
						statusBar.Invoke((MethodInvoker)delegate { progressBar.Maximum = allEntries.Count; });
					}
					for (int i = 1; i <= allEntries.Count && WorkThread == System.Threading.Thread.CurrentThread; i++)
					{
						attstrname = "";
						NotesViewEntry nthEntry = allEntries.GetNthEntry(i);
						NotesDocument document = nthEntry.Document;
						mqMsgId = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(5084)));
						if (mqMsgId.StartsWith(StringResources.GetString2(4928)))
						{
							mqMsgId = mqMsgId.Replace(StringResources.GetString2(4928), "");
							mqMsgId = mqMsgId.Replace(StringResources.GetString2(4938), "");
						}
						mpFromnamestr = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(3420)));
						subjectstr = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(3350)));
						join = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(4946)));
						tpsenderid = join;
						pocopath = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(5096)));
						locationstr = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(5002)));
						emsgid = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(5032)));
						List<AttachmentList> myList2 = new List<AttachmentList>();
						if (document.HasEmbedded)
						{
							object[] array = (object[])document.Items;
							foreach (NotesItem notesItem in array)
							{
								if (notesItem.Name.Equals(StringResources.GetString2(5058)))
								{
									object[] values = (object[])notesItem.Values;
									string text = values[0].ToString();
									attstrname = attstrname + text + StringResources.GetString2(5072);
									string strFileName = text;
									string text2 = TempDirectory + i;
									Directory.CreateDirectory(text2);
									string strFileFullNamePath = text2 + StringResources.GetString2(5078) + Path.GetFileName(text);
									AttachmentList attachmentList = new AttachmentList();
									attachmentList.fileName = strFileName;
									attachmentList.filepath = strFileFullNamePath;
									myList2.Add(attachmentList);
									NotesEmbeddedObject attachment = document.GetAttachment(text);
									attachment.ExtractFile(strFileFullNamePath);
								}
							}
						}
						displaynumstr++;
						ListViewItem lvi = new ListViewItem(displaynumstr.ToString());
						lvi.SubItems.Add(StringResources.GetString2(3410));
						lvi.SubItems.Add(mqMsgId);
						lvi.SubItems.Add(mpFromnamestr);
						lvi.SubItems.Add(subjectstr);
						lvi.SubItems.Add(tpsenderid);
						lvi.SubItems.Add(attstrname);
						ItemList.Invoke((MethodInvoker)delegate
						{
							ItemList.Items.Add(lvi);
						});
						ItemList.Invoke((MethodInvoker)delegate
						{
							RefreshItemListView();
						});
						currentRecord = new Models.MailRecord();
						currentRecord.Number = displaynumstr;
						currentRecord.Content = mqMsgId;
						currentRecord.FromName = mpFromnamestr;
						currentRecord.Subject = subjectstr;
						currentRecord.Category = category;
						currentRecord.SendTo = tpsenderid;
						currentRecord.Recipients = join;
						currentRecord.Header = pocopath;
						currentRecord.AttachmentNames = attstrname;
						if (myList2.Count > 0)
						{
							currentRecord.Attachments.Add(myList2);
						}
						currentRecord.Location = locationstr;
						currentRecord.MessageId = emsgid;
						ListedRecords.Add(currentRecord);
						statusBar.Invoke((MethodInvoker)delegate { progressBar.Value = i; });
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString());
			}
		}
	}
}
