using System.Drawing;
using System.Runtime.InteropServices;

namespace NSFtoMBOX
{
    #region Klasse IconReader

    /// <summary>
    /// Icons für die im System registrierten Dateitypen lesen
    /// </summary>
    public class IconReader
    {
        public enum IconSize
        {
            Large = 0,
            Small = 1
        }
        public enum FolderType
        {
            Open = 0,
            Closed = 1
        }

        /// <summary>
        /// Icon extrahieren welcher einem Datei verknüpft wurde
        /// </summary>
        public static Icon GetFileIcon(string name, IconReader.IconSize size, bool linkOverlay)
        {

            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();

            // USEFILEATTRIBUTES makes the shell choose the icon from the name's extension and the
            // given attribute, so the file need not exist.
            uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
            if (linkOverlay == true)
            {
                flags += Shell32.SHGFI_LINKOVERLAY;
            }

            /* Check the size specified for return. */
            if (IconReader.IconSize.Small == size)
            {
                flags += Shell32.SHGFI_SMALLICON;
            }

            Shell32.SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi, (uint)Marshal.SizeOf(shfi), flags);

            // Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly
            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            // The clone holds its own handle, so the shell's icon is destroyed here; cloning must
            // come first or the handle would be freed while still in use.
            User32.DestroyIcon(shfi.hIcon);

            return icon;
        }

        /// <summary>
        /// Ordnericon vom System extrahieren - Ordner, Laufwerk, usw....
        /// </summary>
        public static Icon GetFolderIcon(IconReader.IconSize size, IconReader.FolderType folderType)
        {

            uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

            if (FolderType.Open == folderType)
            {
                flags += Shell32.SHGFI_OPENICON;
            }

            if (IconReader.IconSize.Small == size)
            {
                flags += Shell32.SHGFI_SMALLICON;
            }

            // Get the folder icon.
            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            // A null name with the directory attribute yields the generic folder icon rather than
            // one for a specific path.
            Shell32.SHGetFileInfo(null, Shell32.FILE_ATTRIBUTE_DIRECTORY, ref shfi, (uint)Marshal.SizeOf(shfi), flags);

            // Now clone the icon, so that it can be successfully stored in an ImageList.
            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();

            // Ressourcene freigeben
            User32.DestroyIcon(shfi.hIcon);

            // geben den Icon zurueck
            return icon;
        }

    }

    #endregion
}
