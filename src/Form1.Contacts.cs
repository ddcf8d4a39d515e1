/*
 * Loads one named view of the open Domino database into the on-screen item list and into
 * ListedRecords, one contact entry at a time. LoadContacts runs off the UI thread and marshals
 * each UI change through Invoke. It first clears earlier results and resets the columns, then
 * reads each view entry's document into 54 strings plus a list of attachment names. For each entry
 * it adds a seven-column row to the list view and stores a full Models.MailRecord, assigned
 * through the shared currentRecord field, in ListedRecords. The loop stops early as soon as
 * WorkThread no longer refers to the thread running it.
 */
namespace NSFtoMBOX
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using Domino;

    public partial class Form1 : Form
    {
        /// <summary>
        /// The attribute only stops the JIT from inlining this method into its callers; it has no
        /// effect on what the method does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadContacts(string viewName)
        {
            // This outer handler covers the setup steps and the view lookup. Any exception there,
            // or one that escapes the per-entry handler, is shown in a message box and ends the
            // whole load.
            try
            {
                // Earlier results are dropped so ListedRecords holds only the entries of this view
                // once the loop finishes.
                if (this.ListedRecords.Count() > 0)
                {
                    this.ListedRecords.Clear();
                }
                // Invoke runs the column setup on the list view's UI thread and waits for it, so
                // the columns exist before the first row is added.
                this.ItemList.Invoke((MethodInvoker)delegate { this.SetupColumns(StringTable.Strings.GetString2(3452)); });
                // With no open database the method ends here, leaving an empty list that already
                // has its columns set.
                if (this.database != null)
                {
                    // The view and its entry collection are fetched once, and every entry is then
                    // read by position from this one collection.
                    NotesView view = this.database.GetView(viewName);
                    NotesViewEntryCollection entries = view.AllEntries;
                    // The progress bar's Maximum is changed only for views with more than 100
                    // entries; smaller views keep whatever Maximum the bar already had.
                    if (entries.Count > 100)
                    {
                        this.statusBar.Invoke((MethodInvoker)delegate { this.progressBar.Maximum = entries.Count; });
                    }
                    // Entry positions start at 1, because GetNthEntry counts from 1, and run up to
                    // Count. The thread check is a cooperative stop: if WorkThread is set to
                    // another thread or to null, this loop ends after its current entry.
                    for (int i = 1; i <= entries.Count && this.WorkThread == System.Threading.Thread.CurrentThread; i++)
                    {
                        // field01 and field55 are declared outside the inner try so they are
                        // always in scope when the record is filled. field55 is never read from
                        // the document, so Field55 is always stored as an empty string.
                        string field01 = "";
                        string field55 = "";
                        try
                        {
                            // A new adder object is made for each entry, so the row handed to the
                            // UI thread belongs to this entry alone.
                            ListItemAdderThree itemAdder = new ListItemAdderThree();
                            itemAdder.owner = this;
                            NotesViewEntry entry = null;
                            entry = entries.GetNthEntry(i);
                            // Every field defaults to an empty string, so a missing entry or a
                            // failed read still produces a row and a record, just with blank
                            // values.
                            string field02 = "";
                            string field03 = "";
                            string field04 = "";
                            string field05 = "";
                            string field06 = "";
                            string field07 = "";
                            string field08 = "";
                            string field09 = "";
                            string field10 = "";
                            string field11 = "";
                            string field12 = "";
                            string field13 = "";
                            string field14 = "";
                            string field15 = "";
                            string field16 = "";
                            string field17 = "";
                            string field18 = "";
                            string field19 = "";
                            string field20 = "";
                            string field21 = "";
                            string field22 = "";
                            string field23 = "";
                            string field24 = "";
                            string field25 = "";
                            string field26 = "";
                            string field27 = "";
                            string field28 = "";
                            string field29 = "";
                            string field30 = "";
                            string field31 = "";
                            string field32 = "";
                            string field33 = "";
                            string field34 = "";
                            string field35 = "";
                            string field36 = "";
                            string field37 = "";
                            string field38 = "";
                            string field39 = "";
                            string field40 = "";
                            string field41 = "";
                            string field42 = "";
                            string field43 = "";
                            string field44 = "";
                            string field45 = "";
                            string field46 = "";
                            string field47 = "";
                            string field48 = "";
                            string field49 = "";
                            string field50 = "";
                            string field51 = "";
                            string field52 = "";
                            string field53 = "";
                            string field54 = "";
                            // Attachment names build up in this string, each one followed by a
                            // separator string.
                            string attachments = "";
                            if (entry != null)
                            {
                                // This catch is silent on purpose. If any read fails, the fields
                                // read before the failure keep their values, the rest stay empty,
                                // and the entry is still listed.
                                try
                                {
                                    // Each GetItemValue result goes through
                                    // ConvertToDisplayString, so every field is stored as text no
                                    // matter what kind of item value the document holds.
                                    NotesDocument document = entry.Document;
                                    field01 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5122)));
                                    field02 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5134)));
                                    field03 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5156)));
                                    field04 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5182)));
                                    field05 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5202)));
                                    field06 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(3420)));
                                    field07 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5226)));
                                    field08 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5244)));
                                    field09 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5266)));
                                    field10 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5284)));
                                    field11 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5300)));
                                    field12 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5320)));
                                    field13 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5358)));
                                    field14 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5402)));
                                    field15 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5436)));
                                    field16 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5466)));
                                    field17 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5492)));
                                    field18 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5532)));
                                    field19 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5550)));
                                    field20 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5572)));
                                    field21 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5602)));
                                    field22 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5612)));
                                    field23 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5630)));
                                    field24 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5650)));
                                    field25 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5662)));
                                    field26 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5688)));
                                    field27 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5708)));
                                    field28 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5742)));
                                    field29 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5766)));
                                    field30 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5790)));
                                    field31 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5814)));
                                    field32 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5836)));
                                    field33 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5862)));
                                    field34 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5896)));
                                    field35 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5920)));
                                    field36 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5944)));
                                    field37 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5978)));
                                    field38 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(5992)));
                                    field39 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6008)));
                                    field40 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6032)));
                                    field41 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6074)));
                                    field42 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6098)));
                                    field43 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6124)));
                                    field44 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6154)));
                                    field45 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6166)));
                                    field46 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6180)));
                                    field47 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6202)));
                                    field48 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6232)));
                                    field49 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6252)));
                                    field50 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6278)));
                                    field51 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6304)));
                                    field52 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6346)));
                                    field53 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6380)));
                                    field54 = this.ConvertToDisplayString(document.GetItemValue(StringTable.Strings.GetString2(6414)));
                                    attachments = "";
                                    // Items are scanned only when the document reports embedded
                                    // objects.
                                    if (document.HasEmbedded)
                                    {
                                        object[] items = (object[])document.Items;
                                        foreach (NotesItem item in items)
                                        {
                                            // Only items whose name matches this fixed string add
                                            // to the attachment list, and only through the first
                                            // element of their Values array.
                                            if (item.Name.Equals(StringTable.Strings.GetString2(5058)))
                                            {
                                                object[] values = (object[])item.Values;
                                                // For example, two matching items whose first values
                                                // are a and b give the text a, separator, b,
                                                // separator, so the list always ends with a
                                                // separator.
                                                attachments = attachments + values[0].ToString() + StringTable.Strings.GetString2(5072);
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            entry = null;
                            // The row's first column is the entry's position i as text, and the
                            // second column is a fixed string that is the same for every row.
                            itemAdder.listItem = new ListViewItem(i.ToString());
                            itemAdder.listItem.SubItems.Add(StringTable.Strings.GetString2(6444));
                            // The third column shows field26, or field46 when field26 is empty.
                            // For example, if field26 is empty and field46 holds "X", the column
                            // shows "X". The record itself still stores both values unchanged.
                            if (field26 == "")
                            {
                                itemAdder.listItem.SubItems.Add(field46);
                            }
                            else
                            {
                                itemAdder.listItem.SubItems.Add(field26);
                            }
                            // The remaining columns take field12, field03, field52 and field54, in
                            // that order, giving seven columns including the row text.
                            itemAdder.listItem.SubItems.Add(field12);
                            itemAdder.listItem.SubItems.Add(field03);
                            itemAdder.listItem.SubItems.Add(field52);
                            itemAdder.listItem.SubItems.Add(field54);
                            // Invoke is synchronous, so the row is added and the list redrawn
                            // before the next entry is read.
                            this.ItemList.Invoke(new MethodInvoker(itemAdder.AddItem));
                            this.ItemList.Invoke(new MethodInvoker(this.RedrawItemList));
                            // currentRecord is a Form1 field, not a local, so it points at the
                            // most recently loaded record once the loop ends. A new instance is
                            // created for each entry so that records already added to
                            // ListedRecords are not overwritten.
                            this.currentRecord = new Models.MailRecord();
                            // Number keeps the entry's position in the view, which matches the
                            // number shown in the row's first column.
                            this.currentRecord.Number = i;
                            this.currentRecord.Field02 = field02;
                            this.currentRecord.Field03 = field03;
                            this.currentRecord.Field04 = field04;
                            this.currentRecord.Field05 = field05;
                            this.currentRecord.Field06 = field06;
                            this.currentRecord.Field07 = field07;
                            this.currentRecord.Field08 = field08;
                            this.currentRecord.Field09 = field09;
                            this.currentRecord.Field10 = field10;
                            this.currentRecord.Field11 = field11;
                            this.currentRecord.Field12 = field12;
                            this.currentRecord.Field13 = field13;
                            this.currentRecord.Field14 = field14;
                            this.currentRecord.Field15 = field15;
                            this.currentRecord.Field16 = field16;
                            this.currentRecord.Field17 = field17;
                            this.currentRecord.Field18 = field18;
                            this.currentRecord.Field19 = field19;
                            this.currentRecord.Field20 = field20;
                            this.currentRecord.Field21 = field21;
                            this.currentRecord.Field22 = field22;
                            this.currentRecord.Field23 = field23;
                            this.currentRecord.Field24 = field24;
                            this.currentRecord.Field25 = field25;
                            this.currentRecord.Field26 = field26;
                            this.currentRecord.Field27 = field27;
                            this.currentRecord.Field28 = field28;
                            this.currentRecord.Field29 = field29;
                            this.currentRecord.Field30 = field30;
                            this.currentRecord.Field31 = field31;
                            this.currentRecord.Field32 = field32;
                            this.currentRecord.Field33 = field33;
                            this.currentRecord.Field34 = field34;
                            this.currentRecord.Field35 = field35;
                            this.currentRecord.Field36 = field36;
                            this.currentRecord.Field37 = field37;
                            this.currentRecord.Field38 = field38;
                            this.currentRecord.Field39 = field39;
                            this.currentRecord.Field40 = field40;
                            this.currentRecord.Field41 = field41;
                            this.currentRecord.Field42 = field42;
                            this.currentRecord.Field43 = field43;
                            this.currentRecord.Field44 = field44;
                            this.currentRecord.Field45 = field45;
                            this.currentRecord.Field46 = field46;
                            this.currentRecord.Field47 = field47;
                            this.currentRecord.Field48 = field48;
                            this.currentRecord.Field49 = field49;
                            this.currentRecord.Field50 = field50;
                            this.currentRecord.Field51 = field51;
                            this.currentRecord.Field52 = field52;
                            this.currentRecord.Field53 = field53;
                            this.currentRecord.Field01 = field01;
                            this.currentRecord.Field55 = field55;
                            this.currentRecord.Field54 = field54;
                            // AttachmentNames holds the same separator-joined text that was built
                            // from the document's items.
                            this.currentRecord.AttachmentNames = attachments;
                            // The record is added only after its row reaches the UI. If anything
                            // before this line throws, the row may already be shown while the
                            // record is left out of ListedRecords.
                            this.ListedRecords.Add(this.currentRecord);
                            // The delegate captures i, but because Invoke waits for it to finish,
                            // the bar receives this entry's position and not a later value.
                            this.statusBar.Invoke((MethodInvoker)delegate { this.progressBar.Value = i; });
                        }
                        catch (Exception ex)
                        {
                            // A failure outside the silent inner handler shows its message for
                            // this entry only. Because MessageBox.Show blocks, the loop waits here
                            // until the box is dismissed and then goes on with the next position.
                            MessageBox.Show(ex.Message.ToString());
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                // Reached when setup or the view lookup fails, for example if the view cannot be
                // opened. Rows and records added before the failure stay in place.
                MessageBox.Show(eX.Message.ToString());
            }
        }
    }
}
