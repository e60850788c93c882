namespace Lanvaria.WinForms.Theme
{
    /// <summary>
    /// A control or component that remembers the theme it was based on.
    /// </summary>
    public interface IThemeProvider
    {
        string BaseThemeName { get; set; }
    }

    /// <summary>
    /// A control or component whose visual theme can be set by name.
    /// </summary>
    public interface IVisualStyle
    {
        string VisualTheme { get; set; }
    }
}
