using System.Windows.Forms;
using Lanvaria.Windows.Forms.Core;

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
    /// Shows a context menu for a control.
    /// </summary>
    public interface IContextMenuProvider
    {
        void ShowContextMenu(Control owner, System.Drawing.Point location);
    }

    /// <summary>
    /// Creates the context menu provider the controls use.
    /// </summary>
    public static class MenuProviderFactory
    {
        public static IContextMenuProvider CreateContextMenuProvider()
        {
            return new ContextMenuStripProvider();
        }

        private class ContextMenuStripProvider : IContextMenuProvider
        {
            public void ShowContextMenu(Control owner, System.Drawing.Point location)
            {
                if (owner.ContextMenuStrip != null)
                    owner.ContextMenuStrip.Show(owner, location);
            }
        }
    }
}
