namespace Lanvaria.Windows.Forms
{
    /// <summary>
    /// Colour themes of the Office 2013 look.
    /// </summary>
    public enum Office2013Theme
    {
        White,
        LightGray,
        DarkGray
    }
}
