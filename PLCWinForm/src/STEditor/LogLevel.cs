namespace PLCWinForm.STEditor
{
    /// <summary>
    /// Log severity level.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Ordered by rising severity, so Info &lt; Warning &lt; Error compares correctly.
        /// </summary>
        Info,
        Warning,
        Error
    }
}
