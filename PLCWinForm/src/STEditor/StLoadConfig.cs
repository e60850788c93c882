/*
 * Reads the editor's two XML configuration files from the current working directory and turns them
 * into the lexer's data. LoadKeywordsXml walks the children of the StructuredText root of
 * stKeywords.xml and hands each known section to LoadKeywords, LoadFragment or LoadSymbolFold,
 * which clear their targets and refill them. LoadStyles reads theme style lists from stStyles.xml
 * and appends them. GetAttrValue copies an attribute only when it exists, so fields missing from
 * the XML keep the defaults set by the data classes' constructors.
 */
using System;
using System.Collections.Generic;
using System.Xml;


namespace PLCWinForm.STEditor
{
    /// <summary>
    /// 配置文件解析类
    /// </summary>
    public class StLoadConfig
    {
        /// <summary>
        /// 加载关键字配置文件
        /// </summary>
        /// <param name="listKeyword">关键字tab列表</param>
        /// <param name="listFragment">差补片段tab列表</param>
        /// <param name="dicAutoComplete">差补片段词典表</param>
        /// <param name="listFoldBegin">折叠符开始关键字</param>
        /// <param name="listFoldEnd">折叠符结束关键字</param>
        /// <returns></returns>
        public int LoadKeywordsXml(ref List<KeywordInfo> listKeyword, ref List<FragmentInfo> listFragment, ref Dictionary<string, FragmentInfo> dicAutoComplete,
            ref List<string> listFoldBegin, ref List<string> listFoldEnd)
        {
            var doc = new XmlDocument();
            // The relative path resolves against the process's current directory, not the
            // executable's folder; a missing or malformed file surfaces as an exception from Load,
            // not as a return code.
            doc.Load("./stKeywords.xml");

            // The document's ChildNodes also include the declaration and comments; only the
            // element named StructuredText is read, and sections with other names are skipped.
            foreach (XmlNode rootNode in doc.ChildNodes)
            {
                if ("StructuredText" == rootNode.Name)
                {
                    foreach (XmlNode xmlNode in rootNode.ChildNodes)
                    {
                        if ("KeywordLists" == xmlNode.Name)
                        {
                            LoadKeywords(xmlNode, ref listKeyword);
                        }
                        else if ("FragmentLists" == xmlNode.Name)
                        {
                            LoadFragment(xmlNode, ref listFragment, ref dicAutoComplete);
                        }
                        else if ("FragmentDownLists" == xmlNode.Name)
                        {
                            // The down-fragment section bypasses the ref parameters and writes
                            // straight into StLexer's static list and dictionary.
                            LoadFragment(xmlNode, ref StLexer.ListDownFragment, ref StLexer.DicDownAutoComplete);
                        }
                        else if ("SymbolFold" == xmlNode.Name)
                        {
                            LoadSymbolFold(xmlNode, ref listFoldBegin, ref listFoldEnd);
                        }
                    }
                }
            }
            // Always 0; the sub-loaders' results are not checked.
            return 0;
        }

        /// <summary>
        /// 加载关键字
        /// </summary>
        /// <param name="nodeList">节列表</param>
        /// <param name="listKeyword">关键字List差</param>
        /// <returns></returns>
        public int LoadKeywords(XmlNode nodeList, ref List<KeywordInfo> listKeyword)
        {
            listKeyword.Clear();
            foreach (XmlNode xmlNode in nodeList.ChildNodes)
            {
                var sKeyword = new KeywordInfo();
                string keywords = xmlNode.InnerText;
                GetAttrValue(xmlNode.Attributes["setId"], ref sKeyword.SetId);
                GetAttrValue(xmlNode.Attributes["name"], ref sKeyword.Name);
                GetAttrValue(xmlNode.Attributes["style"], ref sKeyword.Style);
                // Splits on commas with no trimming, so "IF, THEN" gives the keywords "IF" and "
                // THEN", and empty text gives one empty keyword.
                var bodyItems = keywords.Split(',');
                foreach (string item in bodyItems)
                {
                    sKeyword.SetKeyword.Add(item);
                }

                listKeyword.Add(sKeyword);
            }

            return 0;
        }

        /// <summary>
        /// 加载片段
        /// </summary>
        /// <param name="nodeList">节列表</param>
        /// <param name="listFragment">引用片段列表</param>
        /// <param name="dicAutoComplete">差补片段词典</param>
        /// <returns></returns>
        public int LoadFragment(XmlNode nodeList, ref List<FragmentInfo> listFragment, ref Dictionary<string, FragmentInfo> dicAutoComplete)
        {
            listFragment.Clear();
            dicAutoComplete.Clear();
            foreach (XmlNode xmlNode in nodeList.ChildNodes)
            {
                var sFragment = new FragmentInfo();
                // description fills Decl and prefix fills SelString, which becomes the dictionary
                // key below.
                GetAttrValue(xmlNode.Attributes["description"], ref sFragment.Decl);
                GetAttrValue(xmlNode.Attributes["prefix"], ref sFragment.SelString);
                string bodyStr = xmlNode.InnerText;
                var bodyItems = bodyStr.Split(',');
                foreach (string item in bodyItems)
                {
                    // Turns the two-character escape backslash-t from the XML into a real tab.
                    string s = item.Replace("\\t", "\t");
                    // Each piece becomes its own line unless it contains END (case-sensitive,
                    // anywhere in the piece). So the pieces IF x THEN, backslash-t y := 1; and
                    // END_IF yield "IF x THEN\n", a tab plus "y := 1;\n", and "END_IF" with no
                    // newline.
                    if (!item.Contains("END"))
                        s += "\n";
                    sFragment.ListAutoCompelete.Add(s);
                }

                listFragment.Add(sFragment);
                // Dictionary.Add throws ArgumentException on a repeated prefix. That includes two
                // fragments that both lack one, since a missing prefix leaves the empty string
                // from the constructor. The fragment is already in the list by the time this
                // throws.
                dicAutoComplete.Add(sFragment.SelString, sFragment);
            }

            return 0;
        }

        /// <summary>
        /// 加载折叠符号
        /// </summary>
        /// <param name="nodeList"></param>
        /// <param name="listFoldBegin"></param>
        /// <param name="listFoldEnd"></param>
        /// <returns></returns>
        public int LoadSymbolFold(XmlNode nodeList, ref List<string> listFoldBegin, ref List<string> listFoldEnd)
        {
            listFoldBegin.Clear();
            listFoldEnd.Clear();
            foreach (XmlNode xmlNode in nodeList.ChildNodes)
            {
                string strType = string.Empty;
                string keywords = xmlNode.InnerText;
                GetAttrValue(xmlNode.Attributes["type"], ref strType);
                // The type is matched by substring and case: a value containing start fills the
                // begin list even if it also contains end, and nodes with neither are ignored.
                if (strType.Contains("start"))
                {
                    // Splits as in LoadKeywords: no trimming, and empty text adds one empty
                    // marker.
                    var bodyItems = keywords.Split(',');
                    foreach (string item in bodyItems)
                    {
                        listFoldBegin.Add(item);
                    }
                }
                else if (strType.Contains("end"))
                {
                    var bodyItems = keywords.Split(',');
                    foreach (string item in bodyItems)
                    {
                        listFoldEnd.Add(item);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Each StyleLists element becomes one LangStyles whose children are its styles. The list
        /// is not cleared first, so earlier themes remain; always returns 0.
        /// </summary>
        public int LoadStyles(ref List<LangStyles> listThemeStyles)
        {
            var doc = new XmlDocument();
            doc.Load("./stStyles.xml");

            foreach (XmlNode rootNode in doc.ChildNodes)
            {
                if ("StructuredText" == rootNode.Name)
                {
                    foreach (XmlNode xmlNode in rootNode.ChildNodes)
                    {
                        if ("StyleLists" == xmlNode.Name)
                        {
                            var styleInfo = new LangStyles();
                            GetAttrValue(xmlNode.Attributes["theme"], ref styleInfo.Theme);
                            foreach (XmlNode subxmlNode in xmlNode.ChildNodes)
                            {
                                var styleSingle = new StyleInfo();
                                GetAttrValue(subxmlNode.Attributes["styleId"], ref styleSingle.StyleId);
                                GetAttrValue(subxmlNode.Attributes["name"], ref styleSingle.StyleName);
                                GetAttrValue(subxmlNode.Attributes["fontName"], ref styleSingle.FontName);
                                GetAttrValue(subxmlNode.Attributes["fontStyle"], ref styleSingle.FontStyle);
                                GetAttrValue(subxmlNode.Attributes["backColor"], ref styleSingle.BackColor);
                                // XML attribute names are case-sensitive, so this one must be
                                // spelled ForeColor, unlike the lowercase names beside it.
                                GetAttrValue(subxmlNode.Attributes["ForeColor"], ref styleSingle.ForeColor);
                                styleInfo.StyleList.Add(styleSingle);
                            }

                            listThemeStyles.Add(styleInfo);
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Leaves sValue untouched when the attribute is absent, so the caller's preset default
        /// survives; always returns 0.
        /// </summary>
        private int GetAttrValue(XmlAttribute xmlAttr, ref string sValue)
        {
            if (xmlAttr != null)
            {
                sValue = xmlAttr.Value;
            }

            return 0;
        }
    }
}
