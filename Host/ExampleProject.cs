using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using PlcBridge;

namespace PlcHost
{
    /// <summary>
    /// The example project the views open: Examples/project.st, split by POU as the IDE splits a project,
    /// each POU's declaration part sent to the variable manager (the global lists under "GVL").
    /// </summary>
    public static class ExampleProject
    {
        public const string FileName = "Examples/project.st";

        /// <summary>Declaration text per POU, in file order.</summary>
        public static readonly Dictionary<string, string> Declarations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Implementation code per POU that has some.</summary>
        public static readonly Dictionary<string, string> Implementations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>POU type per POU, as the editor takes it (StEditor.PouTypeFrame: 1 PROGRAM, 8 FUNCTION_BLOCK, 9 FUNCTION, 10 STRUCT, 11 UNION; 34 the global list).</summary>
        public static readonly Dictionary<string, int> PouTypes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public static void Load()
        {
            Load(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName)));
        }

        public static void Load(string text)
        {
            Declarations.Clear();
            Implementations.Clear();
            PouTypes.Clear();
            string gvl = string.Empty;
            var unit = new Regex(@"^[ \t]*(TYPE\s+(\w+)[\s\S]*?^[ \t]*END_TYPE|VAR_GLOBAL\b[\s\S]*?^[ \t]*END_VAR|(PROGRAM|FUNCTION_BLOCK|FUNCTION)\s+(\w+)[\s\S]*?^[ \t]*END_\3)[ \t]*\r?$",
                RegexOptions.Multiline);
            foreach (Match m in unit.Matches(text))
            {
                string body = m.Groups[1].Value;
                if (m.Groups[2].Success)
                {
                    Declarations[m.Groups[2].Value] = body + Environment.NewLine;
                    PouTypes[m.Groups[2].Value] = Regex.IsMatch(body, @"\bUNION\b") ? 11 : 10;
                }
                else if (!m.Groups[3].Success)
                {
                    gvl += body + Environment.NewLine;
                }
                else
                {
                    string name = m.Groups[4].Value;
                    // the declaration part ends with the last END_VAR before the code
                    var ends = Regex.Matches(body, @"^[ \t]*END_VAR[ \t]*\r?$", RegexOptions.Multiline);
                    int split = ends.Count > 0 ? ends[ends.Count - 1].Index + ends[ends.Count - 1].Length : body.IndexOf('\n') + 1;
                    int end = body.LastIndexOf("END_" + m.Groups[3].Value, StringComparison.Ordinal);
                    Declarations[name] = body.Substring(0, split).TrimEnd() + Environment.NewLine;
                    Implementations[name] = body.Substring(split, end - split).Trim('\r', '\n') + Environment.NewLine;
                    PouTypes[name] = m.Groups[3].Value == "PROGRAM" ? 1 : m.Groups[3].Value == "FUNCTION_BLOCK" ? 8 : 9;
                }
            }
            if (gvl.Length > 0)
            {
                Declarations["GVL"] = gvl;
                PouTypes["GVL"] = 34;
            }
            foreach (var pou in Declarations)
                ManageWrapper.sendSTDeclarToVarMgr(pou.Key, pou.Value);
        }
    }
}
