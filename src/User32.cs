/*
 * Imports user32 DestroyIcon so IconReader can free shell icon handles after cloning.
 */
using System;
using System.Runtime.InteropServices;

namespace NSFtoMBOX
{
    public class User32
    {
        [DllImport("User32.dll", PreserveSig = true)]
        public static extern int DestroyIcon(IntPtr hIcon);
    }
}
