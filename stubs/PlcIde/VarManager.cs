// Stands in for the IDE's native side (the PLC IDE host): its variable manager, which holds each POU's
// declaration text, parses it into variables and types, and answers the editor's and dialogs' queries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PlcIde
{
    /// <summary>One declared variable, or one member of a STRUCT / FUNCTION_BLOCK.</summary>
    public class VarDecl
    {
        public string Name, Type, Scope, Init = "", Comment = "", Address = "", Pou;
        public bool Constant;
        /// <summary>Position of the name in the declaration text (1-based).</summary>
        public int Line, Col;
    }

    /// <summary>One POU or type: PROGRAM, FUNCTION_BLOCK, FUNCTION, GVL, STRUCT, UNION.</summary>
    public class PouDecl
    {
        public string Name, Kind = "", ReturnType = "", Text = "";
        public List<VarDecl> Vars = new List<VarDecl>();
        /// <summary>Types declared in this text (TYPE ... END_TYPE).</summary>
        public List<PouDecl> Types = new List<PouDecl>();
        public List<string> Errors = new List<string>();
    }

    /// <summary>What a variable path such as <c>GVL.axis.pos</c>, <c>MAIN.arr[2]</c> or <c>GVL.w.3</c> names.</summary>
    public class ResolvedVar
    {
        public VarDecl Root, Last;
        public string FullName, Type, ParentType;
        public bool IsBit;
    }

    public static class VarManager
    {
        public const string GlobalPou = "GVL";
        static readonly object Sync = new object();
        static readonly Dictionary<string, PouDecl> Units = new Dictionary<string, PouDecl>(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> Order = new List<string>();

        /// <summary>Raised with the POU name after its declarations changed (sent or added to).</summary>
        public static event Action<string> DeclarationChanged;

        public static void Clear()
        {
            lock (Sync) { Units.Clear(); Order.Clear(); }
        }

        static readonly Dictionary<IntPtr, string> Tables = new Dictionary<IntPtr, string>();

        /// <summary>Registers the window handle of a POU's variable table, as the IDE knows which table window shows which POU.</summary>
        public static void RegisterTable(IntPtr hwnd, string pou)
        {
            lock (Sync) Tables[hwnd] = pou;
        }

        public static void UnregisterTable(IntPtr hwnd)
        {
            lock (Sync) Tables.Remove(hwnd);
        }

        /// <summary>The POU whose variable table has this window handle; null when none.</summary>
        public static string TablePou(IntPtr hwnd)
        {
            lock (Sync) return Tables.TryGetValue(hwnd, out var p) ? p : null;
        }

        /// <summary>Takes a POU's declaration text, as the IDE sends it on opening a project or after an edit.</summary>
        public static PouDecl SetDeclaration(string pou, string text)
        {
            var p = Parse(pou, text ?? "");
            lock (Sync)
            {
                if (!Units.ContainsKey(pou))
                    Order.Add(pou);
                Units[pou] = p;
            }
            DeclarationChanged?.Invoke(pou);
            return p;
        }

        public static string GetDeclaration(string pou)
        {
            lock (Sync) return pou != null && Units.TryGetValue(pou, out var p) ? p.Text : null;
        }

        public static PouDecl GetPou(string pou)
        {
            lock (Sync) return pou != null && Units.TryGetValue(pou, out var p) ? p : null;
        }

        public static List<PouDecl> Pous
        {
            get { lock (Sync) return Order.Select(n => Units[n]).ToList(); }
        }

        /// <summary>The standard function blocks every project has.</summary>
        public static List<PouDecl> StdFunctionBlocks
        {
            get { return _std ?? (_std = StdLib()); }
        }

        static List<PouDecl> _std;

        static List<PouDecl> StdLib() => new List<PouDecl>
        {
            Parse("TON", "FUNCTION_BLOCK TON VAR_INPUT IN : BOOL; PT : TIME; END_VAR VAR_OUTPUT Q : BOOL; ET : TIME; END_VAR"),
            Parse("TOF", "FUNCTION_BLOCK TOF VAR_INPUT IN : BOOL; PT : TIME; END_VAR VAR_OUTPUT Q : BOOL; ET : TIME; END_VAR"),
            Parse("TP", "FUNCTION_BLOCK TP VAR_INPUT IN : BOOL; PT : TIME; END_VAR VAR_OUTPUT Q : BOOL; ET : TIME; END_VAR"),
            Parse("CTU", "FUNCTION_BLOCK CTU VAR_INPUT CU : BOOL; RESET : BOOL; PV : INT; END_VAR VAR_OUTPUT Q : BOOL; CV : INT; END_VAR"),
            Parse("CTD", "FUNCTION_BLOCK CTD VAR_INPUT CD : BOOL; LOAD : BOOL; PV : INT; END_VAR VAR_OUTPUT Q : BOOL; CV : INT; END_VAR"),
            Parse("R_TRIG", "FUNCTION_BLOCK R_TRIG VAR_INPUT CLK : BOOL; END_VAR VAR_OUTPUT Q : BOOL; END_VAR"),
            Parse("F_TRIG", "FUNCTION_BLOCK F_TRIG VAR_INPUT CLK : BOOL; END_VAR VAR_OUTPUT Q : BOOL; END_VAR"),
            Parse("SR", "FUNCTION_BLOCK SR VAR_INPUT SET1 : BOOL; RESET : BOOL; END_VAR VAR_OUTPUT Q1 : BOOL; END_VAR"),
            Parse("RS", "FUNCTION_BLOCK RS VAR_INPUT SET : BOOL; RESET1 : BOOL; END_VAR VAR_OUTPUT Q1 : BOOL; END_VAR"),
        };

        /// <summary>All STRUCT/UNION types and FUNCTION_BLOCKs of the project, and the standard function blocks.</summary>
        public static List<PouDecl> Types
        {
            get
            {
                var list = new List<PouDecl>(StdFunctionBlocks);
                foreach (var p in Pous)
                {
                    if (p.Kind == "FUNCTION_BLOCK")
                        list.Add(p);
                    list.AddRange(p.Types);
                }
                return list;
            }
        }

        public static PouDecl FindType(string name)
        {
            name = (name ?? "").Trim();
            return Types.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public static List<VarDecl> Globals
        {
            get
            {
                var list = new List<VarDecl>();
                foreach (var p in Pous)
                    list.AddRange(p.Vars.Where(v => v.Scope == "VAR_GLOBAL"));
                return list;
            }
        }

        /// <summary>A variable by its simple name: the POU's own first, then the globals.</summary>
        public static VarDecl FindVar(string pou, string name)
        {
            var p = GetPou(pou);
            var v = p?.Vars.FirstOrDefault(x => x.Scope != "VAR_GLOBAL" && Same(x.Name, name));
            return v ?? Globals.FirstOrDefault(x => Same(x.Name, name));
        }

        public static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        static readonly Regex IdentRx = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>0 when the name (an optional <c>GVL.</c> prefix aside) may be given to a new global variable; below 0 with the reason otherwise.</summary>
        public static int CheckNewName(string name, out string msg)
        {
            name = (name ?? "").Trim();
            if (name.StartsWith(GlobalPou + ".", StringComparison.OrdinalIgnoreCase))
                name = name.Substring(GlobalPou.Length + 1);
            if (!IdentRx.IsMatch(name) || name.Contains("__"))
            {
                msg = "'" + name + "' is not a valid identifier.";
                return -1;
            }
            if (StLex.IsKeyword(name) || Same(name, GlobalPou))
            {
                msg = "'" + name + "' is a reserved word.";
                return -2;
            }
            if (Globals.Any(v => Same(v.Name, name)) || GetPou(name) != null || FindType(name) != null)
            {
                msg = "'" + name + "' is already used.";
                return -3;
            }
            msg = string.Empty;
            return 0;
        }

        /// <summary>Adds a variable to a POU's declarations (into its last block of the variable's scope, or a new one) and parses them again.</summary>
        public static void AddVariable(string pou, VarDecl v)
        {
            string text = GetDeclaration(pou) ?? "";
            string scope = string.IsNullOrEmpty(v.Scope) ? (Same(pou, GlobalPou) ? "VAR_GLOBAL" : "VAR") : Regex.Replace(v.Scope.Trim(), @"\s+", " ");
            string block = scope.Split(' ')[0];
            bool constant = v.Constant || scope.ToUpperInvariant().Contains("CONSTANT");
            string line = DeclarationLine(v.Name, v.Address, v.Type, v.Init, v.Comment);
            // the END_VAR closing the last block that opens with this keyword and is as CONSTANT as the variable
            int insertAt = -1;
            var toks = StLex.Scan(text).Where(t => t.Kind != TokKind.Comment).ToList();
            for (int i = 0; i < toks.Count; i++)
            {
                if (toks[i].Kind == TokKind.Ident && Same(toks[i].Text, block)
                    && constant == (i + 1 < toks.Count && Same(toks[i + 1].Text, "CONSTANT")))
                {
                    int j = i + 1;
                    while (j < toks.Count && !Same(toks[j].Text, "END_VAR")) j++;
                    if (j < toks.Count) insertAt = toks[j].Pos;
                }
            }
            string nl = text.Contains("\r\n") ? "\r\n" : "\n";
            if (insertAt >= 0)
            {
                int ls = text.LastIndexOf('\n', Math.Max(0, insertAt - 1)) + 1;
                if (text.Substring(ls, insertAt - ls).Trim().Length == 0)
                    insertAt = ls;
                else
                    line = nl + line;
                text = text.Substring(0, insertAt) + line + nl + text.Substring(insertAt);
            }
            else
            {
                if (text.Length > 0 && !text.EndsWith("\n"))
                    text += nl;
                text += block + (constant ? " CONSTANT" : "") + nl + line + nl + "END_VAR" + nl;
            }
            SetDeclaration(pou, text);
        }

        /// <summary>One line of a VAR block: <c>\tname AT address : type := init; // comment</c>, the empty parts left out.</summary>
        public static string DeclarationLine(string name, string address, string type, string init, string comment)
        {
            return "\t" + name + (string.IsNullOrEmpty(address) ? "" : " AT " + address) + " : " + type + (string.IsNullOrEmpty(init) ? "" : " := " + init) + ";"
                + (string.IsNullOrEmpty(comment) ? "" : " // " + comment);
        }

        /// <summary>Elements in each of the PLC's device areas: D registers (WORD) and M relays (BOOL).</summary>
        public const int DeviceCount = 8000;

        /// <summary>
        /// A device element that no declaration names, such as D200 or M0: an M relay is one BOOL, a D
        /// register starts the registers from it to the end of the area, so a mapping may span several.
        /// </summary>
        static ResolvedVar ResolveDevice(string path)
        {
            Match m = Regex.Match(path, @"^([DM])(\d+)$", RegexOptions.IgnoreCase);
            if (!m.Success || !int.TryParse(m.Groups[2].Value, out int n) || n >= DeviceCount)
                return null;
            string name = m.Groups[1].Value.ToUpperInvariant() + n;
            string type = name[0] == 'D' ? "ARRAY[" + n + ".." + (DeviceCount - 1) + "] OF WORD" : "BOOL";
            var device = new VarDecl { Name = name, Type = type, Scope = "VAR_GLOBAL", Pou = GlobalPou };
            return new ResolvedVar { Root = device, Last = device, Type = type, FullName = name };
        }

        /// <summary>Resolves a variable path in the scope of a POU (null: globals and programs only).</summary>
        public static ResolvedVar Resolve(string pou, string path)
        {
            var segs = SplitPath(path);
            if (segs.Count == 0)
                return null;
            int k = 0;
            VarDecl root = null;
            string prefix;
            string first = BaseName(segs[0]);
            var unit = GetPou(first);
            if (segs.Count > 1 && first == segs[0] && (Same(first, GlobalPou) || unit != null && unit.Kind == "PROGRAM")
                && (pou == null || GetPou(pou)?.Vars.Any(x => Same(x.Name, first)) != true))
            {
                prefix = Same(first, GlobalPou) ? GlobalPou : unit.Name;
                root = Same(first, GlobalPou)
                    ? Globals.FirstOrDefault(x => Same(x.Name, BaseName(segs[1])))
                    : unit.Vars.FirstOrDefault(x => x.Scope != "VAR_GLOBAL" && Same(x.Name, BaseName(segs[1])));
                k = 1;
            }
            else
            {
                var own = GetPou(pou)?.Vars.FirstOrDefault(x => x.Scope != "VAR_GLOBAL" && Same(x.Name, first));
                root = own ?? Globals.FirstOrDefault(x => Same(x.Name, first));
                prefix = own != null ? pou : GlobalPou;
            }
            if (root == null)
                return segs.Count == 1 ? ResolveDevice(segs[0]) : null;
            var r = new ResolvedVar { Root = root, Last = root };
            string type = root.Type;
            var full = new StringBuilder(prefix + "." + root.Name);
            if (!ApplyIndex(segs[k], ref type, full))
                return null;
            for (k++; k < segs.Count; k++)
            {
                string name = BaseName(segs[k]);
                var t = FindType(type);
                VarDecl m = t?.Vars.FirstOrDefault(x => Same(x.Name, name));
                if (m != null)
                {
                    r.Last = m;
                    type = m.Type;
                    full.Append('.').Append(m.Name);
                }
                else if (StTypes.IsInteger(type) && Regex.IsMatch(segs[k], @"^\d+$") && int.Parse(segs[k]) < StTypes.BitSize(type))
                {
                    r.IsBit = true;
                    r.ParentType = type;
                    type = "BIT";
                    full.Append('.').Append(segs[k]);
                    if (k != segs.Count - 1)
                        return null;
                }
                else
                    return null;
                if (!ApplyIndex(segs[k], ref type, full))
                    return null;
            }
            r.Type = type;
            r.FullName = full.ToString();
            return r;
        }

        /// <summary>Applies the <c>[i]</c> indices of a path segment to an array type.</summary>
        static bool ApplyIndex(string seg, ref string type, StringBuilder full)
        {
            foreach (Match m in Regex.Matches(seg, @"\[([^\]]*)\]"))
            {
                var ixs = m.Groups[1].Value.Split(',').Select(x => x.Trim()).ToList();
                foreach (string x in ixs)
                {
                    if (!StTypes.IsArray(type, out int lo, out int hi, out string el))
                        return false;
                    if (int.TryParse(x, out int ix) && (ix < lo || ix > hi))
                        return false;
                    type = el;
                }
                full.Append('[').Append(string.Join(",", ixs)).Append(']');
            }
            if (seg.EndsWith("^"))
            {
                if (!StTypes.IsPointer(type, out string target))
                    return false;
                type = target;
                full.Append('^');
            }
            return true;
        }

        static string BaseName(string seg)
        {
            int b = seg.IndexOfAny(new[] { '[', '^' });
            return (b < 0 ? seg : seg.Substring(0, b)).Trim();
        }

        /// <summary>Splits <c>a.b[i.j].c</c> at the dots outside brackets.</summary>
        public static List<string> SplitPath(string path)
        {
            var segs = new List<string>();
            if (string.IsNullOrWhiteSpace(path))
                return segs;
            int depth = 0, start = 0;
            for (int i = 0; i < path.Length; i++)
            {
                if (path[i] == '[') depth++;
                else if (path[i] == ']') depth--;
                else if (path[i] == '.' && depth == 0)
                {
                    segs.Add(path.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            segs.Add(path.Substring(start).Trim());
            return segs;
        }

        // ---------------------------------------------------------------- parser

        static readonly string[] VarBlocks = { "VAR", "VAR_INPUT", "VAR_OUTPUT", "VAR_IN_OUT", "VAR_TEMP", "VAR_GLOBAL", "VAR_EXTERNAL", "VAR_STAT", "VAR_INST" };

        public static bool IsVarBlock(string word)
        {
            return VarBlocks.Contains(word.ToUpperInvariant());
        }

        /// <summary>Parses one declaration text: a POU header, VAR blocks, TYPE blocks with STRUCT/UNION types.</summary>
        public static PouDecl Parse(string pou, string text)
        {
            var p = new PouDecl { Name = pou, Text = text, Kind = Same(pou, GlobalPou) ? "GVL" : "" };
            var all = StLex.Scan(text);
            var comments = all.Where(t => t.Kind == TokKind.Comment).ToList();
            var toks = all.Where(t => t.Kind != TokKind.Comment).ToList();
            int i = 0;
            while (i < toks.Count)
            {
                string w = toks[i].Upper;
                if (w == "PROGRAM" || w == "FUNCTION_BLOCK" || w == "FUNCTION")
                {
                    p.Kind = w;
                    i += 2;
                    if (w == "FUNCTION" && i < toks.Count && toks[i].Text == ":")
                    {
                        int s = ++i;
                        while (i < toks.Count && !IsVarBlock(toks[i].Text) && toks[i].Text != ";" && toks[i].Line == toks[s].Line) i++;
                        p.ReturnType = i > s ? Source(text, toks[s], toks[i - 1]) : "";
                        if (i < toks.Count && toks[i].Text == ";") i++;
                    }
                }
                else if (w == "TYPE")
                {
                    i++;
                    while (i < toks.Count && toks[i].Upper != "END_TYPE")
                    {
                        if (toks[i].Kind != TokKind.Ident || i + 2 >= toks.Count || toks[i + 1].Text != ":")
                        {
                            p.Errors.Add("line " + toks[i].Line + ": type name expected");
                            i++;
                            continue;
                        }
                        var t = new PouDecl { Name = toks[i].Text, Text = "" };
                        string kind = toks[i + 2].Upper;
                        i += 3;
                        if (kind == "STRUCT" || kind == "UNION")
                        {
                            t.Kind = kind;
                            i = ParseDecls(text, toks, comments, i, "END_" + kind, "", false, t.Name, t.Vars, p.Errors);
                            if (i < toks.Count && toks[i].Text == ";") i++;
                        }
                        else
                        {
                            // alias or enumeration: skipped up to its ';'
                            t.Kind = "ALIAS";
                            while (i < toks.Count && toks[i].Text != ";" && toks[i].Upper != "END_TYPE") i++;
                            if (i < toks.Count && toks[i].Text == ";") i++;
                        }
                        p.Types.Add(t);
                    }
                    i++;
                }
                else if (IsVarBlock(w))
                {
                    bool constant = false;
                    i++;
                    while (i < toks.Count && (toks[i].Upper == "CONSTANT" || toks[i].Upper == "RETAIN" || toks[i].Upper == "PERSISTENT"))
                    {
                        constant |= toks[i].Upper == "CONSTANT";
                        i++;
                    }
                    i = ParseDecls(text, toks, comments, i, "END_VAR", w, constant, pou, p.Vars, p.Errors);
                }
                else if (w.StartsWith("END_"))
                    i++;
                else
                {
                    p.Errors.Add("line " + toks[i].Line + ": unexpected '" + toks[i].Text + "'");
                    i++;
                }
            }
            if (p.Kind == "" && p.Vars.Count > 0 && p.Vars.All(v => v.Scope == "VAR_GLOBAL"))
                p.Kind = "GVL";
            return p;
        }

        /// <summary>Parses <c>a, b AT %IX0.0 : TYPE := init; // comment</c> lines up to the end keyword; returns the index after it.</summary>
        static int ParseDecls(string text, List<StToken> toks, List<StToken> comments, int i, string end, string scope,
            bool constant, string pou, List<VarDecl> into, List<string> errors)
        {
            while (i < toks.Count && toks[i].Upper != end)
            {
                var names = new List<StToken>();
                string address = "";
                while (i < toks.Count && toks[i].Kind == TokKind.Ident && toks[i].Upper != end)
                {
                    names.Add(toks[i++]);
                    if (i < toks.Count && toks[i].Text == ",") i++;
                    else break;
                }
                if (i < toks.Count && toks[i].Upper == "AT")
                {
                    int s = ++i;
                    while (i < toks.Count && toks[i].Text != ":") i++;
                    address = i > s ? Source(text, toks[s], toks[i - 1]).Replace(" ", "") : "";
                }
                if (names.Count == 0 || i >= toks.Count || toks[i].Text != ":")
                {
                    errors.Add("line " + (i < toks.Count ? toks[i].Line : 0) + ": declaration expected");
                    while (i < toks.Count && toks[i].Text != ";" && toks[i].Upper != end) i++;
                    if (i < toks.Count && toks[i].Text == ";") i++;
                    continue;
                }
                int ts = ++i, depth = 0;
                while (i < toks.Count && !(depth == 0 && (toks[i].Text == ":=" || toks[i].Text == ";")) && toks[i].Upper != end)
                {
                    if (toks[i].Text == "(" || toks[i].Text == "[") depth++;
                    if (toks[i].Text == ")" || toks[i].Text == "]") depth--;
                    i++;
                }
                string type = i > ts ? Regex.Replace(Source(text, toks[ts], toks[i - 1]), @"\s+", " ") : "";
                string init = "";
                if (i < toks.Count && toks[i].Text == ":=")
                {
                    int s = ++i;
                    depth = 0;
                    while (i < toks.Count && !(depth == 0 && toks[i].Text == ";") && toks[i].Upper != end)
                    {
                        if (toks[i].Text == "(" || toks[i].Text == "[") depth++;
                        if (toks[i].Text == ")" || toks[i].Text == "]") depth--;
                        i++;
                    }
                    init = i > s ? Source(text, toks[s], toks[i - 1]) : "";
                }
                int lastLine = i > 0 ? toks[i - 1].Line : 1, afterPos = i > 0 ? toks[i - 1].End : 0;
                if (i < toks.Count && toks[i].Text == ";")
                {
                    lastLine = toks[i].Line;
                    afterPos = toks[i].End;
                    i++;
                }
                else
                    errors.Add("line " + lastLine + ": ';' expected");
                if (type.Length == 0)
                    errors.Add("line " + lastLine + ": type expected");
                var c = comments.FirstOrDefault(x => x.Line == lastLine && x.Pos >= afterPos);
                string comment = c == null ? "" : c.Text.StartsWith("//") ? c.Text.Substring(2).Trim() : c.Text.Substring(2, Math.Max(0, c.Text.Length - 4)).Trim();
                foreach (var n in names)
                    into.Add(new VarDecl
                    {
                        Name = n.Text, Type = type, Scope = scope, Init = init, Comment = comment, Address = address,
                        Constant = constant, Pou = pou, Line = n.Line, Col = n.Col,
                    });
            }
            if (i >= toks.Count)
                errors.Add(end + " missing");
            return i + 1;
        }

        static string Source(string text, StToken from, StToken to)
        {
            return text.Substring(from.Pos, to.End - from.Pos).Trim();
        }
    }
}
