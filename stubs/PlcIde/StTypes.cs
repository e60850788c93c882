// Stands in for the IDE's native side (the PLC IDE host): the data-type rules of its variable manager.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PlcIde
{
    /// <summary>Elementary IEC types, their sizes and defaults; array and pointer type texts.</summary>
    public static class StTypes
    {
        static readonly Dictionary<string, int> Bits = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "BOOL", 1 }, { "BIT", 1 }, { "BYTE", 8 }, { "SINT", 8 }, { "USINT", 8 },
            { "WORD", 16 }, { "INT", 16 }, { "UINT", 16 },
            { "DWORD", 32 }, { "DINT", 32 }, { "UDINT", 32 }, { "REAL", 32 }, { "TIME", 32 },
            { "DATE", 32 }, { "TIME_OF_DAY", 32 }, { "TOD", 32 }, { "DATE_AND_TIME", 32 }, { "DT", 32 },
            { "LWORD", 64 }, { "LINT", 64 }, { "ULINT", 64 }, { "LREAL", 64 }, { "LTIME", 64 },
            { "STRING", 648 }, { "WSTRING", 1296 },
        };

        /// <summary>The elementary types a variable may be declared with, in the IDE's order.</summary>
        public static readonly string[] Elementary =
        {
            "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT", "ULINT",
            "REAL", "LREAL", "TIME", "LTIME", "DATE", "TIME_OF_DAY", "DATE_AND_TIME", "STRING", "WSTRING",
        };

        static readonly Regex ArrayRx = new Regex(@"^\s*ARRAY\s*\[\s*(-?\d+)\s*\.\.\s*(-?\d+)\s*(,[^\]]*)?\]\s*OF\s+(.+?)\s*$", RegexOptions.IgnoreCase);
        static readonly Regex PointerRx = new Regex(@"^\s*(POINTER|REFERENCE)\s+TO\s+(.+?)\s*$", RegexOptions.IgnoreCase);
        static readonly Regex StringRx = new Regex(@"^\s*(W?STRING)\s*[\(\[]\s*(\d+)\s*[\)\]]\s*$", RegexOptions.IgnoreCase);

        public static bool IsElementary(string type)
        {
            return type != null && (Bits.ContainsKey(type.Trim()) || StringRx.IsMatch(type));
        }

        public static bool IsInteger(string type)
        {
            switch ((type ?? "").Trim().ToUpperInvariant())
            {
                case "BYTE": case "WORD": case "DWORD": case "LWORD": case "SINT": case "USINT": case "INT":
                case "UINT": case "DINT": case "UDINT": case "LINT": case "ULINT":
                    return true;
            }
            return false;
        }

        public static bool IsArray(string type, out int low, out int high, out string element)
        {
            low = high = 0;
            element = null;
            var m = ArrayRx.Match(type ?? "");
            if (!m.Success)
                return false;
            low = int.Parse(m.Groups[1].Value);
            high = int.Parse(m.Groups[2].Value);
            // ARRAY[a..b, c..d] OF T is taken as ARRAY[a..b] OF ARRAY[c..d] OF T
            element = m.Groups[3].Success ? "ARRAY[" + m.Groups[3].Value.Substring(1).Trim() + "] OF " + m.Groups[4].Value : m.Groups[4].Value;
            return true;
        }

        public static bool IsPointer(string type, out string target)
        {
            var m = PointerRx.Match(type ?? "");
            target = m.Success ? m.Groups[2].Value : null;
            return m.Success;
        }

        /// <summary>Size in bits (BOOL counts one bit); 0 when the type is unknown.</summary>
        public static int BitSize(string type)
        {
            if (type == null)
                return 0;
            if (Bits.TryGetValue(type.Trim(), out int n))
                return n;
            var s = StringRx.Match(type);
            if (s.Success)
                return (int.Parse(s.Groups[2].Value) + 1) * (s.Groups[1].Value.Length == 7 ? 16 : 8);
            if (IsArray(type, out int lo, out int hi, out string el))
                return (hi - lo + 1) * BitSize(el);
            if (IsPointer(type, out _))
                return 64;
            var t = VarManager.FindType(type);
            if (t == null)
                return 0;
            int sum = 0;
            foreach (var m in t.Vars)
                if (m.Scope != "VAR_TEMP")
                    sum += BitSize(m.Type);
            return sum;
        }

        /// <summary>The value a variable of this type starts with when it has no initial value.</summary>
        public static string DefaultValue(string type)
        {
            switch ((type ?? "").Trim().ToUpperInvariant())
            {
                case "BOOL": case "BIT": return "FALSE";
                case "REAL": case "LREAL": return "0.0";
                case "TIME": return "T#0ms";
                case "LTIME": return "LTIME#0ns";
                case "DATE": return "D#1970-01-01";
                case "TIME_OF_DAY": case "TOD": return "TOD#00:00:00";
                case "DATE_AND_TIME": case "DT": return "DT#1970-01-01-00:00:00";
            }
            if (IsInteger(type))
                return "0";
            if (StringRx.IsMatch(type ?? "") || string.Equals((type ?? "").Trim(), "STRING", StringComparison.OrdinalIgnoreCase)
                || string.Equals((type ?? "").Trim(), "WSTRING", StringComparison.OrdinalIgnoreCase))
                return "''";
            if (IsPointer(type, out _))
                return "0";
            return "";
        }
    }
}
