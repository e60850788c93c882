// Stands in for the IDE's native side (the PLC IDE host): its connection to the PLC, here a simulated PLC
// that holds a value per variable (the declared initial value or the type's default until written).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;

namespace PlcIde
{
    public static class SimulatedPlc
    {
        static readonly object Sync = new object();
        static readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Dictionary<string, int>> Reads = new Dictionary<string, Dictionary<string, int>>();
        static readonly HashSet<string> CreatedOnline = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        static SimulatedPlc()
        {
            VarManager.DeclarationChanged += pou =>
            {
                lock (Sync)
                    if (Online && !Known.Contains(pou))
                        CreatedOnline.Add(pou);
            };
        }

        /// <summary>The IDE is logged in to the PLC and monitors the program.</summary>
        public static bool Online { get; private set; }

        /// <summary>True for a POU whose declarations first reached the variable manager while online.</summary>
        public static bool IsCreatedOnline(string pou)
        {
            lock (Sync) return CreatedOnline.Contains(pou ?? "");
        }

        /// <summary>The POUs known when the IDE went online.</summary>
        static readonly HashSet<string> Known = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Logs in (true) or out (false).</summary>
        public static void GoOnline(bool online)
        {
            lock (Sync)
            {
                Known.Clear();
                CreatedOnline.Clear();
                foreach (var p in VarManager.Pous)
                    Known.Add(p.Name);
            }
            Online = online;
        }

        /// <summary>
        /// What the name names (null: nothing), and its key: the variable's name as the PLC knows it (GVL.x, MAIN.x.y[2]),
        /// indices that name variables replaced by their values; a name that names nothing keys itself.
        /// </summary>
        public static ResolvedVar Resolve(string name, out string key)
        {
            name = Regex.Replace(name ?? "", @"\s+", "");
            name = Regex.Replace(name, @"\[([^\]\d-][^\]]*)\]", m =>
            {
                string ix = GetValue(m.Groups[1].Value);
                return "[" + (ix.Length > 0 ? ix : m.Groups[1].Value) + "]";
            });
            var r = VarManager.Resolve(null, name);
            key = r != null ? r.FullName : name;
            return r;
        }

        /// <summary>What the name names on the PLC; null when nothing.</summary>
        public static ResolvedVar Resolve(string name)
        {
            return Resolve(name, out _);
        }

        /// <summary>Registers a variable read cyclically for a view.</summary>
        public static void AddRead(string view, string name, int count)
        {
            lock (Sync)
            {
                if (!Reads.TryGetValue(view ?? "", out var set))
                    Reads[view ?? ""] = set = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                set[name] = count;
            }
        }

        public static void ClearReads(string view)
        {
            lock (Sync) Reads.Remove(view ?? "");
        }

        /// <summary>The variables registered for a view with their element counts.</summary>
        public static Dictionary<string, int> ReadList(string view)
        {
            lock (Sync) return Reads.TryGetValue(view ?? "", out var set) ? new Dictionary<string, int>(set) : new Dictionary<string, int>();
        }

        /// <summary>The held value: written before, else the declared initial value, else the type's default.</summary>
        public static string GetValue(string name)
        {
            var r = Resolve(name, out string key);
            lock (Sync)
                if (Values.TryGetValue(key, out string v))
                    return v;
            if (r == null)
                return "";
            string init = r.IsBit || key.EndsWith("]") ? "" : r.Last.Init;
            if (r.IsBit)
            {
                var word = Parse(GetValue(key.Substring(0, key.LastIndexOf('.'))), r.ParentType);
                int bit = int.Parse(key.Substring(key.LastIndexOf('.') + 1));
                return word.HasValue && ((word.Value >> bit) & 1) == 1 ? "TRUE" : "FALSE";
            }
            if (init.Length > 0 && StTypes.IsElementary(r.Type))
                return Normalize(init, r.Type) ?? init;
            return StTypes.DefaultValue(r.Type);
        }

        /// <summary>Stores a value (as given, no checks); the trace and tests set values with it.</summary>
        public static void SetValue(string name, string value)
        {
            var r = Resolve(name, out string key);
            if (r != null && r.IsBit)
            {
                string wordName = key.Substring(0, key.LastIndexOf('.'));
                int bit = int.Parse(key.Substring(key.LastIndexOf('.') + 1));
                var word = Parse(GetValue(wordName), r.ParentType) ?? 0;
                bool on = Normalize(value, "BOOL") == "TRUE";
                word = on ? word | (BigInteger.One << bit) : word & ~(BigInteger.One << bit);
                SetValue(wordName, word.ToString());
                return;
            }
            lock (Sync) Values[key] = value;
        }

        /// <summary>Reads a value in a radix (2, 8, 10, 16 for integers; others as they are).</summary>
        public static string Read(string name, string type, int radix)
        {
            string v = GetValue(name);
            type = string.IsNullOrEmpty(type) ? Resolve(name)?.Type : type;
            if (!StTypes.IsInteger(type) || radix == 10 || radix <= 0)
                return v;
            var n = Parse(v, type);
            if (!n.HasValue)
                return v;
            var u = n.Value;
            if (u.Sign < 0)
                u += BigInteger.One << StTypes.BitSize(type);
            string digits = "";
            do
            {
                int d = (int)(u % radix);
                digits = "0123456789ABCDEF"[d] + digits;
                u /= radix;
            } while (u > 0);
            return radix + "#" + digits;
        }

        /// <summary>Writes a value checked against the type; 0 on success, below 0 when the value does not fit or the variable is unknown.</summary>
        public static int Write(string name, string type, string value)
        {
            var r = Resolve(name);
            if (r == null)
                return -1;
            if (r.Root.Constant)
                return -3;
            type = string.IsNullOrEmpty(type) ? r.Type : type;
            string v = Normalize(value, type);
            if (v == null)
                return -2;
            SetValue(name, v);
            return 0;
        }

        /// <summary>The value in the PLC's own notation, or null when it does not fit the type.</summary>
        public static string Normalize(string value, string type)
        {
            value = (value ?? "").Trim();
            string t = (type ?? "").Trim().ToUpperInvariant();
            if (t == "BOOL" || t == "BIT")
            {
                string u = value.ToUpperInvariant().Replace("BOOL#", "");
                if (u == "TRUE" || u == "1") return "TRUE";
                if (u == "FALSE" || u == "0") return "FALSE";
                return null;
            }
            if (StTypes.IsInteger(t))
            {
                var n = Parse(value, t);
                if (!n.HasValue)
                    return null;
                int bits = StTypes.BitSize(t);
                bool unsigned = t == "BYTE" || t == "WORD" || t == "DWORD" || t == "LWORD" || t.StartsWith("U");
                BigInteger min = unsigned ? BigInteger.Zero : -(BigInteger.One << (bits - 1));
                BigInteger max = unsigned ? (BigInteger.One << bits) - 1 : (BigInteger.One << (bits - 1)) - 1;
                return n.Value < min || n.Value > max ? null : n.Value.ToString();
            }
            if (t == "REAL" || t == "LREAL")
            {
                if (!double.TryParse(value.Replace("_", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                    return null;
                string s = t == "REAL" ? ((float)d).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
                return s.Contains(".") || s.Contains("E") ? s : s + ".0";
            }
            return value;
        }

        /// <summary>Parses decimal or based integers (16#FF, 2#1010, 8#17, with '_' separators and a type prefix such as INT#).</summary>
        static BigInteger? Parse(string value, string type)
        {
            string s = (value ?? "").Trim().Replace("_", "");
            int hash = s.IndexOf('#');
            if (hash > 0 && !char.IsDigit(s[0]))
            {
                s = s.Substring(hash + 1);
                hash = s.IndexOf('#');
            }
            int radix = 10;
            if (hash > 0)
            {
                if (!int.TryParse(s.Substring(0, hash), out radix) || (radix != 2 && radix != 8 && radix != 16))
                    return null;
                s = s.Substring(hash + 1);
            }
            if (s.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) return 1;
            if (s.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) return 0;
            bool neg = s.StartsWith("-");
            if (neg || s.StartsWith("+"))
                s = s.Substring(1);
            if (s.Length == 0)
                return null;
            BigInteger n = 0;
            foreach (char c in s.ToUpperInvariant())
            {
                int d = "0123456789ABCDEF".IndexOf(c);
                if (d < 0 || d >= radix)
                    return null;
                n = n * radix + d;
            }
            return neg ? -n : n;
        }
    }
}
