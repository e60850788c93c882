using System.Drawing;
using System.Drawing.Text;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// The glyphs the controls draw as text (chevrons and tab arrows) and the font they are drawn
    /// with.
    /// </summary>
    public static class IconFontHelper
    {
        public enum IconFont
        {
            Chevron,
            PreviousTab,
            NextTab
        }

        private static FontFamily[] s_fontFamilies;

        /// <summary>
        /// The families the glyphs are drawn with; the first one is used.
        /// </summary>
        public static FontFamily[] FontFamilies
        {
            get
            {
                if (s_fontFamilies == null)
                    RegisterIcons();
                return s_fontFamilies;
            }
        }

        /// <summary>
        /// Picks the glyph font once. A sans-serif system family holds the glyphs used.
        /// </summary>
        public static void RegisterIcons()
        {
            if (s_fontFamilies != null)
                return;
            s_fontFamilies = new FontFamily[] { FontFamily.GenericSansSerif };
        }

        public static string GetFontAsString(IconFont icon)
        {
            switch (icon)
            {
                case IconFont.Chevron:
                    return "\u00BB";
                case IconFont.PreviousTab:
                    return "\u2039";
                default:
                    return "\u203A";
            }
        }
    }
}
