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

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void ExportView(string viewName)
        {

            NotesView view;
            List<AttachmentList> attachments;
            NotesViewEntryCollection entries;
            int schleife;
            string htmlBody;
            string part;
            string plainText;
            string textBody;
            NotesViewEntry entry;
            NotesDocument document;
            NotesItem bodyItem;
            string html;
            NotesMIMEEntity mime, child, next;
            NotesViewEntry notneded;
            string sender, recipients, copyTo, blindCopyTo, subject, attachmentFlag, attachmentNames, messageId;
            NotesDocument notneededDoc;
            string MessageIDString;
            string[] MessageIDArray;
            object[] ErgebnisArray, values;
            string fileName, folder, filePath;
            AttachmentList attachment;

            try {
                if (ListedRecords.Count() > 0)
                {
                    ListedRecords.Clear();
                }


                ItemList.Invoke((MethodInvoker)delegate { SetupColumns(StringTable.Strings.GetString2(3306)); });
                if (database != null)
                {

                    view = database.GetView(viewName);
                    attachments = new List<AttachmentList>();
                    entries = view.AllEntries;
                    if (entries.Count > 100)
                    {
                        statusBar.Invoke((MethodInvoker)delegate { progressBar.Maximum = entries.Count; });
                    }

                    for (schleife = 1; schleife <= entries.Count && WorkThread == System.Threading.Thread.CurrentThread; schleife++)
                    {

                        ListViewItem listItem;
                        htmlBody = "";
                        part = "";
                        plainText = "";
                        textBody = "";
                        try
                        {
                            entry = entries.GetNthEntry(schleife);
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
                                        if (mime.ContentType.ToString() == StringTable.Strings.GetString2(6464))
                                        {
                                            for (child = mime.GetFirstChildEntity(); child != null; child = next)
                                            {
                                                if (child.Encoding.ToString() == StringTable.Strings.GetString2(6486))
                                                {
                                                    if (child.ContentSubType.ToString() == StringTable.Strings.GetString2(6510))
                                                    {
                                                        part = child.ContentAsText;
                                                        part = Base64Decode(part);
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

                                            if (html == "" && plainText == "")
                                            {
                                                html = bodyItem.Text;
                                            }
                                        }
                                    }
                                    htmlBody = html;
                                    textBody = plainText;
                                }
                            }
                            entry = null;
                        }
                        catch (Exception) { }
                        notneded = entries.GetNthEntry(schleife);
                        sender = "";
                        recipients = "";
                        copyTo = "";
                        blindCopyTo = "";
                        subject = "";
                        messageId = "";
                        attachmentFlag = "";
                        attachmentNames = "";
                        if (notneded != null)
                        {

                            try
                            {
                                notneededDoc = notneded.Document;
                                if (textBody == "")
                                {
                                    textBody = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(5122)));
                                }

                                subject = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(6560)));
                                recipients = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(6578)));
                                copyTo = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(6594)));
                                blindCopyTo = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(6610)));

                                sender = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(5084)));
                                if (sender.StartsWith(StringTable.Strings.GetString2(4928)))
                                {
                                    sender = sender.Replace(StringTable.Strings.GetString2(4928), "");
                                    sender = sender.Replace(StringTable.Strings.GetString2(4938), "");
                                }
                                if (sender == "")
                                {
                                    sender = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(5650)));
                                }
                                messageId = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(6414)));
                                if (messageId == "")
                                {
                                    messageId = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(6636)));
                                }
                                if (messageId == "")
                                {
                                    MessageIDString = ConvertToDisplayString(notneededDoc.GetItemValue(StringTable.Strings.GetString2(6662)));
                                    MessageIDArray = MessageIDString.Split(';');
                                    if (MessageIDArray.Count() > 0)
                                    {
                                        messageId = MessageIDArray[0];
                                    }
                                }

                                attachmentFlag = StringTable.Strings.GetString2(6686);
                                attachmentNames = "";
                                attachments = new List<AttachmentList>();
                                if (notneededDoc.HasEmbedded)
                                {
                                    attachmentFlag = StringTable.Strings.GetString2(6700);
                                    ErgebnisArray = (object[])notneededDoc.Items;
                                    foreach (NotesItem attachmentItem in ErgebnisArray)
                                    {
                                        if (attachmentItem.Name.Equals(StringTable.Strings.GetString2(5058)))
                                        {
                                            values = (object[])(object)attachmentItem.Values;
                                            attachmentNames += values[0].ToString() + StringTable.Strings.GetString2(5072);
                                            fileName = values[0].ToString();
                                            folder = TempDirectory + schleife.ToString();
                                            Directory.CreateDirectory(folder);
                                            filePath = folder + StringTable.Strings.GetString2(5078) + Path.GetFileName(fileName);
                                            if (!IsInsideFolder(folder, filePath))
                                            {
                                                continue;
                                            }
                                            attachment = new AttachmentList();
                                            attachment.fileName = fileName;
                                            attachment.filepath = filePath;
                                            attachments.Add(attachment);
                                            notneededDoc.GetAttachment(values[0].ToString()).ExtractFile(filePath);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                        }

                        notneded = null;


                        listItem = new ListViewItem(schleife.ToString());


                        listItem.SubItems.Add(StringTable.Strings.GetString2(3306));
                        listItem.SubItems.Add(sender);
                        listItem.SubItems.Add(recipients);
                        listItem.SubItems.Add(subject);
                        listItem.SubItems.Add(messageId);
                        listItem.SubItems.Add(attachmentFlag);
                        ItemList.Invoke((MethodInvoker)delegate
                        {
                            ItemList.Items.Add(listItem);
                        });
                        ItemList.Invoke(new MethodInvoker(RepaintItemList));
                        currentRecord = new Models.MailRecord();
                        currentRecord.Number = schleife;
                        currentRecord.FromName = sender;
                        currentRecord.Recipients = recipients;
                        currentRecord.CopyTo = copyTo;
                        currentRecord.BlindCopyTo = blindCopyTo;
                        currentRecord.Subject = subject;
                        currentRecord.HtmlBody = htmlBody;
                        currentRecord.Content = textBody;
                        currentRecord.MessageId = messageId;
                        currentRecord.AttachmentNames = attachmentNames;
                        if (attachments.Count > 0)
                        {
                            currentRecord.Attachments.Add(attachments);
                        }
                        ListedRecords.Add(currentRecord);
                        statusBar.Invoke((MethodInvoker)delegate { progressBar.Value = schleife; });
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }


        private static bool IsInsideFolder(string folder, string path)
        {
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public String Base64Decode(String base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }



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

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string ConvertToDisplayString(object value)
        {

            if (value == null)
            {
                return StringTable.Strings.GetString2(6718);
            }
            else
            {
                Type atype = value.GetType();
                return ((object[])value)[0].ToString();
            }
        }
    }

}
