namespace PlcBridge
{
    /// <summary>The kind of an entry of a completion list.</summary>
    public enum ClassType
    {
        NULL,
        STRUCT,
        UNION,
        FUN_BLOCK,
        FUNC,
        PROGRAM,
        GLOBAL,
        CONDITION,
        INTERRUPT,
        TIMER,
        MODULE,
        EDT_UNIT,
    }

    /// <summary>One entry of a completion list.</summary>
    public class ManagedAutoCompeleteInfo
    {
        public string Text = string.Empty;
        public string Tip = string.Empty;
        public string InsertData = string.Empty;
        /// <summary>Also the key of the entry's image.</summary>
        public string DataType = string.Empty;
        public ClassType Type;
    }
}
