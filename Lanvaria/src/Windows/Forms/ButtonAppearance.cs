namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// How a ButtonAdv paints itself: as a system button, or as a flat Metro face.
    /// </summary>
    public enum ButtonAppearance
    {
        Normal,
        Metro
    }
}
