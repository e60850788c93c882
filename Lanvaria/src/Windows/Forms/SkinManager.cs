using System.Windows.Forms;
using Lanvaria.Windows.Forms.Core;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Holds a visual theme chosen for the whole application; controls created afterwards take it.
    /// </summary>
    public static class SkinManager
    {
        private static string s_applicationVisualTheme;

        /// <summary>
        /// True once an application-wide theme has been set.
        /// </summary>
        public static bool IsThemeChanged
        {
            get { return !string.IsNullOrEmpty(s_applicationVisualTheme); }
        }

        /// <summary>
        /// The theme name applied to every new themed control.
        /// </summary>
        public static string ApplicationVisualTheme
        {
            get { return s_applicationVisualTheme; }
            set { s_applicationVisualTheme = value; }
        }

        /// <summary>
        /// Applies the theme to the control and its children that take themes.
        /// </summary>
        public static void SetVisualStyle(Control control, string theme)
        {
            BaseControl bc = control as BaseControl;
            if (bc != null && bc.CanApplyTheme && theme != null)
                bc.ThemeName = theme;

            foreach (Control child in control.Controls)
                SetVisualStyle(child, theme);
        }
    }

    /// <summary>
    /// ControlStyles values under the names the controls use.
    /// </summary>
    public static class WhidbeyCompatibleControlStyles
    {
        public const ControlStyles DoubleBuffer = ControlStyles.OptimizedDoubleBuffer;
    }

    /// <summary>
    /// Creates the context menu provider the controls use.
    /// </summary>
    public static class MenuProviderFactory
    {
        /// <summary>
        /// A context menu the control's owner fills with items through the provider's methods.
        /// </summary>
        public static IContextMenuProvider CreateContextMenuProvider()
        {
            return new Lanvaria.Windows.Forms.Edit.Implementation.Controller.ContextMenuStrip();
        }
    }
}
