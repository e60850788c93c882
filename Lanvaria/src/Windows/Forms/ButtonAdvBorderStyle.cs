namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Border of a Metro ButtonAdv: none, or a solid one-pixel line.
    /// </summary>
    public enum ButtonAdvBorderStyle
    {
        None,
        Solid
    }
}
