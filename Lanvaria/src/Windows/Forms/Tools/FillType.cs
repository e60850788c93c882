namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// In which directions a component grows to fill its grid cell.
    /// </summary>
    public enum FillType
    {
        None,
        Horizontal,
        Vertical,
        Both
    }
}
