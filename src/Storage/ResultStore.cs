using System.Collections.Generic;

namespace Storage
{
    /// <summary>
    /// The records of the rows listed for the selected folder, in row order.
    /// </summary>
    public class ResultStore
    {
        private readonly List<Models.MailRecord> records = new List<Models.MailRecord>();

        public int Count()
        {
            return records.Count;
        }

        public void Add(Models.MailRecord record)
        {
            records.Add(record);
        }

        /// <summary>
        /// The index is 0-based, so in LoadMails the record for row n sits at n - 1.
        /// </summary>
        public Models.MailRecord Retrieve(int index)
        {
            return records[index];
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the store is empty.
        /// </summary>
        public void RemoveFirst()
        {
            records.RemoveAt(0);
        }

        public void Clear()
        {
            records.Clear();
        }
    }
}
