// Stands in for the IDE's native side (the PLC IDE host): how its variable manager reads implementation
// code (variable references, undeclared names, the variable under a position).
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PlcIde
{
    /// <summary>A variable access path found in code: the tokens it spans and what it names.</summary>
    public class VarRef
    {
        public string Path;
        public ResolvedVar Var;
        public StToken First, Last;
    }

    /// <summary>An identifier of the code that names nothing declared, with a type guessed from its use ("" when unknown).</summary>
    public class Undeclared
    {
        public StToken Token;
        public string Type = "";
    }

    public static class StCode
    {
        /// <summary>The standard functions the IDE knows besides the standard function blocks.</summary>
        public static readonly string[] StdFunctions =
        {
            "ABS", "SQRT", "LN", "LOG", "EXP", "SIN", "COS", "TAN", "ASIN", "ACOS", "ATAN", "EXPT", "MIN", "MAX", "LIMIT",
            "SEL", "MUX", "SHL", "SHR", "ROL", "ROR", "MOVE", "ADR", "SIZEOF", "TRUNC", "LEN", "LEFT", "RIGHT", "MID",
            "CONCAT", "INSERT", "DELETE", "REPLACE", "FIND", "BOOL_TO_INT", "INT_TO_REAL", "REAL_TO_INT", "INT_TO_WORD",
            "WORD_TO_INT", "DINT_TO_REAL", "REAL_TO_DINT", "INT_TO_DINT", "DINT_TO_INT", "TIME_TO_DINT", "DINT_TO_TIME",
        };

        public static bool IsStdFunction(string name)
        {
            return StdFunctions.Any(f => VarManager.Same(f, name));
        }

        static List<StToken> Code(string text)
        {
            return StLex.Scan(text).Where(t => t.Kind != TokKind.Comment).ToList();
        }

        /// <summary>Index of the last token of the access path starting at <paramref name="i"/>; the chain tokens (names, not index contents) are collected.</summary>
        static int PathEnd(List<StToken> t, int i, List<int> chain)
        {
            int j = i;
            chain?.Add(i);
            while (j + 1 < t.Count)
            {
                var n = t[j + 1];
                if (n.Text == "." && j + 2 < t.Count && n.Pos == t[j].End
                    && (t[j + 2].Kind == TokKind.Ident || t[j + 2].Kind == TokKind.Number && t[j + 2].Text.All(char.IsDigit)))
                {
                    j += 2;
                    chain?.Add(j);
                }
                else if (n.Text == "[")
                {
                    int depth = 0, k = j + 1;
                    for (; k < t.Count; k++)
                    {
                        if (t[k].Text == "[") depth++;
                        else if (t[k].Text == "]" && --depth == 0) break;
                    }
                    if (k >= t.Count)
                        break;
                    j = k;
                }
                else if (n.Text == "^")
                    j++;
                else
                    break;
            }
            return j;
        }

        static string Text(string source, StToken a, StToken b)
        {
            var sb = new StringBuilder();
            foreach (char c in source.Substring(a.Pos, b.End - a.Pos))
                if (!char.IsWhiteSpace(c))
                    sb.Append(c);
            return sb.ToString();
        }

        /// <summary>True for the name of a named argument in a call: <c>Motor1(Run := TRUE)</c>.</summary>
        static bool IsNamedArgument(List<StToken> t, int i)
        {
            if (i + 1 >= t.Count || (t[i + 1].Text != ":=" && t[i + 1].Text != "=>"))
                return false;
            int depth = 0;
            for (int k = i - 1; k >= 0; k--)
            {
                if (t[k].Text == ")") depth++;
                else if (t[k].Text == "(")
                {
                    if (depth == 0)
                        return k > 0 && t[k - 1].Kind == TokKind.Ident;
                    depth--;
                }
                else if (t[k].Text == ";" && depth == 0)
                    return false;
            }
            return false;
        }

        /// <summary>True for an identifier that may start a name in code: no keyword, member (after '.'), device (after '%') or named argument.</summary>
        static bool IsNameStart(List<StToken> t, int i)
        {
            return t[i].Kind == TokKind.Ident && !StLex.IsKeyword(t[i].Text) && !(i > 0 && (t[i - 1].Text == "." || t[i - 1].Text == "%"))
                && !IsNamedArgument(t, i);
        }

        /// <summary>Each use of a declared variable in the code: the whole access path (GVL.x, fb.q, arr[i].m), and the variables used inside its indices.</summary>
        public static List<VarRef> References(string pou, string code)
        {
            var list = new List<VarRef>();
            var t = Code(code);
            var taken = new HashSet<int>();
            for (int i = 0; i < t.Count; i++)
            {
                if (taken.Contains(i) || !IsNameStart(t, i))
                    continue;
                var chain = new List<int>();
                int j = PathEnd(t, i, chain);
                string path = Text(code, t[i], t[j]);
                var r = VarManager.Resolve(pou, path);
                if (r == null)
                {
                    // the longest leading part that names a variable (a method or unknown member after it)
                    for (int c = chain.Count - 2; c >= 0 && r == null; c--)
                    {
                        j = chain[c];
                        path = Text(code, t[i], t[j]);
                        r = VarManager.Resolve(pou, path);
                    }
                    if (r == null)
                        continue;
                }
                foreach (int c in chain.Where(c => c <= j))
                    taken.Add(c);
                list.Add(new VarRef { Path = path, Var = r, First = t[i], Last = t[j] });
            }
            return list;
        }

        /// <summary>The identifiers of the code that name no variable, POU, type or function, in code order (once per line).</summary>
        public static List<Undeclared> UndeclaredNames(string pou, string code)
        {
            var list = new List<Undeclared>();
            var t = Code(code);
            for (int i = 0; i < t.Count; i++)
            {
                var tok = t[i];
                if (!IsNameStart(t, i))
                    continue;
                if (i + 1 < t.Count && (t[i + 1].Text == "(" || t[i + 1].Text == ":" || t[i + 1].Text == "#"))
                    continue;
                if (VarManager.Same(tok.Text, VarManager.GlobalPou) || VarManager.FindVar(pou, tok.Text) != null || VarManager.GetPou(tok.Text) != null
                    || VarManager.FindType(tok.Text) != null || IsStdFunction(tok.Text))
                    continue;
                if (list.Any(u => u.Token.Line == tok.Line && VarManager.Same(u.Token.Text, tok.Text)))
                    continue;
                list.Add(new Undeclared { Token = tok, Type = GuessType(pou, t, i) });
            }
            return list;
        }

        static string GuessType(string pou, List<StToken> t, int i)
        {
            if (i + 1 < t.Count && t[i + 1].Text == ":=" && i + 2 < t.Count)
                return TypeOf(pou, t, i + 2);
            if (i >= 2 && t[i - 1].Text == ":=")
            {
                int s = i - 2;
                while (s > 0 && (t[s - 1].Text == "." || t[s].Text == "." || t[s].Text == "]" || t[s].Text == "[")) s--;
                var r = VarManager.Resolve(pou, string.Concat(t.Skip(s).Take(i - 1 - s).Select(x => x.Text)));
                return r != null ? r.Type : "";
            }
            if (i > 0)
            {
                string prev = t[i - 1].Upper;
                if (prev == "IF" || prev == "ELSIF" || prev == "WHILE" || prev == "UNTIL" || prev == "NOT" || prev == "AND" || prev == "OR" || prev == "XOR")
                    return "BOOL";
            }
            return "";
        }

        /// <summary>The type of the operand at token i: a literal or a declared variable.</summary>
        static string TypeOf(string pou, List<StToken> t, int i)
        {
            var tok = t[i];
            string u = tok.Upper;
            if (u == "TRUE" || u == "FALSE") return "BOOL";
            if (tok.Kind == TokKind.Text) return tok.Text.StartsWith("\"") ? "WSTRING" : "STRING";
            if (tok.Kind == TokKind.Number)
            {
                int hash = u.IndexOf('#');
                string prefix = hash > 0 ? u.Substring(0, hash) : "";
                if (prefix == "T" || prefix == "TIME") return "TIME";
                if (prefix == "LTIME") return "LTIME";
                if (prefix == "D" || prefix == "DATE") return "DATE";
                if (prefix == "TOD" || prefix == "TIME_OF_DAY") return "TIME_OF_DAY";
                if (prefix == "DT" || prefix == "DATE_AND_TIME") return "DATE_AND_TIME";
                if (prefix.Length > 0 && StTypes.IsElementary(prefix)) return prefix;
                return u.Contains(".") || u.Contains("E") && hash < 0 ? "REAL" : "INT";
            }
            if (tok.Kind == TokKind.Ident)
            {
                int j = PathEnd(t, i, null);
                var r = VarManager.Resolve(pou, string.Concat(t.Skip(i).Take(j - i + 1).Select(x => x.Text)));
                return r != null ? r.Type : "";
            }
            return "";
        }

        /// <summary>The access path up to the name under a 0-based column of a line (<c>fb.q</c> under "q"); "" when none.</summary>
        public static string PathAt(string line, int col, string lexem = null)
        {
            var t = Code(line);
            int k = t.FindIndex(x => x.Pos <= col && col < x.End && (lexem == null || x.Text == lexem));
            if (k < 0)
                k = t.FindIndex(x => x.Pos <= col && col < x.End);
            if (k < 0 || t[k].Kind != TokKind.Ident && t[k].Kind != TokKind.Number)
                return "";
            for (int i = 0; i <= k; i++)
            {
                if (t[i].Kind != TokKind.Ident || (i > 0 && t[i - 1].Text == "."))
                    continue;
                var chain = new List<int>();
                PathEnd(t, i, chain);
                if (chain.Contains(k))
                    return Text(line, t[i], t[k]);
            }
            return "";
        }
    }
}
