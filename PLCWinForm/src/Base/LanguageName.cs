namespace PLCWinForm.Base
{
    /// <summary>
    /// The languages Languange.LoadLanguang knows, each with its file under Language/&lt;oem&gt;/.
    /// </summary>
    public enum LanguageName
    {
        Chinese = 0,
        ChineseTRD = 1,
        English = 2
    }
}
