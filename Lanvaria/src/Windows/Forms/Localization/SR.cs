using System.Collections.Generic;
using System.Globalization;

namespace Lanvaria.Windows.Forms.Localization
{
    /// <summary>
    /// Localized strings of the library, looked up by key for the current UI culture. A key with
    /// no string for the culture falls back to English, and a key with no string at all is
    /// returned as it is.
    /// </summary>
    public static class SR
    {
        private static readonly Dictionary<string, string> s_english = new Dictionary<string, string>
        {
            { "OK", "&OK" },
            { "Cancel", "&Cancel" },
            { "Abort", "&Abort" },
            { "Retry", "&Retry" },
            { "Ignore", "&Ignore" },
            { "Yes", "&Yes" },
            { "No", "&No" },
            { "Info", "&Details" },
            { "GroupBarDropDownToolTip", "Configure buttons" },
            { "GroupBarExpandButtonToolTip", "Expand the Navigation Pane" },
            { "GroupBarMinimizeButtonToolTip", "Minimize the Navigation Pane" },
            { "GroupBarNavigationPaneTooltip", "Click to expand Navigation Pane" },
        };

        private static readonly Dictionary<string, string> s_chineseSimplified = new Dictionary<string, string>
        {
            { "OK", "确定" },
            { "Cancel", "取消" },
            { "Abort", "中止(&A)" },
            { "Retry", "重试(&R)" },
            { "Ignore", "忽略(&I)" },
            { "Yes", "是(&Y)" },
            { "No", "否(&N)" },
            { "Info", "详细信息(&D)" },
        };

        private static readonly Dictionary<string, string> s_chineseTraditional = new Dictionary<string, string>
        {
            { "OK", "確定" },
            { "Cancel", "取消" },
            { "Abort", "中止(&A)" },
            { "Retry", "重試(&R)" },
            { "Ignore", "略過(&I)" },
            { "Yes", "是(&Y)" },
            { "No", "否(&N)" },
            { "Info", "詳細資料(&D)" },
        };

        /// <summary>
        /// The string of the key for the current UI culture.
        /// </summary>
        public static string GetString(string name)
        {
            string value;
            Dictionary<string, string> table = GetTable(CultureInfo.CurrentUICulture);
            if (table != null && table.TryGetValue(name, out value))
                return value;
            if (s_english.TryGetValue(name, out value))
                return value;
            return name;
        }

        /// <summary>
        /// The string of the key with the arguments formatted into it.
        /// </summary>
        public static string GetString(string name, params object[] args)
        {
            string format = GetString(name);
            if (args == null || args.Length == 0)
                return format;
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }

        private static Dictionary<string, string> GetTable(CultureInfo culture)
        {
            for (CultureInfo c = culture; c != null && c.Name.Length > 0; c = c.Parent)
            {
                switch (c.Name)
                {
                    case "zh-Hans":
                    case "zh-CN":
                    case "zh-SG":
                        return s_chineseSimplified;
                    case "zh-Hant":
                    case "zh-TW":
                    case "zh-HK":
                    case "zh-MO":
                        return s_chineseTraditional;
                    case "zh":
                        return s_chineseSimplified;
                }
            }
            return null;
        }
    }
}
