namespace NSFtoMBOX
{
    /// <summary>
    /// Plain record for one folder entry. No property is checked or given a default.
    /// </summary>
    public class FolderList
    {
        public string foldername { get; set; }
        public string folderpath { get; set; }
        public string type { get; set; }
        public int record { get; set; }
    }
}
