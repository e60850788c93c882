/*
 * Keeps one shared XML language table and looks up strings in it. LoadLanguang maps a language
 * number to a file under the working directory's Language/<OEM> folder and passes it to
 * SwitchLanguange, which replaces the shared document under the lock. LangID is recorded only
 * after that. GetString walks the Language, Module, Sub and IDS nodes under the same lock, so it
 * returns an empty string until a load succeeds.
 */
using System;
using System.Xml;

namespace PLCWinForm.Base
{
    public class Languange
    {
        /// <summary>
        /// Starts at 0 and is set only after SwitchLanguange returns, so a failed load leaves the
        /// previous value.
        /// </summary>
        public static int LangID { get; set; } = 0;
        private static string _sPath = string.Empty;
        private static XmlDocument _doc = null;
        private static readonly object _sync = new object();
        public Languange()
        {
        }
        public static int SwitchLanguange(string sPath)
        {
            _sPath = sPath;
            lock (_sync)
            {
                // The new document is assigned before Load runs; if Load throws, _doc stays empty,
                // and GetString then finds no Language node and returns an empty string.
                _doc = new XmlDocument();
                _doc.Load(_sPath);
            }
            return 0;
        }
        public static int LoadLanguang(int nLanguang, string sOemName = "LANVARIA")
        {
            string sRootPath = Environment.CurrentDirectory;
            switch (nLanguang)
            {
                case (int)LanguageName.Chinese:
                    sRootPath = sRootPath + "/Language/" + sOemName + "/CH_SMP.xml";
                    break;
                case (int)LanguageName.ChineseTRD:
                    sRootPath = sRootPath + "/Language/" + sOemName + "/CH_TRD.xml";
                    break;
                case (int)LanguageName.English:
                    sRootPath = sRootPath + "/Language/" + sOemName + "/English.xml";
                    break;
                default:
                    // Any unlisted number falls back to the simplified Chinese file, matching the
                    // zh-CN default in GetLangName.
                    sRootPath = sRootPath + "/Language/" + sOemName + "/CH_SMP.xml";
                    break;
            }
            Console.WriteLine(sRootPath);
            SwitchLanguange(sRootPath);
            Languange.LangID = nLanguang;
            return 0;
        }
        public static string GetString(string sId, string sModule = "PLCWinForm", string sType = "STR")
        {
            string sRes = string.Empty;
            lock (_sync)
            {
                if (_doc == null)
                {
                    return sRes;
                }
                XmlElement rootImage = _doc.DocumentElement;
                // The document root must be an element named Language; any other root yields empty
                // strings.
                XmlNode rootLanguang = _doc.SelectSingleNode("Language");
                if (rootLanguang == null)
                {
                    return sRes;
                }
                string sModuleXPath = string.Format("./Module[@Module='{0}']", sModule);
                XmlNode rootModuleXPath = rootLanguang.SelectSingleNode(sModuleXPath);
                if (rootModuleXPath == null)
                {
                    return sRes;
                }
                XmlNodeList xnl = rootModuleXPath.SelectNodes("Sub");
                foreach (XmlNode nd in xnl)
                {
                    // A Sub node without a Sub attribute gives null and is skipped; only the first
                    // Sub whose attribute equals sType is searched.
                    string sText = nd.Attributes["Sub"]?.Value;
                    if (sType == sText)
                    {
                        string strXPath = string.Format("./IDS[@ID='{0}']", sId);
                        XmlNode node = nd.SelectSingleNode(strXPath);
                        // If the type matches but no IDS node has this ID, or the node lacks
                        // String, the result is null, not empty. For example, GetString("X") reads
                        // Module PLCWinForm, Sub STR, IDS ID X.
                        sRes = node?.Attributes["String"]?.Value;
                        break;
                    }
                }
            }
            return sRes;
        }
        /// <summary>
        /// 获取语言名称 用于资源与界面的语言映射 防止资源语言发生变化后引发界面异常
        /// </summary>
        /// <returns></returns>
        public static string GetLangName()
        {
            switch (LangID)
            {
                case (int)LanguageName.Chinese:
                    return "zh-CN";
                case (int)LanguageName.ChineseTRD:
                    return "zh-TW";
                case (int)LanguageName.English:
                    return "en-US";
                default:
                    return "zh-CN";
            }
        }
    }
}
