using System;

namespace Lanvaria.WinForms.Theme
{
    /// <summary>
    /// Marks a style property that a theme editor may offer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ThemeStudioAttribute : Attribute
    {
        public ThemeStudioAttribute() : this(true)
        {
        }

        public ThemeStudioAttribute(bool canApplyTheme)
        {
            this.CanApplyTheme = canApplyTheme;
        }

        public bool CanApplyTheme { get; }
    }
}
