// Replacement for the part of LumiSoft.Net's old MIME API (namespace Mail) that NSFtoMBOX calls;
// LumiSoft.Net is not served by any registry. It holds only the called members and hands the MIME
// work on to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mail
{
    public enum MediaType_enum { Text_plain, Text_html, Multipart_mixed, Application_octet_stream }

    public enum ContentDisposition_enum { Attachment, Inline }

    public enum ContentTransferEncoding_enum { Base64, QuotedPrintable }

    public class MailboxAddress
    {
        internal readonly string Text;

        public MailboxAddress(string emailAddress) : this("", emailAddress) { }

        public MailboxAddress(string displayName, string emailAddress)
        {
            try
            {
                Text = new MimeKit.MailboxAddress(displayName.Trim(), emailAddress.Trim()).ToString(true);
            }
            catch (MimeKit.ParseException)
            {
                // a name that is no mail address (a Notes name, say) is written as it is given
                Text = (displayName.Trim() + " " + emailAddress.Trim()).Trim();
            }
        }
    }

    public class AddressList
    {
        internal readonly List<MailboxAddress> Mailboxes = new List<MailboxAddress>();

        public void Add(MailboxAddress address) { Mailboxes.Add(address); }
    }

    public class MimeEntityCollection
    {
        internal readonly List<MimeEntity> Entities = new List<MimeEntity>();

        public MimeEntity Add()
        {
            MimeEntity entity = new MimeEntity();
            Entities.Add(entity);
            return entity;
        }
    }

    public class MimeEntity
    {
        private byte[] data = new byte[0];

        public MimeEntity() { ChildEntities = new MimeEntityCollection(); }

        public AddressList To { get; set; }
        public AddressList From { get; set; }
        public DateTime Date { get; set; }
        public string Subject { get; set; }
        public MediaType_enum ContentType { get; set; }
        public ContentDisposition_enum ContentDisposition { get; set; }
        public ContentTransferEncoding_enum ContentTransferEncoding { get; set; }
        public string ContentDisposition_FileName { get; set; }
        public MimeEntityCollection ChildEntities { get; private set; }

        public string DataText
        {
            set { data = System.Text.Encoding.UTF8.GetBytes(value); }
        }

        public void DataFromFile(string fileName) { data = File.ReadAllBytes(fileName); }

        internal MimeKit.MimeEntity ToMimeKit()
        {
            if (ContentType == MediaType_enum.Multipart_mixed)
            {
                MimeKit.Multipart multipart = new MimeKit.Multipart("mixed");
                foreach (MimeEntity child in ChildEntities.Entities)
                {
                    multipart.Add(child.ToMimeKit());
                }
                return multipart;
            }
            string[] type = ContentType.ToString().ToLowerInvariant().Replace("octet_stream", "octet-stream").Split('_');
            MimeKit.MimePart part = new MimeKit.MimePart(type[0], type[1]);
            if (type[0] == "text")
            {
                part.ContentType.Charset = "utf-8";
            }
            part.Content = new MimeKit.MimeContent(new MemoryStream(data));
            part.ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64
                ? MimeKit.ContentEncoding.Base64 : MimeKit.ContentEncoding.QuotedPrintable;
            part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment
                ? MimeKit.ContentDisposition.Attachment : MimeKit.ContentDisposition.Inline);
            if (ContentDisposition_FileName != null)
            {
                part.FileName = ContentDisposition_FileName;
            }
            return part;
        }
    }

    public class Mime
    {
        public Mime() { MainEntity = new MimeEntity(); }

        public MimeEntity MainEntity { get; private set; }

        public void ToFile(string fileName)
        {
            MimeKit.MimeMessage message = new MimeKit.MimeMessage();
            SetAddresses(message, MimeKit.HeaderId.To, MainEntity.To);
            SetAddresses(message, MimeKit.HeaderId.From, MainEntity.From);
            if (MainEntity.Date != default(DateTime))
            {
                message.Date = MainEntity.Date;
            }
            message.Subject = MainEntity.Subject ?? "";
            message.Body = MainEntity.ToMimeKit();
            message.WriteTo(fileName);
        }

        private static void SetAddresses(MimeKit.MimeMessage message, MimeKit.HeaderId header, AddressList addresses)
        {
            if (addresses != null && addresses.Mailboxes.Count > 0)
            {
                message.Headers.Replace(header, string.Join(", ", addresses.Mailboxes.Select(m => m.Text)));
            }
        }
    }
}
