namespace Lanvaria.Windows.Forms.Events
{
    /// <summary>
    /// Handles the ThemeNameChanged event.
    /// </summary>
    public delegate void ThemeChangedEventHandler(object sender, ThemeChangedEventArgs e);
}
