namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Colour schemes of the Office 2007 look.
    /// </summary>
    public enum Office2007Theme
    {
        Blue,
        Black
    }
}
