/*
 * Fills the item list and a record store from the selected folder of an open Notes database.
 * LoadSelectedFolder chooses a loader by matching SelectedFolderName against resource strings.
 * Each loader walks the view's entries in order, reads fields from each document, extracts
 * embedded attachments into numbered temp folders, adds a ListView row and appends a MailRecord to
 * ListedRecords. Control updates are marshalled to the UI thread through Invoke. Each loop stops
 * as soon as WorkThread no longer equals the running thread.
 */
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
		/// <summary>
		/// Disables the tree first, so no other folder can be picked while a load runs. On success
		/// it resets the status text and progress bar and calls ReenableTree. If an exception
		/// escapes, EnableTreeControl runs through Invoke and the message is shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadSelectedFolder()
		{
			try
			{
				statusBar.Invoke((MethodInvoker)delegate { folderTree.Enabled = false; StatusLabel.Text = StringResources.GetString2(3656); });
				try
				{
					// Exceptions while draining the old store are swallowed, because the store is
					// replaced by a new ResultStore right after in every case.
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
				// The first matching branch wins, so a name containing both the 4852 and 4870
				// strings loads as contacts. Calendar entries also match on exact equality with
				// 4430. Any name that matches nothing is loaded as mail.
				if (SelectedFolderName.IndexOf(StringResources.GetString2(4852)) != -1)
				{
					LoadContacts(SelectedFolderName);
				}
				else if (SelectedFolderName.IndexOf(StringResources.GetString2(4870)) != -1)
				{
					LoadCalendarEntries(SelectedFolderName);
				}
				else if (SelectedFolderName == StringResources.GetString2(4430))
				{
					LoadCalendarEntries(SelectedFolderName);
				}
				else if (SelectedFolderName.IndexOf(StringResources.GetString2(4890)) != -1)
				{
					LoadToDoEntries(SelectedFolderName);
				}
				else if (SelectedFolderName.IndexOf(StringResources.GetString2(4750)) != -1)
				{
					LoadToDoEntries(SelectedFolderName);
				}
				else
				{
					LoadMails(SelectedFolderName);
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

		/// <summary>
		/// Reads each to-do document by scanning its Items array for named fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadToDoEntries(string viewName)
		{
			try
			{
				// Removes at most one leading record from the store that LoadSelectedFolder has
				// just replaced.
				if (ListedRecords.Count() > 0)
				{
					ListedRecords.RemoveFirst();
				}
				// The same 3440 resource chooses the column layout and fills each row's type cell.
				ItemList.Invoke((MethodInvoker)delegate { SetupColumns(StringResources.GetString2(3440)); });
				if (database != null)
				{
					NotesView view = database.GetView(viewName);
					NotesViewEntryCollection allEntries = view.AllEntries;
					string subject = "";
					string category = "";
					string from = "";
					string attachmentNames = "";
					string messageId = "";
					string startDate = "";
					string dueDate = "";
					string location = "";
					int number = 0;
					// Maximum is only raised for views with more than 100 entries; smaller views
					// keep the bar's existing Maximum. With 250 entries, Maximum becomes 250 and
					// Value follows i from 1 to 250.
					if (allEntries.Count > 100)
					{
						statusBar.Invoke((MethodInvoker)delegate { progressBar.Maximum = allEntries.Count; });
					}
					// Notes collections are 1-based, so i runs from 1 to Count inclusive.
					// Assigning a different WorkThread from elsewhere ends the loop, and entries
					// already added stay listed.
					for (int i = 1; i <= allEntries.Count && WorkThread == System.Threading.Thread.CurrentThread; i++)
					{
						attachmentNames = "";
						// Cleared per entry so a document lacking a field does not inherit the
						// previous document's value.
						from = subject = startDate = dueDate = location = messageId = "";
						NotesViewEntry nthEntry = allEntries.GetNthEntry(i);
						NotesDocument document = nthEntry.Document;
						object items = document.Items;
						// If a field name occurs more than once, the last occurrence wins.
						foreach (NotesItem item in (Array)items)
						{
							if (item.Name == StringResources.GetString2(3330))
							{
								from = item.Text;
								if (from.StartsWith(StringResources.GetString2(4928)))
								{
									from = from.Replace(StringResources.GetString2(4928), "");
									from = from.Replace(StringResources.GetString2(4938), "");
								}
							}
							if (item.Name == StringResources.GetString2(3350))
							{
								subject = item.Text;
							}
							if (item.Name == StringResources.GetString2(4946))
							{
								startDate = item.Text;
							}
							if (item.Name == StringResources.GetString2(4976))
							{
								dueDate = item.Text;
							}
							if (item.Name == StringResources.GetString2(5002))
							{
								location = item.Text;
							}
							if (item.Name == StringResources.GetString2(5032))
							{
								messageId = item.Text;
							}
						}
						List<AttachmentList> attachments = new List<AttachmentList>();
						if (document.HasEmbedded)
						{
							// Items is walked a second time. Only items with the attachment name
							// count, and only the first value of each is used as the file name.
							object[] array = (object[])document.Items;
							foreach (NotesItem notesItem in array)
							{
								if (notesItem.Name.Equals(StringResources.GetString2(5058)))
								{
									object[] values = (object[])notesItem.Values;
									string text = values[0].ToString();
									// Every name is followed by the separator, so two attachments
									// a and b give "a", separator, "b", separator.
									attachmentNames = attachmentNames + text + StringResources.GetString2(5072);
									string fileName = text;
									// The folder is keyed by entry index, for example
									// TempDirectory plus "7" for entry 7, so equal file names in
									// different entries do not collide. Within one entry, equal
									// names map to the same path.
									string folder = TempDirectory + i;
									Directory.CreateDirectory(folder);
									string filePath = folder + StringResources.GetString2(5078) + Path.GetFileName(text);
									AttachmentList attachmentList = new AttachmentList();
									attachmentList.fileName = fileName;
									attachmentList.filepath = filePath;
									attachments.Add(attachmentList);
									NotesEmbeddedObject attachment = document.GetAttachment(text);
									attachment.ExtractFile(filePath);
								}
							}
						}
						// One row is added per entry, so number ends equal to i.
						number++;
						ListViewItem lvi = new ListViewItem(number.ToString());
						lvi.SubItems.Add(StringResources.GetString2(3440));
						lvi.SubItems.Add(from);
						lvi.SubItems.Add(subject);
						lvi.SubItems.Add(startDate);
						lvi.SubItems.Add(attachmentNames);
						ItemList.Invoke((MethodInvoker)delegate
						{
							ItemList.Items.Add(lvi);
						});
						ItemList.Invoke((MethodInvoker)delegate
						{
							RefreshItemList();
						});
						// From goes into Content. The start date fills both SendTo and Recipients,
						// and the due date goes into Header.
						currentRecord = new Models.MailRecord();
						currentRecord.Number = number;
						currentRecord.Content = from;
						currentRecord.Subject = subject;
						currentRecord.Category = category;
						currentRecord.SendTo = startDate;
						currentRecord.Recipients = startDate;
						currentRecord.Header = dueDate;
						currentRecord.AttachmentNames = attachmentNames;
						// The extracted list is added as a single element, and only when it is
						// non-empty.
						if (attachments.Count > 0)
						{
							currentRecord.Attachments.Add(attachments);
						}
						currentRecord.Location = location;
						currentRecord.MessageId = messageId;
						ListedRecords.Add(currentRecord);
						// Runs after the record is stored, so the bar reflects completed entries.
						statusBar.Invoke((MethodInvoker)delegate { progressBar.Value = i; });
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString());
			}
		}

		/// <summary>
		/// Follows the to-do loader's flow but reads each field directly with GetItemValue and
		/// ConvertToDisplayString. It also adds a chair column and maps the end date instead of a
		/// due date.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadCalendarEntries(string viewName)
		{
			try
			{
				if (ListedRecords.Count() > 0)
				{
					ListedRecords.RemoveFirst();
				}
				// The 3410 resource chooses the calendar column layout and also serves as each
				// row's type cell.
				ItemList.Invoke((MethodInvoker)delegate { SetupColumns(StringResources.GetString2(3410)); });
				if (database != null)
				{
					NotesView view = database.GetView(viewName);
					NotesViewEntryCollection allEntries = view.AllEntries;
					string subject = "";
					string chair = "";
					string category = "";
					string location = "";
					string messageId = "";
					string from = "";
					string attachmentNames = "";
					string startDate = "";
					string endDate = "";
					int number = 0;
					if (allEntries.Count > 100)
					{
						statusBar.Invoke((MethodInvoker)delegate { progressBar.Maximum = allEntries.Count; });
					}
					// Same 1-based walk and WorkThread stop condition as the to-do loop.
					for (int i = 1; i <= allEntries.Count && WorkThread == System.Threading.Thread.CurrentThread; i++)
					{
						// Only attachmentNames needs a manual reset here, because every other
						// field is reassigned from the document on each pass.
						attachmentNames = "";
						NotesViewEntry nthEntry = allEntries.GetNthEntry(i);
						NotesDocument document = nthEntry.Document;
						from = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(5084)));
						// The prefix check and stripping match the to-do loader, applied to the
						// value read for 5084.
						if (from.StartsWith(StringResources.GetString2(4928)))
						{
							from = from.Replace(StringResources.GetString2(4928), "");
							from = from.Replace(StringResources.GetString2(4938), "");
						}
						chair = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(3420)));
						subject = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(3350)));
						startDate = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(4946)));
						endDate = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(5096)));
						location = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(5002)));
						messageId = ConvertToDisplayString(document.GetItemValue(StringResources.GetString2(5032)));
						List<AttachmentList> attachments = new List<AttachmentList>();
						if (document.HasEmbedded)
						{
							object[] array = (object[])document.Items;
							foreach (NotesItem notesItem in array)
							{
								if (notesItem.Name.Equals(StringResources.GetString2(5058)))
								{
									object[] values = (object[])notesItem.Values;
									string text = values[0].ToString();
									attachmentNames = attachmentNames + text + StringResources.GetString2(5072);
									string fileName = text;
									// Same per-entry folder scheme as the to-do loader, so entry i
									// writes beneath TempDirectory plus i.
									string folder = TempDirectory + i;
									Directory.CreateDirectory(folder);
									string filePath = folder + StringResources.GetString2(5078) + Path.GetFileName(text);
									AttachmentList attachmentList = new AttachmentList();
									attachmentList.fileName = fileName;
									attachmentList.filepath = filePath;
									attachments.Add(attachmentList);
									NotesEmbeddedObject attachment = document.GetAttachment(text);
									attachment.ExtractFile(filePath);
								}
							}
						}
						number++;
						ListViewItem lvi = new ListViewItem(number.ToString());
						lvi.SubItems.Add(StringResources.GetString2(3410));
						lvi.SubItems.Add(from);
						lvi.SubItems.Add(chair);
						lvi.SubItems.Add(subject);
						lvi.SubItems.Add(startDate);
						lvi.SubItems.Add(attachmentNames);
						ItemList.Invoke((MethodInvoker)delegate
						{
							ItemList.Items.Add(lvi);
						});
						// Calendar rows refresh through RefreshItemListView, while to-do rows use
						// RefreshItemList.
						ItemList.Invoke((MethodInvoker)delegate
						{
							RefreshItemListView();
						});
						// Chair goes into FromName and the end date into Header. The start date
						// again fills both SendTo and Recipients.
						currentRecord = new Models.MailRecord();
						currentRecord.Number = number;
						currentRecord.Content = from;
						currentRecord.FromName = chair;
						currentRecord.Subject = subject;
						currentRecord.Category = category;
						currentRecord.SendTo = startDate;
						currentRecord.Recipients = startDate;
						currentRecord.Header = endDate;
						currentRecord.AttachmentNames = attachmentNames;
						if (attachments.Count > 0)
						{
							currentRecord.Attachments.Add(attachments);
						}
						currentRecord.Location = location;
						currentRecord.MessageId = messageId;
						ListedRecords.Add(currentRecord);
						// Progress tracks the 1-based entry index, reaching Count on the last
						// entry.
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
