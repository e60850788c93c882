using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Tells whether the system draws with visual styles (uxtheme). Where uxtheme is absent, as
    /// under Mono, every answer is false and the controls draw themselves.
    /// </summary>
    public static class XPThemes
    {
        private static readonly bool s_bHasUxTheme = Lanvaria.WinForms.Core.NativePaint.NativeMethods.IsNativeWindows
            && Environment.OSVersion.Version.Major >= 5;

        [DllImport("uxtheme.dll", EntryPoint = "IsAppThemed")]
        private static extern bool NativeIsAppThemed();

        [DllImport("uxtheme.dll", EntryPoint = "IsThemeActive")]
        private static extern bool NativeIsThemeActive();

        /// <summary>
        /// True on an OS that has visual styles.
        /// </summary>
        public static bool IsThemedOS
        {
            get { return s_bHasUxTheme; }
        }

        /// <summary>
        /// True when the application draws with visual styles.
        /// </summary>
        public static bool IsAppThemed
        {
            get { return s_bHasUxTheme && NativeIsAppThemed(); }
        }

        /// <summary>
        /// True when a visual style is active for the user.
        /// </summary>
        public static bool IsThemeActive
        {
            get { return s_bHasUxTheme && NativeIsThemeActive(); }
        }
    }

    /// <summary>
    /// Draws the parts of one theme class ("BUTTON", "SCROLLBAR", "PROGRESS" ...) with the
    /// system's visual style. Without visual styles it draws a plain managed background.
    /// </summary>
    public class ThemedControlDrawing
    {
        private readonly string className;

        public ThemedControlDrawing(string className)
        {
            this.className = className;
        }

        /// <summary>
        /// Draws part/state of this theme class into bounds.
        /// </summary>
        public void DrawThemeBackground(Graphics g, int part, int state, Rectangle bounds)
        {
            if (XPThemes.IsAppThemed && VisualStyleRenderer.IsSupported)
            {
                try
                {
                    new VisualStyleRenderer(className, part, state).DrawBackground(g, bounds);
                    return;
                }
                catch (ArgumentException)
                {
                    // The class or part is not defined by the active style.
                }
            }

            ControlPaint.DrawButton(g, bounds, ButtonState.Normal);
        }
    }
}
