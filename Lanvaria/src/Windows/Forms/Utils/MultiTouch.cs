/*
 * Managed copies of the Win32 gesture structures GESTURECONFIG and GESTUREINFO. Sequential layout
 * keeps their fields in declared order so they can be marshalled for native gesture calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanvaria.Windows.Forms.Utils
{
    /// <summary>
    /// Declarations for the touch gesture messages (WM_GESTURE).
    /// </summary>
    public static class MultiTouch
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct GESTURECONFIG
        {
            public int dwID;
            public int dwWant;
            public int dwBlock;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct GESTUREINFO
    {
        public int cbSize;
        public int dwFlags;
        public int dwID;
        public IntPtr hwndTarget;
        /// <summary>
        /// The location is stored as two 16-bit coordinates rather than a Point.
        /// </summary>
        public short ptsLocationX;
        public short ptsLocationY;
        public int dwInstanceID;
        public int dwSequenceID;
        public long ullArguments;
        public int cbExtraArgs;
    }
}
