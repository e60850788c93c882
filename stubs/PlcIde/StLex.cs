// Stands in for the IDE's native side (the PLC IDE host): the ST scanner its variable manager reads text with.
using System.Collections.Generic;

namespace PlcIde
{
    public enum TokKind { Ident, Number, Text, Symbol, Comment }

    /// <summary>One token of ST text; Line and Col are 1-based, Pos/End are offsets into the text.</summary>
    public class StToken
    {
        public TokKind Kind;
        public string Text;
        public int Pos, End, Line, Col;
        public string Upper { get { return Text.ToUpperInvariant(); } }
        public override string ToString() { return Text; }
    }

    public static class StLex
    {
        /// <summary>Splits ST text into identifiers, numbers (with typed literals like T#1s, 16#FF), strings, symbols and comments.</summary>
        public static List<StToken> Scan(string text)
        {
            var list = new List<StToken>();
            text = text ?? "";
            int i = 0, line = 1, lineStart = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '\n') { i++; line++; lineStart = i; continue; }
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int start = i, startLine = line, col = i - lineStart + 1;
                TokKind kind;
                if (c == '/' && i + 1 < text.Length && text[i + 1] == '/')
                {
                    while (i < text.Length && text[i] != '\n' && text[i] != '\r') i++;
                    kind = TokKind.Comment;
                }
                else if (c == '(' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    i += 2;
                    while (i < text.Length && !(text[i] == '*' && i + 1 < text.Length && text[i + 1] == ')'))
                    {
                        if (text[i] == '\n') { line++; lineStart = i + 1; }
                        i++;
                    }
                    i = System.Math.Min(text.Length, i + 2);
                    kind = TokKind.Comment;
                }
                else if (c == '\'' || c == '"')
                {
                    i++;
                    while (i < text.Length && text[i] != c && text[i] != '\n') i++;
                    if (i < text.Length && text[i] == c) i++;
                    kind = TokKind.Text;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    kind = TokKind.Ident;
                    if (i < text.Length && text[i] == '#')
                    {
                        // typed literal: T#1s, BOOL#TRUE, TOD#12:00:00, DT#2020-01-01-00:00:00
                        i++;
                        while (i < text.Length && (char.IsLetterOrDigit(text[i]) || "_.:-+".IndexOf(text[i]) >= 0)) i++;
                        kind = TokKind.Number;
                    }
                }
                else if (char.IsDigit(c))
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '#'
                        || (text[i] == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1]))))
                        i++;
                    kind = TokKind.Number;
                }
                else
                {
                    string two = i + 1 < text.Length ? text.Substring(i, 2) : "";
                    i += (two == ":=" || two == ".." || two == "=>" || two == "<=" || two == ">=" || two == "<>" || two == "**") ? 2 : 1;
                    kind = TokKind.Symbol;
                }
                list.Add(new StToken { Kind = kind, Text = text.Substring(start, i - start), Pos = start, End = i, Line = startLine, Col = col });
            }
            return list;
        }

        static readonly HashSet<string> Keywords = new HashSet<string>
        {
            "PROGRAM", "END_PROGRAM", "FUNCTION", "END_FUNCTION", "FUNCTION_BLOCK", "END_FUNCTION_BLOCK", "TYPE", "END_TYPE",
            "STRUCT", "END_STRUCT", "UNION", "END_UNION", "VAR", "VAR_INPUT", "VAR_OUTPUT", "VAR_IN_OUT", "VAR_TEMP",
            "VAR_GLOBAL", "VAR_EXTERNAL", "VAR_STAT", "VAR_INST", "END_VAR", "CONSTANT", "RETAIN", "PERSISTENT", "AT", "ARRAY", "OF", "POINTER", "REFERENCE", "TO",
            "IF", "THEN", "ELSIF", "ELSE", "END_IF", "CASE", "END_CASE", "FOR", "BY", "DO", "END_FOR", "WHILE",
            "END_WHILE", "REPEAT", "UNTIL", "END_REPEAT", "EXIT", "RETURN", "CONTINUE", "AND", "OR", "XOR", "NOT", "MOD",
            "TRUE", "FALSE", "AND_THEN", "OR_ELSE", "JMP", "NULL", "SUPER", "THIS", "METHOD", "END_METHOD", "INTERFACE", "END_INTERFACE",
            "ADR", "SIZEOF", "ABS", "SQRT", "MIN", "MAX", "LIMIT", "SEL", "MUX", "SHL", "SHR", "ROL", "ROR",
        };

        public static bool IsKeyword(string word)
        {
            return Keywords.Contains(word.ToUpperInvariant()) || StTypes.IsElementary(word);
        }
    }
}
