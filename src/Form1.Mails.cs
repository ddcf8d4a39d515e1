/*
 * Loads every entry of a named Notes view, pulls body text, address, subject, date and attachment
 * data out of each document, and fills both ItemList and ListedRecords with one MailRecord per
 * entry. LoadMails drives the run. It clears ListedRecords and walks entries by 1-based position.
 * It takes body text from the body item's MIME tree, sending parts through Base64Decode when their
 * encoding matches. Other item values are read through ConvertToDisplayString, and attached files
 * are extracted into a per-row folder checked by IsInsideFolder. Controls are touched only through
 * Invoke, and the loop stops once WorkThread no longer refers to the running thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Domino;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Reflection;

namespace NSFtoMBOX
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Builds the list for viewName row by row. Each entry is read twice: first for its body,
        /// then for its other fields. Each step has its own try, so a failure in the first still
        /// lets the second fill the row. Every entry that the loop reaches produces exactly one
        /// list row and one MailRecord, even when all its fields come out empty.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void LoadMails(string viewName)
        {

            NotesView view;
            List<AttachmentList> attachments;
            NotesViewEntryCollection entries;
            int row;
            string htmlBody;
            string part;
            string plainText;
            string textBody;
            NotesViewEntry entry;
            NotesDocument document;
            NotesItem bodyItem;
            string html;
            NotesMIMEEntity mime, child, next;
            NotesViewEntry mailEntry;
            string sender, recipients, copyTo, blindCopyTo, subject, attachmentFlag, attachmentNames, date;
            NotesDocument mailDocument;
            string revisions;
            string[] revisionDates;
            object[] items, values;
            string fileName, folder, filePath;
            AttachmentList attachment;

            // An exception that escapes the per-row handlers, such as from GetView or an Invoke
            // call, ends the whole load and is shown in a message box. Rows already added stay in
            // ItemList and ListedRecords.
            try {
                // Cleared first so that loading another view replaces the records rather than
                // appending to the previous view's set.
                if (ListedRecords.Count() > 0)
                {
                    ListedRecords.Clear();
                }


                ItemList.Invoke((MethodInvoker)delegate { SetupColumns(StringTable.Strings.GetString2(3306)); });
                // With no open database the columns are still reset above, but no rows are added.
                if (database != null)
                {

                    view = database.GetView(viewName);
                    attachments = new List<AttachmentList>();
                    entries = view.AllEntries;
                    // The progress maximum is changed only for views with more than 100 entries.
                    // Smaller views keep whatever maximum the bar already had.
                    if (entries.Count > 100)
                    {
                        statusBar.Invoke((MethodInvoker)delegate { progressBar.Maximum = entries.Count; });
                    }

                    // Positions run from 1 to Count inclusive. Setting WorkThread to any other
                    // thread makes the condition false before the next row, which ends the load
                    // early.
                    for (row = 1; row <= entries.Count && WorkThread == System.Threading.Thread.CurrentThread; row++)
                    {

                        ListViewItem listItem;
                        // Reset for every row so that a failed body parse leaves empty text rather
                        // than the previous mail's body.
                        htmlBody = "";
                        part = "";
                        plainText = "";
                        textBody = "";
                        try
                        {
                            entry = entries.GetNthEntry(row);
                            if (entry != null)
                            {
                                document = entry.Document;
                                bodyItem = document.GetFirstItem(StringTable.Strings.GetString2(5122));
                                html = "";
                                if (bodyItem != null)
                                {
                                    mime = bodyItem.GetMIMEEntity();
                                    if (mime != null)
                                    {
                                        // A top-level content type equal to entry 6464 is treated
                                        // as a tree of parts. Any other type is read as one part
                                        // in the else branch.
                                        if (mime.ContentType.ToString() == StringTable.Strings.GetString2(6464))
                                        {
                                            // Depth-first walk. For children A (holding A1) and B,
                                            // the visit order is A, A1, then B, found as A1's
                                            // parent's next sibling.
                                            for (child = mime.GetFirstChildEntity(); child != null; child = next)
                                            {
                                                // Parts whose encoding matches entry 6486 go through
                                                // Base64Decode first. Other parts are used as
                                                // returned by ContentAsText.
                                                if (child.Encoding.ToString() == StringTable.Strings.GetString2(6486))
                                                {
                                                    if (child.ContentSubType.ToString() == StringTable.Strings.GetString2(6510))
                                                    {
                                                        part = child.ContentAsText;
                                                        part = Base64Decode(part);
                                                        // Replaces every occurrence of entry 6522 with entry
                                                        // 6532. Then it removes entry 6532 only where it is
                                                        // directly followed by a newline. Swapping these two
                                                        // lines would skip occurrences produced by the first
                                                        // replace.
                                                        part = part.Replace(StringTable.Strings.GetString2(6522), StringTable.Strings.GetString2(6532));
                                                        part = part.Replace(StringTable.Strings.GetString2(6532) + Environment.NewLine, "");

                                                        html += part;
                                                    }
                                                    else if (child.ContentSubType.ToString() == StringTable.Strings.GetString2(6538))
                                                    {
                                                        part = child.ContentAsText;
                                                        plainText += Base64Decode(part);
                                                    }
                                                }
                                                else if (child.ContentSubType.ToString() == StringTable.Strings.GetString2(6510))
                                                {
                                                    part = child.ContentAsText;
                                                    part = part.Replace(StringTable.Strings.GetString2(6522), StringTable.Strings.GetString2(6532));
                                                    part = part.Replace(StringTable.Strings.GetString2(6532) + Environment.NewLine, "");
                                                    html += part;
                                                }
                                                else if (child.ContentSubType.ToString() == StringTable.Strings.GetString2(6538))
                                                {
                                                    plainText += child.ContentAsText;
                                                }

                                                // Climbs only one level. If a part has no child, no
                                                // next sibling, and its parent has no next sibling,
                                                // next becomes null and the walk ends.
                                                next = child.GetFirstChildEntity();
                                                if (next == null)
                                                {
                                                    next = child.GetNextSibling();
                                                    if (next == null)
                                                    {
                                                        next = child.GetParentEntity();
                                                        if (next != null)
                                                        {
                                                            next = next.GetNextSibling();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (mime.Encoding.ToString() == StringTable.Strings.GetString2(6486))
                                            {
                                                try
                                                {
                                                    if (mime.ContentSubType.ToString() == StringTable.Strings.GetString2(6510))
                                                    {
                                                        part = mime.ContentAsText;
                                                        part = Base64Decode(part);
                                                        part = part.Replace(StringTable.Strings.GetString2(6522), StringTable.Strings.GetString2(6532));
                                                        // Unlike the multi-part path, this removes entry
                                                        // 6552 as a whole string rather than entry 6532
                                                        // followed by Environment.NewLine.
                                                        part = part.Replace(StringTable.Strings.GetString2(6552), "");
                                                        html += part;
                                                    }
                                                    else if (mime.ContentSubType.ToString() == StringTable.Strings.GetString2(6538))
                                                    {
                                                        part = mime.ContentAsText;
                                                        plainText += Base64Decode(part);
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
                                                    if (mime.ContentSubType.ToString() == StringTable.Strings.GetString2(6510))
                                                    {
                                                        // Plain assignment rather than append. html is still
                                                        // empty at this point, so the result is the same.
                                                        html = mime.ContentAsText;
                                                    }
                                                    else if (mime.ContentSubType.ToString() == StringTable.Strings.GetString2(6538))
                                                    {
                                                        plainText += mime.ContentAsText;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }

                                            // Only the single-part path has this fallback. A
                                            // multi-part body whose parts match neither subtype
                                            // leaves both strings empty.
                                            if (html == "" && plainText == "")
                                            {
                                                html = bodyItem.Text;
                                            }
                                        }
                                    }
                                    // A body item with no MIME entity skips both branches, so both
                                    // fields are set to empty strings here.
                                    htmlBody = html;
                                    textBody = plainText;
                                }
                            }
                            entry = null;
                        }
                        catch (Exception) { }
                        // The entry is fetched again by the same position. Field extraction
                        // therefore runs even when the body parse above threw.
                        mailEntry = entries.GetNthEntry(row);
                        sender = "";
                        recipients = "";
                        copyTo = "";
                        blindCopyTo = "";
                        subject = "";
                        date = "";
                        attachmentFlag = "";
                        attachmentNames = "";
                        if (mailEntry != null)
                        {

                            try
                            {
                                mailDocument = mailEntry.Document;
                                if (textBody == "")
                                {
                                    textBody = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(5122)));
                                }

                                subject = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(6560)));
                                recipients = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(6578)));
                                copyTo = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(6594)));
                                blindCopyTo = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(6610)));

                                sender = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(5084)));
                                // Only a sender starting with entry 4928 is trimmed. Then every
                                // occurrence of entries 4928 and 4938 is removed, not just the
                                // leading one.
                                if (sender.StartsWith(StringTable.Strings.GetString2(4928)))
                                {
                                    sender = sender.Replace(StringTable.Strings.GetString2(4928), "");
                                    sender = sender.Replace(StringTable.Strings.GetString2(4938), "");
                                }
                                // An empty sender, including one that the trim above reduced to
                                // nothing, falls back to item 5650.
                                if (sender == "")
                                {
                                    sender = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(5650)));
                                }
                                date = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(6414)));
                                if (date == "")
                                {
                                    date = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(6636)));
                                }
                                // The date comes from item 6414, then item 6636, then the
                                // revisions item 6662. Split always yields at least one element,
                                // so the date becomes the text before the first ';', or the whole
                                // value when there is no ';'.
                                if (date == "")
                                {
                                    revisions = ConvertToDisplayString(mailDocument.GetItemValue(StringTable.Strings.GetString2(6662)));
                                    revisionDates = revisions.Split(';');
                                    if (revisionDates.Count() > 0)
                                    {
                                        date = revisionDates[0];
                                    }
                                }

                                // The flag starts as entry 6686 and switches to entry 6700
                                // whenever HasEmbedded is true. This holds even if no item named
                                // entry 5058 is found below.
                                attachmentFlag = StringTable.Strings.GetString2(6686);
                                attachmentNames = "";
                                attachments = new List<AttachmentList>();
                                if (mailDocument.HasEmbedded)
                                {
                                    attachmentFlag = StringTable.Strings.GetString2(6700);
                                    items = (object[])mailDocument.Items;
                                    // Each item named entry 5058 yields one attachment. Its first
                                    // value is used both as the display name and as the name
                                    // passed to GetAttachment.
                                    foreach (NotesItem attachmentItem in items)
                                    {
                                        if (attachmentItem.Name.Equals(StringTable.Strings.GetString2(5058)))
                                        {
                                            values = (object[])attachmentItem.Values;
                                            attachmentNames += values[0].ToString() + StringTable.Strings.GetString2(5072);
                                            fileName = values[0].ToString();
                                            // One folder per row number keeps same-named files
                                            // from different mails apart. For example, row 7
                                            // extracts into TempDirectory followed by "7".
                                            folder = TempDirectory + row.ToString();
                                            Directory.CreateDirectory(folder);
                                            // Path.GetFileName keeps only the last segment of the
                                            // stored name before it is joined to the row folder.
                                            filePath = folder + StringTable.Strings.GetString2(5078) + Path.GetFileName(fileName);
                                            if (!IsInsideFolder(folder, filePath))
                                            {
                                                continue;
                                            }
                                            attachment = new AttachmentList();
                                            attachment.fileName = fileName;
                                            attachment.filepath = filePath;
                                            attachments.Add(attachment);
                                            // Extraction runs after the entry is added. If
                                            // ExtractFile throws, the catch below ends attachment
                                            // handling for this mail, but the entry stays in the
                                            // list.
                                            mailDocument.GetAttachment(values[0].ToString()).ExtractFile(filePath);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                        }

                        mailEntry = null;


                        listItem = new ListViewItem(row.ToString());


                        listItem.SubItems.Add(StringTable.Strings.GetString2(3306));
                        listItem.SubItems.Add(sender);
                        listItem.SubItems.Add(recipients);
                        listItem.SubItems.Add(subject);
                        listItem.SubItems.Add(date);
                        listItem.SubItems.Add(attachmentFlag);
                        // Invoke blocks until the UI thread has added the item, so the repaint
                        // that follows sees it.
                        ItemList.Invoke((MethodInvoker)delegate
                        {
                            ItemList.Items.Add(listItem);
                        });
                        ItemList.Invoke(new MethodInvoker(RepaintItemList));
                        currentRecord = new Models.MailRecord();
                        currentRecord.Number = row;
                        currentRecord.FromName = sender;
                        currentRecord.Recipients = recipients;
                        currentRecord.CopyTo = copyTo;
                        currentRecord.BlindCopyTo = blindCopyTo;
                        currentRecord.Subject = subject;
                        currentRecord.HtmlBody = htmlBody;
                        currentRecord.Content = textBody;
                        // MessageId receives the date string found above.
                        currentRecord.MessageId = date;
                        currentRecord.AttachmentNames = attachmentNames;
                        // The whole per-mail list is added to Attachments as a single element, and
                        // only when it is non-empty.
                        if (attachments.Count > 0)
                        {
                            currentRecord.Attachments.Add(attachments);
                        }
                        ListedRecords.Add(currentRecord);
                        // Invoke is synchronous, so the delegate reads row before the loop
                        // increments it.
                        statusBar.Invoke((MethodInvoker)delegate { progressBar.Value = row; });
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }


        /// <summary>
        /// Normalizes folder with GetFullPath and trims any trailing separators. Then it appends
        /// exactly one separator and checks that the full path of path starts with that prefix,
        /// ignoring case. For folder C:\tmp\5, C:\tmp\5\a.txt passes. C:\tmp\50\a.txt fails because
        /// the prefix is C:\tmp\5\, and so does a name containing ..\ that resolves outside the
        /// folder.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Decodes the base64 input and reads the bytes as UTF-8. Invalid base64 throws
        /// FormatException, which callers in LoadMails catch.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public String Base64Decode(String base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }



        /// <summary>
        /// Walks the same depth-first order as LoadMails and returns one string. Every part with
        /// subtype entry 6538 is appended, each followed by entry 6712. A part with subtype entry
        /// 6510 is appended only while nothing has been collected yet. With parts ordered 6510 then
        /// 6538, both are kept. With 6538 then 6510, only the 6538 part is kept.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string GetMultipartMime(NotesMIMEEntity mime)
        {
            string MailBody = "";
            NotesMIMEEntity child;
            NotesMIMEEntity next;
            for (child = mime.GetFirstChildEntity(); child != null; child = next)
            {
                if (child.ContentSubType == StringTable.Strings.GetString2(6538))
                {
                    MailBody = MailBody + child.ContentAsText + StringTable.Strings.GetString2(6712);
                }

                if (MailBody == "" && child.ContentSubType == StringTable.Strings.GetString2(6510))
                {
                    MailBody = MailBody + child.ContentAsText + StringTable.Strings.GetString2(6712);
                }

                // Like LoadMails, the walk climbs only one parent level before stopping.
                next = child.GetFirstChildEntity();
                if (next == null)
                {
                    next = child.GetNextSibling();
                    if (next == null)
                    {
                        next = child.GetParentEntity();
                        if (next != null)
                        {
                            next = next.GetNextSibling();
                        }
                    }
                }
            }
            return MailBody;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string GetBoundary(string header)
        {
            string boundary = "";


            return boundary;
        }

        /// <summary>
        /// Returns entry 6718 for a null value. Otherwise it treats the value as an object array
        /// and returns the text of its first element. In LoadMails every call sits inside a try, so
        /// a failing cast or index there ends that row's field extraction with the fields read so
        /// far.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string ConvertToDisplayString(object value)
        {

            if (value == null)
            {
                return StringTable.Strings.GetString2(6718);
            }
            else
            {
                return ((object[])value)[0].ToString();
            }
        }
    }

}
