/*
 * Lex reads one line and appends its tokens to the caller's list. It starts in the state the
 * previous line returned, so a (* left open makes the next line start inside a comment; lines must
 * be lexed in order, each passing on the returned state. At each position the first case that
 * matches wins: block comment, // comment, run of blanks, string, number, identifier, and
 * otherwise an operator of one or two characters. Every branch ends its token where the next
 * begins, so the tokens cover the whole line in order without gaps.
 */
using System.Collections.Generic;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Implementation.Config;

namespace Lanvaria.Windows.Forms.Edit.Implementation.Language
{
    /// <summary>A token of one line: start (0-based in the line), length, format and config lexem.</summary>
    public struct LexToken
    {
        public int Start;
        public int Length;
        public FormatType Format;
        public ConfigLexem Config;
    }

    /// <summary>
    /// Structured Text lexer. Splits a line into white space, identifiers
    /// ([A-Za-z\u4e00-\u9fa5_][A-Za-z0-9_\u4e00-\u9fa5]*), numbers (with 16#.. bases), strings,
    /// // comments, (* *) comments carried across lines, and operators. Identifiers found in the
    /// keyword table take the format of their config lexem.
    /// </summary>
    public static class SyntaxLexer
    {
        public const int StateNormal = 0;
        public const int StateBlockComment = 1;

        /// <summary>
        /// char.IsLetter decides most of this; the explicit range test adds the characters listed
        /// for identifiers in the class summary.
        /// </summary>
        public static bool IsIdentStart(char c) => char.IsLetter(c) || c == '_' || (c >= '\u4e00' && c <= '\u9fa5');

        public static bool IsIdentPart(char c) => IsIdentStart(c) || char.IsDigit(c);

        /// <summary>Lexes a line starting in the given state and returns the state at its end.</summary>
        public static int Lex(string text, int state, IDictionary<string, ConfigLexem> keywords, List<LexToken> tokens)
        {
            int i = 0, n = text.Length;
            while (i < n)
            {
                int start = i;
                char c = text[i];
                // (* opens a comment only in the normal state; inside a comment it is plain
                // comment text.
                bool opens = state == StateNormal && c == '(' && i + 1 < n && text[i + 1] == '*';
                if (state == StateBlockComment || opens)
                {
                    // The search for a new comment starts after the opening (* so "(*)" does not
                    // close itself and the comment stays open. Comments do not nest: in "(* a (* b
                    // *) c *)" the first *) closes it, and the final * and ) are lexed as
                    // operators.
                    int end = text.IndexOf("*)", opens ? i + 2 : i, System.StringComparison.Ordinal);
                    state = end < 0 ? StateBlockComment : StateNormal;
                    i = end < 0 ? n : end + 2;
                    Add(tokens, start, i, FormatType.Comment, null);
                    continue;
                }
                // The rest of the line becomes one comment and the state stays normal, so a (*
                // after // opens nothing.
                if (c == '/' && i + 1 < n && text[i + 1] == '/')
                {
                    Add(tokens, start, n, FormatType.Comment, null);
                    break;
                }
                if (c == ' ' || c == '\t')
                {
                    while (i < n && (text[i] == ' ' || text[i] == '\t'))
                    {
                        i++;
                    }
                    Add(tokens, start, i, FormatType.Text, null);
                    continue;
                }
                // A $ skips the next character, so in 'a$'b' the escaped quote does not end the
                // string. A string with no closing quote runs to the end of the line and is not
                // carried onto the next line.
                if (c == '\'' || c == '"')
                {
                    i++;
                    while (i < n && text[i] != c)
                    {
                        i += text[i] == '$' && i + 1 < n ? 2 : 1;
                    }
                    // Moves past the closing quote, but not past the end of the line when there is
                    // none.
                    i = System.Math.Min(n, i + 1);
                    Add(tokens, start, i, FormatType.String, null);
                    continue;
                }
                if (char.IsDigit(c))
                {
                    // Letters, digits, _ and # keep a number together, so 16#FF_FF and 2#1010 are
                    // single tokens. A dot counts only before a digit, so "1..10" lexes as 1, .,
                    // ., 10.
                    while (i < n && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '#' || (text[i] == '.' && i + 1 < n && char.IsDigit(text[i + 1]))))
                    {
                        i++;
                    }
                    Add(tokens, start, i, FormatType.Number, null);
                    continue;
                }
                if (IsIdentStart(c))
                {
                    while (i < n && IsIdentPart(text[i]))
                    {
                        i++;
                    }
                    string word = text.Substring(start, i - start);
                    // The lookup uses the dictionary's own comparer, so whether case matters
                    // depends on how the keyword table was built; words not found are plain Text.
                    if (keywords != null && keywords.TryGetValue(word, out ConfigLexem config))
                    {
                        Add(tokens, start, i, config.Type, config);
                    }
                    else
                    {
                        Add(tokens, start, i, FormatType.Text, null);
                    }
                    continue;
                }
                // Every other character is an operator; := <= <> >= => and ** are taken as one
                // token, so "a<>b" gives a, <>, b.
                i++;
                if (i < n && ((c == ':' && text[i] == '=') || (c == '<' && (text[i] == '=' || text[i] == '>')) || (c == '>' && text[i] == '=') || (c == '=' && text[i] == '>') || (c == '*' && text[i] == '*')))
                {
                    i++;
                }
                Add(tokens, start, i, FormatType.Operator, null);
            }
            return state;
        }

        private static void Add(List<LexToken> tokens, int start, int end, FormatType format, ConfigLexem config)
        {
            tokens.Add(new LexToken { Start = start, Length = end - start, Format = format, Config = config });
        }
    }
}
