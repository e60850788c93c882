using System.Drawing;

namespace Lanvaria.Windows.Forms.Tools.Drawing.Themes
{
    /// <summary>
    /// The colours of the four Office 2016 styles.
    /// </summary>
    public class Office2016ThemeColors
    {
        public Color BorderColor;
        public Color HeaderBackColor;
        public Color HeaderForeColor;
        public Color ToolTipBackColor;
        public Color ToolTipForeColor;

        /// <summary>
        /// Office2016Colorful and every style outside the Office2016 family take the default
        /// branch.
        /// </summary>
        public Office2016ThemeColors(VisualStyle style)
        {
            switch (style)
            {
                case VisualStyle.Office2016White:
                    BorderColor = Color.FromArgb(198, 198, 198);
                    HeaderBackColor = Color.White;
                    HeaderForeColor = Color.FromArgb(38, 38, 38);
                    break;
                case VisualStyle.Office2016DarkGray:
                    BorderColor = Color.FromArgb(68, 68, 68);
                    HeaderBackColor = Color.FromArgb(102, 102, 102);
                    HeaderForeColor = Color.White;
                    break;
                case VisualStyle.Office2016Black:
                    BorderColor = Color.FromArgb(81, 81, 81);
                    HeaderBackColor = Color.FromArgb(37, 37, 37);
                    HeaderForeColor = Color.White;
                    break;
                default:
                    BorderColor = Color.FromArgb(171, 171, 171);
                    HeaderBackColor = Color.FromArgb(243, 243, 243);
                    HeaderForeColor = Color.FromArgb(38, 38, 38);
                    break;
            }
            // The tooltip has only two colour sets. DarkGray and Black get a 68, 68, 68 background
            // with white text, and all other styles the reverse: white with 68, 68, 68 text.
            ToolTipBackColor = style == VisualStyle.Office2016Black || style == VisualStyle.Office2016DarkGray
                ? Color.FromArgb(68, 68, 68) : Color.White;
            ToolTipForeColor = style == VisualStyle.Office2016Black || style == VisualStyle.Office2016DarkGray
                ? Color.White : Color.FromArgb(68, 68, 68);
        }
    }
}
