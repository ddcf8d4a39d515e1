// Stand-in for the Lotus Notes client's COM library (Interop.Domino), which these machines lack
// and no registry serves. It holds only the members NSFtoMBOX calls, and reads a database from a
// plain XML file of its own, whatever the file's extension:
//
//   <database>
//     <view name="($Inbox)">                       a view or folder, holding documents in order
//       <document>
//         <item name="Subject">Hello</item>         an item with one text value
//         <item name="SendTo"><value>a@b.example</value><value>c@d.example</value></item>
//         <item name="Body">                        an item whose value is a MIME entity
//           <mime type="multipart/mixed">           parts nest; encoding defaults to 7bit
//             <mime type="text/plain">Hi</mime>
//             <mime type="text/html" encoding="base64">PGI+SGk8L2I+</mime>
//           </mime>
//         </item>
//         <attachment name="a.txt">aGVsbG8=</attachment>   base64 data; shows as a $File item
//       </document>
//     </view>
//   </database>
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public interface NotesSession
    {
        void Initialize(string password);
        bool ConvertMime { get; set; }
        NotesDatabase GetDatabase(string server, string path, bool createOnFail);
    }

    public class NotesSessionClass : NotesSession
    {
        public void Initialize(string password) { }

        public bool ConvertMime { get; set; }

        // Like Notes, gives null for a file that holds no database.
        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            try
            {
                XElement root = XDocument.Load(path).Root;
                return root.Name == "database" ? new NotesDatabase(root) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public class NotesDatabase
    {
        private readonly NotesView[] views;

        internal NotesDatabase(XElement root)
        {
            views = root.Elements("view").Select(v => new NotesView(v)).ToArray();
        }

        public object Views { get { return views.Cast<object>().ToArray(); } }

        public NotesView GetView(string name)
        {
            return views.FirstOrDefault(v => v.Name == name);
        }
    }

    public class NotesView
    {
        private readonly XElement element;

        internal NotesView(XElement element) { this.element = element; }

        public string Name { get { return (string)element.Attribute("name"); } }

        public int EntryCount { get { return AllEntries.Count; } }

        public NotesViewEntryCollection AllEntries
        {
            get { return new NotesViewEntryCollection(element.Elements("document").Select(d => new NotesDocument(d)).ToArray()); }
        }
    }

    public class NotesViewEntryCollection
    {
        private readonly NotesDocument[] documents;

        internal NotesViewEntryCollection(NotesDocument[] documents) { this.documents = documents; }

        public int Count { get { return documents.Length; } }

        // Counts from 1; null past the end.
        public NotesViewEntry GetNthEntry(int n)
        {
            return n >= 1 && n <= documents.Length ? new NotesViewEntry(documents[n - 1]) : null;
        }
    }

    public class NotesViewEntry
    {
        internal NotesViewEntry(NotesDocument document) { Document = document; }

        public NotesDocument Document { get; private set; }
    }

    public class NotesDocument
    {
        private readonly XElement element;
        private readonly NotesItem[] items;

        internal NotesDocument(XElement element)
        {
            this.element = element;
            items = element.Elements("item").Select(i => new NotesItem(i))
                .Concat(element.Elements("attachment").Select(a => new NotesItem("$File", (string)a.Attribute("name"))))
                .ToArray();
        }

        public object Items { get { return items.Cast<object>().ToArray(); } }

        public bool HasEmbedded { get { return element.Elements("attachment").Any(); } }

        // Like Notes, gives { "" } for an item the document lacks.
        public object GetItemValue(string name)
        {
            NotesItem item = GetFirstItem(name);
            return item == null ? new object[] { "" } : item.Values;
        }

        public NotesItem GetFirstItem(string name)
        {
            return items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public NotesEmbeddedObject GetAttachment(string name)
        {
            XElement attachment = element.Elements("attachment").FirstOrDefault(a => (string)a.Attribute("name") == name);
            return attachment == null ? null : new NotesEmbeddedObject(attachment.Value);
        }
    }

    public class NotesItem
    {
        private readonly string[] values;
        private readonly XElement mime;

        internal NotesItem(XElement element)
        {
            Name = (string)element.Attribute("name");
            mime = element.Element("mime");
            values = element.Elements("value").Select(v => v.Value).ToArray();
            if (values.Length == 0)
            {
                values = new[] { mime == null ? element.Value : "" };
            }
        }

        internal NotesItem(string name, string value)
        {
            Name = name;
            values = new[] { value };
        }

        public string Name { get; private set; }

        public string Text { get { return string.Join(";", values); } }

        public object Values { get { return values.Cast<object>().ToArray(); } }

        public NotesMIMEEntity GetMIMEEntity()
        {
            return mime == null ? null : new NotesMIMEEntity(mime);
        }
    }

    public class NotesMIMEEntity
    {
        private readonly XElement element;

        internal NotesMIMEEntity(XElement element) { this.element = element; }

        public string ContentType { get { return (string)element.Attribute("type"); } }

        public string ContentSubType { get { return ContentType.Substring(ContentType.IndexOf('/') + 1); } }

        public string Encoding { get { return (string)element.Attribute("encoding") ?? "7bit"; } }

        // The content as stored, still encoded.
        public string ContentAsText { get { return string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value)).Trim(); } }

        public string Headers
        {
            get { return "Content-Type: " + ContentType + "\r\nContent-Transfer-Encoding: " + Encoding; }
        }

        public NotesMIMEEntity GetFirstChildEntity() { return Wrap(element.Element("mime")); }

        public NotesMIMEEntity GetNextSibling() { return Wrap(element.ElementsAfterSelf("mime").FirstOrDefault()); }

        public NotesMIMEEntity GetParentEntity() { return Wrap(element.Parent.Name == "mime" ? element.Parent : null); }

        private static NotesMIMEEntity Wrap(XElement mime)
        {
            return mime == null ? null : new NotesMIMEEntity(mime);
        }
    }

    public class NotesEmbeddedObject
    {
        private readonly string data;

        internal NotesEmbeddedObject(string data) { this.data = data; }

        public void ExtractFile(string path)
        {
            File.WriteAllBytes(path, Convert.FromBase64String(data));
        }
    }
}
