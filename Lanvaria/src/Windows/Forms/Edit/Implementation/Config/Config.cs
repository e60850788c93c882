/*
 * Holds the editor's language configuration. Config starts with a built-in ST language and can
 * replace its list with languages read from an XML file. Each ConfigLanguage holds its file
 * extensions, tab settings, ConfigLexem entries and a FormatInfo for each FormatType. After Lexems
 * change, ResetCaches must run: it rebuilds the case-insensitive table that maps each begin and
 * end text to its lexem, then raises CachesReset so listeners can react. Lookups fall back step by
 * step: a language by name, then by extension, then the default; a format by type, then Text, then
 * a fresh default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Lanvaria.Windows.Forms.Edit.Enums;
using Lanvaria.Windows.Forms.Edit.Interfaces;

namespace Lanvaria.Windows.Forms.Edit.Implementation.Config
{
    /// <summary>
    /// A lexem of a language: its begin text, optional end text (for a collapsible region),
    /// the format it is drawn with and an id (0 when none).
    /// </summary>
    public class ConfigLexem : ICollapsableConfigLexem
    {
        public ConfigLexem(string beginBlock, string endBlock, FormatType type, bool isCollapsable)
        {
            // Null texts become empty strings, so the comparisons below never meet null.
            BeginBlock = beginBlock ?? string.Empty;
            EndBlock = endBlock ?? string.Empty;
            Type = type;
            // A lexem is collapsible only when it has an end text. For example, ("CONSTANT", "",
            // KeyWord, true) gives IsCollapsable false.
            IsCollapsable = isCollapsable && EndBlock.Length > 0;
        }

        /// <summary>
        /// The ID is 0 unless set; the built-in ST numbers its first fourteen lexems 1 to 14.
        /// </summary>
        public int ID { get; set; }
        public string BeginBlock { get; set; }
        public string EndBlock { get; set; }
        public FormatType Type { get; set; }
        public bool IsCollapsable { get; set; }
        /// <summary>Text shown in place of a collapsed region.</summary>
        public string CollapseName { get; set; } = "...";

        /// <summary>
        /// The comparison ignores case, so "if" matches a BeginBlock of "IF".
        /// </summary>
        public bool IsEqualToBegin(string text) => string.Equals(text, BeginBlock, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A lexem with an empty EndBlock never matches, not even an empty text.
        /// </summary>
        public bool IsEqualToEnd(string text) => EndBlock.Length > 0 && string.Equals(text, EndBlock, StringComparison.OrdinalIgnoreCase);

        public override string ToString() => BeginBlock;
    }

    /// <summary>Font and colours of one FormatType.</summary>
    public class FormatInfo
    {
        public FormatType Type { get; set; }
        public string FontName { get; set; } = "Courier New";
        public float FontSize { get; set; } = 10f;
        public FontStyle FontStyle { get; set; } = FontStyle.Regular;
        public Color ForeColor { get; set; } = Color.Black;
        /// <summary>
        /// Color.Empty means no background colour is set for this format.
        /// </summary>
        public Color BackColor { get; set; } = Color.Empty;
    }

    /// <summary>One language of the configuration.</summary>
    public class ConfigLanguage : IConfigLanguage
    {
        /// <summary>
        /// Only ResetCaches assigns this field, each time with a newly built dictionary that
        /// ignores case.
        /// </summary>
        private Dictionary<string, ConfigLexem> m_keywords = new Dictionary<string, ConfigLexem>(StringComparer.OrdinalIgnoreCase);

        public ConfigLanguage(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public List<string> Extensions { get; } = new List<string>();
        /// <summary>
        /// This is an untyped list. ResetCaches skips entries that are not ConfigLexem, while
        /// FindConfig's foreach casts every entry that is not null to ConfigLexem.
        /// </summary>
        public ArrayList Lexems { get; } = new ArrayList();
        public Dictionary<FormatType, FormatInfo> Formats { get; } = new Dictionary<FormatType, FormatInfo>();
        /// <summary>
        /// These defaults hold unless the XML sets spacesInTab or useTabs.
        /// </summary>
        public int SpacesInTab { get; set; } = 4;
        public bool UseTabs { get; set; } = true;

        public event EventHandler CachesReset;

        /// <summary>The keyword table built by the last ResetCaches; painting and lexing read only this.</summary>
        public IDictionary<string, ConfigLexem> Keywords => m_keywords;

        public ConfigLexem FindConfig(int id)
        {
            // This is a linear scan that returns the first match. An id of 0 returns the first
            // lexem that never got an ID.
            foreach (ConfigLexem lexem in Lexems)
            {
                if (lexem != null && lexem.ID == id)
                {
                    return lexem;
                }
            }
            return null;
        }

        public FormatInfo GetFormat(FormatType type)
        {
            if (Formats.TryGetValue(type, out FormatInfo info))
            {
                return info;
            }
            // The fallback goes from the requested type to Text to a new default FormatInfo tagged
            // with the requested type. That default is not stored, so each call returns a fresh
            // object.
            return Formats.TryGetValue(FormatType.Text, out info) ? info : new FormatInfo { Type = type };
        }

        /// <summary>Builds the keyword table from Lexems and tells the parsers to re-lex.</summary>
        public void ResetCaches()
        {
            Dictionary<string, ConfigLexem> table = new Dictionary<string, ConfigLexem>(StringComparer.OrdinalIgnoreCase);
            // The loop walks a copy of the list taken with ToArray.
            foreach (object o in Lexems.ToArray())
            {
                if (o is ConfigLexem lexem && lexem.BeginBlock.Length > 0)
                {
                    // The first lexem that claims a text keeps it, and the case-insensitive
                    // comparer makes "if" and "IF" the same key. In the built-in ST, END_VAR is
                    // added by VAR (ID 1), so the later VAR_INPUT, VAR_OUTPUT and the other VAR
                    // blocks do not replace it.
                    if (!table.ContainsKey(lexem.BeginBlock))
                    {
                        table.Add(lexem.BeginBlock, lexem);
                    }
                    if (lexem.EndBlock.Length > 0 && !table.ContainsKey(lexem.EndBlock))
                    {
                        table.Add(lexem.EndBlock, lexem);
                    }
                }
            }
            // The new table replaces the old one only once it is complete, and listeners are told
            // afterwards.
            m_keywords = table;
            CachesReset?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The editor configuration: languages read from an XML file (see config.xml), with a
    /// built-in ST language when the file is absent.
    /// </summary>
    public class Config : IDisposable
    {
        /// <summary>
        /// The constructor adds ST, and Open replaces the list only with a non-empty one; only a
        /// caller editing Languages can empty it.
        /// </summary>
        private readonly List<ConfigLanguage> m_languages = new List<ConfigLanguage>();

        public Config()
        {
            m_languages.Add(CreateBuiltInST());
        }

        public IList<ConfigLanguage> Languages => m_languages;

        public string FileName { get; private set; }

        /// <summary>
        /// This is the first language: the built-in ST until Open loads a file.
        /// </summary>
        public IConfigLanguage DefaultLanguage => m_languages.Count > 0 ? m_languages[0] : null;

        /// <summary>Reads the languages of an XML file; false, keeping the current ones, when it can't be read.</summary>
        public bool Open(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (!File.Exists(path))
            {
                // The path is retried with backslashes turned into the platform separator; on a
                // system using '/', "cfg\config.xml" becomes "cfg/config.xml". FileName records
                // whichever path worked.
                string alt = path.Replace('\\', Path.DirectorySeparatorChar);
                if (!File.Exists(alt))
                {
                    return false;
                }
                path = alt;
            }
            List<ConfigLanguage> read;
            // Only XmlException and IOException are turned into false. Other exceptions from
            // reading, such as ArgumentException from Enum.Parse of an unknown name or
            // FormatException from float.Parse, reach the caller, and the current languages are
            // left as they were.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                read = ReadLanguages(doc);
            }
            catch (XmlException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            // A file with no Language elements also leaves the current list in place.
            if (read.Count == 0)
            {
                return false;
            }
            // The list is replaced only after the whole file has been parsed, so a failure never
            // leaves it half filled.
            m_languages.Clear();
            m_languages.AddRange(read);
            FileName = path;
            return true;
        }

        /// <summary>A language by name or by file extension (without the dot); null when none.</summary>
        public IConfigLanguage GetLanguage(string nameOrExtension)
        {
            if (nameOrExtension == null)
            {
                return null;
            }
            // All names are checked before any extension, so a language whose name equals another
            // language's extension wins.
            foreach (ConfigLanguage language in m_languages)
            {
                if (string.Equals(language.Name, nameOrExtension, StringComparison.OrdinalIgnoreCase))
                {
                    return language;
                }
            }
            foreach (ConfigLanguage language in m_languages)
            {
                if (language.Extensions.Any(e => string.Equals(e, nameOrExtension, StringComparison.OrdinalIgnoreCase)))
                {
                    return language;
                }
            }
            return null;
        }

        public void Dispose()
        {
        }

        private static List<ConfigLanguage> ReadLanguages(XmlDocument doc)
        {
            List<ConfigLanguage> list = new List<ConfigLanguage>();
            // GetElementsByTagName searches all descendants, so Language elements are found at any
            // depth. The Format and Lexem searches below likewise look through each language
            // element's descendants.
            foreach (XmlElement el in doc.DocumentElement.GetElementsByTagName("Language"))
            {
                ConfigLanguage language = new ConfigLanguage(el.GetAttribute("name"));
                // The extensions attribute may be separated by commas, semicolons or spaces, and
                // leading dots are trimmed, so ".st; .exp" gives "st" and "exp". A missing
                // attribute reads as an empty string and adds no extension.
                foreach (string ext in el.GetAttribute("extensions").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    language.Extensions.Add(ext.TrimStart('.'));
                }
                // Only a positive integer replaces the default of 4.
                if (int.TryParse(el.GetAttribute("spacesInTab"), out int spaces) && spaces > 0)
                {
                    language.SpacesInTab = spaces;
                }
                if (el.HasAttribute("useTabs"))
                {
                    // When the attribute is present, any value other than "true" (in any case)
                    // turns tabs off; when it is absent, the default true stays.
                    language.UseTabs = string.Equals(el.GetAttribute("useTabs"), "true", StringComparison.OrdinalIgnoreCase);
                }
                foreach (XmlElement f in el.GetElementsByTagName("Format"))
                {
                    // The type attribute is required, and its name is matched ignoring case, so
                    // "keyword" gives KeyWord.
                    FormatType type = (FormatType)Enum.Parse(typeof(FormatType), f.GetAttribute("type"), true);
                    FormatInfo info = new FormatInfo { Type = type };
                    if (f.HasAttribute("font"))
                    {
                        info.FontName = f.GetAttribute("font");
                    }
                    if (f.HasAttribute("size"))
                    {
                        // Parsing with the invariant culture reads "10.5" the same way whatever
                        // the system locale is.
                        info.FontSize = float.Parse(f.GetAttribute("size"), CultureInfo.InvariantCulture);
                    }
                    if (f.HasAttribute("style"))
                    {
                        // Enum.Parse also accepts combined flags such as "Bold, Italic".
                        info.FontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), f.GetAttribute("style"), true);
                    }
                    if (f.HasAttribute("foreColor"))
                    {
                        // ColorTranslator.FromHtml accepts forms such as "#RRGGBB" and named
                        // colours.
                        info.ForeColor = ColorTranslator.FromHtml(f.GetAttribute("foreColor"));
                    }
                    if (f.HasAttribute("backColor"))
                    {
                        info.BackColor = ColorTranslator.FromHtml(f.GetAttribute("backColor"));
                    }
                    // A later Format element of the same type replaces an earlier one.
                    language.Formats[type] = info;
                }
                foreach (XmlElement l in el.GetElementsByTagName("Lexem"))
                {
                    // A lexem without a format attribute is drawn as KeyWord.
                    FormatType type = l.HasAttribute("format") ? (FormatType)Enum.Parse(typeof(FormatType), l.GetAttribute("format"), true) : FormatType.KeyWord;
                    // Only "true", in any case, makes the lexem collapsible, and even then only
                    // when it has an end text.
                    bool collapsable = string.Equals(l.GetAttribute("collapsable"), "true", StringComparison.OrdinalIgnoreCase);
                    ConfigLexem lexem = new ConfigLexem(l.GetAttribute("begin"), l.GetAttribute("end"), type, collapsable);
                    // An id that is missing or not a number leaves the ID at 0.
                    if (int.TryParse(l.GetAttribute("id"), out int id))
                    {
                        lexem.ID = id;
                    }
                    language.Lexems.Add(lexem);
                }
                // The keyword table is built before the language is returned, so lookups work as
                // soon as Open succeeds.
                language.ResetCaches();
                list.Add(language);
            }
            return list;
        }

        /// <summary>The ST language used when no configuration file is read.</summary>
        public static ConfigLanguage CreateBuiltInST()
        {
            ConfigLanguage st = new ConfigLanguage("ST");
            st.Extensions.Add("st");
            st.Formats[FormatType.Text] = new FormatInfo { Type = FormatType.Text };
            st.Formats[FormatType.KeyWord] = new FormatInfo { Type = FormatType.KeyWord, ForeColor = Color.Blue };
            st.Formats[FormatType.Comment] = new FormatInfo { Type = FormatType.Comment, ForeColor = Color.Green };
            st.Formats[FormatType.String] = new FormatInfo { Type = FormatType.String, ForeColor = Color.Brown };
            st.Formats[FormatType.Number] = new FormatInfo { Type = FormatType.Number, ForeColor = Color.DarkCyan };
            st.Formats[FormatType.Operator] = new FormatInfo { Type = FormatType.Operator, ForeColor = Color.Black };
            st.Formats[FormatType.NONENUM] = new FormatInfo { Type = FormatType.NONENUM, ForeColor = Color.DarkOrange };
            st.Formats[FormatType.STRUCT] = new FormatInfo { Type = FormatType.STRUCT, ForeColor = Color.Teal };
            st.Formats[FormatType.INSTANCET] = new FormatInfo { Type = FormatType.INSTANCET, ForeColor = Color.Purple };
            // Each entry is "begin:end". An empty part after the colon, as in "CONSTANT:", gives a
            // lexem with no end that cannot collapse.
            string[] ids =
            {
                "VAR:END_VAR", "VAR_INPUT:END_VAR", "VAR_OUTPUT:END_VAR", "VAR_IN_OUT:END_VAR", "VAR_STAT:END_VAR",
                "STRUCT:END_STRUCT", "UNION:END_UNION", "VAR_GLOBAL:END_VAR", "VAR_EXTERNAL:END_VAR", "VAR_TEMP:END_VAR",
                "CONSTANT:", "RETAIN:", "PERSISTENT:", "AT:",
            };
            for (int i = 0; i < ids.Length; i++)
            {
                string[] pair = ids[i].Split(':');
                // The IDs follow the array order from 1, so VAR is 1 and AT is 14.
                st.Lexems.Add(new ConfigLexem(pair[0], pair[1], FormatType.KeyWord, pair[1].Length > 0) { ID = i + 1 });
            }
            string[] regions = { "IF:END_IF", "FOR:END_FOR", "WHILE:END_WHILE", "REPEAT:END_REPEAT", "CASE:END_CASE" };
            foreach (string r in regions)
            {
                string[] pair = r.Split(':');
                // The control-flow pairs always collapse and keep ID 0.
                st.Lexems.Add(new ConfigLexem(pair[0], pair[1], FormatType.KeyWord, true));
            }
            foreach (string kw in "THEN,ELSE,ELSIF,DO,TO,BY,OF,UNTIL,EXIT,RETURN,AND,OR,XOR,NOT,MOD,TRUE,FALSE,BOOL,BYTE,WORD,DWORD,LWORD,SINT,INT,DINT,LINT,USINT,UINT,UDINT,ULINT,REAL,LREAL,TIME,DATE,STRING,ARRAY".Split(','))
            {
                // Plain keywords have no end text and keep ID 0.
                st.Lexems.Add(new ConfigLexem(kw, string.Empty, FormatType.KeyWord, false));
            }
            // The keyword table has to be built here because painting and lexing read only
            // Keywords, not Lexems.
            st.ResetCaches();
            return st;
        }
    }
}
