using System;
using System.ComponentModel;

namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Space kept free on each side of a component in its grid cell.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(InsetsConverter))]
    public struct Insets
    {
        public Insets(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }
    }
}
