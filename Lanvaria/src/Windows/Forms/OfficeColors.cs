using System.Drawing;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Colours the controls read from an Office 2007 or 2010 colour scheme.
    /// </summary>
    public class OfficeColorTable
    {
        public Color GroupBarItemTextColor;
        public Color GroupBarHeaderTextColor;
        public Color GroupBarBorderColor;

        public OfficeColorTable(Color itemText, Color headerText, Color border)
        {
            GroupBarItemTextColor = itemText;
            GroupBarHeaderTextColor = headerText;
            GroupBarBorderColor = border;
        }
    }

    /// <summary>
    /// The Office 2007 colour tables, one per theme.
    /// </summary>
    public static class Office2007Colors
    {
        private static readonly OfficeColorTable s_blue = new OfficeColorTable(Color.FromArgb(21, 66, 139), Color.FromArgb(21, 66, 139), Color.FromArgb(101, 147, 207));
        private static readonly OfficeColorTable s_black = new OfficeColorTable(Color.White, Color.White, Color.FromArgb(76, 83, 92));

        public static OfficeColorTable GetColorTable(Office2007Theme theme)
        {
            return theme == Office2007Theme.Black ? s_black : s_blue;
        }
    }

    /// <summary>
    /// The Office 2010 colour tables, one per theme.
    /// </summary>
    public static class Office2010Colors
    {
        private static readonly OfficeColorTable s_blue = new OfficeColorTable(Color.FromArgb(30, 57, 91), Color.FromArgb(30, 57, 91), Color.FromArgb(160, 187, 222));
        private static readonly OfficeColorTable s_black = new OfficeColorTable(Color.White, Color.White, Color.FromArgb(50, 50, 50));

        public static OfficeColorTable GetColorTable(Office2010Theme theme)
        {
            return theme == Office2010Theme.Black ? s_black : s_blue;
        }
    }

    /// <summary>
    /// Office 2003 colours derived from the system colours; rebuilt when they change.
    /// </summary>
    public static class Office2003Colors
    {
        private static bool s_bDirty = true;
        private static Color s_commandBarDropDownColorDark;

        public static Color CommandBarDropDownColorDark
        {
            get
            {
                UpdateMenuColors();
                return s_commandBarDropDownColorDark;
            }
        }

        /// <summary>
        /// Marks the colours for a rebuild; with immediate set they are rebuilt at once.
        /// </summary>
        public static void SysColorsChanged(bool immediate)
        {
            s_bDirty = true;
            if (immediate)
                UpdateMenuColors();
        }

        public static void UpdateMenuColors()
        {
            if (!s_bDirty)
                return;
            s_commandBarDropDownColorDark = ControlPaintBlend(SystemColors.ControlDark, SystemColors.ControlText, 0.2f);
            s_bDirty = false;
        }

        internal static Color ControlPaintBlend(Color a, Color b, float amountOfB)
        {
            return Color.FromArgb(
                (int)(a.R + (b.R - a.R) * amountOfB),
                (int)(a.G + (b.G - a.G) * amountOfB),
                (int)(a.B + (b.B - a.B) * amountOfB));
        }
    }

    /// <summary>
    /// Menu colours derived from the system colours; rebuilt when they change.
    /// </summary>
    public static class MenuColors
    {
        private static bool s_bDirty = true;
        private static Color s_selectedBackColor;

        public static void SysColorsChanged(bool immediate)
        {
            s_bDirty = true;
            if (immediate)
                UpdateMenuColors();
        }

        public static void UpdateMenuColors()
        {
            if (!s_bDirty)
                return;
            s_selectedBackColor = Office2003Colors.ControlPaintBlend(SystemColors.Highlight, SystemColors.Window, 0.7f);
            s_bDirty = false;
        }
    }
}
