using System.Drawing;

namespace NSFtoMBOX.Properties
{
    /// <summary>
    /// The toolbar and About box images. The art is missing: each is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Each call returns a new Bitmap, so the caller owns it and should dispose it. The same
        /// applies to every getter of Exit.
        /// </summary>
        internal static Bitmap OpenIcon() { return new Bitmap(48, 48); }
        internal static Bitmap ExportIcon() { return new Bitmap(48, 48); }
        internal static Bitmap LicenseIcon() { return new Bitmap(48, 48); }
        internal static Bitmap ActivateIcon() { return new Bitmap(48, 48); }
        internal static Bitmap HelpIcon() { return new Bitmap(48, 48); }
        internal static Bitmap Exit { get { return new Bitmap(48, 48); } }
        /// <summary>
        /// This one is 128 by 128, unlike the 48 by 48 toolbar images.
        /// </summary>
        internal static Bitmap cVsQ4A4Nno() { return new Bitmap(128, 128); }
    }
}
