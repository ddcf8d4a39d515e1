using System.Collections.Generic;
using NSFtoMBOX;

namespace Models
{
    /// <summary>
    /// One listed document: a mail, a calendar or to-do entry, or a contact (Field01 to Field55).
    /// </summary>
    public class MailRecord
    {
        /// <summary>
        /// Attachments is created here and has a private setter, so it is never null. Callers add
        /// to it instead of replacing it.
        /// </summary>
        public MailRecord()
        {
            Attachments = new List<List<AttachmentList>>();
        }

        /// <summary>
        /// In LoadMails this is the 1-based row in the view. It matches the list item text and the
        /// temp subfolder name.
        /// </summary>
        public int Number { get; set; }
        public string FromName { get; set; }
        public string SendTo { get; set; }
        public string Recipients { get; set; }
        public string CopyTo { get; set; }
        public string BlindCopyTo { get; set; }
        public string Subject { get; set; }
        public string Category { get; set; }
        public string Content { get; set; }
        public string HtmlBody { get; set; }
        public string Header { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// LoadMails stores the date string read from the document here.
        /// </summary>
        public string MessageId { get; set; }
        public string AttachmentNames { get; set; }
        /// <summary>
        /// Each inner list holds the files extracted for one pass. LoadMails adds at most one, and
        /// only when it is non-empty.
        /// </summary>
        public List<List<AttachmentList>> Attachments { get; private set; }
        public string Field01 { get; set; }
        public string Field02 { get; set; }
        public string Field03 { get; set; }
        public string Field04 { get; set; }
        public string Field05 { get; set; }
        public string Field06 { get; set; }
        public string Field07 { get; set; }
        public string Field08 { get; set; }
        public string Field09 { get; set; }
        public string Field10 { get; set; }
        public string Field11 { get; set; }
        public string Field12 { get; set; }
        public string Field13 { get; set; }
        public string Field14 { get; set; }
        public string Field15 { get; set; }
        public string Field16 { get; set; }
        public string Field17 { get; set; }
        public string Field18 { get; set; }
        public string Field19 { get; set; }
        public string Field20 { get; set; }
        public string Field21 { get; set; }
        public string Field22 { get; set; }
        public string Field23 { get; set; }
        public string Field24 { get; set; }
        public string Field25 { get; set; }
        public string Field26 { get; set; }
        public string Field27 { get; set; }
        public string Field28 { get; set; }
        public string Field29 { get; set; }
        public string Field30 { get; set; }
        public string Field31 { get; set; }
        public string Field32 { get; set; }
        public string Field33 { get; set; }
        public string Field34 { get; set; }
        public string Field35 { get; set; }
        public string Field36 { get; set; }
        public string Field37 { get; set; }
        public string Field38 { get; set; }
        public string Field39 { get; set; }
        public string Field40 { get; set; }
        public string Field41 { get; set; }
        public string Field42 { get; set; }
        public string Field43 { get; set; }
        public string Field44 { get; set; }
        public string Field45 { get; set; }
        public string Field46 { get; set; }
        public string Field47 { get; set; }
        public string Field48 { get; set; }
        public string Field49 { get; set; }
        public string Field50 { get; set; }
        public string Field51 { get; set; }
        public string Field52 { get; set; }
        public string Field53 { get; set; }
        public string Field54 { get; set; }
        public string Field55 { get; set; }
    }
}
