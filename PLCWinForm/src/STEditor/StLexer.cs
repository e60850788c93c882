/*
 * Holds the editor's syntax data in static lists and dictionaries shared by the whole process.
 * Init fills them through StLoadConfig: keywords, fragments and fold markers come from the
 * keywords file, then themes come from the styles file. The loader writes the down fragments
 * straight into ListDownFragment and DicDownAutoComplete. IsKeyword then maps a word to the
 * numeric style of the first keyword set that contains it.
 */
using System.Collections.Generic;
using System.Linq;


namespace PLCWinForm.STEditor
{
    /// <summary>
    /// 片段源数据
    /// </summary>
    public class FragmentInfo
    {
        public string Decl;
        public string SelString;
        public List<string> ListAutoCompelete;

        /// <summary>
        /// Unlike the parameterless constructor, this one leaves an omitted selection string null
        /// rather than empty.
        /// </summary>
        public FragmentInfo(string sDecl = null, string sSelString = null, List<string> listAutoCompelete = null)
        {
            this.Decl = sDecl ?? string.Empty;
            this.SelString = sSelString;
            this.ListAutoCompelete = listAutoCompelete ?? new List<string>();
        }
        public FragmentInfo()
        {
            this.Decl = string.Empty;
            this.SelString = string.Empty;
            this.ListAutoCompelete = new List<string>();
        }
    }
    /// <summary>
    /// 关键字源数据
    /// </summary>
    public class KeywordInfo
    {
        public string SetId;
        public string Name;
        public string Style;
        public HashSet<string> SetKeyword;
        public KeywordInfo()
        {
            this.SetId = string.Empty;
            this.Name = string.Empty;
            this.Style = string.Empty;
            this.SetKeyword = new HashSet<string>();
        }
    }
    /// <summary>
    /// 声明样式列表
    /// </summary>
    public class LangStyles
    {
        public string Theme;
        public List<StyleInfo> StyleList;
        public LangStyles()
        {
            this.Theme = string.Empty;
            this.StyleList = new List<StyleInfo>();
        }
    }
    /// <summary>
    /// 词法分析
    /// </summary>
    public class StLexer
    {
        public static List<KeywordInfo> ListKeyword = new List<KeywordInfo>();
        public static List<FragmentInfo> ListFragment = new List<FragmentInfo>();
        public static List<FragmentInfo> ListDownFragment = new List<FragmentInfo>();
        public static List<LangStyles> ListThemeStyles = new List<LangStyles>();
        public static List<string> ListFoldBegin = new List<string>();
        public static List<string> ListFoldEnd = new List<string>();
        /// <summary>
        /// Keyed by SelString, which the loader fills from each fragment's prefix attribute.
        /// </summary>
        public static Dictionary<string, FragmentInfo> DicUpAutoComplete = new Dictionary<string, FragmentInfo>();
        public static Dictionary<string, FragmentInfo> DicDownAutoComplete = new Dictionary<string, FragmentInfo>();

        public const int StyleDefault = 32;
        public const int StyleNumber = 11;
        public const int StyleString = 12;
        public const int StyleComments = 13;

        /// <summary>
        /// Returns 0 on success, -1 if keyword loading reports an error and -2 if style loading
        /// does. The keyword, fragment and fold lists are cleared before they are filled, but
        /// LoadStyles only appends, so each further call adds another copy of every theme.
        /// </summary>
        public static int Init()
        {
            var CLoadConfig = new StLoadConfig();
            int j = CLoadConfig.LoadKeywordsXml(
                ref ListKeyword,
                ref ListFragment,
                ref DicUpAutoComplete,
                ref ListFoldBegin,
                ref ListFoldEnd
                );
            if (j < 0)
            {
                return -1;
            }
            if (CLoadConfig.LoadStyles(ref ListThemeStyles) < 0)
            { 
                return -2;
            }
            return 0;
        }

        // 检查数字
        private static bool IsNumber(string word)
        {
            // An empty word passes, since All is true when there are no characters; char.IsDigit
            // also accepts non-ASCII decimal digits.
            return word.All(char.IsDigit); // 检查每个字符是否为数字
        }

        /// <summary>
        /// Sets are searched in ListKeyword order and the first one holding the word wins; nStyle
        /// is left unchanged when none does. int.Parse throws if that set's setId was missing (left
        /// empty) or is not numeric.
        /// </summary>
        private static bool IsKeyword(string word, ref int nStyle)
        {
            foreach (var item in ListKeyword)
            {
                if (item.SetKeyword.Contains(word))
                {
                    nStyle = int.Parse(item.SetId);
                    return true;
                }
            }
            return false;
        }
    }
}
