using System.Drawing;

namespace Lanvaria.Drawing
{
    /// <summary>
    /// Font helpers.
    /// </summary>
    public static class FontUtil
    {
        /// <summary>
        /// A font of the same family, size and unit as font, with the given style.
        /// </summary>
        public static Font CreateFont(Font font, FontStyle style)
        {
            if (font.Style == style)
                return font;
            return new Font(font.FontFamily, font.Size, style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }
    }
}
