// Stand-in: how the IDE's variable-table view reads a POU's variables from the variable manager and
// writes its lines back as the POU's declaration text.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PlcIde
{
    internal static class VarTableData
    {
        /// <summary>A STRUCT (POU type 10) or UNION (11): its lines are its members.</summary>
        private static bool IsType(int pouType)
        {
            return pouType == 10 || pouType == 11;
        }

        /// <summary>The POU's variables (a type's members) as lines; null when the variable manager does not know the POU.</summary>
        public static List<PrgVariableTable.VarLine> Load(string pouName, int pouType)
        {
            PouDecl pou = VarManager.GetPou(pouName);
            if (pou == null)
                return null;
            List<PrgVariableTable.VarLine> lines = new List<PrgVariableTable.VarLine>();
            foreach (VarDecl v in IsType(pouType) ? pou.Types.Where(t => VarManager.Same(t.Name, pouName)).SelectMany(t => t.Vars) : pou.Vars)
            {
                lines.Add(new PrgVariableTable.VarLine
                {
                    Scope = v.Scope + (v.Constant ? " CONSTANT" : string.Empty),
                    Name = v.Name,
                    Address = v.Address,
                    DataType = v.Type,
                    InitValue = v.Init,
                    Comment = v.Comment,
                });
            }
            return lines;
        }

        /// <summary>
        /// Replaces the POU's variable blocks by the lines, one block per run of lines of the same scope;
        /// what stands before the first block (the POU's header) is kept. A type's members replace what stands
        /// between STRUCT or UNION and its end, the text around them kept.
        /// </summary>
        public static void Store(string pouName, int pouType, List<PrgVariableTable.VarLine> lines)
        {
            string text = VarManager.GetDeclaration(pouName) ?? string.Empty;
            bool type = IsType(pouType);
            Match first = type ? Regex.Match(text, @"\b(STRUCT|UNION)\b([\s\S]*?)(?=[ \t]*\bEND_\1\b)") : Regex.Match(text, @"^[ \t]*VAR\w*\b", RegexOptions.Multiline);
            string nl = text.Contains("\r\n") ? "\r\n" : "\n";
            StringBuilder decl = new StringBuilder(first.Success ? text.Substring(0, type ? first.Groups[2].Index : first.Index) : text);
            if (decl.Length > 0 && decl[decl.Length - 1] != '\n')
                decl.Append(nl);
            for (int i = 0; i < lines.Count; i++)
            {
                PrgVariableTable.VarLine line = lines[i];
                if (!type && (i == 0 || lines[i - 1].Scope != line.Scope))
                    decl.Append(line.Scope).Append(nl);
                decl.Append(VarManager.DeclarationLine(line.Name, line.Address, line.DataType, line.InitValue, line.Comment)).Append(nl);
                if (!type && (i == lines.Count - 1 || lines[i + 1].Scope != line.Scope))
                    decl.Append("END_VAR").Append(nl);
            }
            if (type && first.Success)
                decl.Append(text.Substring(first.Index + first.Length));
            VarManager.SetDeclaration(pouName, decl.ToString());
        }
    }
}
