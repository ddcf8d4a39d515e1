/*
 * Handles the window's menu and button commands plus small helpers for folderTree and ItemList.
 * Export counts checked leaf nodes and, if there are any, opens a SaveData window fed with the
 * database, temp path, tree and folder lists; the main form stays disabled until that window's
 * close handler re-enables it. Activation is judged by reading two values from a current-user
 * registry key and comparing one with an uppercase MD5 digest of the other, wrapped on both sides.
 * CleanMessageText passes a string through a fixed chain of literal and regex replacements and
 * returns the input unchanged if any step throws. StopWorkThread detaches the loader thread and
 * pumps messages until it ends.
 */
using System;
using System.Windows.Forms;
using System.Security.AccessControl;
using Microsoft.Win32;
using Domino;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Text;
using System.Security.Cryptography;

namespace NSFtoMBOX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every replacement works on the output of the one before, so the order of the steps is
        /// part of the result; moving a line can change what later patterns match. A null argument
        /// throws at the first Replace, which lands in the catch below and returns null.
        /// </summary>
        private string CleanMessageText(string o)
        {
            try
            {
                // string.Replace matches literally and by case, while the Regex.Replace calls
                // below read their first argument as a pattern; most of them also pass IgnoreCase.
                string text = o.Replace(StringTable.Strings.GetString2(11794), StringTable.Strings.GetString2(11800));
                text = text.Replace(StringTable.Strings.GetString2(6712), StringTable.Strings.GetString2(11800));
                text = text.Replace(StringTable.Strings.GetString2(11806), string.Empty);
                // This regex call passes no options, so unlike the ones after it, it matches
                // case-sensitively.
                text = Regex.Replace(text, StringTable.Strings.GetString2(11812), StringTable.Strings.GetString2(11800));
                text = Regex.Replace(text, StringTable.Strings.GetString2(11824), StringTable.Strings.GetString2(11862), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(11878), StringTable.Strings.GetString2(11928), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(11946), string.Empty, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(11988), StringTable.Strings.GetString2(12030), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12050), StringTable.Strings.GetString2(12104), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12126), string.Empty, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12176), StringTable.Strings.GetString2(12216), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12234), StringTable.Strings.GetString2(12286), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12306), string.Empty, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12352), StringTable.Strings.GetString2(11806), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12386), StringTable.Strings.GetString2(11794), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12414), StringTable.Strings.GetString2(11794), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12442), StringTable.Strings.GetString2(12478), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12486), StringTable.Strings.GetString2(12478), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12520), StringTable.Strings.GetString2(12478), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12552), string.Empty, RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(11800), StringTable.Strings.GetString2(11800), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12570), StringTable.Strings.GetString2(12586), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12596), StringTable.Strings.GetString2(12616), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12622), StringTable.Strings.GetString2(12642), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12648), StringTable.Strings.GetString2(12666), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12678), StringTable.Strings.GetString2(12696), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12702), StringTable.Strings.GetString2(12616), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12714), StringTable.Strings.GetString2(12642), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12726), StringTable.Strings.GetString2(12742), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12752), StringTable.Strings.GetString2(12766), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12776), string.Empty, RegexOptions.IgnoreCase);
                // The same literal searched at the top is searched again, now with a different
                // replacement, so it only hits occurrences still present or produced by the regex
                // steps since then.
                text = text.Replace(StringTable.Strings.GetString2(6712), StringTable.Strings.GetString2(11794));
                text = Regex.Replace(text, StringTable.Strings.GetString2(12800), StringTable.Strings.GetString2(12478), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12824), StringTable.Strings.GetString2(12848), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12856), StringTable.Strings.GetString2(12880), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12888), StringTable.Strings.GetString2(12912), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12920), StringTable.Strings.GetString2(12478), RegexOptions.IgnoreCase);
                text = Regex.Replace(text, StringTable.Strings.GetString2(12944), StringTable.Strings.GetString2(12912), RegexOptions.IgnoreCase);
                // valr and valr1 start as table entries and gain one appended piece per pass, so
                // each pass looks for a longer run than the last.
                var valr = StringTable.Strings.GetString2(12962);
                var valr1 = StringTable.Strings.GetString2(12972);
                // text.Length is re-read on every pass, so replacements that shorten the text also
                // cut the number of passes. If the text stays at length 3, three passes run,
                // searching valr with zero, one and two appended pieces.
                for (int i = 0; i < text.Length; i++)
                {
                    text = text.Replace(valr, StringTable.Strings.GetString2(12478));
                    text = text.Replace(valr1, StringTable.Strings.GetString2(12986));
                    valr = valr + StringTable.Strings.GetString2(11794);
                    valr1 = valr1 + StringTable.Strings.GetString2(11806);
                }

                return text;
            }
            catch
            {
                // The failure is reported to the user and the untouched input is returned, so the
                // caller still gets usable text.
                MessageBox.Show(StringTable.Strings.GetString2(12998));
                return o;
            }
        }
        private void OnExitClick(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Returns true only when the key exists, both named values are present and non-empty, and
        /// the uppercase digest of the wrapped key equals the stored code exactly. The == test is
        /// ordinal and case-sensitive, so the stored code must already be uppercase to match.
        /// </summary>
        public bool validate_software_activation()
        {
            string activationKey = "";
            string activationCode = "";
            string keyPath = StringTable.Strings.GetString2(13012);
            // OpenSubKey opens the key read-only and returns null when it is missing, which counts
            // as not activated.
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(keyPath);
            if (registryKey == null)
            {
                return false;
            }
            string[] valueNames = registryKey.GetValueNames();
            // Other value names under the key are ignored; only the two compared names fill the
            // locals.
            foreach (string valueName in valueNames)
            {
                object value = registryKey.GetValue(valueName);
                if (valueName == StringTable.Strings.GetString2(13056))
                {
                    activationKey = value.ToString();
                }
                else if (valueName == StringTable.Strings.GetString2(13070))
                {
                    activationCode = value.ToString();
                }
            }
            // A missing value leaves its local at "", so either one absent yields false.
            if (activationKey != "" && activationCode != "")
            {
                // The same table entry is placed before and after the key, so the digest is
                // computed over prefix + key + suffix, not over the key alone.
                activationKey = StringTable.Strings.GetString2(13080) + activationKey + StringTable.Strings.GetString2(13080);

                // ToUpper makes the result independent of the letter case produced by the per-byte
                // format in getMd5Hash.
                string hash = getMd5Hash(activationKey).ToUpper();
                if (hash == activationCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Encoding.Default depends on the runtime and the machine's code page, so a key with
        /// non-ASCII characters can give different bytes, and a different digest, on different
        /// systems. The 16 digest bytes are each formatted with the same format string and
        /// concatenated in order.
        /// </summary>
        public string getMd5Hash(string input)
        {
            MD5 md5Hash = MD5.Create();
            byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString(StringTable.Strings.GetString2(13106)));
            }
            return sBuilder.ToString();
        }
        /// <summary>
        /// Counts checked leaves only: a node with children is never counted itself, its subtree is
        /// counted instead. Example: an unchecked root with two children, one checked, plus a
        /// checked leaf beside the root gives 2. A null collection gives 0.
        /// </summary>
        private int CountCheckedNodes(TreeNodeCollection Nod)
        {
            int count = 0;
            if (Nod != null)
            {
                foreach (TreeNode node in Nod)
                {
                    if (node.Nodes.Count == 0)
                    {
                        if (node.Checked)
                        {
                            count = count + 1;
                        }
                    }
                    else if (node.Nodes.Count > 0)
                    {
                        count = count + CountCheckedNodes(node.Nodes);
                    }
                }
            }
            return count;
        }
        private void OnExportClick(object sender, System.EventArgs e)
        {
            int foldercount;
            foldercount = CountCheckedNodes(folderTree.Nodes);
            // With no checked leaf there is nothing to export, so the user is told and no window
            // opens.
            if (foldercount == 0)
            {
                System.Windows.Forms.MessageBox.Show(StringTable.Strings.GetString2(13114));
                return;
            }

            // A non-null saveDialog means one is already open, and the click does nothing.
            if (saveDialog == null)
            {
                // Disabled here and enabled again only in OnSaveDialogClosed.
                this.Enabled = false;
                saveDialog = new SaveData();

                saveDialog.Owner = this;

                saveDialog.database = database;
                saveDialog.tempPath = TempDirectory;
                saveDialog.treeView = folderTree;
                saveDialog.defolderlist = SpecialFolders;
                saveDialog.sysdefolderlist = OtherFolders;
                saveDialog.userdefolderlist = UserFolders;
                saveDialog.SoftwareAs = StatusText;
                saveDialog.StartPosition = FormStartPosition.CenterScreen;

                // The handler must be attached before ShowDialog, because ShowDialog blocks until
                // the window has closed and FormClosed fires before it returns.
                saveDialog.FormClosed += OnSaveDialogClosed;
                saveDialog.ShowDialog();
            }
        }
        private void OnOpenClick(object sender, EventArgs e)
        {
            BrowseNotesFile(null, null);
        }
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Any answer other than Yes cancels the close.
                if (MessageBox.Show(StringTable.Strings.GetString2(13224), StringTable.Strings.GetString2(13292), System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = true;
                }
                else if (WorkThread.IsAlive)
                {
                    if (WorkThread != null)
                    {
                        StopWorkThread();
                    }
                }
            }
            catch
            {
            }
        }
        private void OnExportMenuClick(object sender, System.EventArgs e)
        {
            // The menu item shares the button's handler; null sender and args are passed.
            OnExportClick(null, null);
        }
        private void OnAboutClick(object sender, System.EventArgs e)
        {
            ConvertDialogState state = new ConvertDialogState();
            state.owner = this;
            state.abForm = null;
            // abForm is set to null just above, so this branch always runs and a fresh AboutForm
            // is shown.
            if (state.abForm == null)
            {
                this.Enabled = false;
                state.abForm = new AboutBox.AboutForm();
                state.abForm.Owner = this;
                state.abForm.StartPosition = FormStartPosition.CenterScreen;
                state.abForm.FormClosed += state.OnAboutFormClosed;
                state.abForm.ShowDialog();
            }
            // Runs after ShowDialog returns, that is after the about window has closed.
            UpdateActivationState();
        }
        private void OnOpenHelpClick(object sender, EventArgs e)
        {
            try
            {
                // Any failure to start the target is ignored, so the click never raises an error.
                System.Diagnostics.Process.Start(StringTable.Strings.GetString2(13330));
            }
            catch (Exception) { }
        }
        private void OnBuyClick(object sender, System.EventArgs e)
        {
            // No try block here, so a failure from Process.Start propagates out of the click
            // handler.
            System.Diagnostics.Process.Start(StringTable.Strings.GetString2(13370));
        }
        private void OnActivateClick(object sender, System.EventArgs e)
        {
            ActivationDialogState state = new ActivationDialogState();
            state.owner = this;
            state.abForm = null;
            // Same dialog pattern as the about box; this handler does not call
            // UpdateActivationState afterwards.
            if (state.abForm == null)
            {
                this.Enabled = false;
                state.abForm = new ActivationForm();
                state.abForm.Owner = this;

                state.abForm.StartPosition = FormStartPosition.CenterScreen;
                state.abForm.FormClosed += state.OnActivationFormClosed;
                state.abForm.ShowDialog();
            }
        }
        private void OnActivateButtonClick(object sender, System.EventArgs e)
        {
            ActivationRefreshState state = new ActivationRefreshState();
            state.owner = this;
            state.abForm = null;
            if (state.abForm == null)
            {
                this.Enabled = false;
                state.abForm = new ActivationForm();
                state.abForm.Owner = this;

                state.abForm.StartPosition = FormStartPosition.CenterScreen;
                state.abForm.FormClosed += state.OnActivationFormClosed;
                state.abForm.ShowDialog();
            }
            // Re-reads the activation state once the activation window has closed, so the form
            // reflects a newly entered key.
            UpdateActivationState();
        }
        private void OnOpenPurchaseClick(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(StringTable.Strings.GetString2(13370));
        }
        private void OnCloseClick(object sender, System.EventArgs e)
        {
            this.Close();
        }
        private void OnOpenManualClick(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(StringTable.Strings.GetString2(13330));
            }
            catch (Exception) { }
        }
        private void ApplyTreeImages()
        {
            // Node image indices in the tree resolve against this list.
            folderTree.ImageList = iconImages;
        }
        private void ClearTreeNodes()
        {
            folderTree.Nodes.Clear();
        }

        private void EnableTree()
        {
            folderTree.Enabled = true;
        }
        private void ClearItemList()
        {
            ItemList.Items.Clear();
        }
        private void ExpandTree()
        {
            folderTree.ExpandAll();
        }
        private void HideStatusLabel()
        {
            LoadingLabel.Visible = false;
        }
        private void BeginTreeUpdate()
        {
            // Suspends tree redraw until EndTreeUpdate; calls must be paired or the tree stops
            // repainting.
            folderTree.BeginUpdate();
        }
        private void EndTreeUpdate()
        {
            folderTree.EndUpdate();
        }
        // The loader ends after the entry it is reading, whose row is taken out again; its last calls to
        // the window are served meanwhile.
        private void StopWorkThread()
        {
            // The field is cleared while a local copy is kept, so the wait below can still poll
            // the thread.
            Thread loader = WorkThread;
            WorkThread = null;
            while (loader.IsAlive)
            {
                // Without pumping messages, a loader waiting on the UI thread could never finish
                // and this loop would spin forever.
                Application.DoEvents();
            }
            // The list is cleared only after the loader has ended, so no row can be added after
            // the clearing.
            ClearItemList();
        }
        private void ReenableTree()
        {
            folderTree.Enabled = true;
        }
        private void EnableTreeControl()
        {
            folderTree.Enabled = true;
        }
        private void RefreshItemList()
        {
            // Control.Update paints any invalidated area right away instead of waiting for the
            // message queue.
            ItemList.Update();
        }
        private void RefreshItemListView()
        {
            ItemList.Update();
        }
        private void RedrawItemList()
        {
            ItemList.Update();
        }
        private void RepaintItemList()
        {
            ItemList.Update();
        }
        private void OnSaveDialogClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the field lets the next export click create a new window.
            saveDialog = null;
            this.Enabled = true;
        }

        /// <summary>
        /// Bundles an item with its form so AddItem takes no arguments and can run as a
        /// parameterless delegate on the form's thread.
        /// </summary>
        private sealed class ListItemAdder
        {
            public ListViewItem listItem;
            public Form1 owner;

            public void AddItem()
            {
                owner.ItemList.Items.Add(listItem);
            }
        }

        /// <summary>
        /// Same fields and behaviour as ListItemAdder.
        /// </summary>
        private sealed class ListItemAdderTwo
        {
            public ListViewItem listItem;
            public Form1 owner;

            public void AddItem()
            {
                owner.ItemList.Items.Add(listItem);
            }
        }

        /// <summary>
        /// Same fields and behaviour as ListItemAdder.
        /// </summary>
        private sealed class ListItemAdderThree
        {
            public ListViewItem listItem;
            public Form1 owner;

            public void AddItem()
            {
                owner.ItemList.Items.Add(listItem);
            }
        }

        private sealed partial class ListItemAdder2
        {
            /// <summary>
            /// Only the item and owner fields are declared in this part of the class.
            /// </summary>
            public ListViewItem listItem;
            public Form1 owner;
        }
    }
}
