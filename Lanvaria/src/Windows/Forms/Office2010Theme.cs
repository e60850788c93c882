namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Colour schemes of the Office 2010 look.
    /// </summary>
    public enum Office2010Theme
    {
        Blue,
        Black
    }
}
