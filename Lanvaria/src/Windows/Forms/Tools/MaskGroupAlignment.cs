namespace Lanvaria.Windows.Forms.Tools
{
    /// <summary>
    /// Side of its data group a shorter value is aligned to.
    /// </summary>
    public enum MaskGroupAlignment
    {
        Left,
        Right
    }
}
