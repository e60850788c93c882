namespace PLCWinForm.STEditor
{
    /// <summary>
    /// One hit of a find or replace in an ST editor, as the IDE lists it in its search results.
    /// Area is 1 for the declaration page and 2 for the implementation; line and column are
    /// 1-based. A class, because the replace pass corrects ColNumber of listed hits in place.
    /// </summary>
    public class SRResult
    {
        public int LineNumber;
        public int ColNumber;
        public int SelCount;
        public int Area;
        public string PouName;
        public string MatchText;
        public string ReplaceText;

        public SRResult(int lineNumber, int colNumber, int selCount, int area, string pouName, string matchText, string replaceText)
        {
            LineNumber = lineNumber;
            ColNumber = colNumber;
            SelCount = selCount;
            Area = area;
            PouName = pouName;
            MatchText = matchText;
            ReplaceText = replaceText;
        }
    }
}
