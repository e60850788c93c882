using System.Collections.Generic;

namespace Lanvaria.Windows.Forms.Localization
{
    /// <summary>
    /// The library's user-visible strings, looked up by name.
    /// </summary>
    public static class SR
    {
        private static readonly Dictionary<string, string> s_strings = new Dictionary<string, string>
        {
            { "GroupBarDropDownToolTip", "Configure buttons" },
            { "GroupBarExpandButtonToolTip", "Expand the Navigation Pane" },
            { "GroupBarMinimizeButtonToolTip", "Minimize the Navigation Pane" },
            { "GroupBarNavigationPaneTooltip", "Click to expand Navigation Pane" },
        };

        /// <summary>
        /// The string named name; the name itself when there is none.
        /// </summary>
        public static string GetString(string name)
        {
            string value;
            return s_strings.TryGetValue(name, out value) ? value : name;
        }

        /// <summary>
        /// The string named name for the culture of the asking object (the current UI culture).
        /// </summary>
        public static string GetString(string name, object context)
        {
            return GetString(name);
        }
    }
}
