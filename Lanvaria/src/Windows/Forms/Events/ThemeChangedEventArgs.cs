using System;

namespace Lanvaria.Windows.Forms.Events
{
    /// <summary>
    /// Provides data for the ThemeChanged Event.
    /// </summary>
    public class ThemeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The name of the theme that has changed.
        /// </summary>
        private string themeName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the ThemeChangedEventArgs class.
        /// </summary>
        /// <param name="themeName">Theme name that their value changed.</param>
        public ThemeChangedEventArgs(string themeName)
        {
            // Kept as given. The ThemeName setters that raise this event throw on null first, so
            // from them the name is never null.
            this.themeName = themeName;
        }

        /// <summary>
        /// Gets the theme name.
        /// </summary>
        public string ThemeName
        {
            get { return themeName; }
        }
    }
}
