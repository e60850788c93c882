namespace PLCWinForm.STEditor
{
    /// <summary>
    /// One row of the auto-declare dialog: the block it goes to (with its flags, e.g. "VAR
    /// RETAIN"), name, data type, initial value, flags and comment. InitValue and Comment start
    /// empty, so a variable created without them declares neither.
    /// </summary>
    public class VarTableInfo
    {
        public string BlockType = string.Empty;
        public string Name = string.Empty;
        public string DataType = string.Empty;
        public string InitValue = string.Empty;
        public string Flag = string.Empty;
        public string Comment = string.Empty;
    }
}
