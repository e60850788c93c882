namespace Lanvaria.WinForms.Controls.Enums
{
    /// <summary>
    /// Where the image of a tooltip stands beside its text.
    /// </summary>
    public enum ToolTipImageAlignment
    {
        Left,
        Right
    }
}
