using System.Collections.Generic;

namespace NSFtoMBOX
{
    /// <summary>
    /// Ordered list of folders. Retrieve takes a 0-based index below Count.
    /// </summary>
    public class ListOfFolder
    {
        private readonly List<FolderList> folders = new List<FolderList>();

        public int Count
        {
            get { return folders.Count; }
        }

        public void Add(FolderList folder)
        {
            folders.Add(folder);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
        /// </summary>
        public FolderList Retrieve(int index)
        {
            return folders[index];
        }
    }
}
