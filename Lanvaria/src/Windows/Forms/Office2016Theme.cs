namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Colour themes of the Office 2016 look.
    /// </summary>
    public enum Office2016Theme
    {
        Colorful,
        White,
        DarkGray
    }
}
