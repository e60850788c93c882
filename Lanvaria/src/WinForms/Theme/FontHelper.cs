using System.Drawing;

namespace Lanvaria.WinForms.Theme
{
    /// <summary>
    /// A font family that replaces the family of every style font while CanOverrideFontFamily is
    /// set. By default nothing is replaced.
    /// </summary>
    public static class FontHelper
    {
        public static bool CanOverrideFontFamily { get; set; }

        public static FontFamily FontFamily { get; set; }
    }
}
