using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanvaria.WinForms.Theme
{
    /// <summary>
    /// Tells whether a control's theme is one drawn through a visual style.
    /// </summary>
    public static class ThemeHelper
    {
        // The themes that are drawn through a visual style. The themes of this library (Metro,
        // Office2016Colorful ...) are drawn by the controls themselves, so none is listed.
        private static readonly HashSet<string> visualStyleThemes = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>
        /// Returns true when the ThemeName of the given control or component names a theme drawn
        /// through a visual style.
        /// </summary>
        public static bool IsVisualStyleBasedTheme(object control)
        {
            if (control == null)
            {
                return false;
            }
            PropertyDescriptor pd = TypeDescriptor.GetProperties(control)["ThemeName"];
            string themeName = pd != null ? pd.GetValue(control) as string : null;
            return !string.IsNullOrEmpty(themeName) && visualStyleThemes.Contains(themeName);
        }
    }
}
