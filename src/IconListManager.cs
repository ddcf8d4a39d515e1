using System.Windows.Forms;

namespace NSFtoMBOX
{
    /// <summary>
    /// Hält die Bildlisten für die Icons der Anhänge
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList smallImageList;
        private readonly ImageList largeImageList;

        /// <summary>
        /// Keeps references to the lists passed in; it does not copy them.
        /// </summary>
        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            this.smallImageList = smallImageList;
            this.largeImageList = largeImageList;
        }
    }
}
